// Stand-in for the Unity 4.6 engine: the host-facing side (levels built in code, the frame loop
// in Unity's order, messages, coroutines, input). Unity's player loop is not rebuilt beyond this.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Host
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<(Object obj, float due)> doomed = new List<(Object, float)>();
		internal static int pendingLevel = -1;
		static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;
		static bool inFrame;

		class Routine { public MonoBehaviour owner; public IEnumerator it; public object wait; public float until; public int frame; }

		public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
		public static bool QuitRequested { get; internal set; }
		public static List<string> Logged { get; } = new List<string>();
		public static IEnumerable<GameObject> Objects => all.Where(g => !g.InPrefab).ToArray();
		public static Vector3 Acceleration { get => Input.acceleration; set => Input.acceleration = value; }

		static partial void ResetParts();

		public static void Reset()
		{
			foreach (GameObject g in all)
			{
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
			}
			all.Clear();
			doomed.Clear();
			routines.Clear();
			levels.Clear();
			pendingLevel = -1;
			frame = 0;
			inFrame = false;
			Time.time = Time.realtimeSinceStartup = Time.levelStart = 0;
			Time.timeScale = 1;
			Time.deltaTime = Time.fixedDeltaTime = 1f / 60;
			Application.loadedLevel = 0;
			Application.targetFrameRate = -1;
			Application.runInBackground = false;
			Input.Reset();
			SetScreen(720, 1280);
			QuitRequested = false;
			Logged.Clear();
			ResetParts();
		}

		public static void RegisterLevel(int index, Action build) => levels[index] = build;
		public static void LoadFirstLevel(int index) => Load(index, false);
		static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		public static void MouseDown(Vector3 screenPosition) => Input.queued.Add(() =>
		{
			Input.down = Input.held = true;
			Input.mouse = screenPosition;
		});
		public static void MouseMove(Vector3 screenPosition) => Input.queued.Add(() =>
		{
			Input.dy += (screenPosition.y - Input.mouse.y) * 0.1f;
			Input.mouse = screenPosition;
		});
		public static void MouseUp() => Input.queued.Add(() =>
		{
			Input.up = true;
			Input.held = false;
		});
		public static void KeyDown(KeyCode key) => Input.queued.Add(() => Input.keysDown.Add(key));
		public static void KeyUp(KeyCode key) => Input.queued.Add(() => Input.keysUp.Add(key));

		internal static void Log(string line)
		{
			Logged.Add(line);
			Console.WriteLine(line);
		}

		public static void Frame()
		{
			// A load asked for between frames (by the host) happens first.
			if (pendingLevel >= 0) Load(pendingLevel, true);
			inFrame = true;
			Input.BeginFrame();
			// Each frame is 1/60 s of game time multiplied by timeScale, and FixedUpdate runs once
			// per frame with that same step, or not at all when timeScale is 0. Unity instead
			// keeps fixedDeltaTime as a setting, 0.02 by default, that timeScale does not change,
			// and runs FixedUpdate as many times as that step fits the elapsed time.
			Time.deltaTime = Time.fixedDeltaTime = Time.timeScale / 60;
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.started && b.awoken && b.enabled && b.gameObject.Live)
					{
						b.started = any = true;
						Send(b, "Start");
					}
			}
			if (Time.timeScale > 0)
			{
				SendAll("FixedUpdate");
				foreach (GameObject g in all.ToArray())
					if (g.Live) foreach (Component c in g.comps.ToArray()) if (c is Rigidbody2D r && !r.destroyed) r.PhysicsStep(Time.fixedDeltaTime);
			}
			SendAll("Update");
			RunCoroutines();
			SendAll("LateUpdate");
			GUI.BeginFrame();
			SendAll("OnGUI");
			for (bool any = true; any;)
			{
				var due = doomed.Where(d => d.due <= Time.time).ToList();
				doomed.RemoveAll(d => d.due <= Time.time);
				foreach (var d in due) DestroyNow(d.obj);
				any = due.Count > 0;
			}
			if (pendingLevel >= 0) Load(pendingLevel, true);
			Input.EndFrame();
			inFrame = false;
			frame++;
			Time.time += Time.deltaTime;
			// Real time moves exactly 1/60 s per call, whatever timeScale is, whereas in Unity it
			// follows the wall clock and so also advances between frames.
			Time.realtimeSinceStartup += 1f / 60;
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in all.ToArray())
				if (g.Live) foreach (Component c in g.comps) if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		// Per-frame messages: started, enabled behaviours of objects in the running scene.
		static void SendAll(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.Live) Send(b, message);
		}

		static void Load(int index, bool notify)
		{
			pendingLevel = -1;
			if (!levels.TryGetValue(index, out Action build))
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in all.ToArray())
				if (!g.destroyed && g.transform.par == null && !g.prefab && !g.kept) DestroyNow(g);
			build();
			Application.loadedLevel = index;
			// Counted from the next frame (time advances as this one ends).
			Time.levelStart = inFrame ? Time.time + Time.deltaTime : Time.time;
			if (notify)
				foreach (MonoBehaviour b in Behaviours())
					if (b.awoken && !b.destroyed) Send(b, "OnLevelWasLoaded", index);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				var tree = g.GetComponentsInChildren<Transform>(true);
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject.comps.ToArray())
						if (c is MonoBehaviour b && b.running) { b.running = false; Send(b, "OnDisable"); }
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject.comps.ToArray())
						if (c is MonoBehaviour b && b.awoken && !b.destroyed) Send(b, "OnDestroy");
				g.transform.par?.kids.Remove(g.transform);
				g.transform.par = null;
				foreach (Transform t in tree)
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.comps) c.destroyed = true;
					all.Remove(t.gameObject);
				}
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour b)
				{
					if (b.running) { b.running = false; Send(b, "OnDisable"); }
					if (b.awoken) Send(b, "OnDestroy");
				}
				c.gameObject.comps.Remove(c);
				c.destroyed = true;
			}
			routines.RemoveAll(r => r.owner.destroyed);
		}

		// Brings the behaviours of g and its children in line with their state: Awake on the first
		// activation, OnEnable/OnDisable as they start or stop running; coroutines end with the object.
		internal static void Sync(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour b) Sync(b);
			foreach (Transform k in g.transform.kids.ToArray()) Sync(k.gameObject);
		}
		internal static void Sync(MonoBehaviour b)
		{
			if (b.destroyed) return;
			if (b.gameObject.Live)
			{
				if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
				if (!b.running && b.enabled && b.gameObject.Live && !b.destroyed) { b.running = true; Send(b, "OnEnable"); }
			}
			else
			{
				if (b.running) { b.running = false; Send(b, "OnDisable"); }
				routines.RemoveAll(r => r.owner == b);
			}
			if (!b.enabled && b.running) { b.running = false; Send(b, "OnDisable"); }
		}

		// A method of that name declared in the class or a base, public or not; argCount -1: any.
		internal static MethodInfo Method(Type type, string name, int argCount)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m != null && (argCount < 0 || m.GetParameters().Length == argCount) ? m : null;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[(type, name)] = m;
			return Method(type, name, argCount);
		}

		static void Send(MonoBehaviour b, string message, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), message, arg == null ? 0 : 1);
			// Whatever the method returns is dropped, so a Start or other message written as an
			// IEnumerator only builds its iterator and none of its body runs; Unity runs a Start
			// that returns IEnumerator as a coroutine.
			if (m != null) Call(b, m, arg == null ? null : new[] { arg });
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		internal static void Call(object target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
		}
		static void LogException(Exception e)
		{
			MethodBase at = e.TargetSite;
			Debug.LogError(e.GetType().Name + ": " + e.Message + (at == null ? "" : " (in " + at.DeclaringType?.Name + "." + at.Name + ")"));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			var r = new Routine { owner = owner, it = it };
			if (Step(r)) routines.Add(r);
			return new Coroutine();
		}

		// Runs to the next yield; false when the coroutine has ended.
		static bool Step(Routine r)
		{
			try
			{
				if (!r.it.MoveNext()) return false;
			}
			catch (Exception e) { LogException(e); return false; }
			r.wait = r.it.Current;
			r.frame = inFrame ? frame : frame - 1;
			if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.Live) { routines.Remove(r); continue; }
				// Only WaitForSeconds is waited out: any other yielded value, including a
				// Coroutine from a nested StartCoroutine, resumes on the next frame, while Unity
				// waits for a yielded Coroutine to finish.
				bool ready = r.frame < frame && (!(r.wait is WaitForSeconds) || Time.time >= r.until);
				if (ready && !Step(r)) routines.Remove(r);
			}
		}
	}
}
