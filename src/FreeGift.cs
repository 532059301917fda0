/*
 * Runs one gift opening. The spawner fills the public fields, StartGift unfreezes the animator and
 * hides the take-a-gift prompt, and GiveAGift adds coins and writes the amount into the object
 * named "GiftText". showLast shows a play button that destroys this gift and writes the wait until
 * the next free gift. Disabling the object clears both texts, restores the game screens and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FreeGift : MonoBehaviour {

    public GameObject gameScreen, uIWhile, gift, takeAGift, button;
    public UIController control;
    public bool freeGift;
    /// <summary>
    /// A free gift draws one entry uniformly, so values listed twice, such as 85 or 100, are twice
    /// as likely; any other gift gives 10.
    /// </summary>
    private int[] coins = new int[]{ 60,65,85,90,95,96,123,100,110,90,98,99,81,85,100,101,50,150,170,200 };
    GameObject text;

    public void GiveAGift()
    {
        int coin;
        if (freeGift)
        {
             coin = coins[Random.Range(0, coins.Length)];
        }
        else
        {
             coin = 10;
        }
        text = GameObject.Find("GiftText");
        text.GetComponent<Text>().text = (coin) + "c";
        print("before: " + GameController.control.coins);
        GameController.control.coins += coin;
        print("after: " + GameController.control.coins);
    }

    void  OnDisable()
    {
        button.gameObject.SetActive(false);
        GameObject.Find("GiftText").GetComponent<Text>().text = string.Empty;
        GameObject.Find("Free Gift In").GetComponent<Text>().text = string.Empty;
        gameScreen.SetActive(true);
        uIWhile.SetActive(true);
        GameController.control.Save();
    }
    
    public void Play()
    {
        Destroy(gift);
    }

    public void showLast()
    {
        button.gameObject.SetActive(true);
        // The last gift's listener goes, so a click plays this gift alone.
        button.GetComponent<Button>().onClick.RemoveAllListeners();
        button.GetComponent<Button>().onClick.AddListener(() => 
                                                                {
            Play();
        });

        // The gift time lies ahead of now, so the difference is positive; only its Hours and
        // Minutes parts are shown, and whole days are left out.
        System.TimeSpan t = GameController.control.time.Subtract(System.DateTime.Now);
        GameObject.Find("Free Gift In").GetComponent<Text>().text = string.Format("Free gift in {0:D2}h {1:D2}m", t.Hours, t.Minutes);
    }
    
    public void StartGift()
    {
        GetComponent<Animator>().speed = 1;
        takeAGift.gameObject.SetActive(false);
    }

    public void StopAnim()
    {
        GetComponent<Animator>().speed = 0;
    }
}
