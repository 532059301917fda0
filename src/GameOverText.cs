/*
 * Writes the high score or the last score into its Text once at start; the value is not refreshed
 * after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverText : MonoBehaviour {

    public bool highScore;
	void Start () 
    {
        if (highScore)
        {
            GetComponent<Text>().text = GameController.control.highScore.ToString();
        }
        else
        {
            GetComponent<Text>().text = GameController.control.score.ToString();
        }
	}

    void Update()
    {
        
    }
}
