/*
 * Plays its sound if sound is enabled, and destroys itself once nothing is playing.
 */
using UnityEngine;

public class SnowBallSound : MonoBehaviour 
{



	void Start () 
	{
		if (GameController.control.soundController) 
		{
			audio.Play ();
		}
	}
	
	void Update () 
	{
		if (!audio.isPlaying) 
		{
			Destroy(this.gameObject);
		}
	}
}
