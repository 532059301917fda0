using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// A run, the world, pickups, game over, pause, after a run.
public class RunTests : GameTest {
	static PlayerController P { get { return Find<PlayerController> (); } }
	static EnvironmentController Env { get { return Find<EnvironmentController> (); } }
	/// <summary>
	/// Host.Objects is searched by name so that inactive objects are found too, as the activeSelf
	/// checks need.
	/// </summary>
	static GameObject Ui (string name) { return Host.Objects.First (g => g.name == name); }
	static float Y (GameObject g) { return g.transform.position.y; }

	static void Run () {
		Play.Start (1);
		Do ("call UIController.TapToPlay", "call UIController.CloseHowToPlay", "call UIController.TapToPlay", "frames 1");
	}
	/// <summary>
	/// Two taps ten frames apart, then a landing, put both penguins on the next platform.
	/// </summary>
	static void BothLand () { Do ("tap 360 400", "frames 10", "tap 360 400", "land"); }

	[Fact]
	public void TiltWalksTheLeaderATapJumpsAndBothLandingHigherMovesTheWorld () {
		Run ();
		GameObject a = P.char1, b = P.char2;
		Assert.Equal ("cute penguin(Clone)", a.name);
		Assert.Equal (a.name, b.name);
		Do ("tilt 1 60");
		// Tilting at 1 for 60 frames walks the leader to about 2.85; the other follows 0.2 to its
		// right.
		Assert.InRange (a.transform.position.x, 2.8f, 2.9f);
		Assert.Equal (a.transform.position.x + 0.2f, b.transform.position.x, 3);
		Do ("tilt 0 1", "down 360 400", "frames 3");
		Assert.True (a.GetComponent<Animator> ().GetBool ("preferJump"));
		// Holding down alone does not jump: the leader is still at ground height 0.3.
		Assert.Equal (0.3f, Y (a), 3);
		var piece = Env.backGrounds.First (g => g != null && !g.GetComponent<BackGroundLooper> ().cloud);
		float pieceY = Y (piece), firstY = Y (Env.iceBergs[1]);
		int count = Env.iceBergs.Count;
		Do ("up", "frames 10");
		Assert.True (Y (a) > 0.5f);
		Do ("tap 360 400", "land");
		Assert.Equal (1, Control.score);
		Assert.Equal (1, Control.jumpCount);
		// One move lowers every platform by 2.4, the spacing; iceBergs[7] starts at 7 * 2.4 =
		// 16.8.
		Assert.Equal (firstY - 2.4f, Y (Env.iceBergs[1]), 3);
		Assert.True (Y (piece) < pieceY);
		Assert.Equal (count + 1, Env.iceBergs.Count);
	}

	[Fact]
	public void ScoringNeedsBothPenguinsOnAHigherPlatform () {
		Run ();
		Do ("tap 360 400", "land");
		Assert.Equal (0, Control.score);
		// One penguin higher only sets passScore to 0.5; the second landing scores. Landing back
		// scores nothing and resets it to 0.
		Assert.Equal (0.5f, Control.passScore);
		Do ("tap 360 400", "land back", "tap 360 400", "land");
		Assert.Equal (1, Control.score);
		Do ("tap 360 400", "land back", "frames 10");
		Assert.Equal (1, Control.score);
		Assert.Equal (0f, Control.passScore);
	}

	[Theory]
	[InlineData ("tap 360 1100")]
	[InlineData ("call PauseGame.Play", "tap 360 400", "call PauseGame.Play", "frames 130")]
	[InlineData ("hit roller", "tap 360 400")]
	public void NoJumpFromTheTopOfTheScreenWhilePausedOrAfterTheRun (params string[] lines) {
		Run ();
		Do (lines);
		Do ("frames 10");
		Assert.All (new[] { P.char1, P.char2 }, p => { Assert.True (p.GetComponent<PinguController> ().grounded); Assert.Equal (0.3f, Y (p), 3); });
	}

