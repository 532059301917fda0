/*
 * Holds references to the difficulty setting objects and loads scene 1 when StartGame is called.
 */
using UnityEngine;
using UnityEngine.UI;
public class Settings : MonoBehaviour {

    //Settings for Adjustment 
    public GameObject forceForSnowMax, forceForSnowMin, takePointDouble, takePointSolo, timeIncrease, ballTimeMin, ballTimeMax, playerSpeed;
    private string value;
	void Start () {
    }


    public void StartGame()
    {
        Application.LoadLevel(1);
    }
  
    void Update()
    {
    }
    
}
