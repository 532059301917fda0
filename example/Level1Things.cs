using UnityEngine;
using static Assets;

// Level 1's prefabs of what the platforms spawn: hazards, pickups, decor, birds, clouds, backgrounds.
// The names are the ones `hit NAME` takes.
public static partial class Level1 {
	static GameObject Effect (string name, float life) {
		return Prefab (name, p => {
			Add<ParticleSystem> (p);
			Add<ParticleRenderer> (p);
			if (life > 0) Add<Blast> (p).sec = life; else Add<DestroyEffect> (p);
		});
	}

	// Sits on a platform and, after a while, puts up a warning guide that drops a rock.
	static GameObject Spawner () {
		return Prefab ("snowball spawner", p => {
			var m = Add<IceBergMovement> (p);
			m.speedController = 0.05f;
			m.guide = Prefab ("guide", g => {
				Look (g, "warning");
				var gd = Add<Guide> (g);
				gd.duration = 2.5f;
				gd.child = Make ("sign", g);
				gd.rock = new[] { Ball ("rock"), Ball ("snowball") };
			});
		});
	}

	// A falling ball (rock, or snowball in the snow): ends the run on a penguin unless in god mode.
	static GameObject Ball (string name) {
		return Prefab (name, p => {
			p.tag = "Ball";
			p.layer = 8;
			Look (p, name);
			Body (p);
			Collider (p, false);
			var e = Add<EnemyMovement> (p);
			e.blast = Effect ("snow blast", 0.5f);
			e.brokenEffect = Effect ("broken " + name, 0);
			e.sound = OneShot ("crack sound");
			e.ballLayer = 8;
			e.stepLayer = 9;
		});
	}

	// Rolls in from a side of its platform; touching it ends the run.
	static GameObject Roller (string name, bool walker) {
		return Prefab (name, p => {
			p.tag = "Obstacle";
			Look (p, name);
			Add<Animator> (p);
			Body (p);
			Collider (p, false);
			Add<EnemySpikeRoller> (p).speed = 1;
			if (walker) Add<Enemy> (p).speed = 0.5f;
		});
	}

	static GameObject Bird () {
		return Prefab ("bird", p => {
			Look (p, "bird");
			Add<Animator> (p);
			Collider (p, true);
			var b = Add<Bird> (p);
			b.speedController = 0.02f;
			b.transVector = new Vector3 (-1.5f, 0, 0);
		});
	}

	static GameObject Coin () {
		return Prefab ("coin", p => {
			p.tag = "Coins";
			Look (p, "coin");
			Collider (p, true);
		});
	}

	static GameObject Fish () {
		return Prefab ("fish", p => {
			p.tag = "Fish";
			Look (p, "fish");
			Collider (p, true);
			var f = Add<FishPoint> (p);
			f.score = 5;
			f.takeEffect = Prefab ("fish effect", q => { Sound (q, "coin"); Add<CoinsSounds> (q); Add<ParticleSystem> (q); Add<DestroyEffect> (q); });
		});
	}

	static GameObject GodFish () {
		return Prefab ("godfish", p => {
			p.tag = "FishGod";
			Look (p, "god fish");
			Collider (p, true);
			var f = Add<FishPoint> (p);
			f.score = 10;
			f.powerUp = true;
			f.takeEffect = Prefab ("god effect", q => { Add<ParticleRenderer> (q); Add<FireFlame> (q); Add<DestroyEffect> (q); });
		});
	}

	static GameObject Decor (string name, bool fan) {
		return Prefab (name, p => {
			Look (p, name);
			if (fan) Add<FanRotation> (p).speed = 90;
			else { Add<ForeGroundLooper> (p); Add<LayerController> (p).layer = p; }
		});
	}

	// Grows on its platform, shakes for 3 s, then drops; it is tagged so that touching it ends the run.
	static void Obstacle (GameObject o) {
		o.tag = "Obstacle";
		Add<Animator> (o);
		Body (o, true);
		Collider (o, false);
		var sprite = Make ("icicle", o);
		Look (sprite, "icicle");
		var ob = Add<Obstacle> (o);
		ob.speedController = 0.01f;
		ob.firstScale = 0.1f;
		ob.targetScale = 1;
		ob.obstacle = sprite;
		ob.effect = Effect ("icicle break", 0);
	}
	static GameObject ObstaclePrefab () { return Prefab ("obstacle", Obstacle); }

	static GameObject Haalt () {
		return Prefab ("haalt", p => { p.tag = "Haalt"; Collider (p, true); });
	}

	static GameObject Cloud (string name) {
		return Prefab (name, p => {
			Look (p, name);
			Collider (p, true);
			Add<CloudMovement> (p).speed = 3;
			Add<BackGroundLooper> (p).cloud = true;
		});
	}

	// Two background pieces for each environment: one far (back), one near.
	static GameObject[] BackPieces () {
		var b = new GameObject[Environments * 2];
		for (int i = 0; i < b.Length; i++) {
			int env = i / 2;
			bool far = i % 2 == 0;
			b[i] = Prefab ((far ? "far hill" : "near hill") + env, p => {
				Look (p, p.name);
				var l = Add<BackGroundLooper> (p);
				l.environmentIndex = env;
				l.back = far;
			});
		}
		return b;
	}
}
