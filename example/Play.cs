/*
 * Play turns text action lines into simulated player input and into the trigger and collision
 * messages that physics would send, so the game's scripts can be driven without an engine. Start
 * clears the contact state, registers the level builders, loads a scene and runs one frame. Each
 * action then steps the world through Frames, which after every Host.Frame runs Contacts. Contacts
 * compares positions with the dictionaries and sets kept across frames, so enter and exit messages
 * go out only when something changes. Show builds the text view of the current state and clears
 * Host.Logged, so each report shows only the lines logged since the one before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The host's actions: what a player does (input lines) and what the physics would send (contacts).
public static class Play {
	/// <summary>
	/// Call searches this assembly's types by name, so only types compiled with the game can be
	/// targeted.
	/// </summary>
	static readonly Assembly Game = typeof (GameController).Assembly;
	/// <summary>
	/// Numbers in action lines and in Show's output use the invariant culture, so "0.5" parses as a
	/// half whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	// Platform each penguin touches now, and the one it last touched.
	static readonly Dictionary<GameObject, GameObject> standing = new Dictionary<GameObject, GameObject> ();
	/// <summary>
	/// Entries here stay after the penguin leaves the platform, so Land can find the height to
	/// climb from, or the platform to go back to with "back".
	/// </summary>
	static readonly Dictionary<GameObject, GameObject> lastStep = new Dictionary<GameObject, GameObject> ();
	/// <summary>
	/// Pairs of a sensor or Limit object and a body that overlap now; an enter message goes out
	/// only when a pair is added, so a body that stays inside gets it once, and removing the pair
	/// when it leaves lets the next entry fire again.
	/// </summary>
	static readonly HashSet<(GameObject, GameObject)> inTrigger = new HashSet<(GameObject, GameObject)> ();
	/// <summary>
	/// Floes already reported as leaving; each gets OnTriggerExit2D at most once while it stays in
	/// this set.
	/// </summary>
	static readonly HashSet<OneDirectionStep> floesGone = new HashSet<OneDirectionStep> ();
	/// <summary>
	/// Each body's position after the previous Contacts pass, needed to tell whether it crossed a
	/// Desroyer's line between two frames.
	/// </summary>
	static readonly Dictionary<Rigidbody2D, Vector3> lastPos = new Dictionary<Rigidbody2D, Vector3> ();

	public static void Start (int level) {
		// Restart calls Start again, and entries from the run before would otherwise suppress or
		// misreport contacts in the new one.
		standing.Clear (); lastStep.Clear (); inTrigger.Clear (); lastPos.Clear (); floesGone.Clear ();
		// The builders are registered before the first load so the host can build the requested
		// scene.
		Levels.Register ();
		Host.LoadFirstLevel (level);
		// One frame lets the new scene's objects start and gets a first contact pass before
		// anything is shown.
		Frames (1);
	}

	public static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			Host.Frame ();
			// Contacts runs after each frame, so it judges the positions that frame's updates
			// left.
			Contacts ();
		}
	}

	public static void Do (string line) {
		// Empty entries are dropped, so extra spaces between words do no harm.
		string[] a = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith ("#")) return;
		// A line with too few words (IndexOutOfRange), a number that won't parse (Format), or a
		// bad key name or target (Argument, including ArgumentOutOfRange) is logged and skipped;
		// other exceptions propagate.
		try { Act (a); }
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) { Debug.Log ("host: can't read the line: " + line.Trim ()); }
	}

	static void Act (string[] a) {
		switch (a[0]) {
		// The words after the target are joined back into one argument; with none, arg is null,
		// which Call reads as a method with no parameters.
		case "call": Call (a[1], a.Length > 2 ? string.Join (" ", a.Skip (2)) : null); Frames (1); break;
		case "press": Press (a[1]); Frames (1); break;
		// A tap is a press and a release one frame apart, each followed by a frame, so scripts can
		// see the pointer both down and up.
		case "tap":
			Host.MouseDown (new Vector3 (F (a[1]), F (a[2]), 0));
			Frames (1);
			Host.MouseUp ();
			Frames (1);
			break;
		case "down": Host.MouseDown (new Vector3 (F (a[1]), F (a[2]), 0)); Frames (1); break;
		case "up": Host.MouseUp (); Frames (1); break;
		case "drag":
			Vector3 from = new Vector3 (F (a[1]), F (a[2]), 0), to = new Vector3 (F (a[3]), F (a[4]), 0);
			Host.MouseDown (from);
			Frames (1);
			// The pointer moves in five equal steps, 0.2 to 1.0 of the way, with a frame after
			// each; from 0 0 to 5 0 it passes x = 1, 2, 3, 4, 5 and is released there.
			for (int i = 1; i <= 5; i++) { Host.MouseMove (Vector3.Lerp (from, to, i / 5f)); Frames (1); }
			Host.MouseUp ();
			Frames (1);
			break;
		// The accelerometer's x stays as set after the frames (30 unless a count is given) until
		// another tilt changes it.
		case "tilt": Host.Acceleration = new Vector3 (F (a[1]), 0, 0); Frames (a.Length > 2 ? int.Parse (a[2]) : 30); break;
		case "key":
			// The name must match a KeyCode member; otherwise Enum.Parse throws an
			// ArgumentException, which Do catches.
			var key = (KeyCode)Enum.Parse (typeof (KeyCode), a[1]);
			Host.KeyDown (key);
			Frames (1);
			Host.KeyUp (key);
			Frames (1);
			break;
		case "frames": Frames (int.Parse (a[1])); break;
		// S seconds pass on the device's clock (the free gift's time is read from it); then a frame.
		case "wait": System.Threading.Thread.Sleep ((int)(F (a[1]) * 1000)); Frames (1); break;
		case "land": Land (a.Length > 1 && a[1] == "back"); break;
		// A last word "2" picks the second penguin and is left out of the prefab name, so "hit Big
		// Ball 2" hits the second penguin with "Big Ball".
		case "hit": bool two = a[a.Length - 1] == "2"; Hit (string.Join (" ", a.Skip (1).Take (a.Length - (two ? 2 : 1))), two); break;
		case "pass": Pass (string.Join (" ", a.Skip (1))); break;
		case "fall": Fall (a.Length > 1 && a[1] == "2"); break;
		case "look": Survey (a.Length > 1 ? string.Join (" ", a.Skip (1)) : null); break;
		// "friend Ann 120" adds a friend with id "ann", first name "Ann" and score 120.
		case "friend": Facebook.FacebookAccount.Friends.Add (new Facebook.FacebookFriend (a[1].ToLowerInvariant (), a[1], long.Parse (a[2]))); break;
		// The app is closed and started again: a fresh engine and plugins, the same save folder.
		case "restart": Host.Reset (); Plugins.Reset (); Start (0); break;
		default: Debug.Log ("host: unknown action " + a[0]); break;
		}
	}

	static float F (string s) { return float.Parse (s, Inv); }

	/// <summary>
	/// GetComponentsInChildren also returns components on children; the gameObject check keeps only
	/// those on the active host object itself, in Host.Objects order.
	/// </summary>
	static IEnumerable<T> All<T> () where T : Component {
		foreach (GameObject g in Host.Objects)
			if (g.activeInHierarchy)
				foreach (T c in g.GetComponentsInChildren<T> ())
					if (c.gameObject == g) yield return c;
	}
	/// <summary>
	/// Null when no active object has one.
	/// </summary>
	public static T First<T> () where T : Component { return All<T> ().FirstOrDefault (); }

	// A button press or an animation event: the public method on the first active component (a
	// method of more than one parameter takes the words of arg in turn).
	static void Call (string target, string arg) {
		// The split is at the last dot, so "A.B.M" names type "A.B"; with no dot, Substring gets
		// -1 and throws ArgumentOutOfRangeException, which Do catches.
		int dot = target.LastIndexOf ('.');
		string typeName = target.Substring (0, dot), method = target.Substring (dot + 1);
		// A type matches by its short or full name, and the first match wins when short names
		// repeat.
		Type type = Game.GetTypes ().FirstOrDefault (t => t.Name == typeName || t.FullName == typeName);
		// IsInstanceOfType lets a base type name reach the first active subclass.
		MonoBehaviour c = type == null ? null : All<MonoBehaviour> ().FirstOrDefault (b => type.IsInstanceOfType (b));
		if (c == null) { Debug.Log ("host: no active " + typeName); return; }
		var named = type.GetMethods (BindingFlags.Public | BindingFlags.Instance).Where (x => x.Name == method).ToArray ();
		string[] words = arg == null ? new string[0] : arg.Split (' ');
		// With an argument, a one-parameter overload is preferred and gets the whole string;
		// failing that, an overload with one parameter per word is used. With arg "3 true",
		// M(string) wins if it exists, else M(int, bool) gets 3 and true.
		MethodInfo m = named.FirstOrDefault (x => x.GetParameters ().Length == (arg == null ? 0 : 1)) ?? named.FirstOrDefault (x => x.GetParameters ().Length == words.Length);
		if (m == null) { Debug.Log ("host: no method " + target); return; }
		ParameterInfo[] ps = m.GetParameters ();
		// Words that don't fit the parameter type throw FormatException, which Do catches.
		object[] args = ps.Length == 0 ? null : ps.Length == 1 ? new[] { Convert.ChangeType (arg, ps[0].ParameterType, Inv) }
			: ps.Select ((p, i) => Convert.ChangeType (words[i], p.ParameterType, Inv)).ToArray ();
		// Exceptions thrown by the game's method arrive wrapped; only the inner one is logged as
		// an error, and the caller's frame still runs.
		try { m.Invoke (c, args); }
		catch (TargetInvocationException e) { Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message); }
	}

	// A press on a UI button whose listeners were added in code.
	static void Press (string name) {
		GameObject g = GameObject.Find (name);
		Button b = g == null ? null : g.GetComponent<Button> ();
		// A button that isn't interactable is refused like a missing one, since a player couldn't
		// press it.
		if (b == null || !b.interactable) { Debug.Log ("host: no active button " + name); return; }
		// Listener exceptions are logged rather than rethrown, so the action still ends with a
		// frame.
		try { b.onClick.Invoke (); }
		catch (Exception e) { Debug.LogError (e.GetType ().Name + ": " + e.Message); }
	}

	static GameObject[] Penguins () {
		var pc = First<PlayerController> ();
		if (pc == null) return new GameObject[0];
		// The characters of the first active PlayerController, with null ones left out, so the
		// array holds 0, 1 or 2 penguins.
		return new[] { pc.char1, pc.char2 }.Where (p => p != null).ToArray ();
	}
	static List<GameObject> Platforms () {
		var env = First<EnvironmentController> ();
		// Null entries are dropped; with no EnvironmentController there are no platforms.
		return env == null ? new List<GameObject> () : env.iceBergs.Where (s => s != null).ToList ();
	}
	static Collider2D TriggerOf (GameObject g) {
		// A trigger on the object itself is preferred, since a platform may also carry a solid
		// collider; otherwise any Collider2D is used, and it may be solid or null.
		foreach (var c in g.GetComponentsInChildren<Collider2D> (true)) if (c.gameObject == g && c.isTrigger) return c;
		return g.GetComponent<Collider2D> ();
	}
	static void Contact (GameObject a, GameObject b) {
		Collider2D ca = TriggerOf (a), cb = TriggerOf (b);
		// If either side's collider is a trigger, both sides get OnTriggerEnter2D with the other's
		// collider; otherwise both get OnCollisionEnter2D. An object without a receiver is simply
		// skipped.
		if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger)) {
			a.SendMessage ("OnTriggerEnter2D", cb, SendMessageOptions.DontRequireReceiver);
			if (b != null) b.SendMessage ("OnTriggerEnter2D", ca, SendMessageOptions.DontRequireReceiver);
		} else {
			a.SendMessage ("OnCollisionEnter2D", new Collision2D (b), SendMessageOptions.DontRequireReceiver);
			if (b != null) b.SendMessage ("OnCollisionEnter2D", new Collision2D (a), SendMessageOptions.DontRequireReceiver);
		}
	}

	// A penguin comes to rest on a platform: the platform's trigger and the solid contact.
	static void Touch (GameObject p, GameObject step) {
		// While the penguin is in standing, Contacts stops searching platforms for it until it
		// leaves this one.
		standing[p] = step;
		lastStep[p] = step;
		// The penguin gets the platform's trigger first; then the solid contact reaches the
		// platform and after it the penguin.
		p.SendMessage ("OnTriggerEnter2D", TriggerOf (step), SendMessageOptions.DontRequireReceiver);
		step.SendMessage ("OnCollisionEnter2D", new Collision2D (p), SendMessageOptions.DontRequireReceiver);
		p.SendMessage ("OnCollisionEnter2D", new Collision2D (step), SendMessageOptions.DontRequireReceiver);
	}

	// What the physics would report after a frame: penguins resting on or leaving platforms, the
	// guide sensors, walkers and floes with a body reaching a Limit's trigger, the reels passing the
	// slot machine's window, objects reaching a Desroyer.
	static void Contacts () {
		var penguins = Penguins ();
		// The map is copied because entries are removed while it is walked.
		foreach (var kv in standing.ToArray ()) {
			GameObject p = kv.Key, step = kv.Value;
			// A penguin counts as standing only while it is parented to its platform; once the
			// parent changes or either object is gone the entry is dropped, and exit messages go
			// out only if both still exist.
			if (p != null && step != null && p.transform.parent == step.transform) continue;
			standing.Remove (p);
			if (step != null && p != null) {
				step.SendMessage ("OnCollisionExit2D", new Collision2D (p), SendMessageOptions.DontRequireReceiver);
				p.SendMessage ("OnCollisionExit2D", new Collision2D (step), SendMessageOptions.DontRequireReceiver);
			}
		}
		var steps = Platforms ();
		foreach (var p in penguins) {
			// Penguins already standing, or still rising (positive y velocity), are skipped, so a
			// jump isn't caught by the platform it starts from.
			if (standing.ContainsKey (p) || p.GetComponent<Rigidbody2D> ().velocity.y > 0) continue;
			Vector3 at = p.transform.position;
			// A platform catches a penguin about 0.3 above its centre (within 0.1) and within 1.5
			// sideways: with a platform at (2, 4), a penguin at (3, 4.35) lands, but one at (3,
			// 4.45) or (3.6, 4.3) doesn't. The first in iceBergs order wins.
			var step = steps.FirstOrDefault (s => Mathf.Abs (at.y - s.transform.position.y - 0.3f) < 0.1f && Mathf.Abs (at.x - s.transform.position.x) < 1.5f);
			if (step != null) Touch (p, step);
		}
		foreach (var s in All<GuideSensor> ())
			foreach (var p in penguins) {
				Vector3 d = p.transform.position - s.transform.position;
				// A guide sensor holds a penguin within 0.3 sideways and 1 vertically of its
				// centre.
				bool over = Mathf.Abs (d.x) < 0.3f && Mathf.Abs (d.y) < 1;
				if (over && inTrigger.Add ((s.gameObject, p))) Contact (s.gameObject, p);
				else if (!over) inTrigger.Remove ((s.gameObject, p));
			}
		// Limits are active objects tagged Limit whose own collider is a trigger, so Contact
		// always sends trigger messages for them.
		var limits = Host.Objects.Where (g => g.activeInHierarchy && g.tag == "Limit" && TriggerOf (g) != null && TriggerOf (g).isTrigger).ToArray ();
		// Only bodies with an Enemy or a OneDirectionStep and a collider are tested, and they
		// count as inside within 0.5 on each axis.
		foreach (var rb in All<Rigidbody2D> ().Where (r => (r.GetComponent<Enemy> () != null || r.GetComponent<OneDirectionStep> () != null) && r.GetComponent<Collider2D> () != null))
			foreach (var l in limits) {
				Vector3 d = rb.transform.position - l.transform.position;
				bool over = Mathf.Abs (d.x) < 0.5f && Mathf.Abs (d.y) < 0.5f;
				if (over && inTrigger.Add ((l, rb.gameObject))) Contact (rb.gameObject, l);
				else if (!over) inTrigger.Remove ((l, rb.gameObject));
			}
		// A reel plane below Level1.ReelBottom is reported to its machine on every frame it stays
		// there, since nothing records that it was already sent.
		foreach (var sm in All<SlotMachine> ())
			foreach (var plane in sm.planes)
				if (plane != null && plane.transform.localPosition.y < Level1.ReelBottom)
					sm.gameObject.SendMessage ("OnTriggerEnter2D", plane.GetComponent<Collider2D> (), SendMessageOptions.DontRequireReceiver);
		var destroyers = All<Desroyer> ().ToArray ();
		foreach (var rb in All<Rigidbody2D> ().ToArray ()) {
			Vector3 now = rb.transform.position, was;
			bool known = lastPos.TryGetValue (rb, out was);
			lastPos[rb] = now;
			// A body's first sighting only records its position; kinematic bodies, penguins (tag
			// Pingu) and bodies without a collider never reach a Desroyer.
			if (!known || rb.isKinematic || rb.gameObject.tag == "Pingu" || rb.GetComponent<Collider2D> () == null) continue;
			foreach (var d in destroyers) {
				Vector3 dp = d.transform.position, local = d.transform.localPosition;
				// A Desroyer is a line through its position: a side wall when its local x
				// outweighs its local y, crossed by moving outward past its x (leftward when it
				// sits left of its parent); otherwise a floor, crossed by moving down past its y.
				bool side = Mathf.Abs (local.x) > Mathf.Abs (local.y);
				// A wall at local (-5, 0) and world x -5 is crossed by a body moving from x -4.9
				// to -5.1.
				bool crossed = side ? (local.x < 0 ? was.x >= dp.x && now.x < dp.x : was.x <= dp.x && now.x > dp.x) : was.y >= dp.y && now.y < dp.y;
				// A body is reported to at most one Desroyer per frame.
				if (crossed) { d.gameObject.SendMessage ("OnTriggerEnter2D", rb.GetComponent<Collider2D> (), SendMessageOptions.DontRequireReceiver); break; }
			}
		}
		// Destroyed bodies are dropped from the map here.
		foreach (var rb in lastPos.Keys.Where (r => r == null).ToArray ()) lastPos.Remove (rb);
		// A floe leaves its floating platform's trigger past the side it drifts to.
		foreach (var f in All<FloatingStepGeneration> ())
			foreach (var floe in f.GetComponentsInChildren<OneDirectionStep> ()) {
				float x = floe.transform.localPosition.x;
				// A floe counts as gone once it is more than 1.5 from its generator on the side
				// its speed points to, e.g. speed -2 at x -1.6.
				if (Mathf.Abs (x) > 1.5f && x * floe.speed > 0 && floesGone.Add (floe))
					f.gameObject.SendMessage ("OnTriggerExit2D", floe.GetComponent<Collider2D> (), SendMessageOptions.DontRequireReceiver);
			}
	}

	// The penguins in the air land on the lowest platform above the one they last stood on (with
	// "back": on that one again); then the frames until the world has moved down.
	static void Land (bool back) {
		var steps = Platforms ();
		foreach (var p in Penguins ()) {
			if (standing.ContainsKey (p)) continue;
			GameObject from;
			// Without a last platform, or with one that is gone, the floor is the penguin's height
			// less 1, so any platform higher than half a unit below the penguin qualifies.
			float fromY = lastStep.TryGetValue (p, out from) && from != null ? from.transform.position.y : p.transform.position.y - 1;
			// Otherwise the target is the lowest platform more than 0.5 above the last one; with
			// back it is the last one, which is null for a penguin that never stood anywhere.
			var to = back ? from : steps.Where (s => s.transform.position.y > fromY + 0.5f).OrderBy (s => s.transform.position.y).FirstOrDefault ();
			if (to == null) { Debug.Log ("host: no platform above " + p.name); continue; }
			Vector3 s0 = to.transform.position;
			// The penguin keeps its x if it is within 1.2 of the platform's centre, else it moves
			// to the centre; it is set 0.3 above, the height Contacts treats as standing.
			float x = Mathf.Abs (p.transform.position.x - s0.x) <= 1.2f ? p.transform.position.x : s0.x;
			p.transform.position = new Vector3 (x, s0.y + 0.3f, p.transform.position.z);
			p.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			Touch (p, to);
		}
		Frames (2);
		// Up to 120 more frames run while the GameController reports movingDown or any StepBasic
		// is moving; the cap ends the wait if they never settle.
		for (int i = 0; i < 120 && (GameController.control.movingDown || All<StepBasic> ().Any (s => s.move)); i++) Frames (1);
	}

	/// <summary>
	/// The copy is made under where's parent, if it has one, and put back at where's position after
	/// a frame in case its first update moved it. Returns null for an unknown prefab or a copy
	/// destroyed during that frame.
	/// </summary>
	static GameObject At (string name, GameObject where) {
		GameObject prefab;
		if (!Assets.Prefabs.TryGetValue (name, out prefab) || prefab == null) { Debug.Log ("host: no prefab " + name); return null; }
		var copy = (GameObject)UnityEngine.Object.Instantiate (prefab, where.transform.position, Quaternion.identity);
		if (where.transform.parent != null) copy.transform.parent = where.transform.parent;
		Frames (1);
		if (copy != null) copy.transform.position = where.transform.position;
		return copy;
	}

	// A copy of the prefab touches a penguin; then a frame.
	static void Hit (string name, bool second) {
		var ps = Penguins ();
		if (ps.Length == 0) { Debug.Log ("host: no penguin"); return; }
		// Asking for the second penguin when there is only one gives the first.
		var p = second && ps.Length > 1 ? ps[1] : ps[0];
		var copy = At (name, p);
		if (copy != null && p != null) Contact (copy, p);
		Frames (1);
	}

	// A copy of the prefab passes over the penguins, through the sensor above the leader.
	static void Pass (string name) {
		var sensor = First<SensorController> ();
		if (sensor == null) { Debug.Log ("host: no sensor"); return; }
		// The copy is placed at the sensor and contacts it, not the penguins.
		var copy = At (name, sensor.gameObject);
		if (copy != null) Contact (copy, sensor.gameObject);
		Frames (1);
	}

	// A penguin (with "2": the second) slips off its platform and drops as gravity would, at 6 units
	// a second; the frames until it rests on a platform below (or 1.5 s).
	static void Fall (bool second) {
		var ps = Penguins ();
		if (ps.Length == 0) { Debug.Log ("host: no penguin"); return; }
		var p = second && ps.Length > 1 ? ps[1] : ps[0];
		// Unparenting ends the standing entry in the next Contacts pass, which also sends the exit
		// messages.
		p.transform.parent = null;
		// Dropping 0.2 from the 0.3 resting height leaves it 0.1 above, which is 0.2 off the catch
		// height, so the same platform can't catch it again.
		p.transform.position += new Vector3 (0, -0.2f, 0);
		var body = p.GetComponent<Rigidbody2D> ();
		body.velocity = new Vector2 (0, -6);
		Frames (1);
		for (int i = 0; i < 90 && !standing.ContainsKey (p); i++) Frames (1);
		// Once it is caught, its velocity is cleared so it doesn't keep moving down.
		if (standing.ContainsKey (p)) body.velocity = Vector2.zero;
	}

	// The world's objects now (not the UI), logged: each name with how many are active, or where
	// the ones of that name are.
	static void Survey (string name) {
		if (name != null) {
			// Clones match by their name with "(Clone)" removed; a y rotation near 180 is reported
			// as facing back.
			foreach (var g in Host.Objects.Where (g => g.activeInHierarchy && g.name.Replace ("(Clone)", "") == name))
				Debug.Log (string.Format (Inv, "host: {0} at ({1:0.00},{2:0.00}) turned {3:0}{4}", name, g.transform.position.x, g.transform.position.y, g.transform.rotation.eulerAngles.z,
					Mathf.Abs (g.transform.rotation.eulerAngles.y - 180) < 1 ? " facing back" : ""));
			return;
		}
		// Objects with a RectTransform or a Text are UI and are left out; names are grouped with
		// "(Clone)" removed, so three Coin(Clone) and one Coin give "Coin x4".
		var names = Host.Objects.Where (g => g.activeInHierarchy && !(g.transform is RectTransform) && g.GetComponent<Text> () == null)
			.GroupBy (g => g.name.Replace ("(Clone)", "")).Select (n => n.Key + (n.Count () > 1 ? " x" + n.Count () : ""));
		Debug.Log ("host: world " + string.Join (", ", names));
	}

	// What a player would see now.
	public static string Show () {
		var sb = new StringBuilder ();
		var gc = GameController.control;
		sb.Append ("[level ").Append (Application.loadedLevel).Append ("]");
		// Before any GameController exists, only the level is shown.
		if (gc != null)
			sb.AppendFormat (" score {0} best {1} coins {2} jumps {3} collected {4} escaped {5}{6}{7}{8}", gc.score, gc.highScore, gc.coins,
				gc.jumpCount, gc.collectCount, gc.escapeFromBouncingBall,
				gc.gameStart ? " started" : "", gc.gameOver ? " GAME OVER" : "", Time.timeScale == 0 ? " PAUSED" : "");
		sb.AppendLine ();
		// All active UI objects except the Canvas; an Image whose sprite name differs from the
		// object's name is shown as name(sprite).
		var screens = Host.Objects.Where (g => g.activeInHierarchy && g.transform is RectTransform && g.name != "Canvas")
			.Select (g => { var i = g.GetComponent<Image> (); return i != null && i.sprite != null && i.sprite.name != g.name ? g.name + "(" + i.sprite.name + ")" : g.name; });
		sb.Append ("screens: ").AppendLine (string.Join (", ", screens));
		if (Application.loadedLevel == 2) sb.AppendLine (Level2.Row ());
		// Empty texts are skipped and line breaks are flattened so each text stays on one line.
		var texts = All<Text> ().Where (t => t.text != "").Select (t => t.name + "=\"" + t.text.Replace ("\n", " ") + "\"");
		sb.Append ("texts: ").AppendLine (string.Join ("; ", texts));
		var gui = Host.Gui.Where (e => !string.IsNullOrEmpty (e.Text)).Select (e => e.Kind + " \"" + e.Text.Replace ("\n", " ").Trim () + "\"");
		if (gui.Any ()) sb.Append ("gui: ").AppendLine (string.Join ("; ", gui));
		var ps = Penguins ();
		if (ps.Length > 0) {
			// The first penguin's name and the count, then each position, marked air unless the
			// penguin is in standing.
			sb.Append ("world: ").Append (ps[0].name.Replace ("(Clone)", "")).Append (" x").Append (ps.Length).Append (" at");
			foreach (var p in ps) {
				sb.AppendFormat (Inv, " ({0:0.00},{1:0.00}){2}", p.transform.position.x, p.transform.position.y, standing.ContainsKey (p) ? "" : " air");
				var anim = p.GetComponent<Animator> ();
				foreach (var pose in new[] { "preferJump", "jump", "died", "dieRight" }) if (anim.GetBool (pose)) sb.Append (" " + pose);
				var pg = p.GetComponent<PinguController> ();
				if (pg != null && pg.helmet != null && pg.helmet.activeSelf) sb.Append (" helmet");
			}
			sb.Append ("; platforms");
			// Only the four lowest platforms are listed.
			foreach (var s in Platforms ().OrderBy (s => s.transform.position.y).Take (4))
				sb.AppendFormat (Inv, " {0}@{1:0.0}", s.name.Replace ("(Clone)", ""), s.transform.position.y);
			sb.AppendLine (" ...");
		}
		var sm = First<SlotMachine> ();
		// The slot line appears while the Play button is up or any reel is moving; the speed shown
		// is the first reel's.
		if (sm != null && (sm.button.activeSelf || sm.planes.Any (p => p.GetComponent<Rigidbody2D> ().velocity.y != 0))) {
			sb.Append ("slot:");
			foreach (var p in sm.planes.OrderByDescending (p => p.transform.localPosition.y))
				sb.AppendFormat (Inv, " [{0} at {1:0.0}]", p.GetComponent<MeshRenderer> ().material.mainTexture.name, p.transform.localPosition.y);
			sb.AppendFormat (Inv, " speed {0:0.0}{1}", Mathf.Abs (sm.planes[0].GetComponent<Rigidbody2D> ().velocity.y), sm.button.activeSelf ? "; Play button" : "").AppendLine ();
		}
		var sounds = All<AudioSource> ().Where (a => a.isPlaying).Select (a => a.clip.name);
		if (sounds.Any ()) sb.Append ("sounds: ").AppendLine (string.Join (", ", sounds));
		// Logged lines are printed once and then cleared, so each Show reports only what was
		// logged since the one before.
		foreach (string l in Host.Logged) sb.Append ("log: ").AppendLine (l);
		Host.Logged.Clear ();
		return sb.ToString ().TrimEnd ();
	}
}
