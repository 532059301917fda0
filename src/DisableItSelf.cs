/*
 * Hides its object once it has been active for duration seconds, resetting the timer so the next
 * activation counts from zero.
 */
using UnityEngine;

public class DisableItSelf : MonoBehaviour {

    public float duration, timer;
	void Update () {
        if (timer < duration)
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer = 0f;
            gameObject.SetActive(false);
        }
	}
}
