using UnityEngine;

public class StepMoving : MonoBehaviour {

	public float speed;
	
	// Use this for initialization
	void Start () {
	 	 // Speed is 1.0–2.0 units/s, reversing direction past x ±3.
	 	 speed= Random.Range(10f, 20f);
		 speed /=10;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(speed * Time.deltaTime, 0, 0);
		if (transform.position.x < -3){
			if (speed < 0){
				speed *= -1;
				
			}
		}else if (transform.position.x > 3 && speed > 0){
			speed *= -1;
		}
	}
}
