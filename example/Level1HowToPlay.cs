using UnityEngine;
using static Assets;

// Level 1's How to Play illustration: two birds of the older control set (PlayerMovement walks the
// leader by tilt and keeps the other beside it, AnimController poses them from JumpPath, PosFollow
// keeps a shadow under the first), a click sound for its animation event (PlaySound), and the
// character shown grey while the coins are short of a try (GreyScaleTest).
public static partial class Level1 {
	static void BuildHowToPlay (GameObject howToPlay, GameObject winCharRemaining) {
		var demo = Make ("Illustration", howToPlay, 0, 2);
		Sound (demo, "click");
		Add<PlaySound> (demo);
		var move = Add<PlayerMovement> (demo);
		move.pingu1 = HowToPlayBird (demo, "HowToPlayBird1", -0.12f, move, false);
		move.pingu2 = HowToPlayBird (demo, "HowToPlayBird2", 0.12f, move, true);
		var shadow = Make ("Shadow", demo, -0.12f, 1.5f);
		Look (shadow, "shadow");
		Add<PosFollow> (shadow).guide = move.pingu1;

		var locked = Make ("LockedCharacter", winCharRemaining);
		Look (Make ("Body", locked), "locked character");
		Look (Make ("Eyes", locked), "locked character eyes");
		Add<GreyScaleTest> (locked).greyScale = Shader.Find ("greyScale");
	}

	static GameObject HowToPlayBird (GameObject demo, string name, float x, PlayerMovement move, bool leader) {
		var b = Make (name, demo, x, 2);
		Look (b, "bird");
		Add<Animator> (b);
		Body (b, true);
		Collider (b, false);
		var helmet = Make ("helmet", b, false);
		Look (helmet, "helmet");
		Add<Animator> (helmet);
		var jp = Add<JumpPath> (b);
		jp.speed = 360;
		jp.birdLayer = 10;
		jp.stepLayer = 9;
		jp.helmet = helmet;
		var a = Add<AnimController> (b);
		a.movement = move;
		a.jump = jp;
		a.leaderBird = leader;
		return b;
	}
}
