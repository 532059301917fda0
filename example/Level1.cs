/*
 * Builds the run scene in four passes after the persistent controller: the world, the UI, the
 * first-time guide and the slot machine. Every Make here happens outside a prefab build, so the
 * pending list fills in this order and the world's controllers wake before the UI made after them.
 * Panel and Button add a RectTransform or a child label named after the object plus " Text".
 * BuildUI then wires UIController's fields to those screens and buttons and hands several of them
 * to other behaviours.
 */
using UnityEngine;
using UnityEngine.UI;
using static Assets;

// Level 1 as its scene would hold it: the menu, the run, the game over, the gifts and machines,
// ads, Google Play Games and Share. Objects are made in the order their Start must run.
public static partial class Level1 {
	public static void Build () {
		AddGameController ();
		BuildWorld ();
		BuildUI ();
		BuildGuide ();
		BuildSlotMachine ();
	}

	static GameObject Panel (GameObject parent, string name, bool active, string text = null) {
		var g = Make (name, parent, active);
		g.AddComponent<RectTransform> ();
		if (text != null) Label (g, name + " Text", text);
		return g;
	}
	/// <summary>
	/// Inside Level1 the name Button resolves to this helper rather than the imported one, so
	/// Assets' version has to be called by its full name, as for PauseButton. A null text leaves
	/// the button without a label.
	/// </summary>
	static GameObject Button (GameObject parent, string name, string text, bool active = true) {
		var g = Assets.Button (parent, name, active);
		if (text != null) Label (g, name + " Text", text);
		return g;
	}

