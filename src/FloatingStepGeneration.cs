using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class FloatingStepGeneration : MonoBehaviour {
    public GameObject step;
    public Transform left;
    public Transform right;
    private float speed;
    private Vector3 pos;

    public bool startGenerate;
    private GameObject lastStep;

    private float time;
    private float currentTime;
    
    public bool chooseSide;

	void Start () {
        speed = UnityEngine.Random.Range(10f, 15f);
        speed/=10;

        time = UnityEngine.Random.Range(8f, 20f);
        time /=10;
        
        if (chooseSide) {
            left.gameObject.SetActive(true);
        } else {
            right.gameObject.SetActive(true);
            speed *= -1;
        }
        Generation();
	}

    private void Generation() {
        if (chooseSide) {
            if (left != null) {
                pos = left.transform.position;
            }
        } else {
            if (right != null) {
                pos = right.transform.position;
            }
        }
        lastStep = (GameObject)Instantiate(step, pos, Quaternion.identity);
        lastStep.GetComponent<OneDirectionStep>().speed = speed;
        lastStep.transform.parent = transform;
    }
	
	void Update () {
        if (startGenerate) {
            TimerLocal();
        }
	}

    void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject == lastStep) {
            startGenerate = true;
        }
    }

    private void TimerLocal() {
        if (currentTime < time) {
            currentTime +=Time.deltaTime;
        } else {
            Generation();
            currentTime = 0;
            time = UnityEngine.Random.Range(8f, 20f);
            time /=10;
            startGenerate = false;
        }
    }
}
