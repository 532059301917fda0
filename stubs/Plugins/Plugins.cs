// Stand-ins for the game's plugins (Soomla store, Facebook SDK 6, Google Play Games, Chartboost):
// the services are not rebuilt. This file holds what they share: one reset for the host, and
// callbacks delivered on a later frame as the native services deliver them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Plugins {
	// Forgets everything the plugin stand-ins were told (accounts, catalogue, balances, caches,
	// subscribers). The tests call it beside Host.Reset().
	public static void Reset () {
		Later.Reset ();
		Soomla.Store.SoomlaStore.Reset ();
		Facebook.FacebookAccount.Reset ();
		GooglePlayGames.PlayGamesPlatform.Reset ();
		ChartboostSDK.Chartboost.Reset ();
	}
}

// Runs an action on a later frame, through a behaviour on an object kept across level loads.
class Later : MonoBehaviour {
	static Later runner;
	static List<KeyValuePair<float, Action>> queue = new List<KeyValuePair<float, Action>> ();

	public static void Run (Action action) {
		if (runner == null) {
			GameObject go = new GameObject ("Plugin callbacks");
			DontDestroyOnLoad (go);
			runner = go.AddComponent<Later> ();
		}
		queue.Add (new KeyValuePair<float, Action> (Time.realtimeSinceStartup, action));
	}

	public static void Reset () {
		queue.Clear ();
		runner = null;
	}

	void Update () {
		float now = Time.realtimeSinceStartup;
		List<KeyValuePair<float, Action>> due = queue.FindAll (e => e.Key < now);
		queue.RemoveAll (e => e.Key < now);
		foreach (KeyValuePair<float, Action> e in due)
			e.Value ();
	}
}
