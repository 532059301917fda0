using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The free gift and the ads, then the rules they rest on.
public class GiftAdsTests : GameTest {
	const string Interstitial = "Chartboost: interstitial shown at Default";

	static UIController UI { get { return Find<UIController> (); } }
	static string Label (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }
	/// <summary>
	/// The count is overwritten with -1 and reloaded, so it only comes back equal if Load read it
	/// from the save.
	/// </summary>
	static int SavedCoins () {
		int now = Control.coins;
		Control.coins = -1;
		Control.Load ();
		Assert.Equal (now, Control.coins);
		return now;
	}

	static void Begin () {
		Play.Start (1);
		Do ("call UIController.TapToPlay", "call UIController.CloseHowToPlay");
	}
	/// <summary>
	/// The 100 frames let the game-over sequence run; the callers expect the game-over screen to be
	/// up afterwards.
	/// </summary>
	static void GameOver () { Do ("call UIController.TapToPlay", "hit snowball", "frames 100"); }
	static int TakeGift () {
		int before = Control.coins;
		Do ("press FreeGiftButton", "call FreeGift.StopAnim", "press TakeAGift", "call FreeGift.GiveAGift", "call FreeGift.showLast");
		// GiftText reads like "25c", so trimming the c leaves 25, which must be exactly what was
		// added to the coins.
		int gift = int.Parse (Label ("GiftText").TrimEnd ('c'));
		Assert.Equal (before + gift, Control.coins);
		// One frame lets the gift's Destroy take effect, because destroyed objects go at the end
		// of the frame.
		Do ("press PlayFromGift", "frames 1");
		return gift;
	}

	[Fact]
	public void TheFreeGiftGivesCoinsSchedulesTheNextAndCountsDown () {
		Begin ();
		GameOver ();
		Assert.True (UI.freeGiftButton.activeSelf);
		Do ("press FreeGiftButton", "call FreeGift.StopAnim");
		Assert.False (UI.gameOverScreen.activeSelf);
		// StopAnim freezes the gift animation (speed 0) until TakeAGift restarts it (speed 1).
		Assert.Equal (0, Find<FreeGift> ().GetComponent<Animator> ().speed);
		Do ("press TakeAGift");
		Assert.Equal (1, Find<FreeGift> ().GetComponent<Animator> ().speed);
		// The last argument, 2, is the first delay in seconds of the schedule checked in the next
		// test.
		Assert.Contains ("AndroidJavaObject com.elvaren.localnotificationandroid.AlarmReceiver.startAlarm(Sticky Jump, FREE GIFT, free gift is now available, 2)", Host.Logged);
		Do ("call FreeGift.GiveAGift", "call FreeGift.showLast");
		Assert.True (Control.coins > 0);
		Assert.Equal (Control.coins + "c", Label ("GiftText"));
		Assert.Equal ("Free gift in 00h 00m", Label ("Free Gift In"));
		Do ("press PlayFromGift", "frames 1");
		Assert.Null (Find<FreeGift> ());
		Assert.True (UI.gameOverScreen.activeSelf);
		Assert.False (UI.freeGiftButton.activeSelf);
		Assert.True (UI.freeGiftIn.activeSelf);
		// The alarm just set is only 2 seconds away, so the countdown shows zero minutes and a
		// single-digit count.
		Assert.StartsWith ("00m 0", UI.freeGiftIn.GetComponent<Text> ().text);
		Assert.Equal ("", Label ("GiftText"));
		Assert.True (SavedCoins () > 0);
		Do ("call UIController.RemoveNotication");
		Assert.Contains ("AndroidJavaObject com.elvaren.localnotificationandroid.ClearNotification.ClearNotification1()", Host.Logged);
	}

	[Fact]
	public void ARewardedVideoBringsTheGiftEffectOfTwentyCoins () {
		Begin ();
		Assert.Contains ("didCacheRewardedVideo: Default", Host.Logged);
		GameOver ();
		Do ("call RewardedVideoADs.EarnToWatch");
		Assert.False (UI.gameOverScreen.activeSelf);
		Assert.False (Find<RewardedVideoADs> ().earnToWatch.activeSelf);
		Do ("call GiftEffectForAds.ShowText");
		Assert.Equal ("20c earned", Label ("giftTextForAds"));
		// A fresh save folder starts at 0 coins, so the saved total is exactly the 20-coin reward.
		Assert.Equal (20, SavedCoins ());
		Do ("call GiftEffectForAds.DestroyItSelf", "frames 1");
		Assert.Null (Find<GiftEffectForAds> ());
		Assert.True (UI.gameOverScreen.activeSelf);
		Assert.Equal ("", Label ("giftTextForAds"));
	}

