using System;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class EnemyMovement : MonoBehaviour {
	
    private float startSpeed;
    public GeneralController control;
	public GameObject blast;
	public GameObject brokenEffect;
	public GameObject sound;
	protected GameObject parent;

	public int ballLayer;
	public int stepLayer;

	private GameObject blastSnow;
    protected bool restart;
	private bool colliding;

	void Start () {
        restart = true;
		control = GameObject.Find("GeneralController").GetComponent<GeneralController>();
		startSpeed = UnityEngine.Random.Range (control.forceForSnowMin, control.forceForSnowMax);
		if (transform.position.x > 0) {
			gameObject.rigidbody2D.AddForce (new Vector2(-startSpeed,0));
		} else {
			gameObject.rigidbody2D.AddForce (new Vector2(startSpeed,0));
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "Pingu" && GameController.control.gameOver == false) {
            if (!control.godMode) { 
    			if (other.gameObject.transform.position.x > gameObject.transform.position.x) {
    				other.gameObject.GetComponent<PinguController>().chooseLeftSideForDie = true;
    			} else {
    				other.gameObject.GetComponent<PinguController>().chooseLeftSideForDie = false;
    			}
    			GameController.control.gameOver = true;
            }
			if (GameController.control.soundController) {
				Instantiate (sound, gameObject.transform.position, Quaternion.identity);
			}
            other.gameObject.rigidbody2D.velocity = Vector2.zero;
			blastSnow = (GameObject)Instantiate(brokenEffect, gameObject.transform.position, Quaternion.identity);
			blastSnow.transform.parent = gameObject.transform.parent;
			Destroy (gameObject);
		}
		if (other.gameObject.tag == "IceBerg" && other.gameObject != transform.parent.gameObject.transform.parent.gameObject) {
			blastSnow = (GameObject)Instantiate(blast, gameObject.transform.position, Quaternion.identity);
			blastSnow.transform.parent = gameObject.transform.parent;
			Destroy (gameObject);
		}
	}

    protected void FixedUpdate() {
        if (gameObject.transform.rigidbody2D.velocity.y > 0) {
            gameObject.layer = 2;
        } else if (gameObject.transform.rigidbody2D.velocity.y <= 0) {
            gameObject.layer = 8;
        }
    }
}
