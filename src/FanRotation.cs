/*
 * Spins the object about z at speed degrees per second.
 */
using UnityEngine;

public class FanRotation : MonoBehaviour {

    public float speed;

	void Start () {
	
	}
	

	void Update () {
        gameObject.transform.Rotate (0,0,speed * Time.deltaTime);
	}
}
