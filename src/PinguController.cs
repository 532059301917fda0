/*
 * Drives one penguin: tilt input slides it sideways, a pending jump fires only when it is grounded
 * and nearly still vertically, and touching an "IceBerg" trigger lands it, parents it to that
 * step, scores the landing and spawns a blast effect. Shared game state (score, coins, gameOver,
 * gameStart, sound, environment index) lives in GameController.control, while godMode sits on the
 * GeneralController found in Start. A non-leader penguin snaps beside its friend each frame, and
 * death side is copied to the friend so both play the same animation. While rising, collisions
 * between birdLayer and stepLayer are ignored so the penguin passes up through steps.
 */
using UnityEngine;

public class PinguController : MonoBehaviour {
	/// <summary>
	/// Layer paired with birdLayer in FixedUpdate; collisions between the two are switched off only
	/// while the penguin moves upward.
	/// </summary>
	private int stepLayer = 9;

	private Animator	anim;
	public int[] environmentIndex;
	public GameObject[] blast;
	public bool jump, leader, fallin;
	public float speed;
	public GeneralController control;
	public GameObject friend, helmet;

	public int birdLayer;
	
	public bool following, moving, jumpLocal, grounded, preferJump, onSolidStep, jumpCompleted, chooseLeftSideForDie;

	private bool jumping;

	public GameObject magicSound;

	private Vector3 trans;
	
	protected GameObject currentStep, currentBlast;


	public AudioClip[] audioClip;

	// Use this for initialization
	void Start () {
		// Found by object name, so a GameObject named "GeneralController" must exist at start.
		control= GameObject.Find("GeneralController").GetComponent<GeneralController>();
		control.godMode= false;
		
		anim= gameObject.GetComponent<Animator>();
	
		// passScore gathers half points from landings; it is cleared here so each penguin starts
		// with no pending fraction.
		GameController.control.passScore= 0;
	}

