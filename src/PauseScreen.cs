/*
 * After Resume is called, shows the same two-second "Game start in" countdown as a GUI label, then
 * stops drawing it. It never changes timeScale itself.
 */
using UnityEngine;

public class PauseScreen : MonoBehaviour {

    public bool counter;
    public GUISkin myskin;
    private float timer = 2f;

	void Start () {
        counter = false;
	}

    

    public void Resume()
    {
        counter = true;
    }

	void Update () {
        if (counter)
        {
            // Unscaled time keeps the countdown moving while timeScale is 0; an overshoot is held at 0.
            timer -= Time.unscaledDeltaTime;
            timer = Mathf.Max(timer, 0f);
            if (timer <= 0.01f)
            {
                timer = 2f;
                counter = false;
            }
        }
	}
    void OnGUI()
    {
        GUI.skin = myskin;
        myskin.label.fontSize = Screen.width / 8;
        if (counter)
        {
            // ToString("0") rounds, so 1.6 seconds left shows as 2.
            GUI.Label(new Rect(0, (Screen.height * 8) / 100, Screen.width, Screen.height / 3), "Game start in \n" + timer.ToString("0") + "\nseconds");
        }
    }
}
