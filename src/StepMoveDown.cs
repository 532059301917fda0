/*
 * Keeps an object locked to its parent's y and z with no rotation, and destroys it once the parent
 * is gone. One instance in five spawns a bird after 0 to 4 seconds and spawns a new one whenever
 * that bird is destroyed.
 */
using UnityEngine;
using System.Collections;

public class StepMoveDown : MonoBehaviour {
 	public float speedController;
    public bool move;
	
	private float currentspeed;
    public GameObject parent, bird;
	private float posY;
	private int rand;
	private GameObject currentBird;
	
	// Use this for initialization
	void Start () {
		posY= gameObject.transform.position.y;	
		
		rand= Random.Range(0, 5);
		
		if (rand == 1){
			StartCoroutine(Wait());
		}
	}
	
	IEnumerator Wait() {
		currentBird= bird;
    	yield return new WaitForSeconds (Random.Range(0, 5));
		currentBird= Instantiate(bird, 
		new Vector3(6, transform.position.y + 2.12f, 0),
		Quaternion.identity) as GameObject;
		currentBird.transform.parent= transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Wait sets currentBird to the prefab before its first yield, so it is only null after a
		// spawned bird has been destroyed.
		if (currentBird == null && rand == 1){
			StartCoroutine(Wait());
		}
		
		transform.rotation= Quaternion.identity;
		if (parent != null){
			gameObject.transform.position= new Vector3(transform.position.x, parent.transform.position.y, parent.transform.position.z);
		}else{
			Destroy(gameObject);
		}
	}
}
