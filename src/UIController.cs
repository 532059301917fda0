/*
 * Drives the menu and game-over interface from the shared game controller each frame. Start loads
 * saved data and the gift time, creating the gift-time file with the current time on first run.
 * After a game ends, Update waits duration1 seconds, then saves a new high score, shows the
 * game-over screen and chooses between the free-gift button and its countdown. It also toggles the
 * pause button, handles the back key and hides the main buttons while an overlay, the slot machine
 * or a gift is open. Button handlers spawn the gift and slot machine, schedule notifications and
 * change scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
public class UIController : MonoBehaviour {

    public GameObject shopButton, gameOverScreen, gameStartScreen, howToPlay, leaderBoard, SoundButton, achievements, howToPlayButton, tapToPlayButton, leaderBoardButton,
                      winChar, winCharRemaining, freeGift, freeGiftButton, freeGiftIn, slotMachine, uWhileGameObject, takeAGift, pauseButton, backFromFreeGiftButton,playfromFreeGift
                      ,additionalGift,pressAgainToQuit;
    int durationNotification;
    public float timer;
    AndroidJavaObject nativeObj;
    GameObject gift, machine;
    /// <summary>
    /// Seconds to wait after game over before the game-over screen appears.
    /// </summary>
    public float duration1 = 1.5f;
    float duration;
    /// <summary>
    /// set and delayPassed gate the one-time game-over handling. set starts true, the delay clears
    /// it and showing the screen sets it again, while delayPassed keeps the delay from running
    /// twice.
    /// </summary>
    bool set, delayPassed, giftListeners;
    void Start()
    {
        GameController.control.enemySpeed = 0;
        set = true;
        delayPassed = false;
        GameController.control.Load();
        Application.runInBackground = false;
        GameController.control.gameStart = false;
        // The file is created once with now as the gift time, which is already past by the next
        // check, so a first-run player can claim a gift at once.
        if (!File.Exists(Application.persistentDataPath + "/GiftTime.dat"))
        {
            GameController.control.time = System.DateTime.Now;
            GameController.control.SaveGiftTime();
        }
        GameController.control.LoadGiftTime();
    }

    /// <summary>
    /// Sets the next gift time to now plus the duration for the current step and schedules an
    /// Android notification for the same number of seconds. It then advances the step and saves.
    /// </summary>
    public void NotificationController()
    {
        GameController.control.LoadGiftTime();
        GameController.control.time = System.DateTime.Now;
        backFromFreeGiftButton.gameObject.SetActive(false);
        GameController.control.time = GameController.control.time.AddSeconds(GameController.control.notificationDuration[GameController.control.giftTimeIndex]);
        durationNotification = GameController.control.notificationDuration[GameController.control.giftTimeIndex];
        nativeObj = new AndroidJavaObject("com.elvaren.localnotificationandroid.AlarmReceiver");
        nativeObj.CallStatic("startAlarm", "Sticky Jump", "FREE GIFT", "free gift is now available", durationNotification);
        // The index stops at the last entry, e.g. with four durations it goes 0, 1, 2, 3 and then
        // stays at 3.
        if (GameController.control.giftTimeIndex < GameController.control.notificationDuration.Length - 1)
        {
            GameController.control.giftTimeIndex++;
        }
        GameController.control.SaveGiftTime();
    }
    
    public void RemoveNotication()
    {
        nativeObj = new AndroidJavaObject("com.elvaren.localnotificationandroid.ClearNotification");
        nativeObj.Call("ClearNotification1");
    }
    
  

    /// <summary>
    /// The slot machine costs 100 coins, so its button appears only at 100 or more; otherwise the
    /// coins-remaining panel shows.
    /// </summary>
    void WinCharController()
    {
        if (GameController.control.coins >= 100)
        {
            winChar.SetActive(true);
            winCharRemaining.SetActive(false);
        }
        else
        {
            winCharRemaining.SetActive(true);
            winChar.SetActive(false);
        }
    }
    
    
	void Update () {
        // Counts duration1 seconds of game-over time before the screen opens, e.g. 1.5 s at 60 fps
        // is about 90 frames.
        if (GameController.control.gameOver && !gameOverScreen.activeSelf && set && !delayPassed)
        {
            if (timer < duration1)
            {
                timer += Time.deltaTime;
            }
            else
            {
                timer = 0;
                set = false;
                delayPassed = true;
            }
        }
        // The shared duration grows every frame this controller runs, in menus as well as in play.
        GameController.control.duration += Time.deltaTime;
        if (GameController.control.gameOver)
        {
            // Runs once per game over, after the delay. The best score is updated before saving so
            // the new record is kept.
            if (!set && !gameOverScreen.activeSelf)
            {
                if (GameController.control.score > GameController.control.highScore)
                {
                    GameController.control.highScore = GameController.control.score;
                }
                GameController.control.Save();
                gameOverScreen.SetActive(true);
                GameController.control.LoadGiftTime();
                print("time:: " + string.Format("{0:D2}:{1:D2}",GameController.control.time.Hour, GameController.control.time.Minute));
                
                Application.runInBackground = true;
                set = true;
                WinCharController();
                
            }
            
            // Compares the stored gift time with now every frame during game over; once it has
            // passed, the free gift button replaces the countdown.
            if (GameController.control.time < System.DateTime.Now)
            {
                freeGiftButton.SetActive(true);
                freeGiftIn.SetActive(false);
            }
            else
            {
                freeGiftIn.SetActive(true);
            }
        }
        // Starting a game hides the start screen and shows the pause button. In menus or after
        // game over, the pause button is hidden and Escape is handled here instead.
        if (GameController.control.gameStart && gameStartScreen.activeSelf && !GameController.control.gameOver)
        {
            gameStartScreen.SetActive(false);
            pauseButton.SetActive(true);
        }
        else if (!GameController.control.gameStart || GameController.control.gameOver)
        {
            pauseButton.SetActive(false);
            // Escape closes help if it is open. Otherwise the first press shows the press-again
            // prompt, and a second press while it is still shown quits.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (howToPlay.activeSelf)
                {
                    CloseHowToPlay();
                }
                else if (!pressAgainToQuit.activeSelf)
                {
                    pressAgainToQuit.SetActive(true);
                }
                else
                {
                    Application.Quit();
                }
            }
        }
        // While any overlay, gift or machine exists, the main buttons stay hidden; otherwise they
        // are restored every frame and the win-character choice is refreshed.
        if (leaderBoard.activeSelf || howToPlay.activeSelf || achievements.activeSelf ||machine != null || gift != null)
        {
             
            uWhileGameObject.SetActive(false);
            howToPlayButton.SetActive(false);
            leaderBoardButton.SetActive(false);
            tapToPlayButton.SetActive(false);
            SoundButton.SetActive(false);
            shopButton.SetActive(false);
        }
        else
        {
            WinCharController();
            shopButton.SetActive(true);
            uWhileGameObject.SetActive(true);
            howToPlayButton.SetActive(true);
            tapToPlayButton.SetActive(true);
            SoundButton.SetActive(true);
            leaderBoardButton.SetActive(true);
        }
	}
    public void HowToPlay()
    {
        if (!howToPlay.activeSelf)
        {
            howToPlay.SetActive(true);
        }
    }
    public void TapToPlay()
    {
        // On the first ever tap, help is shown instead of starting the game, and the cleared flag
        // is saved so later taps start it.
        if (GameController.control.enterFirstTime)
        {
            HowToPlay();
            GameController.control.enterFirstTime = false;
            GameController.control.Save();
        }
        else
        {
            GameController.control.gameStart = true;
            // Finds the controller by object name on each tap and turns its godMode off.
            GameObject.Find("GeneralController").GetComponent<GeneralController>().godMode = false;
        }
    }
    public void LeaderBoard()
    {
        if (!leaderBoard.activeSelf)
        {
            leaderBoard.SetActive(true);
        }
    }
    public void Achievements()
    {

        if (!achievements.activeSelf)
        {
            achievements.SetActive(true);
        }
    }
    public void CloseAchievements()
    {

        if (achievements.activeSelf)
        {
            achievements.SetActive(false);
        }
    }
    public void Sound()
    {
        if (!GameController.control.soundController)
        {
            GameController.control.soundController = true;
        }
        else
        {
            GameController.control.soundController = false;
        }
        GameController.control.Save();
    }
    public void CloseLeaderBoard()
    {
        if (leaderBoard.activeSelf)
        {
            leaderBoard.SetActive(false);
        }
    }

    /// <summary>
    /// Destroying the gift makes gift compare equal to null, which lets Update show the main
    /// buttons again.
    /// </summary>
    public void BackFromFreeGiftScreen()
    {
        Destroy(gift);
        takeAGift.SetActive(false);
        backFromFreeGiftButton.SetActive(false);
        gameOverScreen.SetActive(true);
    }

    /// <summary>
    /// Spawns a gift copy in place of the game-over screen and hands it the screens and buttons it
    /// needs.
    /// </summary>
    public void WinAGift()
    {
        takeAGift.SetActive(true);
        gameOverScreen.SetActive(false);
        uWhileGameObject.SetActive(false);
        backFromFreeGiftButton.SetActive(true);
        gift = Instantiate(freeGift, freeGift.transform.position, Quaternion.identity) as GameObject;
        gift.GetComponent<FreeGift>().gameScreen = gameOverScreen;
        // The listeners read the gift field when clicked, so the first gift adds them for every
        // later one.
        if (!giftListeners)
        {
            giftListeners = true;
            additionalGift.GetComponent<Button>().onClick.AddListener(() =>
               {
                   gift.GetComponent<FreeGift>().StartGift();
               });
            takeAGift.GetComponent<Button>().onClick.AddListener(() =>
               {
                   gift.GetComponent<FreeGift>().StartGift();
               });
        }
        // FreeGift reads these fields in its handlers, so they must be set before the gift is
        // opened.
        gift.GetComponent<FreeGift>().takeAGift = takeAGift;
        gift.GetComponent<FreeGift>().freeGift = true;
        gift.GetComponent<FreeGift>().uIWhile = uWhileGameObject;
        // This is the button that FreeGift.showLast shows and rewires to destroy this gift.
        gift.GetComponent<FreeGift>().button = playfromFreeGift; 
        gift.GetComponent<FreeGift>().gift = gift;
        gift.GetComponent<FreeGift>().control = GetComponent<UIController>();
    }
    
    public void CloseHowToPlay()
    {
        if (howToPlay.activeSelf)
        {
            howToPlay.SetActive(false);
        }
    }
    public void PlaySound()
    {
        // The click sound plays only while sound is switched on.
        if (GameController.control.soundController)
        {
            audio.Play();
        }
    }
    public void GoShoping()
    {
        Application.LoadLevel(2);
    }
    /// <summary>
    /// Spawns the slot machine and hides the game-over and in-game screens. The GiftMachine found
    /// in its children is given both screens, and a non-null machine keeps the main buttons hidden.
    /// </summary>
    public void Winchar()
    {
        gameOverScreen.SetActive(false);
        uWhileGameObject.SetActive(false);
        machine = Instantiate(slotMachine, slotMachine.transform.position, Quaternion.identity) as GameObject;
        machine.GetComponentInChildren<GiftMachine>().gameScreen = gameOverScreen;
        machine.GetComponentInChildren<GiftMachine>().gameRunScreen = uWhileGameObject;
    }
}
