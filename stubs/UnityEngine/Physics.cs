// Stand-in for the Unity 4.6 engine: 2D physics bodies and colliders. No solver: no gravity, no
// collisions, no contact detection (contacts are the host's part).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool fixedAngle;
		public float angularVelocity;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += mode == ForceMode2D.Force ? force / mass * Time.fixedDeltaTime : force / mass;
		}

		// The force is in the body's own axes: turned by its z angle, as a 2D body has no other.
		public void AddRelativeForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			double a = transform.rotation.eulerAngles.z * Math.PI / 180;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			AddForce(new Vector2(force.x * c - force.y * s, force.x * s + force.y * c), mode);
		}

		internal void PhysicsStep(float dt)
		{
			if (isKinematic) return;
			transform.position += (Vector3)(velocity * dt);
			if (!fixedAngle && angularVelocity != 0)
				transform.rotation = Quaternion.Euler(0, 0, angularVelocity * dt) * transform.rotation;
		}
	}

	public static class Physics2D
	{
		static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			var k = layer1 < layer2 ? (layer1, layer2) : (layer2, layer1);
			if (ignore) ignored.Add(k); else ignored.Remove(k);
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains(layer1 < layer2 ? (layer1, layer2) : (layer2, layer1));
		internal static void Reset() => ignored.Clear();
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}
	public class BoxCollider2D : Collider2D { }

	public class Collision2D
	{
		public GameObject gameObject { get; private set; }
		public Collision2D(GameObject other) { gameObject = other; }
	}
}
