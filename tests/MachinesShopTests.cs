/*
 * Puts the gift machine, the slot machine and the character shop through scripted sessions and
 * checks coins, the owned-character list, what the save file holds and which character the next
 * run uses. Menu starts level 1 and sets the coins last. OpenGiftMachine and Shop build on it, and
 * Capsule replays the capsule sequence in a fixed order. Saved reads the file's list without
 * losing the live one, so a test can compare memory with disk.
 */
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The gift machine, the slot machine and the shop, then the rules they rest on.
public class MachinesShopTests : GameTest {
	static UIController UI { get { return Find<UIController> (); } }
	static GiftMachine Gift { get { return Find<GiftMachine> (); } }
	static SelectedCharacter Row { get { return Find<SelectedCharacter> (); } }
	static string Label (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }
	/// <summary>
	/// Drops the "(Clone)" suffix Unity gives instantiated objects so the name matches
	/// Assets.CharacterNames, e.g. "mr. snow(Clone)" becomes "mr. snow".
	/// </summary>
	static string Penguin () { return Find<PlayerController> ().char1.name.Replace ("(Clone)", ""); }
	/// <summary>
	/// Nulls the live list so that Load can only fill it from the file, keeps what Load set, then
	/// restores the live list; if Load sets nothing, the result is null.
	/// </summary>
	static List<int> Saved () {
		var now = Control.avialableCharacter;
		Control.avialableCharacter = null;
		Control.Load ();
		var saved = Control.avialableCharacter;
		Control.avialableCharacter = now;
		return saved;
	}

	static void Menu (int coins) {
		Play.Start (1);
		Do ("call UIController.TapToPlay", "call UIController.CloseHowToPlay");
		Control.coins = coins;
	}
	/// <summary>
	/// Ends a run with a snowball hit, then expects the win-character panel exactly when coins
	/// reach 100: 99 keeps it hidden and 150 shows it.
	/// </summary>
	static void OpenGiftMachine (int coins) {
		Menu (coins);
		Do ("call UIController.TapToPlay", "hit snowball", "frames 100");
		Assert.Equal (coins >= 100, UI.winChar.activeSelf);
		Do ("call UIController.Winchar");
	}
	static void Capsule () {
		foreach (var e in new[] { "SoundOfStick", "DisActiveStickButton", "ChangeCapsule", "CapsuleLayer", "ActiveCapsuleButton", "StopAnim",
			"OpenCapsule", "DisActiveCapsuleButton", "CharacterGenerate", "TryThisButtonActive" })
			Do ("call GiftMachine." + e);
	}
	static void Shop (int environment) {
		Menu (0);
		Control.currentEnvironmentIndex = environment;
		Do ("call UIController.GoShoping", "frames 3");
	}
	// The row character on the centre slot, after the snap.
	static int Centred () { return Row.chars.FindIndex (c => Mathf.Abs (c.transform.position.x) < 0.01f); }
	static bool Grey (int i) { return Row.chars[i].GetComponent<SpriteRenderer> ().sharedMaterial == Row.mat; }