	[Fact]
	public void EightPlatformsOfTheEnvironmentAndWhatTheySpawn () {
		Play.Start (1);
		var env = Env;
		Assert.Equal (8, env.iceBergs.Count);
		Assert.All (env.iceBergs.Take (2), s => Assert.Equal ("start platform(Clone)", s.name));
		// Only the two start platforms are flagged as first.
		Assert.Equal (new[] { true, true, false, false, false, false, false, false }, env.iceBergs.Select (s => s.GetComponent<StepBasic> ().first));
		Assert.Equal (16.8f, Y (env.iceBergs[7]), 3);
		int e = Control.currentEnvironmentIndex;
		Assert.Equal (2, e);
		// Platform sprite names end with the environment index, 2 by default.
		Assert.All (env.iceBergs.Select (s => s.GetComponent<SpriteRenderer> ()).Where (r => r != null), r => Assert.EndsWith (e.ToString (), r.sprite.name));
		Assert.Equal ("background2", env.BG.GetComponent<SpriteRenderer> ().sprite.name);
		Do ("call UIController.TapToPlay", "frames 600");
		var names = Host.Objects.Select (g => g.name).ToList ();
		foreach (var n in new[] { "snow(Clone)", "snow roller(Clone)", "bird(Clone)", "floe(Clone)", "bush(Clone)", "guide(Clone)", "snowball(Clone)" })
			Assert.Contains (n, names);
		Assert.Equal (2, names.Count (n => n == "floe(Clone)"));
		Assert.All (Host.Objects.Select (g => g.GetComponent<BackGroundLooper> ()).Where (l => l != null && !l.cloud && l.name != "BackStart"), l => Assert.Equal (e, l.environmentIndex));
	}

