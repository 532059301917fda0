/*
 * Drives the player object. It scores collected fish, turns on a timed god mode with a visible
 * helmet, and jumps on request. Jumping only happens while vertical speed is exactly zero. It also
 * lets the body rise through step-layer colliders.
 */
using UnityEngine;

public class JumpPath : MonoBehaviour {

    public bool first;
    public float speed;
    public int birdLayer;
    public int stepLayer;
	public bool jump ;
	public bool jumped;
	public GeneralController control;

	public GameObject magicSound;
	public GameObject helmet;
	private Animator anim;
	
 
	void Start () {
		control = GameObject.Find("GeneralController").GetComponent<GeneralController>();
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if ((other.gameObject.tag == "Fish" && GameController.control.gameStart))
        {

			if(GameController.control.soundController)
			{
				audio.Play();
			}
			else
			{
				if(audio.isPlaying)
				{
					audio.Stop();	
				}
			}
			// An even touchCount uses the double multiplier and an odd one uses the solo
			// multiplier. For example, a fish worth 10 with takePointDouble 2 adds 20.
			if(control.touchCount % 2 == 0)
			{
               GameController.control.score = GameController.control.score + ((other.gameObject.GetComponent<FishPoint>().score) * control.takePointDouble);
			}
			else
			{
              GameController.control.score = GameController.control.score + ((other.gameObject.GetComponent<FishPoint>().score) * control.takePointSolo);
			}
			Instantiate(other.gameObject.GetComponent<FishPoint>().takeEffect, other.gameObject.transform.position, Quaternion.identity);
			GameController.control.collectCount += 1;
            Destroy(other.gameObject);
        }

        if ((other.gameObject.tag == "FishGod" && GameController.control.gameStart))
        {
		
			if(GameController.control.soundController)
			{
				Instantiate(magicSound, other.gameObject.transform.position, Quaternion.identity);
			}
			control.godMode = true;
			Instantiate(other.gameObject.GetComponent<FishPoint>().takeEffect, other.gameObject.transform.position, Quaternion.identity);
			GameController.control.collectCount += 1;
            Destroy(other.gameObject);
        }

    }
    void FixedUpdate()
    {
        // Bird and step layers ignore each other only while moving upward, so steps can be passed
        // from below and landed on when falling.
        Physics2D.IgnoreLayerCollision(birdLayer, stepLayer, (rigidbody2D.velocity.y > 0.0f));
    }
 
	void Update () {

		if(control.godMode && !helmet.activeSelf)
		{
			helmet.SetActive(true);
		}
		else if(!control.godMode && helmet.activeSelf)
		{
			helmet.SetActive(false);
		}
		if(jump)
		{
			if(rigidbody2D.velocity.y == 0 && !jumped)
			{
				Jump();
			}
		}
		// timerGode grows by seconds of frame time. Past 950 the helmet animation flag is set, and
		// at 1000 god mode ends and the counter resets.
		if(control.godMode && control.timerGode < 1000)
		{
			control.timerGode += Time.deltaTime;
			if(control.timerGode > 950)
			{
				anim = helmet.GetComponent<Animator>();
				anim.SetBool("duusah", true);
			}
		}
		else
		{
			control.godMode = false;
			control.timerGode = 0;
		}
	}
	void Jump()
	{
		if(first)
		{
			first = false;
		}
		else
		{
			first = true;
		}
		Vector2 force = new Vector2(0, speed);
		gameObject.rigidbody2D.AddForce(force,ForceMode2D.Force);
		collider2D.enabled = false;
		collider2D.enabled = true;
		// Clearing jump consumes the request, so each set of jump gives one force push.
		jump = false;
	}
}
