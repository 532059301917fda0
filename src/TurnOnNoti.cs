/*
 * Both buttons hide this prompt. When exit is set, each also clears the shared game-over and
 * game-start flags and reloads scene 1, so the two methods do the same thing.
 */
using UnityEngine;
public class TurnOnNoti : MonoBehaviour {

    public bool exit;
    public void TurnOnNotification()
    {
        gameObject.SetActive(false);

        if (exit)
        {
            GameController.control.gameOver = false;
            GameController.control.gameStart = false;
                Application.LoadLevel(1);
        }
    }
    public void TurnOffNotification()
    {
        
        gameObject.SetActive(false);
        if(exit)
        {
            GameController.control.gameOver = false;
            GameController.control.gameStart = false;
                Application.LoadLevel(1);
        }
    }
}
