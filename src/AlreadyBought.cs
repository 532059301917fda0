/*
 * Marks an entry as obtained when its index appears in the shared available-character list.
 */
using UnityEngine;

public class AlreadyBought : MonoBehaviour {

    public int index;
    private bool obtained;
	
	void Start () {
	
	}

    void Check() {
        foreach (int i in GameController.control.avialableCharacter) {
            if (i == index) {
                obtained = true;
            }
        }
    }
	
	void FixedUpdate () {
	
	}
}
