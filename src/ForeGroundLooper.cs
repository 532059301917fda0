/*
 * Has no fields, and its Start and Update are empty.
 */
using UnityEngine;

public class ForeGroundLooper : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
