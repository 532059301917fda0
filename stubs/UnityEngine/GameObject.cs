// Stand-in for the Unity 4.6 engine: GameObject (components, activation, Find, SendMessage and the
// legacy component shortcuts).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, kept, prefab;
		internal List<Component> comps = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			comps.Add(new Transform { go = this });
			Host.all.Add(this);
		}

		public Transform transform => (Transform)comps[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.par == null || transform.par.gameObject.activeInHierarchy);
		internal bool InPrefab { get { Transform t = transform; while (t.par != null) t = t.par; return t.gameObject.prefab; } }
		// Part of the running scene: messages go to its behaviours.
		internal bool Live => !destroyed && activeInHierarchy && !InPrefab;

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.Sync(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T t) return t;
			return default;
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			T t = GetComponent<T>();
			if (t != null) return t;
			foreach (Transform k in transform.kids)
				if ((t = k.gameObject.GetComponentInChildren<T>()) != null) return t;
			return default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in comps) if (c is T t) list.Add(t);
			foreach (Transform k in transform.kids) k.gameObject.Collect(list, includeInactive);
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			c.go = this;
			if (c is Transform t)
			{
				// RectTransform takes the place of the Transform, with its values and hierarchy.
				Transform old = transform;
				t.lp = old.lp; t.lr = old.lr; t.ls = old.ls; t.par = old.par; t.kids = old.kids;
				foreach (Transform k in t.kids) k.par = t;
				if (t.par != null) t.par.kids[t.par.kids.IndexOf(old)] = t;
				comps[0] = t;
				old.destroyed = true;
				return c;
			}
			comps.Add(c);
			if (c is MonoBehaviour b && Live) Host.Sync(b);
			return c;
		}

		/// <summary>
		/// The name is compared whole, so a path such as Parent/Child finds only an object whose
		/// name is that exact text; Unity's Find follows such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Host.all) if (g.name == name && g.Live) return g;
			return null;
		}

		// Calls the method on every MonoBehaviour of this object, enabled or not (private too). Only
		// the host sends messages (the game never does), and it requires no receiver.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Live) return;
			foreach (Component c in comps.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				MethodInfo m = Host.Method(b.GetType(), methodName, -1);
				if (m != null) Host.Call(b, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
	}
}
