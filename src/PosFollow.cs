using UnityEngine;

public class PosFollow : MonoBehaviour {

	public GameObject guide;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			// Copies only the guide's x, and holds still while the guide's JumpPath reports a
			// jump.
			if(!guide.GetComponent<JumpPath>().jump) {
				transform.position = new Vector3(guide.gameObject.transform.position.x, transform.position.y, transform.position.z);
			}
	}
}
