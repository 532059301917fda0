/*
 * Checks the Google Play Games sign-in, achievement reports and leaderboard posts, and the
 * Facebook friends board's ranking, sharing, scrolling and sign-out, against the PlayGamesPlatform
 * and FacebookAccount state each test sets up and reads. Friends adds name and score pairs. Labels
 * collects every label drawn this frame, and Rows and Ranks rebuild the board's text from it. The
 * constructor clears the board's static profile so each test loads its own.
 */
using System.Collections.Generic;
using System.Linq;
using Facebook;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

// Google Play Games and the Facebook friends board.
public class SocialTests : GameTest {
	const string Board = "LEADERBOARD_ID";
	static PlayGamesPlatform Gpg { get { return PlayGamesPlatform.Instance; } }

	public SocialTests () {
		// The board's profile is static in the game: forget the one an earlier test loaded.
		GameStateManager.Username = null;
		GameStateManager.UserTexture = null;
	}

	static void StartRun () {
		Do ("call UIController.TapToPlay", "call UIController.CloseHowToPlay", "call UIController.TapToPlay");
	}

	/// <summary>
	/// Reads the pairs as name then score and uses the lower-cased name as the id, e.g. ("Ana", 30)
	/// gives the id "ana".
	/// </summary>
	static void Friends (params object[] nameScore) {
		for (int i = 0; i < nameScore.Length; i += 2)
			FacebookAccount.Friends.Add (new FacebookFriend (((string)nameScore[i]).ToLower (), (string)nameScore[i], (int)nameScore[i + 1]));
	}

	static List<string> Labels () {
		return Host.Gui.Where (e => e.Kind == "Label").Select (e => e.Text.Trim ()).ToList ();
	}

	// The board's rows drawn this frame: "rank name score".
	static string Rows () {
		var l = Labels ();
		// A label ending in "." starts a row and is joined with the next two; stopping two short
		// of the end keeps l[i + 2] in range. For example, "1.", "Zed", "40" gives "1. Zed 40",
		// and no labels give "".
		return string.Join ("|", Enumerable.Range (0, System.Math.Max (0, l.Count - 2)).Where (i => l[i].EndsWith (".")).Select (i => l[i] + " " + l[i + 1] + " " + l[i + 2]));
	}

	/// <summary>
	/// Gives the first and last rank drawn, which shows the visible stretch of a long board; First
	/// throws when no rank is drawn.
	/// </summary>
	static string Ranks () {
		var r = Labels ().Where (t => t.EndsWith (".")).ToList ();
		return r.First () + " " + r.Last ();
	}

	[Fact]
	public void GooglePlayGamesSignsInReportsTheRunOnceAndPostsTheBest () {
		Play.Start (1);
		Do ("call GPS.LogIn");
		Assert.True (Control.loggedIn);
		StartRun ();
		// Five coins and five fish bring coins1 to 5 and report two achievements at 100 each, and
		// the best of 50 is posted.
		Do ("hit coin", "hit coin", "hit coin", "hit coin", "hit coin", "hit fish", "hit fish", "hit fish", "hit fish", "hit fish",
			"hit snowball", "frames 100", "call GPS.PostHighScore", "call GPS.ShowLeaderBoard", "call GPS.ShowAchievement", "call GPS.Logout");
		Assert.Equal (5, Control.coins1);
		Assert.Equal (new[] { "ACHIEVEMENT_BRONZE_MINER_ID", "ACHIEVEMENT_I_CAN_KEEP_ID" }, Gpg.Achievements.Keys.OrderBy (k => k));
		Assert.Equal (2, Host.Logged.Count (l => l.Contains ("progress 100")));
		Assert.Equal (50, Gpg.Scores[Board]["player"]);
		Assert.Contains ("Google Play Games: leaderboard LEADERBOARD_ID shown", Host.Logged);
		Assert.Contains ("Google Play Games: leaderboards shown", Host.Logged);
		Assert.Contains ("Google Play Games: achievements shown", Host.Logged);
		Assert.False (Social.localUser.authenticated);
	}

