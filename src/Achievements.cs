/*
 * Holds editor-assigned panel objects; its Start and Update are empty.
 */
using UnityEngine;

public class Achievements : MonoBehaviour {

    public GameObject[] panel;

    void Start () {
    
    }
    	

    void Update () {
    
    }
}
