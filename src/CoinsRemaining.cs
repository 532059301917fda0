/*
 * Each time it is enabled, shows the coins still short of 100 (e.g. 73 held gives "27c"), or hides
 * itself at 100 or more.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsRemaining : MonoBehaviour {
    public Text text;
	void OnEnable () {
        if (GameController.control.coins < 100)
        {
            text.text = (100 - GameController.control.coins)+ "c";
        }
        else
        {
            gameObject.SetActive(false);
        }
	}
}
