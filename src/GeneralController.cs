/*
 * Turns taps into jumps for one of the two player birds and applies move-down requests posted on
 * the shared GameController. Start copies the tuning values from GameController.control. Each
 * frame, Update first consumes a pending GameController.control.move by flagging the environment
 * to move down and counting a jump. Then, while a run is active and not paused, it tracks press
 * and release: a press on a grounded bird sets its preferJump, and the release clears that flag
 * and sets jump and jumpLocal.
 */
using UnityEngine;

public class GeneralController : MonoBehaviour {
	public float ballTimeMax;
	public float ballTimeMin;
	public float timeIcrease;
	public int forceForSnowMin;
	public int forceForSnowMax;
	public float playerSpeed;
	public int takePointSolo=1;
	public int takePointDouble=2;

	public Register register;
	public bool bitten=false;
	bool moveDown;
	public AudioClip[] audioClip;
	bool pinguTouched1=false;
	bool pinguTouched2=false;

	public PlayerController player;
	public EnvironmentController environment;
	public bool godMode=false;
	
	public int touchCount=0; 

	public GUISkin mySkin;
	public bool timeUp=false;
	public float timerGode;
	public GameObject selectedPingu;
	private bool clicked=false;
	private bool touchDown=false;
	public float timer=0; 
	public float waitSecForAutoMoveDown;
	private bool autoMoveDown=false;
	private bool move=false;

	public int counter=0; 
	public int count=0;

	void Start () {
		touchCount = 0;
		ballTimeMax = GameController.control.ballTimeMax;
		ballTimeMin = GameController.control.ballTimeMin;
		timeIcrease = GameController.control.timeIcrease;
		forceForSnowMax = GameController.control.forceForSnowMax;
		forceForSnowMin = GameController.control.forceForSnowMin;
		playerSpeed = GameController.control.playerSpeed;
	}
	void PlaySound(){
		if (GameController.control.soundController) {
			audio.clip = audioClip [0];
			audio.Play ();
		}
	}

	// Update is called once per frame
	void Update () {
		if (timeUp) {
			Timer(pinguTouched2,pinguTouched1);
		} else {
			timer=0;
		}
		 
		// Handled once: the flag is cleared here, so one request moves the environment once and
		// adds one to jumpCount.
		if (GameController.control.move == true) {
			environment.moveDown=true;
			environment.stepGenerated=true;
			GameController.control.jumpCount++;
			GameController.control.move=false;
			autoMoveDown=true;

		}
		if (!GameController.control.gameOver &&  GameController.control.gameStart && !GameController.control.movingDown  && Time.timeScale>0) {
			if (Input.GetMouseButtonDown (0) ) {

				// Only presses below 80% of the screen height count; on a screen 1920 pixels high
				// that means y under 1536.
				if(Input.mousePosition.y<Screen.height/1.25f){
					// If char1 is less than 0.2 above char2, or is below it, char1 is chosen;
					// otherwise char1 is at least 0.2 higher and the lower char2 is chosen.
					if(player.char1.transform.position.y-player.char2.transform.position.y<0.2f){
						selectedPingu=player.char1;
					}else{
						selectedPingu=player.char2;
					}
					if(selectedPingu.GetComponent<PinguController>().grounded){
						touchDown = true;
						clicked = true;
						move=true;
					}
				}
			}
			if (Input.GetMouseButtonUp (0) && clicked==true ) {
				if(selectedPingu.GetComponent<PinguController>().grounded){
					clicked = false;
					touchDown = true;
					PlaySound ();
				}
			}
			if (selectedPingu != null && selectedPingu.GetComponent<PinguController>().grounded==true  && touchDown) {
				if (clicked) {
						selectedPingu.GetComponent<PinguController>().preferJump = true;	
				} else {

					selectedPingu.GetComponent<PinguController>().preferJump = false;
						selectedPingu.GetComponent<PinguController>().jump = true;
						selectedPingu.GetComponent<PinguController>().jumpLocal = true;
				}
				// Cleared after each use, so a press or a release is applied to the bird only
				// once.
				touchDown = false;
			}
		}
	}

	void Timer (bool check1, bool check2) {

		if (GameController.control.readyToMoveDown && check1==true && check2==true) {
			timer=0;
			if(move==true){
				moveDown=true;
				move=false;
			}
		}
	}
}
