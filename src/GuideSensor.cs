/*
 * Sets touched once a collider tagged "Pingu" enters this trigger; nothing here resets it.
 */
using UnityEngine;

public class GuideSensor : MonoBehaviour {
    public bool right, left;
    public bool touched;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Pingu" && !touched)
        {
            touched = true;
        }
    }

}