	void OnCollisionEnter2D (Collision2D other){
		if (other.gameObject.tag == "Obstacle"){
			if (!GameController.control.gameOver){
				if(GameController.control.soundController) {
					audio.clip= audioClip[0];
					audio.Play();
				}
				
				// Obstacle to the right gives false, which AnimationController turns into the
				// "dieRight" animation; left or equal x gives "died".
				if (other.gameObject.transform.position.x > transform.position.x){
					chooseLeftSideForDie= false;
				}else{
					chooseLeftSideForDie= true;
				}
				
				// Friend must carry a PinguController; both penguins then fall to the same side.
				friend.GetComponent<PinguController>().chooseLeftSideForDie= chooseLeftSideForDie;
				
				GameController.control.gameOver= true;
				rigidbody2D.velocity= Vector2.zero;
				rigidbody2D.mass= 1;
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D other){

		if (other.gameObject.tag == "IceBerg"){
			// Parenting makes the penguin ride the step when StepBasic lowers it; Jump clears the
			// parent again.
			transform.parent = other.gameObject.transform;
			if (!GameController.control.gameOver){
				jumping= false;
				// Landing while fallin (falling faster than 5 units per second and not from a
				// jump) ends the game.
				if (fallin){
					GameController.control.gameOver= true;
				}

				if (!grounded){
					if(GameController.control.gameStart) {
						// Scores only on the first landing or on a different step that is higher
						// than the current one. Two such landings add 0.5 + 0.5 = 1, so score
						// rises by 1, passScore returns to 0 and move is set.
						if (currentStep == null || currentStep != other.gameObject && currentStep.transform.position.y < other.gameObject.transform.position.y){
							
							GameController.control.passScore += 0.5f;
							
							if (GameController.control.passScore >= 1){
								GameController.control.score += (int)GameController.control.passScore;
								GameController.control.passScore= 0;
								GameController.control.move= true;
							}
						}						
					}

				}
				grounded = true;
				currentStep= other.gameObject;
				if (!GameController.control.gameOver){
						// Blast prefab is picked by environment index and placed at the penguin's
						// x, the step's y and z -1, then parented so it moves with the step.
						currentBlast = Instantiate(blast[GameController.control.currentEnvironmentIndex],
					new Vector3(transform.position.x,
						other.gameObject.transform.position.y, -1),
						Quaternion.identity) as GameObject; 
					
						currentBlast.transform.parent= other.gameObject.transform;
				}

			}
		}

		if (other.gameObject.tag == "Coins" && GameController.control.gameStart){
			// With sound off, any clip still playing is stopped instead of playing the coin clip.
			if(GameController.control.soundController){
				audio.clip= audioClip[1];
				audio.Play();
			}else if (audio.isPlaying){
				audio.Stop();
			}
			GameController.control.coins++;
			GameController.control.coins1++;
			Destroy (other.gameObject);
		}

		if (other.gameObject.tag == "FishGod" && GameController.control.gameStart){
			
			if(GameController.control.soundController) {
				Instantiate(magicSound, other.gameObject.transform.position, Quaternion.identity);
			}

			// Object must carry a FishPoint; its score and takeEffect are used before it is
			// destroyed.
			GameController.control.score += other.gameObject.GetComponent<FishPoint>().score;
			control.godMode= true;
			Instantiate(other.gameObject.GetComponent<FishPoint>().takeEffect, other.gameObject.transform.position, Quaternion.identity);
			GameController.control.collectCount++;
			Destroy (other.gameObject);
		}
		
		if (other.gameObject.tag == "Haalt"){
			GameController.control.gameOver= true;
		}
	}

	void FixedUpdate() {
		Physics2D.IgnoreLayerCollision(birdLayer, stepLayer, (rigidbody2D.velocity.y > 0.0f));
		if (rigidbody2D.velocity.y > 0)
		{
			gameObject.collider2D.enabled = false;
			gameObject.collider2D.enabled = true;
		}

		// fallin stays true only while speed is below -5 and no jump is in progress;
		// OnTriggerEnter2D reads it on the next landing.
		if (gameObject.rigidbody2D.velocity.y < -5 && !jumping){
			fallin= true;	
		}else{
			fallin= false;
		}
	}

	public void ExitPreferJump(){
		// Acts only once every touch is released; jumpLocal is a one-shot flag that
		// AnimationController clears after starting the jump animation.
		if (Input.touches.Length == 0){
			jumpLocal= true;
			preferJump= false;
		}
	}
	
	void Update () {
		if (!GameController.control.gameStart){
			control.godMode= true;
		}
		
		// A requested jump waits until vertical speed is within -0.3 to 0.3 and the penguin is
		// grounded; until then jump stays true.
		if (rigidbody2D.velocity.y < 0.3f){
			if (rigidbody2D.velocity.y > -0.3f){
				if (jump && grounded){
					Jump();
					jump= false;
				}
			}
		}
		
		if (!GameController.control.gameOver && Time.timeScale > 0){
		  // Tilt under 0.2 either way is a dead zone. Step is acceleration.x times deltaTime times
		  // 5, e.g. 0.5 at 0.02 s moves 0.05 units; left moves stop past x -3, right moves past x
		  // 2.8.
		  if (Input.acceleration.x > 0.2f || Input.acceleration.x < -0.2f){
				if (gameObject.transform.position.x > -3 && Input.acceleration.x < 0){
					trans = new Vector3(Input.acceleration.x * Time.deltaTime, 0, 0);
					moving= true;
					transform.Translate(trans * 5);
			  	}else if (gameObject.transform.position.x < 2.8f && Input.acceleration.x > 0){
					trans = new Vector3(Input.acceleration.x * Time.deltaTime, 0, 0);
					transform.Translate(trans * 5);
					moving= true;
			  	}
		  }else{
			  moving= false;
		  }
			
		  // Falling below y -2 ends the game.
		  if (gameObject.transform.position.y < -2){
			  GameController.control.gameOver= true;
		  }
		}

		if(Time.timeScale > 0) {
			AnimationController();	
			MovementFollow();
		}
	}
	
	void MovementFollow(){
		
		// Follower is kept 0.2 units right of its friend; any gap over 0.005 snaps it there and
		// speeds the animation to 2.
		if (!GameController.control.gameOver && friend && !leader){
			if (Mathf.Abs(transform.position.x - friend.transform.position.x-0.2f)> 0.005f){
				following= true;
				anim.speed= 2;
				gameObject.transform.position= new Vector3(friend.transform.position.x +0.2f, transform.position.y, transform.position.z);
			}else{
				following= false;
			}
		}
	}
	
	void AnimationController(){
		// Order of checks: game over plays death; walking or following plays the run state;
		// otherwise preferJump while low enough, then the jump state when jumpLocal or rising,
		// then idle only at exactly zero vertical speed.
		if (GameController.control.gameOver){
			if (chooseLeftSideForDie){
				anim.SetBool("died", true);
			}else{
				anim.SetBool("dieRight", true);
			}
			anim.speed= 1;			
		}else if(following && !jumping || (moving && !jumping)){
			anim.SetFloat("speed", 1);
			// Animation rate follows tilt, e.g. 0.4 gives 2, replacing the rate set by
			// MovementFollow.
			anim.speed= Mathf.Abs(Input.acceleration.x) * 5;
			anim.SetBool("jump", false);
		}else{
			if (preferJump && gameObject.transform.position.y < 6 && (!jumpCompleted || gameObject.transform.position.y <3)){
				anim.SetBool("preferJump", true);
			}else {
				if (jumpLocal || rigidbody2D.velocity.y > 0f){
					anim.SetBool("preferJump", false);
					anim.SetBool("jump", true);
					anim.speed= 1;
					jumpLocal= false;
				}else if(rigidbody2D.velocity.y == 0){
					anim.SetFloat("speed", -1);
					anim.SetBool("jump", false);
					anim.SetBool("preferJump", false);
					anim.speed= 1;
			}
		}
		}
		
	}
	
	void Jump(){
		if (!GameController.control.gameOver){
			// Jumps only below y 3; after the first jump sets jumpCompleted, only below y 0.8.
			// Unparenting frees the penguin from its step and grounded false lets the next landing
			// score.
			if (transform.position.y < 3){
				if (!jumpCompleted || gameObject.transform.position.y < 0.8f){	
					jump= false;
					Vector2 force= new Vector2(0, speed);
					gameObject.rigidbody2D.AddRelativeForce(force, ForceMode2D.Force);
					jumping= true;
					jumpCompleted= true;
					GameController.control.readyToMoveDown= false;
					transform.parent= null;
					
					grounded= false;
				}	
			}
		}
	}
}
