/*
 * Once startScroll is set, lerps x from currentPos to targetPos, adding 0.1 to the factor per
 * frame, then resets for the next scroll.
 */
using UnityEngine;

public class Scroller : MonoBehaviour {
	public bool startScroll = false;

	public Vector3 currentPos;
	public Vector3 targetPos;
	
	private float currentSpeed = 0;
	private float speed = 0.1f;
	float timer = 0;

	// Update is called once per frame
	void Update () {
		if(startScroll) {
			if(currentSpeed < 1) {
				currentSpeed += speed;
				transform.position = new Vector3(Mathf.Lerp(currentPos.x, targetPos.x, currentSpeed), transform.position.y, transform.position.z);
			} else {
				currentSpeed = 0;
				startScroll = false;
			}
		}
	}
}
