/*
 * Builds the two player birds at scene start and slides both down together over several calls.
 * Start loads the save first, because the prefab is picked as
 * allCharacters[avialableCharacter[indexOfCharacter]]. The leader char1 gets a sensor child and
 * layer 11, and the smaller char2 gets layer 10. Each bird's PinguController points to the other
 * as friend. MoveDown eases both birds 2.5 units down and then records their new heights.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	public float speedController;
	public GameObject char1;
	public GameObject char2;
	public bool moveUp=false;
	public bool moveDown=false;
	public bool select=false;
	public bool alone=false;
	public EnvironmentController environment;
	public GeneralController control;
	public GameObject sensor;
	GameObject localSensor;
	GameObject selectedBird;
	GameObject stayedBird;
	Vector3 selectedPos;
	Vector3 charPos;
	float posY1;
	float posY2;
	float currentspeed;

	void Start () {
		GameController.control.Load ();
		charPos = new Vector3 (0, 0.3f, 0);
		char1 = Instantiate (GameController.control.allCharacters [GameController.control.avialableCharacter [GameController.control.indexOfCharacter]], charPos, Quaternion.identity) as GameObject;
		localSensor = Instantiate (sensor, char1.transform.position + new Vector3 (0, 1, 0), Quaternion.identity) as GameObject;
		localSensor.transform.parent = char1.transform;
		environment.character=char1;
		char1.GetComponent<PinguController>().leader=true;
		char1.layer = 11;
		char1.GetComponent<PinguController>().birdLayer = 11;
		charPos = new Vector3 (0.2f, 0.3f, 0);
		char2 = Instantiate (GameController.control.allCharacters [GameController.control.avialableCharacter [GameController.control.indexOfCharacter]], charPos, Quaternion.identity) as GameObject;
		char1.GetComponent<PinguController>().friend=char2;
		// char2 is 0.1 smaller on x and y than the prefab, so a scale of 1 becomes 0.9; its
		// sprites are also moved to sorting layer ID 2.
		char2.transform.localScale=new Vector3(char2.transform.localScale.x-0.1f,char2.transform.localScale.y-0.1f,1);
		char2.layer = 10;
		char2.GetComponent<PinguController>().birdLayer = 10;
		SpriteRenderer[] friendSprites = char2.GetComponentsInChildren<SpriteRenderer> ();
		foreach(SpriteRenderer sprite in friendSprites){
			sprite.sortingLayerID=2;
		}
		char2.GetComponent<PinguController> ().friend = char1;


		GameController.control.gameOver = false;
		GameController.control.score = 0;
	}

	void MoveDown(){
		// Lerp clamps its fraction to 0..1, so a step that overshoots, such as 0.95 plus a
		// speedController of 0.1, still lands exactly 2.5 below; the next call then takes the
		// finishing branch.
		if (currentspeed <= 1) {
			currentspeed+=speedController;
			float movePos1=Mathf.Lerp(posY1,posY1- 2.5f,currentspeed);
			float movePos2=Mathf.Lerp(posY2,posY2- 2.5f,currentspeed);
			char1.transform.position=new Vector3(char1.transform.position.x,movePos1,char1.transform.position.z);
			char2.transform.position=new Vector3(char2.transform.position.x,movePos2,char2.transform.position.z);
		} else {
			currentspeed=0;
			moveDown=false;
			// The start heights are recorded only here, at the end of a move, and keep their
			// default of 0 until then.
			posY1=char1.transform.position.y;
			char1.GetComponent<PinguController>().jumpCompleted=false;
			char2.GetComponent<PinguController>().jumpCompleted=false;
			posY2=char2.transform.position.y;
		}
	}
	
}
