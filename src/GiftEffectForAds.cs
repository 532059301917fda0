/*
 * ShowText gives a fixed 20-coin reward, saves it and shows the amount in the object named
 * "giftTextForAds". When disabled, it clears that text and shows the button again, so text must be
 * found or assigned before then.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftEffectForAds : MonoBehaviour {
 
    public UnityEngine.GameObject button;
    public Text text;

    public void ShowText()
    {
        text = GameObject.Find("giftTextForAds").GetComponent<Text>();
        text.text = "20c earned";
        GameController.control.coins += 20;
        GameController.control.Save();
    }
    public void DestroyItSelf()
    {
        Object.Destroy(gameObject);
    }

    void OnDisable()
    {
        text.text = string.Empty;
        button.SetActive(true);
       
    }
}
