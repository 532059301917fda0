using UnityEngine;

/// <summary>
/// Warning marker: after duration seconds it spawns a rock above its parent and removes itself.
/// </summary>
public class Guide : MonoBehaviour {
    public float duration;
    public GameObject child;
    private float time;
    private float scaleValue;
    private float current;
    public GameObject[] rock;
    private bool start;
    public Transform parent;
    GameObject currentBall;
    int rand;

    // Use this for initialization
    void Start () {
        // Environment 2 uses the second rock prefab; every other environment uses the first.
        if (GameController.control.currentEnvironmentIndex == 2)
        {
            rand = 1;
        }
        else
        {
            rand = 0;
        }
	    current = transform.localScale.y;
       
    }
	
	// Update is called once per frame
	void Update () {
        // Timer runs on the frame clock, so the delay ends on the first frame past duration.
        if (time <= duration)
        {
            time += Time.deltaTime;
            
        }
        else
        {
            // Rock appears 1.9 units above the marker's parent, keeping the prefab's own z depth.
            currentBall = Instantiate(rock[rand], new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.parent.transform.position.y + 1.9f, rock[rand].transform.position.z), Quaternion.identity) as GameObject;
            currentBall.transform.parent = parent;
            // Destroying the marker ensures only one rock is spawned.
            Destroy(gameObject);
        }
	}
}
