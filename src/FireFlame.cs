using UnityEngine;

public class FireFlame : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Higher sortingOrder draws above lower ones within the same sorting layer.
        this.GetComponent<ParticleRenderer>().renderer.sortingOrder = 16;
	}
}
