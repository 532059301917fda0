/*
 * Connects the game to Google Play Games through Unity's Social API: it activates the platform at
 * start, signs the user in on request, reports achievements once after game over from the shared
 * counters in GameController.control, and reads and posts the leaderboard high score.
 * LoadHighScore stores the player's leaderboard value in currentScore, which PostHighScore
 * compares with the local high score to decide whether to submit. The check flag limits
 * achievement reporting to a single pass per component lifetime.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPS : MonoBehaviour {

    /// <summary>
    /// Player's score read back from the leaderboard by LoadHighScore; stays 0 until a load finds
    /// this user.
    /// </summary>
    private int currentScore;

    public int incrementalCount = 5;

    private string leaderboard = "LEADERBOARD_ID";
    public string firstStep = "ACHIEVEMENT_FIRST_STEP_ID";
    public string airBalloon = "ACHIEVEMENT_AIR_BALLOON_ID";
    public string fancyDash = "ACHIEVEMENT_FANCY_DASH_ID";
    public string fastFurious = "ACHIEVEMENT_FAST_FURIOUS_ID";
    public string iCanKeep = "ACHIEVEMENT_I_CAN_KEEP_ID";
    public string timeToFeed = "ACHIEVEMENT_TIME_TO_FEED_ID";
    public string zoo = "ACHIEVEMENT_ZOO_ID";
    public string keeperOfTheNature = "ACHIEVEMENT_KEEPER_OF_THE_NATURE_ID";
    public string bronzeMiner = "ACHIEVEMENT_BRONZE_MINER_ID";
    public string silverMiner = "ACHIEVEMENT_SILVER_MINER_ID";
    public string goldMiner = "ACHIEVEMENT_GOLD_MINER_ID";
    public string letsSpendCoins = "ACHIEVEMENT_LETS_SPEND_COINS_ID";
    public string escapeFromBouncingBall = "ACHIEVEMENT_ESCAPE_FROM_BOUNCING_BALL_ID";
    public string rusher = "ACHIEVEMENT_RUSHER_ID";
    public string escapeArtist = "ACHIEVEMENT_ESCAPE_ARTIST_ID";
    public string teamWork = "ACHIEVEMENT_TEAM_WORK_ID";
    public string untouchable = "ACHIEVEMENT_UNTOUCHABLE_ID";
    /// <summary>
    /// True until the achievement pass has run; set only in Start.
    /// </summary>
    private bool check;

	void Start () {

        check = true;
        // Activating makes Play Games the Social.Active platform, which the casts in PostHighScore
        // and Logout rely on.
        PlayGamesPlatform.Activate();
    }

    void Update () {
        // Runs the achievement pass on the first frame with gameOver set.
        if (check && GameController.control.gameOver) UnlockAchievement();
    }
    

    public void LogIn() {
        
        if (!Social.localUser.authenticated)
        {
            // Authentication is asynchronous; loggedIn is set in the callback only on success.
            Social.localUser.Authenticate((bool success) => {
                if(success) {
                    GameController.control.loggedIn = true;
                } else {
                    Debug.Log("Login failed for some reason");
                }
            });
        }
    }

    /// <summary>
    /// Each threshold is checked on its own, so one pass can unlock several tiers: with jumpCount
    /// 600, both airBalloon and firstStep are reported as 100 percent. The result callbacks are
    /// ignored.
    /// </summary>
    private void UnlockAchievement() {
        if (Social.localUser.authenticated) {
            if (GameController.control.jumpCount >= 6000) {
                Social.ReportProgress(fastFurious, 100, (bool success) => {});
            }

            if (GameController.control.jumpCount >= 2500) {
                Social.ReportProgress(fancyDash, 100, (bool success) => {});
            }

            if (GameController.control.jumpCount >= 500) {
                Social.ReportProgress(airBalloon, 100, (bool success) => {});
            }

            if (GameController.control.jumpCount >= 25) {
                Social.ReportProgress(firstStep, 100, (bool success) => {});
            }

            if (GameController.control.collectCount >= 100) {
                Social.ReportProgress(keeperOfTheNature, 100, (bool success) => {});
            }

            if (GameController.control.collectCount >= 30) {
                Social.ReportProgress(zoo, 100, (bool success) => {});
            }

            if (GameController.control.collectCount >= 15) {
                Social.ReportProgress(timeToFeed, 100, (bool success) => {});
            }

            if (GameController.control.collectCount >= 5) {
                Social.ReportProgress(iCanKeep, 100, (bool success) => {});
            }

            if (GameController.control.coins1 >= 8000) {
                Social.ReportProgress(letsSpendCoins, 100, (bool success) => {});
            }

            if (GameController.control.coins1 >= 1500) {
                Social.ReportProgress(goldMiner, 100, (bool success) => {});
            }

            if (GameController.control.coins1 >= 500) {
                Social.ReportProgress(silverMiner, 100, (bool success) => {});
            }

            if (GameController.control.coins1 >= 5) {
                Social.ReportProgress(bronzeMiner, 100, (bool success) => {});
            }

            if (GameController.control.escapeFromBouncingBall >= 8000) {
                Social.ReportProgress(untouchable, 100, (bool success) => {});
            }

            if (GameController.control.escapeFromBouncingBall >= 2500) {
                Social.ReportProgress(teamWork, 100, (bool success) => {});
            }

            if (GameController.control.escapeFromBouncingBall >= 150) {
                Social.ReportProgress(escapeArtist, 100, (bool success) => {});
            }
            
            if (GameController.control.escapeFromBouncingBall >= 20) {
                Social.ReportProgress(rusher, 100, (bool success) => {});
            }
        }
        // Cleared even when the user is not signed in, so achievements are not retried later in
        // this lifetime.
        check = false;
    }

    public void LoadHighScore () {
        // Loading is asynchronous, so currentScore changes only after the callback runs.
        Social.LoadScores (leaderboard, scores => {
            if (scores.Length > 0) {
                Debug.Log("Got " + scores.Length + " scores");
                string myScores = "Leaderboard:\n";
                foreach (IScore score in scores) {
                    // Only the local user's entry is kept; if several match, the last one wins.
                    if (score.userID == Social.localUser.id) {
                        currentScore = (int)score.value;
                    }
                }
                Debug.Log (myScores); 
            } else {
                Debug.Log("No scores loaded");   
            } 
        });
        
    }

    public void PostHighScore() {
        // Posts only when the local high score beats the loaded one: loaded 120 and local 150
        // reports 150 and, on success, opens this leaderboard's UI.
        if(currentScore < GameController.control.highScore){
            Social.ReportScore(GameController.control.highScore, leaderboard, success => {
                if (success) {
                    ((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(leaderboard);
                } else {

                }
            });
        } else {
            // Otherwise just opens the default leaderboard UI without posting.
            Social.ShowLeaderboardUI();
        }
    }

    public void ShowLeaderBoard(){
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievement(){
        Social.ShowAchievementsUI();
    }

    public void Logout(){
        ((PlayGamesPlatform) Social.Active).SignOut();
    }

}
