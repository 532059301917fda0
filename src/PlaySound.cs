/*
 * Plays the attached AudioSource only when the global sound flag is set.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

	public void Sound(){
		if(GameController.control.soundController)
			GetComponent<AudioSource>().Play();
	}
}
