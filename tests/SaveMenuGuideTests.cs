/*
 * Checks that saved values come back after a restart and that a bad save file is refused with the
 * live values left as they were. It also checks the settings screen's tuning values and how the
 * menu, the sound toggle, the back key and the first-time guide behave. Menu starts level 0 and
 * presses Start; Run adds the steps that take a run past How to Play. Active and Label look
 * objects up by name, with Label giving null for an absent one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Saving, the settings, the menu, the first-time guide.
public class SaveMenuGuideTests : GameTest {
	static void Menu () {
		Play.Start (0);
		Do ("press Start", "frames 2");
	}
	static void Run () {
		Menu ();
		Do ("call UIController.TapToPlay", "call UIController.CloseHowToPlay", "call UIController.TapToPlay");
	}
	/// <summary>
	/// GameObject.Find skips inactive objects, so a name counts only while its object is active.
	/// </summary>
	static bool Active (string name) { return GameObject.Find (name) != null; }
	static string Label (string name) { var g = GameObject.Find (name); return g == null ? null : g.GetComponent<Text> ().text; }

	[Fact]
	public void SavedDataComesBackOnTheNextStart () {
		// The controller made at level 0 carries through Start: it stays the same instance, and
		// only one object holds a GameController.
		Play.Start (0);
		var first = Control;
		Do ("press Start", "frames 2");
		Assert.Same (first, Control);
		Assert.Single (Host.Objects, g => g.GetComponent<GameController> () != null);
		Do ("call UIController.TapToPlay", "call UIController.CloseHowToPlay", "call UIController.Sound", "call UIController.TapToPlay",
			"hit coin", "hit fish", "hit snowball", "frames 100");
		var c = Control;
		int best = c.highScore, coins = c.coins;
		Assert.True (best > 0 && coins > 0);
		// What no run of this test changes, saved as it is.
		c.currentEnvironmentIndex = 3; c.jumpCount = 6; c.escapeFromBouncingBall = 2; c.duration = 100;
		c.indexOfCharacter = 1; c.indexOfNotification = 1; c.avialableCharacter = new List<int> { 0, 7 };
		c.Save ();
		// Restart gives a new controller, so the values checked below come only from Load.
		Do ("restart");
		Assert.NotSame (first, Control);
		c = Control;
		c.Load (); // as level 1 does; level 1 then picks the environment of the character
		// coins1 and collectCount of 1 come from the single coin and fish, sound is off from the
		// Sound step, and enterFirstTime was cleared by closing How to Play.
		Assert.Equal ((best, coins, 1, 1, false, false), (c.highScore, c.coins, c.coins1, c.collectCount, c.soundController, c.enterFirstTime));
		Assert.Equal ((3, 6, 2, 1, 1), (c.currentEnvironmentIndex, c.jumpCount, c.escapeFromBouncingBall, c.indexOfCharacter, c.indexOfNotification));
		// duration may have moved up by at most 1 between Save and the read.
		Assert.InRange (c.duration, 100, 101);
		Assert.Equal (new[] { 0, 7 }, c.avialableCharacter);
		// How to Play was seen: the first TapToPlay of this start begins the run.
		Do ("press Start", "frames 2", "call UIController.TapToPlay");
		Assert.True (Control.gameStart);
	}

	[Theory]
	[InlineData (false, "Unexpected type in save data")]
	[InlineData (true, "SerializationException")]
	public void ABadSaveFileIsRefusedAndLeavesTheStateAsItWas (bool broken, string error) {
		Play.Start (1);
		Control.Save ();
		string file = Path.Combine (saves, "StickyBirdsPlayerData.dat");
		// Halving the file, e.g. 200 bytes to 100, breaks deserializing; the other case writes a
		// well-formed List<string> that Load refuses as the wrong type.
		if (broken) {
			byte[] b = File.ReadAllBytes (file);
			File.WriteAllBytes (file, b[..(b.Length / 2)]);
		} else
			using (var s = File.Create (file)) new BinaryFormatter ().Serialize (s, new List<string> { "x" });
		// These are set after the save so that any load which went through would overwrite them.
		Control.coins = 7;
		Control.highScore = 9;
		Host.Logged.Clear ();
		Do ("call GameController.Load");
		Assert.Equal ((7, 9), (Control.coins, Control.highScore));
		Assert.Contains (Host.Logged, l => l.StartsWith ("SerializationException") && l.Contains (error));
		Control.Save (); // the file was closed
	}

	[Fact]
	public void TheSettingsShowTheTuningValuesAndStartLoadsTheGame () {
		Play.Start (0);
		var names = new[] { "Ball time max", "Ball time min", "Time increase", "Point solo", "Point double", "Snow force min", "Snow force max", "Player speed" };
		// Label serves as the converter, reading each named text in order.
		Assert.Equal (new[] { "3", "1", "0.05", "1", "2", "150", "250", "10" }, Array.ConvertAll (names, Label));
		Do ("press Start");
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotNull (Find<UIController> ());
	}

	[Fact]
	public void TheMenuOpensHowToPlayOnceThenStartsTheRun () {
		Menu ();
		Do ("call UIController.TapToPlay");
		Assert.True (Active ("HowToPlay"));
		Assert.False (Active ("TapToPlay"));
		Assert.False (Control.gameStart);
		// The saved file says How to Play was seen.
		Control.enterFirstTime = true;
		Control.Load ();
		Assert.False (Control.enterFirstTime);
		Do ("call UIController.CloseHowToPlay");
		// Each panel hides the shop button, the sound button and the HUD while open and brings
		// them back when its Close step runs.
		foreach (var (open, panel) in new[] { ("LeaderBoard", "LeaderBoard"), ("Achievements", "Achievements") }) {
			Do ("call UIController." + open);
			Assert.True (Active (panel));
			Assert.False (Active ("ShopButton") || Active ("SoundButton") || Active ("HUD"));
			Do ("call UIController.Close" + open);
			Assert.False (Active (panel));
			Assert.True (Active ("ShopButton") && Active ("SoundButton") && Active ("HUD"));
		}
		Do ("call UIController.TapToPlay");
		Assert.True (Control.gameStart);
		Assert.False (Active ("StartScreen"));
		Assert.True (Active ("PauseButton"));
	}

	[Fact]
	public void SoundFlipsIsSavedAndOnlyPlaysWhileOn () {
		Menu ();
		var click = Find<UIController> ().GetComponent<AudioSource> ();
		// Sound turns sound off, so PlaySound stays silent; Load then shows that off was saved. A
		// second Sound turns it back on and the click plays.
		Do ("call UIController.Sound", "call UIController.PlaySound");
		Assert.Equal ("sound off", GameObject.Find ("SoundButton").GetComponent<Image> ().sprite.name);
		Assert.False (click.isPlaying);
		Control.soundController = true;
		Control.Load ();
		Assert.False (Control.soundController);
		Do ("call UIController.Sound", "call UIController.PlaySound");
		Assert.Equal ("sound on", GameObject.Find ("SoundButton").GetComponent<Image> ().sprite.name);
		Assert.True (click.isPlaying);
	}

	[Theory]
	[InlineData ("how to play", "closed")]
	[InlineData ("menu", "prompt")]
	[InlineData ("prompt", "quit")]
	[InlineData ("run", "paused")]
	public void TheBackKey (string state, string result) {
		if (state == "run") Run (); else Menu ();
		if (state == "how to play") Do ("call UIController.HowToPlay");
		if (state == "prompt") Do ("key Escape");
		Do ("key Escape");
		// Checked in order, so quit outranks the prompt and the prompt outranks a pause.
		string now = Host.QuitRequested ? "quit" : Active ("PressAgainToQuit") ? "prompt" : Time.timeScale == 0 ? "paused"
			: Active ("HowToPlay") ? "how to play" : "closed";
		Assert.Equal (result, now);
	}

	[Fact]
	public void TheGuideStepsThroughTiltsAndTapsThenRemovesItself () {
		Run ();
		var guide = Find<FirstTimeGuide> ();
		// Thirty frames of right tilt earn Good and sixty of left tilt move on to jumping. The
		// first tap earns Perfect!!! and the second Perfect. The guide is gone 60 to 130 frames
		// later, compared with == null because Unity makes destroyed objects equal null.
		Do ("tilt 1 30");
		Assert.Equal (("Tilt your device to move", "Good"), (Label ("GuideText"), Label ("EncourageText")));
		Do ("tilt -1 60");
		Assert.Equal ("Touch on screen to jump", Label ("GuideText"));
		Do ("tap 360 400");
		Assert.Equal (("Touch again on screen to jump", "Perfect!!!"), (Label ("GuideText"), Label ("EncourageText")));
		Do ("frames 10", "tap 360 400");
		Assert.Equal ("Perfect", Label ("EncourageText"));
		Do ("frames 60");
		Assert.True (guide != null);
		Do ("frames 70");
		Assert.True (guide == null);
		Assert.False (Control.gameOver);
	}

	[Fact]
	public void AGameOverRemovesTheGuideAtOnce () {
		Run ();
		Do ("tilt 1 30");
		var guide = Find<FirstTimeGuide> ();
		// The snowball ends the game, and the guide is destroyed in that same step.
		Do ("hit snowball");
		Assert.True (Control.gameOver);
		Assert.True (guide == null);
	}
}
