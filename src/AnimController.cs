/*
 * Picks a bird's Animator state each frame from game over, movement flags and the jump state.
 */
using UnityEngine;

public class AnimController : MonoBehaviour {

    private Animator anim;
    public PlayerMovement movement;
    public JumpPath jump;
    public bool leaderBird;

    void Start () {
        anim = GetComponent<Animator>();
        anim.SetBool ("died", false);
    }

    void Update () {
        // Game over takes precedence and plays the death state at normal speed.
        if (GameController.control.gameOver == true) {
            anim.SetBool ("died", true);
            anim.speed = 1;
        } else if (( movement.movingLeader && leaderBird) || (movement.movingChild && !leaderBird)) {	
            anim.SetFloat ("speed", 1);
			// Tilt sets playback speed: acceleration.x of -0.5 with jump.speed 2 gives speed 1.
			anim.speed = Mathf.Abs (Input.acceleration.x) * jump.speed; 
			anim.SetBool ("jump", false);
		} else if (jump.jump == true) {
            anim.SetBool ("jump", true);
		} else {
            anim.SetFloat ("speed", 0);
			anim.speed = 1;
			anim.SetBool ("jump", false);
		}
    }
}
