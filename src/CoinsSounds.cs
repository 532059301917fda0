/*
 * Plays the attached audio once at start when sound is enabled.
 */
using UnityEngine;

public class CoinsSounds : MonoBehaviour {


	void Start () {
		if (GameController.control.soundController) {
            audio.Play ();
		}
	}
}
