using UnityEngine;

public class EnemySpikeRoller : MonoBehaviour 
{
	public float speed;
	public Vector2 force ;
	private Vector2 velocity;
	void Start () 
	{
		// Rollers on the right travel left and push downward, and those on the left travel right,
		// also downward.
		if(transform.position.x > 0)
		{
			force = new Vector2(speed,9.81f);
			force *= -1;
		}
		else
		{
			force = new Vector2(speed,-9.81f);
		}
	
	}
	void FixedUpdate()
	{
		// The speed is topped up whenever the speed along the roller's way falls below the set speed.
		if(Mathf.Sign(force.x) * rigidbody2D.velocity.x < Mathf.Abs(force.x))
		{
			rigidbody2D.velocity = force;
		}
	}
}