	[Fact]
	public void TheNextGiftWaitsLongerUpToTheLastDelayOfTheTable () {
		Begin ();
		for (int i = 0; i < 7; i++) Do ("call UIController.NotificationController");
		var alarms = Host.Logged.Where (l => l.Contains ("startAlarm")).Select (l => l.Substring (l.LastIndexOf (' ') + 1).TrimEnd (')'));
		// Seven calls give seven alarms: the delay grows through the table, then its last entry,
		// 14400, repeats.
		Assert.Equal (new[] { "2", "600", "1800", "3600", "7200", "14400", "14400" }, alarms);
		// The index stops at 5, the table's last entry, so calling again does not run past its
		// end.
		Assert.Equal (5, Control.giftTimeIndex);
		// The next gift is about 14400 seconds ahead, with 100 seconds allowed for the test's own
		// run time.
		Assert.InRange ((Control.time - DateTime.Now).TotalSeconds, 14300, 14400);
		DateTime time = Control.time;
		// The index and time are overwritten so that LoadGiftTime can only restore them from the
		// save.
		Control.giftTimeIndex = 0;
		Control.time = DateTime.MinValue;
		Control.LoadGiftTime ();
		Assert.Equal (5, Control.giftTimeIndex);
		Assert.Equal (time, Control.time);
	}

	/// <summary>
	/// 90 s leaves about 1 minute; 7200 s reads 01h:59m because some seconds pass before the check;
	/// 3 h 90 s reads 03h:01m.
	/// </summary>
	[Theory]
	[InlineData (90, "01m ")]
	[InlineData (7200, "01h:59m")]
	[InlineData (3 * 3600 + 90, "03h:01m")]
	public void AGameOverShowsTheGiftButtonOnlyOnceTheSavedGiftTimeHasPassed (int seconds, string countdown) {
		Begin ();
		Control.time = DateTime.Now.AddSeconds (seconds);
		Control.SaveGiftTime ();
		// The app starts again with that gift time saved.
		Host.Reset ();
		Plugins.Reset ();
		Begin ();
		GameOver ();
		Assert.False (UI.freeGiftButton.activeSelf);
		Assert.True (UI.freeGiftIn.activeSelf);
		Assert.StartsWith (countdown, UI.freeGiftIn.GetComponent<Text> ().text);
	}

	// Two gifts of one game-over screen: each click reaches the gift that is open.
	[Fact]
	public void TheBackButtonKeepsAnUntakenGiftAndASecondGiftPaysOnce () {
		Begin ();
		GameOver ();
		Do ("press FreeGiftButton", "call FreeGift.StopAnim", "call UIController.BackFromFreeGiftScreen", "frames 1");
		Assert.DoesNotContain (Host.Logged, l => l.Contains ("Exception"));
		Assert.Null (Find<FreeGift> ());
		Assert.True (UI.gameOverScreen.activeSelf);
		Assert.True (UI.freeGiftButton.activeSelf);
		// Backing out pays nothing and keeps the schedule at its first entry, so the same gift
		// stays available.
		Assert.Equal (0, Control.coins);
		Assert.Equal (0, Control.giftTimeIndex);
		int first = TakeGift ();
		Assert.Equal (1, Control.giftTimeIndex);
		Control.time = DateTime.Now.AddSeconds (-3); // the next gift's time has passed
		// One frame is enough for the game-over screen to see that the time has passed and swap
		// the countdown for the button.
		Do ("frames 1");
		Assert.True (UI.freeGiftButton.activeSelf);
		Assert.False (UI.freeGiftIn.activeSelf);
		int second = TakeGift ();
		Assert.Equal (2, Control.giftTimeIndex);
		Assert.Null (Find<FreeGift> ());
		// The saved total equals the two gifts exactly, so neither gift paid twice.
		Assert.Equal (first + second, SavedCoins ());
	}

	[Fact]
	public void TheInterstitialShowsAtTheStartAndAfterTheSixthGameOver () {
		Begin ();
		Assert.Contains (Interstitial, Host.Logged);
		for (int run = 1; run <= 6; run++) {
			GameOver ();
			// Clearing the log here means only this retry's lines are checked for the
			// interstitial.
			Host.Logged.Clear ();
			Do ("call GameOverScreen.Retry");
			Assert.Equal (run, Control.gameOverCount);
			Assert.Equal (run == 6, Host.Logged.Contains (Interstitial));
		}
	}
}
