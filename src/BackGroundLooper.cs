using System;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class BackGroundLooper : MonoBehaviour {
	
	public int environmentIndex;
    
	private float currentspeed;
    private float speedController;
    private float posY;

	public bool move;
	public bool back;
    public bool cloud;
    
    private float selectedDistance;
    private float frontMovementDistance = 0.6f;
    private float backMovementDistance = 0.2f;
    private float cloudDistance = 0.1f;

	void Start () {
        if (UnityEngine.Random.Range (0, 2) == 1) {
            transform.localScale = new Vector3 (0.2f, 0.2f, 1);

            if (GetComponent<SpriteRenderer>()) {
                GetComponent<SpriteRenderer>().sortingOrder = -2;
            }
        }
		if (back) {
            selectedDistance = backMovementDistance;
            
            SpriteRenderer main = GetComponent<SpriteRenderer>();
            if (main != null) {
                main.color = new Color(255f, 255f, 255f, 0.7f);
            }
			foreach (SpriteRenderer child in GetComponentsInChildren<SpriteRenderer>()) {
                child.sortingOrder -= 2;
            }
		} else if(cloud) {
            selectedDistance = cloudDistance;
        } else {
            selectedDistance = frontMovementDistance;
        }
        speedController = 0.1f;
		posY = gameObject.transform.position.y;
	}	

	void Update () {
		if (move) {
			Move ();
		}
	}

	void Move(){
		if (currentspeed <= 1) {
            GameController.control.movingDown = true;
            currentspeed+=speedController;
			float y = Mathf.Lerp (posY, posY-selectedDistance, currentspeed);
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, y, gameObject.transform.position.z);
		} else {
            GameController.control.movingDown = false;
            currentspeed = 0;
			move = false;
			posY = gameObject.transform.position.y;
		}
	}
}