	[Fact]
	public void TheGiftMachineUnlocksANewCharacterForTheNextRun () {
		OpenGiftMachine (150);
		Assert.False (UI.gameOverScreen.activeSelf);
		Assert.False (UI.tapToPlayButton.activeSelf);
		// A play takes 100 of the 150 coins. While it runs, exactly one of Left and Right is set,
		// try again is grey and back is hidden.
		Do ("call GiftMachine.PlayGiftMachine");
		var anim = Gift.GetComponent<Animator> ();
		Assert.Equal (50, Control.coins);
		Assert.NotEqual (anim.GetBool ("Left"), anim.GetBool ("Right"));
		Assert.Equal ("try again grey", Gift.tryAgainButton.GetComponent<Image> ().sprite.name);
		Assert.False (Gift.backButton.activeSelf);
		Capsule ();
		Assert.Equal ("NEW!", Label ("NewAndOld"));
		Assert.True (Gift.tryThis.activeSelf);
		// Character 0 is owned from the start, so the prize is entry 1 and is already in the file
		// before the scene changes; the next run selects index 1 and uses it.
		Assert.Equal (2, Control.avialableCharacter.Count);
		int k = Control.avialableCharacter[1];
		Assert.Equal (new[] { 0, k }, Saved ());
		Do ("call GiftMachine.GotoMainScene", "frames 1");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1, Control.indexOfCharacter);
		Do ("call UIController.TapToPlay");
		Assert.True (Control.gameStart);
		Assert.Equal (Assets.CharacterNames[k], Penguin ());
	}

	[Fact]
	public void TheSlotMachineUnlocksTheCharacterThatStopsInTheWindow () {
		Menu (100);
		var sm = Find<SlotMachine> ();
		var body = sm.planes[0].GetComponent<Rigidbody2D> ();
		// One spin takes all 100 coins and sets the first plane falling at 5 to 10 units per
		// second.
		Do ("call SlotMachine.Spin");
		Assert.Equal (0, Control.coins);
		float speed = body.velocity.y;
		Assert.InRange (speed, -10, -5);
		var logo = sm.planes[0].GetComponent<MeshRenderer> ().material;
		var first = logo.mainTexture;
		// The first logo change shows characterLogos[4] and slows the fall by a factor of 1.1,
		// e.g. -8 becomes about -7.273.
		for (int i = 0; i < 200 && logo.mainTexture == first; i++) Play.Frames (1);
		Assert.Equal (sm.characterLogos[4], logo.mainTexture);
		Assert.Equal (speed / 1.1f, body.velocity.y, 3);
		for (int i = 0; i < 3000 && !sm.button.activeSelf; i++) Play.Frames (1);
		Assert.True (sm.button.activeSelf);
		Assert.All (sm.planes, p => Assert.Equal (Vector2.zero, p.GetComponent<Rigidbody2D> ().velocity));
		// The prize is the logo on the one plane whose local y lies between 5 and 7; its index in
		// characterLogos is what becomes owned and saved.
		var window = sm.planes.Single (p => p.transform.localPosition.y > 5 && p.transform.localPosition.y < 7);
		int won = System.Array.IndexOf (sm.characterLogos, window.GetComponent<MeshRenderer> ().material.mainTexture);
		Assert.Equal (new[] { 0, won }, Control.avialableCharacter);
		Assert.Equal (1, Control.indexOfCharacter);
		Assert.Equal (new[] { 0, won }, Saved ());
		Do ("call SlotMachine.GoToMainScene", "frames 1", "press Start", "frames 2", "call UIController.TapToPlay");
		Assert.Equal (Assets.CharacterNames[won], Penguin ());
	}

	[Fact]
	public void TheShopSellsThroughTheStoreAndPlaysAnOwnedCharacter () {
		Shop (2);
		Assert.Equal ("snow", Row.enviromentImageShower.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ((0, "cute penguin", "Play"), (Centred (), Label ("CharacterName"), Label ("BuyText")));
		Assert.False (Grey (0));
		Assert.True (Row.chars.Skip (1).All (c => c.GetComponent<SpriteRenderer> ().sharedMaterial == Row.mat));
		Do ("drag 500 300 400 300", "frames 12");
		Assert.Equal ((1, "mr. snow", "$0.99"), (Centred (), Label ("CharacterName"), Label ("BuyText")));
		// After a 100-pixel drag left centres character 1 at $0.99, the unpaid purchase gives
		// nothing even after 130 frames; giving the item directly makes character 8 owned,
		// ungreyed and playable.
		Do ("press Buy");
		Assert.Contains ("Soomla: purchase of mrsnow_item_id not paid, nothing given", Host.Logged);
		Do ("frames 130");
		Assert.Equal (new[] { 0 }, Control.avialableCharacter);
		StoreInventory.GiveItem ("mrsnow_item_id", 1);
		Do ("frames 130");
		Assert.Equal ("Play", Label ("BuyText"));
		Assert.False (Grey (1));
		Assert.Equal (new[] { 0, 8 }, Control.avialableCharacter);
		Do ("press Buy", "frames 1");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (new[] { 0, 8 }, Saved ());
		Assert.Equal ("mr. snow", Penguin ());
	}

	[Theory]
	[InlineData (99, 99, null)]
	[InlineData (200, 100, "try again")]
	public void APlayOfTheGiftMachineCostsAHundredCoins (int coins, int left, string tryAgain) {
		// At 99 coins nothing is taken, no flag is set and back stays visible; at 200 coins a play
		// takes 100. Either way, Back returns to level 1 with no gift machine left.
		OpenGiftMachine (coins);
		Do ("call GiftMachine.PlayGiftMachine");
		Assert.Equal (left, Control.coins);
		Assert.Equal (tryAgain != null, Gift.GetComponent<Animator> ().GetBool ("Left") || Gift.GetComponent<Animator> ().GetBool ("Right"));
		Assert.Equal (tryAgain ?? "TryAgain", Gift.tryAgainButton.GetComponent<Image> ().sprite.name);
		Assert.Equal (tryAgain == null, Gift.backButton.activeSelf);
		Do ("call GiftMachine.Back", "frames 1");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Null (Find<GiftMachine> ());
	}

	[Fact]
	public void TheSlotMachineDoesNotSpinBelowAHundredCoins () {
		Menu (99);
		Do ("call SlotMachine.Spin", "frames 60");
		Assert.Equal (99, Control.coins);
		Assert.All (Find<SlotMachine> ().planes, p => Assert.Equal (Vector2.zero, p.GetComponent<Rigidbody2D> ().velocity));
	}

	// An owned prize: the gift machine gives 20 coins back; the slot only shows it. Both save the coins.
	[Fact]
	public void AnOwnedPrizeUnlocksNothing () {
		OpenGiftMachine (100);
		// All 44 characters, 0 to 43, are owned, so the prize is one of them: 100 - 100 + 20
		// leaves 20.
		Control.avialableCharacter = Enumerable.Range (0, 44).ToList ();
		Do ("call GiftMachine.PlayGiftMachine");
		Capsule ();
		Assert.Equal (20, Control.coins);
		Assert.StartsWith ("Oops!! you have already unlocked", Label ("NewAndOld"));
		Do ("call GiftMachine.BackToMain", "frames 1");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (20, Control.coins);
		Control.coins = 200;
		Control.avialableCharacter = Enumerable.Range (0, 44).ToList ();
		Control.indexOfCharacter = 3;
		var sm = Find<SlotMachine> ();
		Do ("call SlotMachine.Spin");
		for (int i = 0; i < 3000 && !sm.button.activeSelf; i++) Play.Frames (1);
		Assert.True (sm.button.activeSelf);
		// A second spin's prize takes the place of the first.
		var body = sm.planes[0].GetComponent<Rigidbody2D> ();
		Do ("call SlotMachine.Spin");
		for (int i = 0; i < 3000 && body.velocity.y != 0; i++) Play.Frames (1);
		Play.Frames (1);
		Assert.Single (Host.Objects, g => g.tag == "Pingu" && g.transform.position.Equals (new Vector3 (0.02f, 2.5f, 0)));
		Assert.Equal (44, Control.avialableCharacter.Count);
		Assert.Equal (3, Control.indexOfCharacter);
		// Two spins at 100 each empty the 200 coins, and 0 is what comes back after the menu
		// restart.
		Do ("call SlotMachine.GoToMainScene", "frames 1", "press Start", "frames 2");
		Assert.Equal (0, Control.coins);
	}

	[Theory]
	[InlineData ("drag 500 300 400 300", 1)]
	[InlineData ("drag 500 300 430 300", 0)]
	[InlineData ("drag 200 300 700 300", 0)]
	[InlineData ("drag 1800 300 100 300", 10)]
	public void TheRowSnapsToItsSlots (string drag, int centred) {
		// A 100-pixel drag left centres slot 1 and a 70-pixel one snaps back to 0. A rightward
		// drag stops at slot 0, and a 1700-pixel drag stops at 10, the last of 11.
		Shop (2);
		Do (drag, "frames 12");
		for (int i = 0; i < Row.chars.Count; i++) Assert.Equal ((i - centred) * 1.5f, Row.chars[i].transform.position.x, 3);
		Assert.Equal (Row.chars[centred].name.Replace ("(Clone)", ""), Label ("CharacterName"));
	}

	[Theory]
	[InlineData (2, "drag 600 1000 200 1000", 3, "horse")]
	[InlineData (3, "drag 600 1000 200 1000", 0, "yellow parrot")]
	[InlineData (1, "drag 200 1000 600 1000", 0, "yellow parrot")]
	[InlineData (0, "drag 200 1000 600 1000", 3, "horse")]
	[InlineData (2, "drag 600 1000 550 700", 2, "cute penguin")]
	public void ASwipeHighChangesTheEnvironmentBothWaysAndWraps (int from, string swipe, int to, string first) {
		// A 400-pixel swipe left high on the screen moves one environment on and a right swipe
		// moves one back, wrapping 3 to 0 and 0 to 3; a mostly downward drag leaves 2 unchanged.
		Shop (from);
		Do (swipe, "frames 12");
		Assert.Equal (to, Control.currentEnvironmentIndex);
		Assert.Equal (new[] { "forest", "desert", "snow", "farm" }[to], Row.enviromentImageShower.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal (first, Label ("CharacterName"));
		Assert.Equal (11, Row.chars.Count (c => c != null));
	}

	[Fact]
	public void TheShopsOtherButtonsAndTheBackKey () {
		Shop (2);
		// Nothing was paid, so restore only logs. BuyAllCharacters still owns all 44 and leaves no
		// character grey after a swipe away and back.
		Do ("press RestorePurchase", "press BuyAllCharacters", "drag 600 1000 200 1000", "drag 200 1000 600 1000");
		Assert.Contains ("Soomla: restore transactions: nothing was paid, nothing to restore", Host.Logged);
		Assert.Equal (Enumerable.Range (0, 44), Control.avialableCharacter);
		Assert.DoesNotContain (Row.chars, c => c.GetComponent<SpriteRenderer> ().sharedMaterial == Row.mat);
		Assert.Equal ("Play", Label ("BuyText"));
		// The first Escape only shows the press-again prompt; the second asks to quit.
		Do ("key Escape");
		Assert.True (Find<ShopControler> ().pressAgainToExit.activeSelf);
		Assert.False (Host.QuitRequested);
		Do ("key Escape");
		Assert.True (Host.QuitRequested);
		Do ("press Back", "frames 1");
		Assert.Equal (1, Application.loadedLevel);
	}
}
