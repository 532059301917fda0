/*
 * Builds the capsule gift machine once as a cached prefab, and the slot machine as scene objects
 * off to the side at x 20. Make sets world positions, so a child given x 20 lines up with the root
 * instead of sitting 20 further out.
 */
using UnityEngine;
using UnityEngine.UI;
using static Assets;

// Level 1's machines: the gift (capsule) machine that UIController.Winchar opens, and the slot
// machine whose reels pass its window.
public static partial class Level1 {
	/// <summary>
	/// The window sits at ReelBottom and plane i at ReelBottom + 1 + 2i. With 3 here, plane 0 is at
	/// y 4 and plane 1 at y 6.
	/// </summary>
	public const float ReelBottom = 3;

	static GameObject GiftMachinePrefab () {
		return Prefab ("gift machine", root => {
			var m = Make ("machine", root);
			Look (m, "machine");
			Add<Animator> (m);
			Add<AudioSource> (m);
			// GiftMachine lives on the inner machine object. Its parent is the prefab root, which
			// holds the background and the buttons; the two capsule halves hang under the machine.
			var gm = Add<GiftMachine> (m);
			gm.clip = new[] { Clip ("stick"), Clip ("capsule") };
			gm.machine = m;
			gm.parent = root;
			// Four variants each, named "capsule top0" to "capsule top3", and likewise for the
			// others.
			gm.top = Sprites ("capsule top", 4);
			gm.bottom = Sprites ("capsule bottom", 4);
			gm.bGofCapsule = Sprites ("capsule background", 4);
			gm.bgDefualt = Sprite ("machine background");
			gm.BG = Make ("BG", root);
			Look (gm.BG, "machine background");
			gm.topCapsule = Make ("TopCapsule", m);
			Look (gm.topCapsule, "capsule top");
			gm.botCapsule = Make ("BottomCapsule", m);
			Look (gm.botCapsule, "capsule bottom");
			gm.stick = Button (root, "Stick", "Play 100c");
			gm.capsule = Button (root, "Capsule", "Open", false);
			gm.tryThis = Button (root, "TryThis", "Try this", false);
			gm.back = Button (root, "Back", "Back", false);
			gm.backButton = Button (root, "BackButton", "Back");
			gm.tryAgainButton = Button (root, "TryAgain", "Try again");
			gm.tryAgainAviavable = Sprite ("try again");
			gm.tryAgainNotAvialable = Sprite ("try again grey");
			gm.newAndOld = Label (root, "NewAndOld", "", false);
		});
	}

	static void BuildSlotMachine () {
		var root = Make ("SlotMachine", null, 20, 0);
		var window = Make ("Window", root, 20, ReelBottom);
		Collider (window, true);
		var sm = Add<SlotMachine> (window);
		var names = CharacterNames;
		sm.characterLogos = new Texture2D[names.Length];
		for (int i = 0; i < names.Length; i++) sm.characterLogos[i] = Texture (names[i] + " logo");
		sm.planes = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			var p = sm.planes[i] = Make ("Plane" + i, root, 20, ReelBottom + 1 + 2 * i);
			p.tag = "MainCamera";
			// Each plane shows the logo at its own index, so the first two characters.
			Add<MeshRenderer> (p).material.mainTexture = sm.characterLogos[i];
			Body (p);
			Collider (p, true);
			Add<SlotMachineRoller> (p);
		}
		sm.button = Make ("SlotPlay", root, 20, -1, false);
		Look (sm.button, "slot play");
		Look (Make ("SlotLever", root, 22, 2), "slot lever");
	}
}
