using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;

/// <summary>
/// Shows the friends' score leaderboard through the Facebook SDK. It also handles login, feed
/// sharing and timed popup banners. The board is drawn only while logged in and showed is true.
/// </summary>
public class LeaderBoard : MonoBehaviour
{
    public GameObject leaderboard;
    public GUISkin MenuSkin;
    public Texture[] CelebTextures;
    public string[] CelebNames;
    public Texture ButtonTexture;
    public Vector2 CanvasSize;
    public Rect LoginButtonRect;
    public Vector2 ResourcePos;
    public float ButtonScale;
    public float ButtonYGap;
    public float ChallengeDisplayTime;
    public Vector2 ButtonLogoOffset;
    public bool showed;
    public float step;
    public float MouseScrollStep = 40.0f;
    public float TournamentStep;
    public int playerRank = 0;
    public int limit; //max number of players listed on tournament
    public float screenHeight;
	
	public void Nullify()
	{
	}

    /// <summary>
    /// Stays WAITING_FOR_INIT until FB.Init calls SetInit. It then becomes DONE, or waits for
    /// player data if already logged in. The popup is drawn only in DONE.
    /// </summary>
    private enum LoadingState
    {
        WAITING_FOR_INIT = 0,
        WAITING_FOR_INITIAL_PLAYER_DATA = 1,
        DONE,
    }

    // Singleton
    private static LeaderBoard instance;

    private delegate void LoadPictureCallback(Texture texture);


    // Querystrings
    private string meQueryString = "/v2.0/me?fields=id,first_name,friends.limit(100).fields(first_name,id,picture.width(128).height(128)),invitable_friends.limit(100).fields(first_name,id,picture.width(128).height(128))";

    private bool inited;
    private Touch touch;
    private static List<object> friends = null;
    private static Dictionary<string, string> profile = null;
    private static List<object> scores = null;

    // total number of friends plays
    private int friendCount;
    private Vector2 scrollPosition = Vector2.zero;
    private bool haveUserPicture = false;

    // tournament
    private int tournamentWidth = 512; // in pixels
    private float tournamentLength; // actually set in OnGUI()
    private float firstPos;

    // banner
    private string popupMessage;
    private float popupTime;
    private float popupDuration;

    private LoadingState loadingState = LoadingState.WAITING_FOR_INIT; // used to keep track of whether we're loading the initial data, which
    // will occur the first time the menu scene is loaded before playing a game.
    // We don't need to wait for the initial data when returning to the menu scene.

    // Scene constants
    private int mainMenuLevel = 1;

    // User to picture map
    static Dictionary<string, Texture> friendImages = new Dictionary<string, Texture>();

    Vector2 mouseLastPos;
    bool mouseDragging;
    Vector2 buttonPos;
	
    /// <summary>
    /// The component stays disabled until FB.Init calls SetInit, so Update and OnGUI never run
    /// before the SDK is ready.
    /// </summary>
    void Awake()
    {
		screenHeight = Screen.height;
        enabled = false;
        FB.Init(SetInit, OnHideUnity);

    }

    void Start()
    {
        // Lets the first Update that sees a logged-in, shown board request player data once.
        inited = true;
    }

    void SetInit()
    {
        enabled = true; // "enabled" is a property inherited from MonoBehaviour

        if (FB.IsLoggedIn)
        {
            // Reload player data
            OnLoggedIn();
            // checkIfUserDataReady only advances from this state, so it must be set before the API
            // callbacks arrive.
            loadingState = LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA;
        }
        else
        {
            loadingState = LoadingState.DONE;
        }
    }
	
	public void Show()
	{
		// Ends the running game before the board is shown.
		GameStateManager.EndGame();
		showed = true;
	}
	
	public void Hide()
	{
		showed = false;
	}
	
	public void Share()
	{
		// playerRank stays 0 until TournamentGui has found the user's row.
		string message = "hey i ranked "+ playerRank + " in sticky jump game";
		FB.Feed(
			     string.Empty,
			     "http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + (FB.IsLoggedIn ? FB.UserId : "guest"),
			     "this is the link",
			     message,
			     string.Empty,
			     "http://images.example/stickybird/images/master_collecter.png"
			     );
	}
	
