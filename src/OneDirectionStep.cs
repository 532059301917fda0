/*
 * Moves the object along its local x at speed units per second; entering a Limit trigger lowers
 * speed to that trigger's parent's speed, so it never overtakes.
 */
using UnityEngine;

public class OneDirectionStep : MonoBehaviour {
	[HideInInspector] public float speed;

	void OnTriggerEnter2D (Collider2D other) {
		if(other.gameObject.tag == "Limit" && speed > other.gameObject.transform.parent.gameObject.GetComponent<OneDirectionStep>().speed) {
			speed = other.gameObject.transform.parent.gameObject.GetComponent<OneDirectionStep>().speed;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(speed * Time.deltaTime, 0, 0);
	}
}
