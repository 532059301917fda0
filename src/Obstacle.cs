/*
 * Once the game has started, grows an obstacle from firstScale to targetScale, then sets the shack
 * animation for three seconds, then makes its body non-kinematic so it falls. After falling, its
 * first collision spawns the effect under the same parent and destroys the obstacle, and a hit on
 * a Pingu-tagged object also sets game over.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour 
{
	private StepBasic step;
	public float speedController;
	public float firstScale;
	public float targetScale;
	private float currentSpeed;
	private bool grewUp;
	private bool fallen ;
	private bool drop;
	public GameObject obstacle;
	private float timer;
	public GameObject effect ;
	private GameObject currentEffect;
	void Start () 
	{
		step = transform.parent.gameObject.GetComponent <StepBasic>();

	}

	void GrowUp()
	{
		if(currentSpeed <1)
		{
			currentSpeed += speedController;
			// Mathf.Lerp clamps t, so the last step lands exactly on targetScale; speedController
			// 0.02 takes 50 frames.
			transform.localScale = new Vector3(Mathf.Lerp(firstScale,targetScale,currentSpeed),Mathf.Lerp(firstScale,targetScale,currentSpeed),0);
		}
		else
		{
			grewUp = true;
		}
		if(grewUp)
		{
			timer += Time.deltaTime;			
			this.gameObject.GetComponent<Animator>().SetBool("shack",true);
			if(timer > 3)
			{
				drop = true;
			}
		}
	}
	void Fall()
	{
		this.gameObject.rigidbody2D.isKinematic = false;
		this.gameObject.GetComponent<Animator>().SetBool("shack",false);

	}
	void OnCollisionEnter2D(Collision2D other)
	{
		if(fallen)
		{
			if(other.gameObject.tag == "Pingu")
			{
				GameController.control.gameOver = true;
				Destroy(this.gameObject);
			}
			currentEffect = Instantiate(effect,transform.position,effect.transform.rotation) as GameObject;
			currentEffect.transform.parent = transform.parent;
			Destroy(this.gameObject);
		}
	}
	void Update () 
	{
		if(GameController.control.gameStart)
		{
			if(!drop)
			{
				GrowUp();
			}
			else
			{
				if(!fallen)
				{
					Fall();
					obstacle.GetComponent<SpriteRenderer>().sortingOrder = 7;
					fallen = true ;
				}
			}
		}
	}
}
