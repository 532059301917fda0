// Stand-in for the Facebook SDK 6 plugin: FB (sign-in, Graph API, feed), FBResult, the delegate
// types, HttpMethod. Facebook's service is not rebuilt: FB answers from FacebookAccount.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Facebook;
using Facebook.Unity;
using UnityEngine;

namespace Facebook.Unity {
	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isGameShown);
	public delegate void FacebookDelegate (FBResult result);
}

namespace Facebook {
	public enum HttpMethod { GET }
}

public class FBResult {
	public string Text { get; private set; }
	public string Error { get; private set; }

	public FBResult (string text, string error = null) {
		Text = text;
		Error = error;
	}
}

public static class FB {
	public static bool IsLoggedIn { get { return FacebookAccount.LoggedIn; } }
	public static string UserId { get { return FacebookAccount.LoggedIn ? FacebookAccount.Id : ""; } }
	public static string AppId { get { return FacebookAccount.AppId; } }

	// No overlay is ever shown here, so onHideUnity is never called.
	public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null) {
		Debug.Log ("Facebook: initialized (app " + AppId + ")");
		if (onInitComplete != null) onInitComplete ();
	}

	// The game passes no callback.
	public static void Login (string scope, FacebookDelegate callback) {
		// Sign-in succeeds at once with no dialog and the callback is never invoked, whereas the
		// SDK's FB.Login reports the outcome to its callback.
		FacebookAccount.LoggedIn = true;
		Debug.Log ("Facebook: " + FacebookAccount.Id + " signed in (" + scope + ")");
	}

	public static void Logout () {
		FacebookAccount.LoggedIn = false;
		Debug.Log ("Facebook: signed out");
	}

	// Answers on a later frame, as the Graph API does.
	public static void API (string query, HttpMethod method, FacebookDelegate callback) {
		// method is ignored, and only me, app/scores and <id>/picture are answered; any other
		// query gets an error result.
		FBResult result = Answer (query);
		if (callback != null) Later.Run (() => callback (result));
	}

	public static void Feed (string toId, string link, string linkName, string linkCaption, string linkDescription, string picture) {
		// Only the caption is kept and no dialog opens; toId and picture are ignored, whereas the
		// SDK's FB.Feed shows a feed dialog.
		FacebookAccount.Posts.Add (new FeedPost { LinkCaption = linkCaption });
		Debug.Log ("Facebook: feed post: " + linkName + " | " + linkCaption + " | " + link);
	}

	// The game only reads (GET).
	static FBResult Answer (string query) {
		if (!FacebookAccount.LoggedIn) return new FBResult (null, "not logged in");
		string path = query.Split ('?')[0].TrimStart ('/');
		if (path.StartsWith ("v") && path.Contains ("/") && char.IsDigit (path[1]))
			path = path.Substring (path.IndexOf ('/') + 1);
		Dictionary<string, string> args = new Dictionary<string, string> ();
		if (query.Contains ("?"))
			foreach (string pair in query.Substring (query.IndexOf ('?') + 1).Split ('&')) {
				string[] kv = pair.Split ('=');
				args[kv[0]] = kv.Length > 1 ? kv[1] : "";
			}
		if (path == "me") return Json (Me ());
		if (path == "app/scores") return Json (Scores ());
		if (path.EndsWith ("/picture")) {
			string id = path.Substring (0, path.Length - "/picture".Length);
			if (id != "me" && id != FacebookAccount.Id && FacebookAccount.Friends.Find (f => f.Id == id) == null)
				return new FBResult (null, "unknown user " + id);
			return Json (Picture (args));
		}
		return new FBResult (null, "unknown query " + query);
	}

	static FBResult Json (object answer) {
		return new FBResult (JsonSerializer.Serialize (answer));
	}

	static Dictionary<string, object> Me () {
		List<object> friends = new List<object> ();
		foreach (FacebookFriend f in FacebookAccount.Friends)
			friends.Add (new Dictionary<string, object> { { "id", f.Id }, { "first_name", f.FirstName } });
		return new Dictionary<string, object> {
			{ "id", FacebookAccount.Id }, { "first_name", FacebookAccount.FirstName },
			{ "friends", new Dictionary<string, object> { { "data", friends } } } };
	}

	static Dictionary<string, object> Scores () {
		List<KeyValuePair<long, object>> rows = new List<KeyValuePair<long, object>> ();
		rows.Add (Row (FacebookAccount.Id, FacebookAccount.FirstName, FacebookAccount.Score));
		foreach (FacebookFriend f in FacebookAccount.Friends)
			rows.Add (Row (f.Id, f.FirstName, f.Score));
		rows.Sort ((a, b) => b.Key.CompareTo (a.Key));
		return new Dictionary<string, object> { { "data", rows.ConvertAll (r => r.Value) } };
	}

	static KeyValuePair<long, object> Row (string id, string name, long score) {
		return new KeyValuePair<long, object> (score, new Dictionary<string, object> {
			{ "score", score }, { "user", new Dictionary<string, object> { { "id", id }, { "name", name } } } });
	}

	// The picture is a blank placeholder image of the size asked, written beside the game's data.
	static Dictionary<string, object> Picture (Dictionary<string, string> args) {
		// The game always asks for a width and a height.
		int width = int.Parse (args["width"]), height = int.Parse (args["height"]);
		string file = Path.Combine (Application.persistentDataPath, "facebook_picture_" + width + "x" + height + ".png");
		if (!File.Exists (file)) Application.WriteBlankPng (file, width, height);
		return new Dictionary<string, object> { { "data", new Dictionary<string, object> {
			{ "url", new Uri (Path.GetFullPath (file)).AbsoluteUri }, { "is_silhouette", false } } } };
	}
}