	[Fact]
	public void ASavedEnvironmentTheCharacterDoesNotAllowGivesWayToOneItDoes () {
		Play.Start (0);
		// Character 0 is limited to environments 2 and 3, so the saved 0 must be replaced.
		Control.allCharacters[0].GetComponent<PinguController> ().environmentIndex = new[] { 2, 3 };
		Control.currentEnvironmentIndex = 0;
		Control.Save ();
		Do ("call Settings.StartGame", "frames 2");
		Assert.Contains (Control.currentEnvironmentIndex, new[] { 2, 3 });
		Assert.Equal ("background" + Control.currentEnvironmentIndex, Env.BG.GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void EachMoveDownAddsOnePlatformNeverAFourthOfAKindAndShortensTheSpawnDelay () {
		Play.Start (1);
		var env = Env;
		Assert.Equal (3f, env.limit);
		var seen = new HashSet<GameObject> (env.iceBergs);
		var kinds = env.iceBergs.Skip (2).Select (s => s.name).ToList ();
		for (int i = 0; i < 400; i++) {
			Control.move = true; // what both penguins landing higher sets
			Play.Frames (1);
			var added = env.iceBergs.Where (seen.Add).ToList ();
			Assert.Single (added);
			kinds.Add (added[0].name);
			// The spawn limit starts at 3 and the first move takes it to 2.95; after 400 moves it
			// has reached 1.
			if (i == 0) Assert.Equal (2.95f, env.limit, 4);
		}
		Assert.Equal (1f, env.limit);
		int run = 1, longest = 1;
		// run counts equal names in a row; no kind may appear four times running.
		for (int i = 1; i < kinds.Count; i++) longest = Math.Max (longest, run = kinds[i] == kinds[i - 1] ? run + 1 : 1);
		Assert.Equal (3, longest);
	}

	[Fact]
	public void TheMotionAndEffectScriptsRunOnTheirObjects () {
		Run ();
		var cloud = Find<CloudMovement> ();
		var step = Find<StepMoving> ();
		var tree = Find<StepMoveDown> ();
		var sea = Find<LoopingBG> ();
		float cx = cloud.transform.position.x, sx = step.transform.position.x;
		var tilt = Find<IceRotatable> ();
		tilt.transform.rotation = Quaternion.Euler (0, 0, 10); // as a penguin's weight would tip it
		Do ("frames 120");
		Assert.NotEqual (cx, cloud.transform.position.x);
		Assert.NotEqual (sx, step.transform.position.x);
		// uvOffset is read by reflection, so renaming that private field breaks this check.
		Assert.True (((Vector2)typeof (LoopingBG).GetField ("uvOffset", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (sea)).x > 0);
		// The tipped ice is back level within 120 frames.
		Assert.Equal (0f, tilt.transform.rotation.eulerAngles.z, 1);
		Assert.Equal (0.5f, Host.Objects.First (g => g.name == "snow(Clone)").GetComponent<ParticleSystem> ().startSpeed);
		BothLand ();
		Assert.Equal (Y (tree.parent), Y (tree.gameObject), 3);
		Assert.Contains (Host.Objects, g => g.name == "blast2(Clone)");
		Do ("hit fish", "hit godfish", "hit snowball");
		Assert.Equal (16, Host.Objects.First (g => g.name == "god effect(Clone)").GetComponent<ParticleRenderer> ().sortingOrder);
		string[] effects = { "blast2(Clone)", "fish effect(Clone)", "god effect(Clone)", "crack sound(Clone)", "broken snowball(Clone)" };
		Assert.All (effects, n => Assert.Contains (Host.Objects, g => g.name == n));
		// After 200 more frames every spawned effect has been removed.
		Do ("frames 200");
		Assert.DoesNotContain (Host.Objects, g => effects.Contains (g.name));
	}

	[Fact]
	public void TheHowToPlayBirdsWalkByTiltAndTheShortCoinsCharacterIsGrey () {
		Play.Start (1);
		Do ("call UIController.HowToPlay", "tilt 1 30", "call PlaySound.Sound");
		var move = Find<PlayerMovement> ();
		Assert.True (move.movingLeader);
		Assert.InRange (move.pingu2.transform.position.x, 3f, 3.2f);
		// pingu1 trails the leader by 0.23 and PosFollow tracks pingu1.
		Assert.Equal (move.pingu2.transform.position.x - 0.23f, move.pingu1.transform.position.x, 3);
		Assert.Equal (move.pingu1.transform.position.x, Find<PosFollow> ().transform.position.x, 3);
		Assert.Equal (360f, move.pingu2.GetComponent<Animator> ().speed); // the walk plays at tilt times JumpPath's speed
		Assert.True (Find<PlaySound> ().audio.isPlaying);
		Do ("call UIController.CloseHowToPlay", "call UIController.TapToPlay", "hit roller", "frames 100");
		Assert.All (Find<GreyScaleTest> ().GetComponentsInChildren<SpriteRenderer> (), r => Assert.Equal ("greyScale", r.material.shader.name));
	}

	[Fact]
	public void PickupsAddCoinsPointsAndGodModeWithTheHelmet () {
		Run ();
		Do ("hit coin");
		Assert.Equal (1, Control.coins);
		Assert.Equal (1, Control.coins1);
		Do ("hit fish");
		// A fish gives 10 points and a god fish 10 more. While god mode lasts, a snowball does not
		// end the run.
		Assert.Equal (10, Control.score);
		Assert.Equal (1, Control.collectCount);
		Do ("hit godfish", "frames 30");
		Assert.Equal (20, Control.score);
		Assert.True (Control.collectCount > 1);
		Assert.True (Find<GeneralController> ().godMode);
		Assert.True (P.char1.GetComponent<JumpPath> ().helmet.activeSelf);
		Do ("hit snowball");
		Assert.False (Control.gameOver);
	}

	[Theory]
	[InlineData ("hit snowball")]
	[InlineData ("hit roller")]
	[InlineData ("hit haalt")]
	[InlineData ("fall")]
	[InlineData ("tap 360 400", "land", "fall")]
	public void EachHazardEndsTheRun (params string[] lines) {
		Run ();
		Do (lines);
		Assert.True (Control.gameOver);
	}

	[Fact]
	public void EscapesCountAndTheScreenShowsAfterOneAndAHalfSeconds () {
		Run ();
		Do ("pass snowball");
		Assert.Equal (1, Control.escapeFromBouncingBall);
		BothLand ();
		// 1.5 s at 60 frames is 90 frames, so the screen is hidden at 85 and shown at 95.
		Do ("hit roller", "frames 85");
		Assert.False (Ui ("GameOverScreen").activeSelf);
		Do ("frames 10");
		Assert.True (Ui ("GameOverScreen").activeSelf);
		Assert.Equal ("1", Ui ("ScoreValue").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal ("1", Ui ("BestValue").GetComponent<UnityEngine.UI.Text> ().text);
		Do ("call GameOverScreen.Retry", "call UIController.TapToPlay", "hit roller", "frames 100");
		Assert.Equal (1, Control.highScore);
		Control.highScore = 0;
		// highScore is cleared before Load, so 1 afterwards shows it was saved.
		Control.Load ();
		Assert.Equal (1, Control.highScore);
	}

	[Theory]
	[InlineData (150, "WinChar")]
	[InlineData (50, "WinCharRemaining")]
	public void TheWinButtonFollowsTheCoins (int coins, string win) {
		Run ();
		Control.coins = coins;
		Do ("hit roller", "frames 100");
		Assert.True (Ui (win).activeSelf);
		Assert.False (Ui (win == "WinChar" ? "WinCharRemaining" : "WinChar").activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndASecondPressCountsDown () {
		Run ();
		Do ("call PauseGame.Play", "frames 30");
		Assert.Equal (0f, Time.timeScale);
		// The second press starts a countdown that keeps time stopped and ignores Escape; about 70
		// frames later time runs again.
		Do ("call PauseGame.Play", "frames 60", "key Escape");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Find<PauseGame> ().counter);
		Do ("frames 70");
		Assert.Equal (1f, Time.timeScale);
		Assert.Same (Find<PauseGame> ().pause, Find<PauseGame> ().GetComponent<UnityEngine.UI.Image> ().sprite);
		Do ("call PauseScreen.Resume", "frames 60");
		Assert.True (Find<PauseScreen> ().counter);
		// Resume's countdown runs with time already at 1; once it ends, Escape pauses again.
		Assert.Equal (1f, Time.timeScale);
		Do ("frames 70");
		Assert.False (Find<PauseScreen> ().counter);
		Do ("key Escape");
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void RetryRateAndShare () {
		Run ();
		BothLand ();
		Do ("hit roller", "frames 100", "call GameOverScreen.Rate", "call GameOverScreen.ShareAndroid");
		Assert.Contains ("OpenURL: http://stickyjump.example/sj", Host.Logged);
		// The screenshot name is relative, so it is written under the persistent data folder.
		Assert.True (File.Exists (Path.Combine (saves, "screenshot.png")));
		Assert.Contains (Host.Logged, l => l.Contains ("extra.TEXT, Hey!! I scored 1"));
		Assert.Contains (Host.Logged, l => l.EndsWith ("startActivity(android.content.Intent())"));
		Do ("call GameOverScreen.Retry");
		Assert.False (Control.gameOver);
		Assert.Equal (0, Control.score);
		Assert.True (Ui ("StartScreen").activeSelf);
	}

	[Fact]
	public void ForestRollersAndSpidersASpiderTurnsAtEachLimitAndWalksItsWay () {
		Play.Start (0);
		Control.avialableCharacter = new List<int> { 0, 29 }; // the tiger, of the forest, selected
		Control.indexOfCharacter = 1;
		Control.Save ();
		Do ("call Settings.StartGame", "frames 2");
		Assert.Equal (0, Control.currentEnvironmentIndex);
		var enemies = Host.Objects.Where (g => g.GetComponent<EnemySpikeRoller> () != null).Select (g => g.name).Distinct ();
		Assert.Equal (new[] { "roller(Clone)", "spider(Clone)" }, enemies.OrderBy (n => n));
		var s = Find<Enemy> ();
		// The spider starts turned 180 about y.
		Assert.Equal (180f, s.transform.rotation.eulerAngles.y, 1);
		float x = s.transform.position.x, vx = s.rigidbody2D.velocity.x;
		Play.Frames (1);
		// In one frame at 60 per second the spider moves by its velocity less its own speed,
		// divided by 60.
		Assert.Equal (x + (vx - s.speed) / 60f, s.transform.position.x, 4);
		var step = s.transform.parent.GetComponent<StepBasic> ();
		// Placing it at the limit ahead of it must make it turn to 0.
		s.transform.position = (x > 0 ? step.leftLimit : step.rightLimit).transform.position; // walked across
		Play.Frames (1);
		Assert.Equal (0f, s.transform.rotation.eulerAngles.y, 1);
		// A roller on the right keeps the speed its platform leaves it, as one on the left does.
		var r = (GameObject)UnityEngine.Object.Instantiate (Assets.Prefabs["roller"], new Vector3 (2, 5, 0), Quaternion.identity);
		Play.Frames (1);
		// A roller dropped on the right at x 2 still moves left at 1; once the platform sets (-1,
		// 0), that speed is kept.
		Assert.Equal (new Vector2 (-1, -9.81f), r.rigidbody2D.velocity);
		r.rigidbody2D.velocity = new Vector2 (-1, 0);
		Play.Frames (1);
		Assert.Equal (new Vector2 (-1, 0), r.rigidbody2D.velocity);
	}
}
