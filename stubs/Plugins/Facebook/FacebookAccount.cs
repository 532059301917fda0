// Stand-in for the Facebook SDK 6 plugin: the host-facing data the stand-in answers from (the
// local account, its friends and their scores, the posts made). Facebook's service is not rebuilt.
using System.Collections.Generic;

namespace Facebook {
	public class FacebookFriend {
		public string Id;
		public string FirstName;
		public long Score;

		public FacebookFriend (string id, string firstName, long score) {
			Id = id;
			FirstName = firstName;
			Score = score;
		}
	}

	public class FeedPost {
		public string LinkCaption;
	}

	public static class FacebookAccount {
		public static string AppId;
		public static string Id;
		public static string FirstName;
		// The player's own entry in the app's score table.
		public static long Score;
		public static bool LoggedIn;
		public static List<FacebookFriend> Friends = new List<FacebookFriend> ();
		public static List<FeedPost> Posts = new List<FeedPost> ();

		static FacebookAccount () {
			Reset ();
		}

		internal static void Reset () {
			AppId = "app";
			Id = "player";
			FirstName = "Player";
			Score = 0;
			LoggedIn = false;
			Friends.Clear ();
			Posts.Clear ();
		}
	}
}