	static void BuildUI () {
		var canvas = Make ("Canvas");
		canvas.AddComponent<RectTransform> ();
		var ui = Make ("UIController");
		var u = Add<UIController> (ui);
		Sound (ui, "click");

		// Only the start screen and the HUD start active; pause, how-to-play, leaderboard,
		// achievements and game over are made inactive.
		u.gameStartScreen = Panel (canvas, "StartScreen", true, "Title");
		u.tapToPlayButton = Button (u.gameStartScreen, "TapToPlay", "Tap to play");
		u.howToPlayButton = Button (u.gameStartScreen, "HowToPlayButton", null);
		u.leaderBoardButton = Button (u.gameStartScreen, "LeaderBoardButton", null);
		u.shopButton = Button (u.gameStartScreen, "ShopButton", null);
		u.SoundButton = Button (u.gameStartScreen, "SoundButton", null);
		var sw = Add<SoundLogoSwitch> (u.SoundButton);
		sw.soundOn = Sprite ("sound on");
		sw.soundOff = Sprite ("sound off");

		u.uWhileGameObject = Panel (canvas, "HUD", true);
		// The three HUD labels share the Coins behaviour, each with exactly one flag set to pick
		// what it shows.
		Add<Coins> (Label (u.uWhileGameObject, "CoinsText", "").gameObject).coins = true;
		Add<Coins> (Label (u.uWhileGameObject, "ScoreText", "").gameObject).points = true;
		Add<Coins> (Label (u.uWhileGameObject, "TopText", "").gameObject).highScore = true;
		Button (u.uWhileGameObject, "AchievementsButton", null);

		u.pauseButton = Assets.Button (canvas, "PauseButton", false);
		var pg = Add<PauseGame> (u.pauseButton);
		pg.myskin = new GUISkin ();
		pg.pause = Sprite ("pause");
		pg.play = Sprite ("play");
		// Both pause behaviours share one GUISkin instance: PauseScreen gets the one made for
		// PauseGame.
		Add<PauseScreen> (u.pauseButton).myskin = pg.myskin;

		u.howToPlay = Panel (canvas, "HowToPlay", false, "Tilt to walk, tap to jump. Land both penguins on a higher ice.");
		Button (u.howToPlay, "CloseHowToPlay", null);
		u.leaderBoard = Panel (canvas, "LeaderBoard", false, "Google Play Games");
		foreach (var b in new[] { "LogIn", "ShowLeaderBoard", "ShowAchievement", "PostHighScore", "Logout", "CloseLeaderBoard", "FacebookLogin", "FacebookBoard" })
			Button (u.leaderBoard, b, null);
		u.achievements = Panel (canvas, "Achievements", false, "Achievements");
		// The three sub-panels are made active, so they appear whenever the Achievements panel is
		// shown.
		Add<Achievements> (u.achievements).panel = new[] { Panel (u.achievements, "Jumps", true), Panel (u.achievements, "Collected", true), Panel (u.achievements, "Escaped", true) };
		Button (u.achievements, "CloseAchievements", null);

		var over = u.gameOverScreen = Panel (canvas, "GameOverScreen", false, "GAME OVER");
		Add<GameOverScreen> (over);
		Add<GameOverText> (Label (over, "ScoreValue", "").gameObject);
		Add<GameOverText> (Label (over, "BestValue", "").gameObject).highScore = true;
		Button (over, "Retry", null);
		Button (over, "Rate", null);
		Button (over, "Share", null);
		u.freeGiftButton = Button (over, "FreeGiftButton", "Free gift", false);
		u.freeGiftButton.GetComponent<Button> ().onClick.AddListener (u.WinAGift);
		u.freeGiftIn = Panel (over, "FreeGiftCountdown", false);
		var fi = Add<FreeGiftIn> (u.freeGiftIn);
		// FreeGiftIn writes to a Text on the countdown panel itself, not to a child label, and
		// keeps a reference back to the UIController.
		fi.text = Add<Text> (u.freeGiftIn);
		fi.controller = u;
		u.winChar = Button (over, "WinChar", "Win a character", false);
		u.winCharRemaining = Panel (over, "WinCharRemaining", false);
		Add<CoinsRemaining> (u.winCharRemaining).text = Label (u.winCharRemaining, "Remaining", "");
		// This has to run after WinCharRemaining exists, because the locked character is parented
		// under it.
		BuildHowToPlay (u.howToPlay, u.winCharRemaining);
		// The video button is kept in a local and given to the ads behaviour further down,
		// together with the game-over screen.
		var earn = Button (over, "EarnToWatch", "Watch a video: 20 coins", false);
		Add<TurnOnNoti> (Panel (over, "NotificationDialog", true, "Turn on notifications for free gifts?"));

		u.takeAGift = Button (canvas, "TakeAGift", "Take a gift", false);
		// Taking the gift schedules the next one and hides the gift button (FreeGiftIn shows it again).
		u.takeAGift.GetComponent<Button> ().onClick.AddListener (() => { u.NotificationController (); u.freeGiftButton.SetActive (false); });
		u.additionalGift = Button (u.takeAGift, "AdditionalGift", null);
		u.backFromFreeGiftButton = Button (canvas, "BackFromGift", null, false);
		u.playfromFreeGift = Button (canvas, "PlayFromGift", "Play", false);
		u.pressAgainToQuit = Label (canvas, "PressAgainToQuit", "Press again to quit", false).gameObject;
		Label (canvas, "GiftText", "");
		Label (canvas, "Free Gift In", "");
		Label (canvas, "giftTextForAds", "");
		var award = Make ("AwardWindow", canvas, false);
		Sound (award, "award");
		Add<GettingAchievement> (award);
		Add<DisableAwardWindow> (award);

		// Made through Prefab, so its children are built active and the object is cached under
		// "free gift"; later builds get the same instance until the next reset.
		u.freeGift = Prefab ("free gift", p => {
			Look (p, "gift box");
			Add<Animator> (p).speed = 1;
			Add<FreeGift> (p);
		});
		u.slotMachine = GiftMachinePrefab ();

		var ads = Add<RewardedVideoADs> (Make ("Ads"));
		ads.earnToWatch = earn;
		ads.gameOverScreen = over;
		ads.freeGift = Prefab ("ad gift", p => {
			Look (p, "ad gift");
			Add<Animator> (p);
			Add<GiftEffectForAds> (p);
		});
		Add<GPS> (Make ("GPS"));
		Add<Share> (Make ("Share"));
	}

	// The first-time guide: tilt right, then left (its sensors beside the start platform), then two taps.
	static void BuildGuide () {
		var g = Make ("FirstTimeGuide");
		var f = Add<FirstTimeGuide> (g);
		// The guide's parent field points at its own object, which holds the text, phone, hand and
		// sensors as children.
		f.parent = g;
		f.guide = Label (g, "GuideText", "");
		f.encourage = Label (g, "EncourageText", "", false);
		Add<DisableItSelf> (f.encourage.gameObject).duration = 1;
		f.phone = Make ("Phone", g);
		Look (f.phone, "phone");
		Add<Animator> (f.phone);
		f.hande = Make ("Hand", g);
		f.rightSensor = Sensor (g, "RightSensor", 2.2f);
		f.leftSensor = Sensor (g, "LeftSensor", -2.2f);
	}
	/// <summary>
	/// Sensors sit at y 0.3, the penguins' start height. The sign of x picks the flag, so
	/// RightSensor at 2.2 sets right only and LeftSensor at -2.2 sets left only.
	/// </summary>
	static GameObject Sensor (GameObject parent, string name, float x) {
		var s = Make (name, parent, x, 0.3f);
		Collider (s, true);
		var gs = Add<GuideSensor> (s);
		gs.right = x > 0;
		gs.left = x < 0;
		return s;
	}
}
