/*
 * While a game runs and is not over, draws the score across the top tenth of the screen, with the
 * font one twelfth of the screen height.
 */
using UnityEngine;

public class ShowPoint : MonoBehaviour 
{
	public GUISkin myskin;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnGUI()
	{
		if (GameController.control.gameStart && !GameController.control.gameOver) 
		{
			GUI.skin = myskin;
			myskin.label.fontSize = Screen.height / 12;
			GUI.Label (new Rect (0, 0, Screen.width , Screen.height / 10), GameController.control.score.ToString ());
		}
	}
}
