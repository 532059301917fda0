// Stand-in for the Unity 4.6 engine: 2D physics bodies and colliders. No solver: no gravity, no
// collisions, no contact detection (contacts are the host's part).
using System;

namespace UnityEngine
{
	public enum ForceMode2D { Force }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool fixedAngle;
		public float angularVelocity;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += force / mass * Time.fixedDeltaTime;
		}

		// The force is in the body's own axes: turned by its z angle, as a 2D body has no other.
		public void AddRelativeForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			double a = transform.rotation.eulerAngles.z * Math.PI / 180;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			AddForce(new Vector2(force.x * c - force.y * s, force.x * s + force.y * c), mode);
		}

		// The game only ever stops a body's turning (angularVelocity 0): no rotation step.
		internal void PhysicsStep(float dt)
		{
			if (isKinematic) return;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	// No collisions are solved here, so the layers to ignore are not kept.
	public static class Physics2D
	{
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { }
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
