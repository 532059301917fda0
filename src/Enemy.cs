/*
 * Moves the object along its x axis each frame and turns it around when it touches a Limit
 * trigger.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
    
    public float speed;

    void OnTriggerEnter2D (Collider2D other) {
        if (other.gameObject.tag == "Limit") {
            // Quaternion y is 1 only when turned 180 degrees about y, so the object toggles
            // between 0 and 180.
            if (transform.rotation.y < 1) {
                gameObject.transform.rotation = Quaternion.Euler (transform.rotation.x, 180f, transform.rotation.z);
            } else {
                gameObject.transform.rotation = Quaternion.Euler(transform.rotation.x, 0f, transform.rotation.z);
            }

            print (gameObject.transform.rotation);
        }
    }
    
    void Update() {
        transform.Translate(speed*Time.deltaTime , 0, 0);
    }
}
