/*
 * Game-over screen actions. Each start adds one to the game-over count, and Retry clears the
 * shared game-over flag before reloading scene 1. One button shares a screenshot with the score;
 * another opens a web link.
 */
using UnityEngine;

public class GameOverScreen : MonoBehaviour {
    
    private AndroidJavaObject nativeObj;
    
    void Start()
    {
        GameController.control.gameOverCount++;
    }

    

    public void Retry()
    {
        GameController.control.gameOver = false;
        Application.LoadLevel(1);
    }

    public void ShareAndroid()
    {
        Share.instance.ScreenShot();
        Share.instance.CallShare("Sticky jump","http://stickyjump.example/sj",  "Hey!! I scored " + GameController.control.score + "\nplaying Sticky jump. You can download from http://stickyjump.example/sj",true);
    }

    public void Rate()
    {

        Application.OpenURL("http://stickyjump.example/sj");
    }

    

}
