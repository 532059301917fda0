/*
 * One button both pauses and resumes. Pressing it while it shows the pause sprite freezes time and
 * moves it to screen centre as a play sprite. Pressing it again starts a two-second countdown
 * drawn with the GUI skin, after which time runs again. During the countdown the button is
 * disabled and fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseGame : MonoBehaviour {

    public bool counter;
    private Text tet;
    public GUISkin myskin;
    public Sprite pause, play;
    private Sprite img;
    RectTransform trans;
    private float timer = 2f;
    void Start()
    {
        trans = GetComponent<RectTransform>();
        GetComponent<Image>().sprite = pause;
        img = pause;
        counter = false;
    }
    void OnGUI()
    {
        GUI.skin = myskin;
        // Font size follows screen width, e.g. a 1080-pixel-wide screen gives 135.
        myskin.label.fontSize = Screen.width / 8;
        if (counter)
        {
            // The label spans the full width, starts 8% down the screen and is a third of its
            // height tall.
            GUI.Label(new Rect(0, (Screen.height * 8) / 100, Screen.width, Screen.height / 3), "Game start in \n" + timer.ToString("0") + "\nseconds");
            GetComponent<Button>().interactable = false;
            GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }
    void Update()
    {
        if (counter)
        {
            // Unscaled time is needed because timeScale is 0 while paused; Max holds an overshoot
            // like -0.02 at 0.
            timer -= Time.unscaledDeltaTime;
            timer = Mathf.Max(timer, 0f);
            if (timer <= 0.01f)
            {
                timer = 2f;
                counter = false;
                Time.timeScale = 1;
                GetComponent<Button>().interactable = true;
                GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
        }
        // Like the button, the key does nothing during the countdown.
        if(Input.GetKeyDown(KeyCode.Escape) && !counter)
        {
            Play();
        }
    }
    public void Play()
    {
        if (GetComponent<Image>().sprite == play)
        {
            counter = true;
            GetComponent<Image>().sprite = pause;
            // Resuming anchors the button to the top-right corner, 60 left and 108 down from it.
            trans.anchorMax = new Vector2(1, 1);
            trans.anchorMin = new Vector2(1, 1);
            trans.anchoredPosition = new Vector2(-60, -108);
        }
        else
        {
            // Pausing sets timeScale to 0, and the centred play sprite makes the next press
            // resume.
            Time.timeScale = 0;
            GetComponent<Image>().sprite = play;
            trans.anchorMax = new Vector2(0.5f, 0.5f);
            trans.anchorMin = new Vector2(0.5f, 0.5f);
            trans.anchoredPosition = new Vector2(0, 0);
            
        }
    }
}
