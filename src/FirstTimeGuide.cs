/*
 * Runs a first-play tutorial: the player tilts until both guide sensors report a touch, then taps
 * the screen twice, after which the tutorial's parent object is destroyed. Each frame, Update
 * advances the steps from the two side flags and the two touch flags, sets the guide and encourage
 * texts, and keeps the phone animation in step. Game over destroys the parent at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstTimeGuide : MonoBehaviour {
    public Text guide;
    public Text encourage;
    public GameObject phone;
    public GameObject hande;
    public GameObject rightSensor;
    public GameObject leftSensor;
    public GameObject parent;
    
    private bool firstTouch;
    private bool lastTouch;
    private bool checkedRightSide;
    private bool checkedLeftSide;

    private void animationController() {
        Animator anim = phone.GetComponent<Animator>();
        if (checkedRightSide) {
            anim.SetBool("leftSide", true);
        }
    }

	void Update () {
        if (!checkedRightSide || !checkedLeftSide) {
            guide.text = "Tilt your device to move";
        }

        // Only one sensor is accepted per frame, and each side is counted once.
        if (rightSensor.GetComponent<GuideSensor>().touched && !checkedRightSide) {
            checkedRightSide = true;
            encourage.text = "Good";
            encourage.gameObject.SetActive(true);
        } else if (leftSensor.GetComponent<GuideSensor>().touched && !checkedLeftSide) {
            checkedLeftSide = true;
            encourage.text = "Good";
            encourage.gameObject.SetActive(true);
        } else if (checkedLeftSide && checkedRightSide) {
            if (phone) {
                Destroy(phone);
            }

            // A tap advances one step per frame; the second tap destroys the parent after two
            // seconds.
            if (!firstTouch && !lastTouch) {
                guide.text = "Touch on screen to jump";
                if (Input.GetMouseButtonDown(0)) {
                    encourage.text = "Perfect!!!";
                    encourage.gameObject.SetActive(true);
                    firstTouch = true;
                }
            } else if (firstTouch && !lastTouch) {
                guide.text = "Touch again on screen to jump";
                if (Input.GetMouseButtonDown(0)) {
                    encourage.text = "Perfect";
                    encourage.gameObject.SetActive(true);
                    lastTouch = true;
                    Destroy(parent, 2f);
                }
            }
        }

        if (phone) {
            animationController();
        }

        if (GameController.control.gameOver) {
            Destroy(parent);
        }
	}
}
