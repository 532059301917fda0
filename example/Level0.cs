/*
 * Builds the settings scene: the persistent controller first, then a camera, a canvas, the
 * Settings behaviour with one label per tuning value, and a start button bound to
 * Settings.StartGame. Every object here is made outside a prefab build, so it waits inactive on
 * Assets' pending list and wakes in this creation order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Level 0 as its scene would hold it: the settings screen, a label for each tuning value
// (showValue) and the start button (Settings.StartGame).
public static class Level0 {
	public static void Build () {
		Assets.AddGameController ();
		Assets.Add<Camera> (Assets.Make ("Main Camera", null, 0, 0));
		var canvas = Assets.Make ("Canvas");
		var s = Assets.Add<Settings> (Assets.Make ("Settings"));
		s.ballTimeMax = Value (canvas, "Ball time max", v => v.ballMax = true);
		s.ballTimeMin = Value (canvas, "Ball time min", v => v.ballMin = true);
		s.timeIncrease = Value (canvas, "Time increase", v => v.time = true);
		s.takePointSolo = Value (canvas, "Point solo", v => v.pointSolo = true);
		s.takePointDouble = Value (canvas, "Point double", v => v.pointDouble = true);
		s.forceForSnowMin = Value (canvas, "Snow force min", v => v.forceMin = true);
		s.forceForSnowMax = Value (canvas, "Snow force max", v => v.forceMax = true);
		s.playerSpeed = Value (canvas, "Player speed", v => v.playerSpeed = true);
		var start = Assets.Button (canvas, "Start");
		Assets.Label (start, "StartText", "Start");
		start.GetComponent<Button> ().onClick.AddListener (s.StartGame);
	}

	/// <summary>
	/// Makes an empty label under the canvas and sets one showValue flag through the callback. It
	/// returns the label's object, which Build stores in the matching Settings field.
	/// </summary>
	static GameObject Value (GameObject canvas, string name, Action<showValue> flag) {
		var t = Assets.Label (canvas, name, "");
		flag (Assets.Add<showValue> (t.gameObject));
		return t.gameObject;
	}
}
