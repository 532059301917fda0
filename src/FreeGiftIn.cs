/*
 * Each physics step, counts down to the stored gift time; once the remaining seconds go negative,
 * it shows the free gift button and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGiftIn : MonoBehaviour {

    public Text text;
    public UIController controller;

    void Start()
    {
        GameController.control.LoadGiftTime();
    }

    void FixedUpdate()
    {
        System.TimeSpan t = GameController.control.time.Subtract(System.DateTime.Now);
        if (t.Seconds < 0)
        {
            controller.freeGiftButton.SetActive(true);
            gameObject.SetActive(false);
        }
        // Under two minutes it shows minutes and seconds, e.g. "01m 30s"; otherwise it shows hours
        // and minutes.
        if (t.TotalMinutes < 2)
        {
            text.text = string.Format("{0:D2}m {1:D2}s",t.Minutes, t.Seconds);
        }
        else
        {
            text.text = string.Format("{0:D2}h:{1:D2}m", t.Hours, t.Minutes);
        }
    }
}
