using UnityEngine;

public class ParticleAnimator : MonoBehaviour {

	// Use this for initialization
	void Start () {
				// This runs once at start, so later changes to startSpeed are not overwritten.
				particleEmitter.particleSystem.startSpeed = 0.5f;
		}
}
