/*
 * Replays each line of example/play.txt, found by walking up from the build directory to Game.sln,
 * from the settings screen, and expects to finish on level 1 with score 0 and a best above 0.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	[Fact]
	public void TheStartFilePlaysFromTheSettingsToARetry () {
		Play.Start (0);
		foreach (string line in System.IO.File.ReadAllLines (System.IO.Path.Combine (Root (), "example", "play.txt"))) Play.Do (line);
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (0, Control.score);
		Assert.True (Control.highScore > 0);
	}

	static string Root () {
		string dir = System.AppContext.BaseDirectory;
		while (!System.IO.File.Exists (System.IO.Path.Combine (dir, "Game.sln"))) dir = System.IO.Path.GetDirectoryName (dir);
		return dir;
	}
}
