// Stand-in for the Chartboost ads plugin: caching and showing interstitials and rewarded videos,
// and the events they raise. No ad network is reached: a cached location is one the game asked
// to cache. A completed video reports no reward amount (0): the game gives its own.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation ("Default");
		readonly string name;

		CBLocation (string name) {
			this.name = name;
		}

		public override string ToString () {
			return name;
		}
	}

	public enum CBImpressionError { NoAdFound }

	public static class Chartboost {
		static HashSet<string> interstitials = new HashSet<string> ();
		static HashSet<string> videos = new HashSet<string> ();

#pragma warning disable 67, 414 // raised by the ad network alone, which is not rebuilt
		public static event Action<CBLocation, CBImpressionError> didFailToRecordClick;
		public static event Action<CBLocation> didClickRewardedVideo;
		public static event Action<CBLocation> didCacheInPlay;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInPlay;
		public static event Action didPauseClickForConfirmation;
#pragma warning restore 67
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDisplayRewardedVideo;
		public static event Action<CBLocation> willDisplayVideo;

		internal static void Reset () {
			interstitials.Clear ();
			videos.Clear ();
			didFailToRecordClick = null;
			didClickRewardedVideo = null;
			didCacheInPlay = null;
			didFailToLoadInPlay = null;
			didPauseClickForConfirmation = null;
			didFailToLoadRewardedVideo = null;
			didDismissRewardedVideo = null;
			didCloseRewardedVideo = null;
			didCacheRewardedVideo = null;
			shouldDisplayRewardedVideo = null;
			didCompleteRewardedVideo = null;
			didDisplayRewardedVideo = null;
			willDisplayVideo = null;
		}

		/// <summary>
		/// Caching succeeds at once with no network load, unlike the real plugin, which loads the
		/// ad in the background.
		/// </summary>
		public static void cacheInterstitial (CBLocation location) {
			interstitials.Add (location.ToString ());
		}

		public static void cacheRewardedVideo (CBLocation location) {
			videos.Add (location.ToString ());
			if (didCacheRewardedVideo != null) didCacheRewardedVideo (location);
		}

		public static bool hasInterstitial (CBLocation location) {
			return interstitials.Contains (location.ToString ());
		}

		public static bool hasRewardedVideo (CBLocation location) {
			return videos.Contains (location.ToString ());
		}

		public static void showInterstitial (CBLocation location) {
			if (interstitials.Remove (location.ToString ()))
				Debug.Log ("Chartboost: interstitial shown at " + location);
			else
				Debug.Log ("Chartboost: no interstitial cached at " + location);
		}

		/// <summary>
		/// The stub raises will-display, display, complete (amount 0), close and dismiss all at
		/// once inside this call; the real plugin shows the ad and raises them later as the player
		/// watches.
		/// </summary>
		public static void showRewardedVideo (CBLocation location) {
			if (!videos.Contains (location.ToString ())) {
				if (didFailToLoadRewardedVideo != null) didFailToLoadRewardedVideo (location, CBImpressionError.NoAdFound);
				return;
			}
			if (shouldDisplayRewardedVideo != null)
				foreach (Func<CBLocation, bool> ask in shouldDisplayRewardedVideo.GetInvocationList ())
					if (!ask (location)) return;
			videos.Remove (location.ToString ());
			Debug.Log ("Chartboost: rewarded video shown at " + location);
			if (willDisplayVideo != null) willDisplayVideo (location);
			if (didDisplayRewardedVideo != null) didDisplayRewardedVideo (location);
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo (location, 0);
			if (didCloseRewardedVideo != null) didCloseRewardedVideo (location);
			if (didDismissRewardedVideo != null) didDismissRewardedVideo (location);
		}
	}
}
