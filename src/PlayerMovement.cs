/*
 * Steers two linked characters by device tilt: FixedUpdate picks which one leads, and Update moves
 * the leader within fixed x bounds and snaps the other beside it.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	public bool movingLeader = false;
	public bool movingChild = false;
	public float speedController;

	public GameObject pingu1;
	public GameObject pingu2;

	private GameObject leaderPingu;
	private GameObject childPingu;

	private Vector3 trans;

	// Use this for initialization
	void Start () {
	}

	void FixedUpdate () {
		// pingu1 leads only while its x velocity exceeds 1; otherwise, even at rest, pingu2 leads.
		if(pingu1.GetComponent<Rigidbody2D>().velocity.x > 1) {
			leaderPingu = pingu1;
			childPingu = pingu2;
		} else {
			leaderPingu = pingu2;
			childPingu = pingu1;
		}
	}

	// Update is called once per frame
	void Update () {
		if(!GameController.control.gameOver){
			// Tilt between -0.2 and 0.2 is a dead zone, so 0.1 leaves the leader still.
			if(Input.acceleration.x > 0.2f || Input.acceleration.x < -0.2f) {
				if(leaderPingu.transform.position.x < -2.4f && Input.acceleration.x < 0){
					trans = new Vector3(0,0,0);
				} else if(leaderPingu.transform.position.x > 3 && Input.acceleration.x > 0){
					trans = new Vector3(0,0,0);
				} else {
					trans = new Vector3(Input.acceleration.x * Time.deltaTime, 0, 0);
				}
				leaderPingu.transform.Translate(trans * GameController.control.playerSpeed);
				movingLeader = true;
			} else {
				movingLeader = false;
			}
		
			//movement back
			if(Mathf.Abs(leaderPingu.transform.position.x - childPingu.transform.position.x) > 0.24f || Mathf.Abs(leaderPingu.transform.position.x - childPingu.transform.position.x) < 0.22f) {
				movingChild = true;
				// Once the gap leaves 0.22–0.24, the child is placed exactly 0.23 away: to the
				// right when pingu1 leads, to the left otherwise.
				if(leaderPingu == pingu1) {
					childPingu.transform.position = new Vector3(leaderPingu.transform.position.x + 0.23f, childPingu.transform.position.y, childPingu.transform.position.z);
				} else {
					childPingu.transform.position = new Vector3(leaderPingu.transform.position.x - 0.23f, childPingu.transform.position.y, childPingu.transform.position.z);
				}
				
			} else {
				movingChild = false;
			}
		}
	}	
}
