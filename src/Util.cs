/*
 * Builds Graph API query paths and reads fields from JSON answers parsed with MiniJSON, returning
 * empty collections when an expected top-level key is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;

/// <summary>
/// Graph API helpers for the Facebook board: query strings, answer parsing and drawing.
/// </summary>
public static class Util {
	public static string GetPictureURL (string facebookID, int width, int height) {
		// With redirect=false the Graph API answers with JSON that holds the picture's URL, which
		// DeserializePictureURLString reads from data.url.
		return "/" + facebookID + "/picture?type=square&redirect=false&width=" + width + "&height=" + height;
	}

	public static void LogError (string message) {
		Debug.LogError (message);
	}

	public static Dictionary<string, string> DeserializeJSONProfile (string response) {
		// A response that doesn't parse to a JSON object leaves responseObject null, and the next
		// line throws NullReferenceException.
		var responseObject = Json.Deserialize (response) as Dictionary<string, object>;
		var profile = new Dictionary<string, string> ();
		object value;
		if (responseObject.TryGetValue ("first_name", out value)) profile["first_name"] = (string)value;
		if (responseObject.TryGetValue ("id", out value)) profile["id"] = (string)value;
		return profile;
	}

	public static List<object> DeserializeJSONFriends (string response) {
		var responseObject = Json.Deserialize (response) as Dictionary<string, object>;
		object friends;
		if (responseObject.TryGetValue ("friends", out friends)) {
			// Friends are read from friends.data, the shape of a me query that asked for friends.
			return (List<object>)((Dictionary<string, object>)friends)["data"];
		}
		return new List<object> ();
	}

	public static List<object> DeserializeScores (string response) {
		var responseObject = Json.Deserialize (response) as Dictionary<string, object>;
		object scores;
		if (responseObject.TryGetValue ("data", out scores)) {
			return (List<object>)scores;
		}
		return new List<object> ();
	}

	public static string DeserializePictureURLString (string response) {
		var responseObject = Json.Deserialize (response) as Dictionary<string, object>;
		// A missing data or url key throws KeyNotFoundException.
		var data = (Dictionary<string, object>)responseObject["data"];
		return (string)data["url"];
	}

	public static void DrawActualSizeTexture (Vector2 pos, Texture texture, float scale = 1.0f) {
		// A 50x50 texture at scale 2 gets a 100x100 rect with its corner at pos.
		Rect rect = new Rect (pos.x, pos.y, texture.width * scale, texture.height * scale);
		GUI.DrawTexture (rect, texture);
	}
}
