/*
 * Builds the run's world: a camera carrying trigger edges, the background and sea, then the
 * general, player and environment controllers, which are linked once all three exist. Steps builds
 * the platform prefabs through the shared Step recipe. Every spawned thing is a cached prefab
 * shared by all platforms.
 */
using UnityEngine;
using static Assets;

// Level 1, the run: camera, controllers, platforms and what they spawn, backgrounds and clouds.
public static partial class Level1 {
	public const float StepDistance = 2.4f;

	static void BuildWorld () {
		var cam = Make ("Main Camera", null, 0, 3);
		cam.tag = "MainCamera";
		// Make placed the camera at z 0; this moves it back to z -10. With orthographic size 5 at
		// y 3, the view spans y -2 to 8. Haalt at -3.5 and the bottom Desroyer at -6 therefore lie
		// below it, and as children they follow the camera.
		cam.transform.position = new Vector3 (0, 3, -10);
		Add<Camera> (cam).orthographicSize = 5;
		var haalt = Make ("Haalt", cam, 0, -3.5f);
		haalt.tag = "Haalt";
		Collider (haalt, true);
		Add<Desroyer> (Make ("Desroyer", cam, 0, -6));
		Add<Desroyer> (Make ("DesroyerLeft", cam, -7, 3));
		Add<Desroyer> (Make ("DesroyerRight", cam, 7, 3));
		// The true argument includes inactive objects, which these still are until Wake; without
		// it none would be found and no colliders added.
		foreach (var d in cam.GetComponentsInChildren<Desroyer> (true)) Collider (d.gameObject, true);

		var bg = Make ("BG", null, 0, 3);
		Look (bg, "background");
		var sea = Make ("Sea", null, 0, -1.5f);
		Add<MeshRenderer> (sea);
		Add<LoopingBG> (sea).uvAnimationRate = new Vector2 (0.05f, 0);

		var general = Make ("GeneralController");
		var gc = Add<GeneralController> (general);
		Sound (general, "jump");
		gc.audioClip = new[] { Clip ("jump") };
		gc.register = Add<Register> (general);
		gc.mySkin = new GUISkin ();
		gc.waitSecForAutoMoveDown = 2;
		gc.takePointSolo = 1;
		gc.takePointDouble = 2;
		Add<ShowPoint> (general).myskin = new GUISkin ();

		var player = Make ("PlayerController");
		var pc = Add<PlayerController> (player);
		pc.speedController = 0.1f;
		pc.control = gc;
		pc.sensor = Prefab ("sensor", p => { Add<Sensor> (p); Add<SensorController> (p); Collider (p, true); });

		var env = Make ("EnvironmentController");
		var ec = Add<EnvironmentController> (env);
		ec.stepDistance = StepDistance;
		ec.control = gc;
		ec.controller = pc;
		ec.BG = bg;
		ec.bGImages = Sprites ("background", Environments);
		ec.steps = Steps ();
		ec.backGround = BackPieces ();
		ec.cloud = new[] { Cloud ("cloud0"), Cloud ("cloud1") };
		// y 8 is the top edge of the starting view.
		ec.snow = Prefab ("snow", p => {
			p.transform.position = new Vector3 (0, 8, 0);
			Add<ParticleSystem> (p); Add<ParticleEmitter> (p); Add<ParticleAnimator> (p);
		});
		ec.dust = Prefab ("dust", p => {
			p.transform.position = new Vector3 (0, 8, 0);
			Add<ParticleSystem> (p); Add<ParticleRenderer> (p); Add<Flame> (p);
		});
		var back = Make ("BackStart", null, 0, -2);
		Look (back, "back start");
		Add<BackGroundLooper> (back);
		ec.lastBack = back;
		var cloud = Make ("CloudStart", null, 0, -1);
		Look (cloud, "cloud start");
		Collider (cloud, true);
		ec.lastCloud = cloud;
		// Called only so that the "haalt" prefab exists in the cache; the returned object is
		// unused.
		Haalt ();
		// These back-references are set last because the player controller is made before the
		// environment controller it points to.
		pc.environment = ec;
		gc.player = pc;
		gc.environment = ec;
	}

	// steps[0] sets the base: the first platform is StepDistance above it, at y 0, where the
	// penguins start (y 0.3). steps[1] is the start platform.
	static GameObject[] Steps () {
		var steps = new[] {
			Step ("platform", null),
			Step ("start platform", null),
			Step ("moving platform", p => Add<StepMoving> (p)),
			Step ("tilting platform", p => {
				Body (p);
				var r = Add<IceRotatable> (p);
				// Euler angles run from 0 to 360, so 340 to 20 is a swing of 20 degrees either
				// side of level.
				r.speedController = 0.05f; r.minZ = 340; r.maxZ = 20;
				var tree = Make ("tree", p, -0.6f, 0.3f);
				Look (tree, "tree");
				var m = Add<StepMoveDown> (tree);
				m.parent = p; m.bird = Bird (); m.speedController = 0.05f;
			}),
			Step ("floating platform", p => {
				var f = Add<FloatingStepGeneration> (p);
				f.left = Make ("left", p, -3.5f, 0, false).transform;
				f.right = Make ("right", p, 3.5f, 0, false).transform;
				f.step = Prefab ("floe", q => {
					q.tag = "IceBerg";
					Look (q, "floe");
					Collider (q, true);
					Add<OneDirectionStep> (q);
				});
			}),
			Step ("obstacle platform", p => Obstacle (Make ("obstacle", p, 0.5f, 0.6f))),
		};
		// Prefab returns the cached instance, so this move applies to the shared base prefab.
		steps[0].transform.position = new Vector3 (0, -StepDistance, 0);
		return steps;
	}

	static GameObject Step (string name, System.Action<GameObject> more) {
		return Prefab (name, p => {
			p.tag = "IceBerg";
			p.layer = 9;
			if (name != "floating platform") Look (p, name);
			// Two box colliders: one solid and one trigger.
			Collider (p, false);
			Collider (p, true);
			var s = Add<StepBasic> (p);
			// One sprite per environment, for example "platform0" to "platform3" for the plain
			// platform.
			s.stepKinds = Sprites (name, Environments);
			s.speedController = 0.05f;
			s.snowBall = Spawner ();
			var l = Make ("left limit", p, -3.5f, 0.3f); l.tag = "Limit";
			var r = Make ("right limit", p, 3.5f, 0.3f); r.tag = "Limit";
			Collider (l, true);
			Collider (r, true);
			s.leftLimit = l;
			s.rightLimit = r;
			// These are built during the first platform's build and then returned from the cache
			// for every later platform.
			s.coins = new[] { Coin (), Fish (), GodFish () };
			s.urban = new[] { Decor ("windmill", true), Decor ("bush", false) };
			s.enemies = new[] { Roller ("roller", false), Roller ("spider", true), Roller ("cactus roller", false), Roller ("snow roller", false), Roller ("hay roller", false) };
			s.fallenObstacle = ObstaclePrefab ();
			s.bird = Bird ();
			if (more != null) more (p);
		});
	}
}
