using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// What the editor would hold as assets: blank sprites, textures and clips, the prefabs, and the
// helpers the level builders use to make a scene's objects.
public static class Assets {
	public static Sprite Sprite (string name) { return new Sprite { name = name }; }
	public static Texture2D Texture (string name) { return new Texture2D (64, 64) { name = name }; }
	public static AudioClip Clip (string name) { return new AudioClip (name, 0.5f); }
	public static Sprite[] Sprites (string name, int count) {
		var s = new Sprite[count];
		for (int i = 0; i < count; i++) s[i] = Sprite (name + i);
		return s;
	}

	// Environments: 0 forest, 1 desert, 2 snow, 3 farm (2 has snow, 1 has dust).
	public const int Environments = 4;
	// The characters in the order of allCharacters (the store's order in ShopControler).
	public static readonly string[] CharacterNames = {
		"cute penguin", "yellow parrot", "camel", "deer", "frog", "horse", "jaguar", "lion", "mr. snow", "meerkat",
		"monkey", "baby monkey", "mouse", "green parrot", "pig", "sweet penguin", "rabbit", "squirrel", "unicorn", "yeti",
		"sheep", "fox", "brown rabbit", "dog", "leopard", "lucy cat", "baby panda", "snow bear", "snow monkey", "tiger",
		"black cat", "white tiger", "yak", "zebra", "feddec fox", "husky dog", "rhino", "toadish", "wolf", "brown bear",
		"cow", "giraffe", "owl", "skunk" };
	const string CharacterEnvironments = "20110301210030323002303313022032211211233121";

	// Prefabs made since the last Host.Reset, by name (Reset destroys them; they are made again).
	public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject> ();
	static int building;
	static readonly List<(GameObject, bool)> pending = new List<(GameObject, bool)> ();

	public static GameObject Prefab (string name, Action<GameObject> build) {
		GameObject p;
		if (Prefabs.TryGetValue (name, out p) && p != null) return p;
		p = Host.Prefab (name);
		Prefabs[name] = p;
		building++;
		try { build (p); } finally { building--; }
		return p;
	}

	// A new object (under parent if given). In a prefab it is made as it is; in a scene it stays
	// inactive until Wake, so that its behaviours wake up with their fields set, in creation order.
	public static GameObject Make (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject (name);
		if (building > 0) {
			if (parent != null) g.transform.parent = parent.transform;
			g.SetActive (active);
		} else {
			g.SetActive (false);
			if (parent != null) g.transform.parent = parent.transform;
			pending.Add ((g, active));
		}
		return g;
	}
	public static GameObject Make (string name, GameObject parent, float x, float y, bool active = true) {
		var g = Make (name, parent, active);
		g.transform.position = new Vector3 (x, y, 0);
		return g;
	}
	public static void Wake () {
		var list = pending.ToArray ();
		pending.Clear ();
		foreach (var (g, active) in list) g.SetActive (active);
	}

	public static T Add<T> (GameObject g) where T : Component { return g.AddComponent<T> (); }
	public static SpriteRenderer Look (GameObject g, string sprite) {
		var r = g.AddComponent<SpriteRenderer> ();
		r.sprite = Sprite (sprite);
		return r;
	}
	public static Collider2D Collider (GameObject g, bool trigger) {
		var c = g.AddComponent<BoxCollider2D> ();
		c.isTrigger = trigger;
		return c;
	}
	public static Rigidbody2D Body (GameObject g, bool kinematic = false) {
		var b = g.AddComponent<Rigidbody2D> ();
		b.isKinematic = kinematic;
		return b;
	}
	public static AudioSource Sound (GameObject g, string clip) {
		var a = g.AddComponent<AudioSource> ();
		a.clip = Clip (clip);
		return a;
	}
	public static Text Label (GameObject parent, string name, string text, bool active = true) {
		var t = Make (name, parent, active).AddComponent<Text> ();
		t.text = text;
		return t;
	}
	public static GameObject Button (GameObject parent, string name, bool active = true) {
		var g = Make (name, parent, active);
		g.AddComponent<RectTransform> ();
		g.AddComponent<Image> ().sprite = Sprite (name);
		g.AddComponent<Button> ();
		return g;
	}

	// A one-shot sound object (magic, snowball crack): plays, then removes itself.
	public static GameObject OneShot (string name) {
		return Prefab (name, p => { Sound (p, name); Add<SnowBallSound> (p); });
	}
	// The landing effect of each environment.
	public static GameObject[] Blasts () {
		var b = new GameObject[Environments];
		for (int i = 0; i < b.Length; i++)
			b[i] = Prefab ("blast" + i, p => { Add<ParticleSystem> (p); Add<ParticleRenderer> (p); Add<Blast> (p).sec = 0.5f; });
		return b;
	}

	static GameObject[] characters;
	public static GameObject[] Characters {
		get {
			if (characters == null || characters[0] == null) {
				characters = new GameObject[CharacterNames.Length];
				for (int i = 0; i < characters.Length; i++) characters[i] = Character (i);
			}
			return characters;
		}
	}

	static GameObject Character (int i) {
		var p = Host.Prefab (CharacterNames[i]);
		building++;
		p.tag = "Pingu";
		Look (p, CharacterNames[i]);
		Add<Animator> (p);
		Body (p);
		Collider (p, false);
		Sound (p, "fish");
		var helmet = Make ("helmet", p, false);
		Look (helmet, "helmet");
		Add<Animator> (helmet);
		var pc = Add<PinguController> (p);
		pc.environmentIndex = new[] { CharacterEnvironments[i] - '0' };
		pc.blast = Blasts ();
		pc.speed = 360;
		pc.helmet = helmet;
		pc.magicSound = OneShot ("magic sound");
		pc.audioClip = new[] { Clip ("die"), Clip ("coin") };
		var jp = Add<JumpPath> (p);
		jp.speed = 360;
		jp.birdLayer = 10;
		jp.stepLayer = 9;
		jp.helmet = helmet;
		jp.magicSound = pc.magicSound;
		building--;
		return p;
	}

	// The persistent controller with the tuning values of the scenes (the first one made stays).
	// The Facebook board lives on the one that stays: it keeps its state from one visit of the menu
	// to the next (a copy in a later scene would go with its GameController at once).
	public static GameController AddGameController () {
		bool first = GameController.control == null;
		var g = Make ("GameController");
		var c = Add<GameController> (g);
		c.ballTimeMax = 3;
		c.ballTimeMin = 1;
		c.timeIcrease = 0.05f;
		c.takePointSolo = 1;
		c.takePointDouble = 2;
		c.stepDifficult = 4;
		c.forceForSnowMin = 150;
		c.forceForSnowMax = 250;
		c.playerSpeed = 10;
		c.notificationDuration = new[] { 2, 600, 1800, 3600, 7200, 14400 }; // seconds; the first is short so that a run sees a countdown end
		c.passScore = 0;
		c.avialableCharacter = new List<int> { 0 };
		c.allCharacters = Characters;
		if (!first) return c;
		var lb = Add<LeaderBoard> (g);
		lb.leaderboard = Make ("FacebookBoard", g, false);
		lb.MenuSkin = new GUISkin ();
		lb.ButtonTexture = Texture ("facebook button");
		lb.CanvasSize = new Vector2 (720, 1280);
		lb.ButtonScale = 1;
		lb.ButtonYGap = 10;
		lb.ChallengeDisplayTime = 3;
		lb.TournamentStep = 100;
		lb.limit = 100; // as many as the scores query asks for
		return c;
	}
}
