/*
 * When it starts, shows one difficulty setting from the shared controller in its Text. The setting
 * is chosen by the first true flag, in the order the flags are declared.
 */
using UnityEngine;
using UnityEngine.UI;

public class showValue : MonoBehaviour {
    // UI controls for setting seeting menu value to control the difficulty;
    public bool ballMax, ballMin, time, pointSolo, pointDouble, forceMin, forceMax, playerSpeed;

    /// <summary>
    /// The value is read once, so later changes to the setting are not shown until the object
    /// starts again.
    /// </summary>
    void Start()
    {
        // With no flag set, the text keeps whatever it held; with several set, e.g. ballMin and
        // forceMax, only ballMin is shown.
        if (ballMax)
        {
            GetComponent<Text>().text = GameController.control.ballTimeMax.ToString();
        }
        else if (ballMin)
        {
            GetComponent<Text>().text = GameController.control.ballTimeMin.ToString();
        }
        else if (time)
        {
            GetComponent<Text>().text = GameController.control.timeIcrease.ToString();
        }
        else if (pointSolo)
        {
            GetComponent<Text>().text = GameController.control.takePointSolo.ToString();
        }
        else if (pointDouble)
        {
            GetComponent<Text>().text = GameController.control.takePointDouble.ToString();
        }
        else if (forceMin)
        {
            GetComponent<Text>().text = GameController.control.forceForSnowMin.ToString();
        }
        else if (forceMax)
        {
            GetComponent<Text>().text = GameController.control.forceForSnowMax.ToString();
        }
        else if (playerSpeed)
        {
            GetComponent<Text>().text = GameController.control.playerSpeed.ToString();
        }

    }
    void Update()
    {
       
    }
}