	[Fact]
	public void TheFacebookBoardRanksTheRunSharesTheRankAndTheBackKeySignsOut () {
		FacebookAccount.FirstName = "Zed";
		Friends ("Ana", 30);
		Play.Start (1);
		Do ("call LeaderBoard.FBLogin");
		StartRun ();
		// Four fish give Zed 40 over Ana's 30, so Share captions rank 1; the popup is gone 130
		// frames later.
		Do ("hit fish", "hit fish", "hit fish", "hit fish", "hit snowball", "frames 100", "call LeaderBoard.Show", "frames 5");
		var lb = Find<LeaderBoard> ();
		Assert.Equal ("Zed", GameStateManager.Username);
		Assert.NotNull (GameStateManager.UserTexture);
		Assert.Equal ("1. Zed 40|2. Ana 30", Rows ());
		Assert.True (lb.leaderboard.activeSelf);
		Do ("call LeaderBoard.Share", "call LeaderBoard.AddPopupMessage Shared! 2");
		Assert.Equal ("hey i ranked 1 in sticky jump game", FacebookAccount.Posts.Single ().LinkCaption);
		Assert.Contains ("Shared!", Labels ());
		Do ("frames 130");
		Assert.DoesNotContain ("Shared!", Labels ());
		// A new scores list ranks the player anew: Share posts the rank the board draws.
		Friends ("Bo", 50, "Cy", 45);
		Do ("call GameOverScreen.Retry", "frames 5", "call LeaderBoard.Share");
		Assert.Equal ("1. Bo 50|2. Cy 45|3. Ana 30|4. Zed 0", Rows ());
		Assert.Equal ("hey i ranked 4 in sticky jump game", FacebookAccount.Posts.Last ().LinkCaption);
		// Hide clears the drawn board, and Escape then signs out of Facebook.
		Do ("call LeaderBoard.Hide", "key Escape");
		Assert.Equal ("", Rows ());
		Assert.False (lb.leaderboard.activeSelf);
		Assert.False (FB.IsLoggedIn);
	}

	[Theory]
	[InlineData (24, 4, 4, 19, "")]
	[InlineData (25, 5, 5, 20, "BRONZE_MINER FIRST_STEP I_CAN_KEEP RUSHER")]
	[InlineData (6000, 100, 8000, 8000, "AIR_BALLOON BRONZE_MINER ESCAPE_ARTIST FANCY_DASH FAST_FURIOUS FIRST_STEP GOLD_MINER I_CAN_KEEP KEEPER_OF_THE_NATURE LETS_SPEND_COINS RUSHER SILVER_MINER TEAM_WORK TIME_TO_FEED UNTOUCHABLE ZOO")]
	public void TheAchievementsReportedAreThoseWhoseThresholdsTheCountersMeet (int jumps, int collected, int coins, int escapes, string expected) {
		Play.Start (1);
		Do ("call GPS.LogIn");
		Control.jumpCount = jumps;
		Control.collectCount = collected;
		Control.coins1 = coins;
		Control.escapeFromBouncingBall = escapes;
		StartRun ();
		Do ("hit snowball");
		// Substring drops "ACHIEVEMENT_" (12 characters) and "_ID" (3), e.g.
		// "ACHIEVEMENT_RUSHER_ID" (21) keeps 6 characters, "RUSHER".
		Assert.Equal (expected, string.Join (" ", Gpg.Achievements.Keys.Select (k => k.Substring (12, k.Length - 15)).OrderBy (k => k)));
	}

