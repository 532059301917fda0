using UnityEngine;

/// <summary>
/// The player's state as the Facebook board sees it: the profile it loaded and the game's own scores.
/// </summary>
public static class GameStateManager {
	public static string Username;
	public static Texture UserTexture;

	public static int Score {
		get { return GameController.control.score; }
	}

	public static int HighScore {
		get { return GameController.control.highScore; }
		// The board's entry never lowers the best score the game keeps.
		set { if (value > GameController.control.highScore) GameController.control.highScore = value; }
	}

	// Ends a run that is going on, as a hazard would.
	public static void EndGame () {
		if (GameController.control.gameStart && !GameController.control.gameOver) {
			GameController.control.gameOver = true;
		}
	}
}
