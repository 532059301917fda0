// Stand-in for the Unity 4.6 engine: UnityEngine.Object (names, null checks of destroyed objects,
// Instantiate, Destroy, DontDestroyOnLoad).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string n = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name { get => n; set => n = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		// Destroyed at the end of the frame, or once t seconds of scaled time have passed.
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj == null) return;
			GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
			if (g != null && g.InPrefab) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			Host.doomed.Add((obj, t > 0 ? Time.time + t : float.NegativeInfinity));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.kept = true;
		}

		// Copies a GameObject (or a component's GameObject) with its hierarchy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			GameObject root = CloneTree(src, null, map, pairs);
			foreach (var (a, b) in pairs) CopyFields(a, b, map);
			root.name = src.name + "(Clone)";
			root.transform.lp = position;
			root.transform.lr = rotation;
			Host.Sync(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			if (src.transform is RectTransform) g.AddComponent<RectTransform>();
			map[src] = g;
			if (parent != null) { g.transform.par = parent; parent.kids.Add(g.transform); }
			foreach (Component c in src.comps)
			{
				Component n = c is Transform ? g.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (!(c is Transform)) { n.go = g; g.comps.Add(n); }
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform k in src.transform.kids) CloneTree(k.gameObject, g.transform, map, pairs);
			return g;
		}

		// Every instance field up the class chain, except engine bookkeeping ([NonSerialized]).
		static void CopyFields(Component a, Component b, Dictionary<object, object> map)
		{
			for (Type t = a.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(b, CopyValue(f.GetValue(a), map));
		}

		static object Map(object v, Dictionary<object, object> map) => v != null && map.TryGetValue(v, out object c) ? c : v;

		// References into the copied hierarchy point at the copy; arrays are new ones with the same
		// (or remapped) elements; anything else is shared (no copied prefab holds a List).
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v is Object) return Map(v, map);
			if (v is Array a)
			{
				var c = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < c.Length; i++) c.SetValue(Map(c.GetValue(i), map), i);
				return c;
			}
			return v;
		}
	}
}
