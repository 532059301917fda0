/*
 * A bird drifts along transVector, in local space, until its trigger meets a Fish or FishGod
 * object. It then runs one swoop: a dive to just above the fish, then a climb to a mirrored point,
 * after which it carries the fish and drifts again. OnTriggerEnter2D sets up the positions and
 * flags. Movement, called from Update, steps through the phases using chance, grabbed and finish.
 * Nothing here clears chance, so each bird grabs at most once.
 */
using UnityEngine;

public class Bird : MonoBehaviour 
{
	public float speedController;
	public Vector3 transVector;
	private GameObject targetFish;
	public bool chance;
	private Vector3 firstPos;
	private Vector3 targetPos;
	private Vector3 lastPos;
	private float currentSpeed;
	private bool grabbed;
	private bool finish;
	private Animator anim;

	void Start () 
	{
		anim = GetComponent<Animator>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Fish") 
		{
			// Integer Random.Range excludes the upper bound, so 0..4 gives a 1 in 5 chance, while
			// the FishGod branch below gives 1 in 3.
			if(Random.Range(0,5) == 1 && !chance)
			{
				transform.parent = null;
				// Parenting the bird to the fish's parent puts both in the same local space, so
				// the localPosition values below are comparable.
				transform.parent = other.gameObject.transform.parent.transform;
				chance = true;
				finish = true;
				firstPos = gameObject.transform.localPosition;
				targetPos = new Vector3(other.gameObject.transform.localPosition.x + 0.2f,other.gameObject.transform.localPosition.y + 2f , other.gameObject.transform.localPosition.z);
				targetFish = other.gameObject;
				// The climb end point mirrors the dive sideways at double distance: firstPos.x 3
				// and targetPos.x 1 give lastPos.x -1.
				lastPos = new Vector3(firstPos.x -Mathf.Abs(targetPos.x  -firstPos.x)*2,firstPos.y ,targetPos.z);
				anim.SetBool("Grab" , true);
			}
		}
		else if(other.gameObject.tag == "FishGod")
		{
			if(Random.Range(0,3) == 1 && !chance)
			{
				transform.parent = null;
				transform.parent = other.gameObject.transform.parent.transform;
				chance = true;
				finish = true;
				firstPos = gameObject.transform.localPosition;
				targetPos = new Vector3(other.gameObject.transform.localPosition.x + 0.2f,other.gameObject.transform.localPosition.y +  2f , other.gameObject.transform.localPosition.z);
				targetFish = other.gameObject;
				lastPos = new Vector3(firstPos.x -Mathf.Abs(targetPos.x  -firstPos.x)*2,firstPos.y ,targetPos.z);
				anim.SetBool("Grab" , true);
			}

		}
	}
	void Update () 
	{



		Movement ();
	}



	void Movement()
	{

		if(chance && !grabbed && finish)
		{
			// currentSpeed rises by speedController each frame, with no deltaTime, so a value of
			// 0.05 takes about 20 frames per phase.
			if(currentSpeed <1)
			{
				transform.localPosition = Vector3.Lerp(firstPos,targetPos,currentSpeed);
				currentSpeed += speedController;
			}
			else
			{
				if(targetFish != null)
				{
					targetFish.transform.parent = transform;
				}
				grabbed = true;
				currentSpeed = 0;
				anim.SetBool("Grab" , false);
			}
		}
		else if(grabbed)
		{
			if(currentSpeed<1)
			{
				transform.localPosition = Vector3.Lerp(targetPos,lastPos,currentSpeed);
				currentSpeed += speedController;
			}
			else
			{
				if(targetFish != null)
				{
					targetFish.tag = "GrabbedFish";
					targetFish.transform.parent = transform;
				}
				currentSpeed = 0;
				grabbed = false;
				finish = false;
				anim.SetBool("Grab",false);
			}
		}
		else 
		{
			transform.Translate(transVector *Time.deltaTime);
		}

	}
}
