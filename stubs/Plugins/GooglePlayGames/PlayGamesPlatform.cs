// Stand-in for the Google Play Games plugin: the Social platform it installs (sign-in,
// achievements, leaderboards). Google's service is not rebuilt: what is reported is kept here and
// answered from; a test reads and sets Scores and Achievements. No host or test sets AccountId: the
// player is always "player".
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesLocalUser : ILocalUser {
		bool signedIn;

		public string id { get { return signedIn ? PlayGamesPlatform.AccountId : ""; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate (Action<bool> callback) {
			signedIn = true;
			Debug.Log ("Google Play Games: " + PlayGamesPlatform.AccountId + " signed in");
			if (callback != null) callback (true);
		}

		internal void SignOut () {
			signedIn = false;
		}
	}

	public class PlayGamesScore : IScore {
		public string userID { get; private set; }
		public long value { get; private set; }

		public PlayGamesScore (string userID, long value) {
			this.userID = userID;
			this.value = value;
		}
	}

	public class PlayGamesPlatform : ISocialPlatform {
		public static string AccountId;
		public static PlayGamesPlatform Instance { get; private set; }

		// Leaderboard id -> user id -> best score (LoadScores answers them highest first).
		public Dictionary<string, Dictionary<string, long>> Scores = new Dictionary<string, Dictionary<string, long>> ();
		// Achievement id -> progress reported (100 is unlocked).
		public Dictionary<string, double> Achievements = new Dictionary<string, double> ();
		PlayGamesLocalUser user = new PlayGamesLocalUser ();

		static PlayGamesPlatform () {
			Reset ();
		}

		internal static void Reset () {
			AccountId = "player";
			Instance = new PlayGamesPlatform ();
		}

		public static PlayGamesPlatform Activate () {
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		// Reports need a signed-in player; otherwise they fail, as the service's do.
		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			bool ok = user.authenticated;
			if (ok) Achievements[achievementID] = progress;
			Debug.Log ("Google Play Games: progress " + progress + " on " + achievementID + (ok ? "" : " refused: not signed in"));
			if (callback != null) callback (ok);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			bool ok = user.authenticated;
			if (ok) {
				if (!Scores.ContainsKey (board)) Scores[board] = new Dictionary<string, long> ();
				long best;
				if (!Scores[board].TryGetValue (user.id, out best) || score > best) Scores[board][user.id] = score;
			}
			Debug.Log ("Google Play Games: score " + score + " on " + board + (ok ? "" : " refused: not signed in"));
			if (callback != null) callback (ok);
		}

		public void LoadScores (string board, Action<IScore[]> callback) {
			List<IScore> scores = new List<IScore> ();
			if (user.authenticated && Scores.ContainsKey (board))
				foreach (KeyValuePair<string, long> s in Scores[board]) scores.Add (new PlayGamesScore (s.Key, s.Value));
			scores.Sort ((a, b) => b.value.CompareTo (a.value));
			if (callback != null) callback (scores.ToArray ());
		}

		public void ShowLeaderboardUI () {
			Debug.Log ("Google Play Games: leaderboards shown");
		}

		public void ShowLeaderboardUI (string board) {
			Debug.Log ("Google Play Games: leaderboard " + board + " shown");
		}

		public void ShowAchievementsUI () {
			Debug.Log ("Google Play Games: achievements shown");
		}

		public void SignOut () {
			user.SignOut ();
			Debug.Log ("Google Play Games: signed out");
		}
	}
}
