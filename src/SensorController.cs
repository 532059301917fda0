/*
 * Counts each Ball-tagged collider entering this trigger while the game is not over.
 */
using UnityEngine;

public class SensorController : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other) {
		if(other.gameObject.tag == "Ball" && !GameController.control.gameOver) {
			GameController.control.escapeFromBouncingBall++;
		}
	}
}
