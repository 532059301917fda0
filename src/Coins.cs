/*
 * Refreshes a UI Text every physics step from the shared game controller. One of three flags picks
 * what it shows: coins, the current score or the high score. The flags are checked in that order,
 * so the first true flag wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {

    public bool coins;
    public bool points;
    public bool highScore;
    public Vector3 coinsPos, pointsPos, highScorePos;

    void FixedUpdate()
    {
        // Coins are shown at all times. The score shows only once a game has started, and the best
        // score only after a game ends; otherwise the text is emptied.
        if (coins)
        {
            GetComponent<Text>().text = GameController.control.coins.ToString();
        }
        else if (points)
        {
            if (GameController.control.gameStart)
            {
                GetComponent<Text>().text = GameController.control.score.ToString();
            }
            else
            {
                GetComponent<Text>().text = string.Empty;
            }
        }
        else if (highScore)
        {
            if (GameController.control.gameOver)
            {
                GetComponent<Text>().text = "TOP: " + GameController.control.highScore;
            }
            else 
            {
                GetComponent<Text>().text = string.Empty;
            }
        }
    }
}
