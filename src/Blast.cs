/*
 * Draws any attached particles at sorting order 15, then destroys the object after sec seconds.
 */
using UnityEngine;

public class Blast : MonoBehaviour {

	public float sec;


	void Start () {
        if (GetComponent<ParticleSystem>()) {
            GetComponent<ParticleSystem>().renderer.sortingOrder = 15;
        }
		Destroy(gameObject,sec);
	}
}