    void Update()
    {
        if (FB.IsLoggedIn && showed)
        {
			
            if(!leaderboard.activeSelf)
			{
				leaderboard.SetActive(true);
			}
            if (inited)
            {
                OnLoggedIn();
                inited = false;
            }
        }
		else if(!showed && leaderboard.activeSelf)
		{
			leaderboard.SetActive(false);
		}
        // Scrolling applies only once the list nearly fills the screen. For a height of 1000,
        // tournamentLength must exceed 990.
        if (tournamentLength - Screen.height + 10 > 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                firstPos = touch.position.y;
            }
            else if (this.scrollPosition.y < 0)
            {
                scrollPosition.y = 0;
            }
            else if (friendCount * TournamentStep - (Screen.height - Screen.height * 25 / 100) < scrollPosition.y)
            {
                scrollPosition.y = friendCount * TournamentStep - (Screen.height - Screen.height * 25 / 100);
            }
            else if (Input.GetMouseButton(0))
            {
                scrollPosition.y += (Input.GetAxis("Mouse Y") - firstPos) * 8;
            }
        }
    }

    /// <summary>
    /// The SDK calls this around its overlay. A timeScale of 0 freezes time-scaled motion until the
    /// game is shown again.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // start the game back up - we're getting focus again
            Time.timeScale = 1;
        }
    }

    // Login

    void LoginCallback(FBResult result)
    {
        if (FB.IsLoggedIn)
        {
            OnLoggedIn();
        }
    }

    /// <summary>
    /// Sends three independent requests. Readiness needs both the profile name and the picture,
    /// whichever arrives first.
    /// </summary>
    void OnLoggedIn()
    {
        // Reqest player info and profile picture
        FB.API(meQueryString, HttpMethod.GET, APICallback);
        LoadPictureAPI(Util.GetPictureURL("me", 128, 128), MyPictureCallback);

        // We don't need to reset friendImages here, since
        // that dictionary is persistent and can be reused
        // between sessions.
        QueryScores();
    }

    void QueryScores()
    {
        FB.API("/app/scores?fields=score,user.limit(100)", HttpMethod.GET, ScoresCallback);
    }

    void APICallback(FBResult result)
    {
        // On error the same request is sent again, and profile and friends keep their old values
        // until one succeeds.
        if (result.Error != null)
        {
            Util.LogError(result.Error);
            FB.API(meQueryString, HttpMethod.GET, APICallback);
            return;
        }

        profile = Util.DeserializeJSONProfile(result.Text);
        // checkIfUserDataReady requires this name to be non-empty.
        GameStateManager.Username = profile["first_name"];

        friends = Util.DeserializeJSONFriends(result.Text);

        checkIfUserDataReady();
    }

    void MyPictureCallback(Texture texture)
    {
        // haveUserPicture stays false until a non-null texture arrives.
        if (texture == null)
        {
            // Let's just try again
            LoadPictureAPI(Util.GetPictureURL("me", 128, 128), MyPictureCallback);
            return;
        }
        GameStateManager.UserTexture = texture;
        haveUserPicture = true;

        checkIfUserDataReady();
    }

    /// <summary>
    /// Convert.ToInt32 accepts the score whether it is stored as a number or as the string written
    /// back below.
    /// </summary>
    int getScoreFromEntry(object obj)
    {
        Dictionary<string, object> entry = (Dictionary<string, object>)obj;
        return Convert.ToInt32(entry["score"]);
    }

    void ScoresCallback(FBResult result)
    {
        // On error the previous scores list is kept, so the board shows old rows, or "Loading..."
        // if none exist yet.
        if (result.Error != null)
        {
            Util.LogError(result.Error);
            return;
        }

        // A fresh list, so rows from an earlier query are not carried over.
        scores = new List<object>();
        playerRank = 0;

        var scoresList = Util.DeserializeScores(result.Text);
        // At most limit players are listed, each once.
        for (int k = 0; k < limit && k < scoresList.Count; k ++)
        {
            object score = scoresList[k];
            {
                var entry = (Dictionary<string, object>)score;
                var user = (Dictionary<string, object>)entry["user"];

                string userId = (string)user["id"];

                // special case: we need to fix up the score for the current user
                if (string.Equals(userId, FB.UserId))
                {
                    // override
                    int serverScore = getScoreFromEntry(entry);

                    // is the score that we have on the client more recent / higher?
                    // if so, override the server score so we don't have to wait
                    // for it to update
                    if (serverScore < GameStateManager.Score)
                    {
                        serverScore = GameStateManager.Score;
                    }

                    // Stored as a string; getScoreFromEntry converts it back when sorting and
                    // drawing.
                    entry["score"] = "" + serverScore;

                    GameStateManager.HighScore = serverScore;
                }

                scores.Add(entry);

                // Only fetch image if it doesn't already exist
                if (!friendImages.ContainsKey(userId))
                {
                    LoadPictureAPI(Util.GetPictureURL(userId, 128, 128),
                        delegate (Texture pictureTexture)
                    {
                        if (pictureTexture != null)
                        {
                            friendImages[userId] = pictureTexture;
                        }
                    });
                }
            }
        }


        // Negating CompareTo sorts highest first, so 50 comes before 30; ranks in TournamentGui
        // follow this order.
        scores.Sort(delegate(object firstObj, object secondObj)
        {
            return -getScoreFromEntry(firstObj).CompareTo(getScoreFromEntry(secondObj));
        });
    }
    /// <summary>
    /// Called from both callbacks because they can finish in either order.
    /// </summary>
    private void checkIfUserDataReady()
    {
        if (loadingState == LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA
            && haveUserPicture
            && !String.IsNullOrEmpty(GameStateManager.Username))
        {
            loadingState = LoadingState.DONE;
        }
    }

    void OnLevelWasLoaded(int level)
    {
        // refresh the leaderboard when we get back to the menu
        if (level == mainMenuLevel && loadingState == LoadingState.DONE && FB.IsLoggedIn)
        {
            // Refreshes only after the initial load, so a first visit is not queried twice.
            QueryScores();
        }
    }

    /// <summary>
    /// The right-hand strip tournamentWidth wide. At width 1280, that means x &gt; 768.
    /// </summary>
    bool IsInTournamentArea(Vector2 p)
    {
        return p.x > Screen.width - tournamentWidth;
    }

    void ScrollTournament(float delta)
    {
        scrollPosition.y += delta;

        // The lower clamp runs last, so a list shorter than the screen ends at 0.
        if (scrollPosition.y > tournamentLength - Screen.height)
        {
            scrollPosition.y = tournamentLength - Screen.height;
        }

        if (scrollPosition.y < 0)
        {
            scrollPosition.y = 0;
        }
    }

    /// <summary>
    /// Each call draws at buttonPos and moves it down one button plus ButtonYGap. buttonPos must be
    /// reset before each column is drawn.
    /// </summary>
    bool DrawButton(string text, Texture texture)
    {
        // Draw button
        bool wasClicked = GUI.Button(new Rect(
            buttonPos.x,
            buttonPos.y,
            ButtonTexture.width * ButtonScale,
            ButtonTexture.height * ButtonScale),
            text);
        Util.DrawActualSizeTexture(ButtonLogoOffset * ButtonScale + buttonPos, texture, ButtonScale);

        // Advance button position
        buttonPos.y += ButtonTexture.height * ButtonScale + ButtonYGap;

        return wasClicked;
    }

    void OnGUI()
    {
        GUI.skin = MenuSkin;
	
        if (FB.IsLoggedIn && showed)
        {
            TournamentGui();
			
        }
		// The leaderboard draws in any scene, but the popup only in the main menu scene once
		// loading is DONE.
		if (Application.loadedLevel != mainMenuLevel)
			return;
		
		if (this.loadingState == LoadingState.WAITING_FOR_INIT ||
			this.loadingState == LoadingState.WAITING_FOR_INITIAL_PLAYER_DATA)
		{
			return;
		}
		
		DrawPopupMessage();
    }
	
	public void FBLogin()
	{
		if (!FB.IsLoggedIn)
		{
			// Request an extended set of permissions
			FB.Login("public_profile,user_friends,email,publish_actions,user_activities", null);
		}
	}
	
	// Send a banner message
	public void AddPopupMessage(string message, float duration)
	{
		popupMessage = message;
		// realtimeSinceStartup ignores timeScale, so a popup still expires while the game is
		// paused. popupTime 0 means no popup.
		popupTime = Time.realtimeSinceStartup;
		popupDuration = duration;
	}
	
	public void DrawPopupMessage()
	{
		// A popup set at 12.0 with duration 3 is drawn until 15.0.
		if (popupTime != 0 && popupTime + popupDuration > Time.realtimeSinceStartup)
		{
			// Draw a message, just so that the
			// player has some form of feedback that
			// something happened
			Rect popupRect = new Rect();
			popupRect.width = 800;
			popupRect.height = 100;
			// Centres the 800×100 box. At 1280×720 it sits at x 240, y 310.
			popupRect.x = (Screen.width / 2) - (popupRect.width / 2);
			popupRect.y = (Screen.height / 2) - (popupRect.height / 2);
			GUI.Box(popupRect, "", MenuSkin.GetStyle("box"));
			GUI.Label(popupRect, popupMessage, MenuSkin.GetStyle("centred_text"));
		}
	}

    /// <summary>
    /// Row k is drawn at 40 + TournamentStep*k - scroll, and shows rank k+1.
    /// </summary>
    void TournamentGui()
    {
        GUILayout.BeginArea(new Rect(
            Screen.width * 16/100,
            Screen.height * 12/100,
            Screen.width -20,
            Screen.height - Screen.height * 20 / 100));

        // this is set to the size of the last friend + scrollPosition,
        // so it determines how far the scroll view can scroll
        Rect lastRect = new Rect();

        if (scores == null)
        {
            GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 2, 200, 100), "Loading...");
        }
        else
        {
            // draw each score and their rank
            int k = 0;
            foreach (object obj in scores)
            {
                Dictionary<string, object> entry = (Dictionary<string, object>)obj;
                Dictionary<string, object> user = (Dictionary<string, object>)entry["user"];

                string name = ((string)user["name"]).Split(' ')[0] + "\n";
                string score =  " " + entry["score"];

                lastRect = new Rect(0, 50 + (TournamentStep * k) - scrollPosition.y, 100, 100);

                GUI.Label(new Rect(10, (40)+(TournamentStep * k) - scrollPosition.y, 30, 30), (k + 1) + ".");
                GUI.Label(new Rect(150, (40)+(TournamentStep*k) - scrollPosition.y, 300, 100), name);
                GUI.Label(new Rect(270, (40)+(TournamentStep * k) - scrollPosition.y, 300, 50), score);

                Texture tex;
                if (friendImages.TryGetValue((string)user["id"], out tex))
                {
                    GUI.DrawTexture(new Rect(40, (10)+(TournamentStep * k) - scrollPosition.y, 85, 85), tex);
                }

                k++;
                // Taken after the increment, so the rank is 1-based. It is set only while still 0, and
                // ScoresCallback clears it for each new list.
                if (FB.UserId == (string)user["id"] && playerRank == 0)
                {
                    playerRank = k;
                }
            }
            friendCount = k;
        }

        // Adds the scroll back to give the content's full height. For 5 rows of step 100: 50 + 400
        // + 100 = 550. With no scores it equals scrollPosition.y.
        tournamentLength = lastRect.y + lastRect.height + scrollPosition.y;

        GUILayout.EndArea();

    }
	
    void appRequestCallback(FBResult result)
    {
        if (result != null)
        {
			Dictionary<string,object> responseObject = Json.Deserialize(result.Text) as Dictionary<string,object>;
			object buff = 0;
			// A cancelled request shows nothing; a sent one shows the banner.
			if(responseObject.TryGetValue("cancelled",out buff)){
			}
			else if (responseObject.TryGetValue ("request", out buff))
			{
				AddPopupMessage("Request Sent", ChallengeDisplayTime);
			}
			
        }
    }


   
    IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback)
    {

        WWW www = new WWW(url);
        yield return www;
        // The callback always runs after the download. Receivers check for a null texture.
        callback(www.texture);
    }

    /// <summary>
    /// Wrapper to load a picture from the Facebook API with a
    /// WWW call in the form of a coroutine.
    /// </summary>
    /// <param name="callback">Callback to handle the resulting Texture2D</param>
    void LoadPictureAPI(string url, LoadPictureCallback callback)
    {
        // Two steps: a Graph call to resolve the image URL, then the download. On a Graph error
        // the callback is never invoked.
        FB.API(url, HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                Util.LogError(result.Error);
                return;
            }

            var imageUrl = Util.DeserializePictureURLString(result.Text);
            StartCoroutine(LoadPictureEnumerator(imageUrl, callback));
        });
    }

    /// <summary>
    /// Wrapper to load a picture from a URL with a
    /// WWW call in the form of a coroutine.
    /// </summary>
    /// <param name="callback">Callback to handle the resulting Texture2D</param>
    void LoadPictureURL(string url, LoadPictureCallback callback)
    {
        StartCoroutine(LoadPictureEnumerator(url, callback));
    }
}