	[Fact]
	public void TheReportIsSpentOnceALevelEvenWhenSignedOut () {
		Play.Start (1);
		Control.collectCount = 5;
		StartRun ();
		// The game over comes while signed out, so nothing is reported, neither after the later
		// sign-in nor after Retry; the next game over, now signed in, reports I_CAN_KEEP from
		// collectCount 5.
		Do ("hit snowball", "call GPS.LogIn", "frames 100");
		Assert.Empty (Gpg.Achievements);
		Do ("call GameOverScreen.Retry", "frames 2");
		Assert.Empty (Gpg.Achievements);
		StartRun ();
		Do ("hit snowball");
		Assert.Equal (new[] { "ACHIEVEMENT_I_CAN_KEEP_ID" }, Gpg.Achievements.Keys);
	}

	[Theory]
	[InlineData (80, true, "leaderboards shown")]
	[InlineData (30, true, "score 50 on LEADERBOARD_ID|leaderboard LEADERBOARD_ID shown")]
	[InlineData (30, false, "score 50 on LEADERBOARD_ID refused: not signed in")]
	public void PostHighScorePostsOnlyABestAboveThePlayersEntryOnTheBoard (long onBoard, bool signedIn, string expected) {
		Play.Start (1);
		Gpg.Scores[Board] = new Dictionary<string, long> { { "player", onBoard }, { "ana", 99 } };
		Control.highScore = 50;
		if (signedIn) Do ("call GPS.LogIn");
		// LoadHighScore reads the player's entry. An entry of 80 beats the best of 50, so the
		// boards are only shown. Against 30 the score is posted and that board shown, or refused
		// when signed out.
		Do ("call GPS.LoadHighScore");
		Host.Logged.Clear ();
		Do ("call GPS.PostHighScore");
		Assert.Equal (expected, string.Join ("|", Host.Logged.Select (l => l.Replace ("Google Play Games: ", ""))));
	}

	[Theory]
	[InlineData (10, 50, 50, "1. Player 50|2. Ana 30|3. Bo 7", 50)]
	[InlineData (20, 5, 10, "1. Ana 30|2. Player 20|3. Bo 7", 20)]
	[InlineData (20, 5, 60, "1. Ana 30|2. Player 20|3. Bo 7", 60)]
	public void TheScoresComeHighestFirstWithTheOwnEntryRaisedToTheGamesScore (long server, int score, int best, string rows, int bestAfter) {
		FacebookAccount.Score = server;
		Friends ("Bo", 7, "Ana", 30);
		Play.Start (1);
		Control.score = score;
		Control.highScore = best;
		// The own row shows the higher of the server score and the run's score, and highScore
		// rises to it only when lower. For example, server 20, score 5 and best 10 give a row of
		// 20 and a best of 20.
		Do ("call LeaderBoard.FBLogin", "call LeaderBoard.Show", "frames 5");
		Assert.Equal (rows, Rows ());
		Assert.Equal (bestAfter, Control.highScore);
	}

	[Fact]
	public void BackInTheMenuTheScoresAreAskedAgainAndALongBoardScrollsBetweenItsEnds () {
		Play.Start (0);
		// Alone, the player is the only row. Back in the menu with 14 friends the board holds 15
		// rows, drawn 10 at a time: a downward drag shows ranks 6 to 15 and an upward one ranks 1
		// to 10.
		Do ("call LeaderBoard.FBLogin", "call LeaderBoard.Show", "frames 5");
		Assert.Equal ("1. Player 0", Rows ());
		Do ("call LeaderBoard.Hide");
		Friends ("Ana", 30, "Bo", 29, "Cy", 28, "Di", 27, "Ed", 26, "Fay", 25, "Gus", 24, "Hal", 23, "Ivy", 22, "Jo", 21, "Kim", 20, "Lu", 19, "Max", 18, "Ned", 17);
		Do ("call Settings.StartGame", "frames 5", "call LeaderBoard.Show");
		Assert.Equal ("1. 10.", Ranks ());
		Do ("drag 360 300 360 1200");
		Assert.Equal ("6. 15.", Ranks ());
		Do ("drag 360 1200 360 300");
		Assert.Equal ("1. 10.", Ranks ());
	}
}
