/*
 * Returns an ice piece to zero rotation while no Pingu-tagged body touches it. Collision enter and
 * exit keep colliderCounter, stay sets colliding, and Update clears colliding once the count is
 * zero, then eases the rotation back through BackToZeroDegree.
 */
using UnityEngine;

public class IceRotatable : MonoBehaviour 
{
	public float speedController;
	private Vector3 firstpos;
	private float currentAngle;
	private float currentspeed;
	public float minZ;
	public float maxZ;
	public bool colliding;
	private float timer;
	private Transform rotate;
	public int colliderCounter;

	void Start () 
	{
		firstpos = transform.position;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.tag == "Pingu")
		{
			colliderCounter ++;
		}
	}
	void OnCollisionStay2D(Collision2D other)
	{
		if(other.gameObject.tag == "Pingu")
		{
			colliding = true;
		}
	}

	void OnCollisionExit2D(Collision2D other)
	{
		if(other.gameObject.tag == "Pingu")
		{
			colliderCounter --;
		}
		
	}

	void Update () 
	{
		if(colliderCounter == 0)
		{
			colliding = false;
			rotate = null;
		}
		// localEulerAngles.z lies in 0..360, so a tilt past maxZ (below 45) or below minZ (above
		// 300) locks the rotation until contact ends.
		if((transform.localEulerAngles.z > maxZ && transform.localEulerAngles.z < 45) || (transform.localEulerAngles.z < minZ && transform.localEulerAngles.z > 300))
		{
			rigidbody2D.fixedAngle =true;
		}

		if(!colliding)
		{
			if(rigidbody2D.fixedAngle)
			{
				rigidbody2D.fixedAngle = false;
			}
			if(rotate == null)
			{
				rotate = gameObject.transform;
			}
			if(transform.localEulerAngles.z != 0)
			{
				BackToZeroDegree();
			}
			else
			{
				rigidbody2D.angularVelocity = 0;
				transform.localEulerAngles = Vector3.zero;
			}
		}
		
	}

	void BackToZeroDegree()
	{
		if(currentspeed <= 1)
		{
			currentspeed += speedController;
		
			if(transform.localEulerAngles.z >= 0.1f || transform.localEulerAngles.z <= -0.1f)
			{
				// Each frame covers the fraction speedController of the remaining angle from the
				// current rotation, so it slows as it nears zero; under 0.1 degrees it snaps to
				// identity.
				gameObject.transform.rotation = Quaternion.Slerp(rotate.rotation,Quaternion.identity,speedController);
			}
			else
			{
				transform.rotation = Quaternion.identity;
			}
			Debug.Log(currentspeed);
		} 
		else
		{
			// Once the counter passes 1, that frame skips the rotation and starts counting from 0
			// again.
			currentspeed =0;
		}
	}
}
