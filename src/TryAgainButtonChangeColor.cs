/*
 * An empty component; its FixedUpdate runs each physics step but does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class TryAgainButtonChangeColor : MonoBehaviour {
  
	void FixedUpdate () {

    }
    
    
}
