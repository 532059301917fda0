using UnityEngine;

public class SoundLogoSwitch : MonoBehaviour {

    public Sprite soundOn, soundOff;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Re-reads the sound flag every frame so the icon follows any change.
        if (GameController.control.soundController)
        {
            GetComponent<UnityEngine.UI.Image>().sprite = soundOn;
        }
        else
        {
            GetComponent<UnityEngine.UI.Image>().sprite = soundOff;
        }
	}
}
