// Stand-in for the Unity 4.6 engine: animation, sound, rendering and camera components and the
// assets they use. Nothing is drawn, played or animated: each keeps what it is told.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	// No clips: parameters and speed are kept. The parameters are kept per
	// component outside its fields, so a copy made by Instantiate starts with its own, as in Unity.
	public class Animator : Behaviour
	{
		static ConditionalWeakTable<Animator, Dictionary<string, object>> parameters = new ConditionalWeakTable<Animator, Dictionary<string, object>>();
		Dictionary<string, object> P => parameters.GetValue(this, _ => new Dictionary<string, object>());
		public float speed = 1;
		public void SetBool(string name, bool value) { P[name] = value; }
		public bool GetBool(string name) => P.TryGetValue(name, out object v) && v is bool b && b;
		public void SetFloat(string name, float value) { P[name] = value; }
		// No clips: there is no state to play.
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// Sound runs in real time (not scaled), as it does in Unity.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		[NonSerialized] float playedAt;
		[NonSerialized] AudioClip played;
		public void Play()
		{
			played = enabled && gameObject.activeInHierarchy ? clip : null;
			playedAt = Time.realtimeSinceStartup;
		}
		public void Stop() { played = null; }
		public bool isPlaying => played != null && played == clip && Time.realtimeSinceStartup < playedAt + played.length;
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
			return s;
		}
		internal static void Reset() => found.Clear();
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		internal Renderer owner;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
		}
		// Nothing is drawn, so the offset is not kept.
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public int sortingOrder;
		public int sortingLayerID;
		// Reading material gives this renderer its own copy of the shared one, once.
		public Material material
		{
			get
			{
				if (sharedMaterial == null || sharedMaterial.owner != this)
				{
					sharedMaterial = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
					sharedMaterial.owner = this;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}
	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float startSpeed = 5;
	}
	public class ParticleEmitter : Component { }

	public class Sprite : Object { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		// An orthographic camera looking along +z: the screen's height spans 2 * orthographicSize.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float unit = orthographicSize / (Screen.height / 2f);
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}
}
