/*
 * Draws the particle renderer at sorting order 16 when it starts.
 */
using UnityEngine;

public class Flame : MonoBehaviour {

	void Start () {
		GetComponent<ParticleRenderer>().renderer.sortingOrder = 16;
	}
}
