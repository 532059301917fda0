/*
 * Sets up one step when it starts: sprite chosen by environment, a row of random urban props, and
 * for any step not marked first either timed enemies from a limit point or a snowball, plus chance
 * coins and a bird. Each frame a root step either slides down 2.4 units over several frames when
 * move is set, or stays pinned at its stored height. Penguin collisions are counted, and a count
 * of exactly 2 raises GameController's readyToMoveDown.
 */
using UnityEngine;
using System.Collections;

public class StepBasic : MonoBehaviour {

	public Sprite[] stepKinds;
	public GameObject snowBall;
	
	public float speedController;
	public GameObject leftLimit, rightLimit;
	public GameObject[] coins;
	
	public bool move, child, first, right, left, generateEnemy;
	
	public GameObject[] urban;
	public GameObject[] enemies;
	public GameObject fallenObstacle, bird;
	
	private float currentspeed;
	
	private GameObject currentObject, currentObstacle, currentSnowBall, currentBird, currentEnemy;
	
	private float posY, posX, posZ;
	
	private	int far, near= 15, rand, birdChance;
	
	private Vector3 urbanPos, posFirst;

	private float timer, timerLimit, timerEnemy;
	
	private int counter;

	private float randTime;

	private Transform trans;

	private float enemySpeed;
	// Use this for initialization
	void Start () {
		// Integer Range gives 0 to 9, so the local part is 0.0 to 0.9. The global enemySpeed grows
		// 0.004 per started step until it reaches 2; e.g. 7 with global 1.2 gives 1.9.
		enemySpeed= Random.Range(0, 10);
		enemySpeed /= 10;
		
		if (GameController.control.enemySpeed < 2){
			GameController.control.enemySpeed += 0.004f;
		}
		
		enemySpeed += GameController.control.enemySpeed;
		
		if (GetComponent<SpriteRenderer>()){
			GetComponent<SpriteRenderer>().sprite= stepKinds[GameController.control.currentEnvironmentIndex];
		}
		
		if (child){
			// Child steps take first from their parent, which must carry a StepBasic.
			first= gameObject.transform.parent.gameObject.GetComponent<StepBasic>().first;
		}

		if (snowBall != null){
			snowBall.GetComponent<IceBergMovement>().right= right;
			snowBall.GetComponent<IceBergMovement>().left= left;
		}
		
		timerLimit= Random.Range(1, 5);

		// Props start 0.8 units left of the step; posFirst keeps this base so PosRes can restore
		// it.
		urbanPos= new Vector3(transform.position.x - 0.8f, transform.position.y, transform.position.z);
		posFirst= urbanPos;
		posY= gameObject.transform.position.y;
		posX= gameObject.transform.position.x;
		posZ= gameObject.transform.position.z;

		if (urban.Length > 0){
			UrbanGenerator(urban);
		}
		
		if (!first){
			
			// Half the time enemies are scheduled: with no enemy prefabs a snowball is attached
			// instead, otherwise the spawn point is the left or right limit at even odds. The
			// other half always attaches a snowball when one is set.
			if (Random.Range(0, 2) == 1){
				generateEnemy= true;
				if (enemies.Length == 0){
					if (snowBall != null){
						currentSnowBall= Instantiate(snowBall, transform.position, Quaternion.identity) as GameObject;
						currentSnowBall.transform.parent= transform;
					}

				}else {
					if (Random.Range(0, 2) == 1){
						trans= leftLimit.transform;
					}else{
						trans= rightLimit.transform;
					}
				}
			}else{
				if (snowBall != null){
					currentSnowBall= Instantiate(snowBall, transform.position, Quaternion.identity) as GameObject;
					currentSnowBall.transform.parent= transform;
				}
			}
			if (GetComponent<SpriteRenderer>()){
				if (coins.Length > 0){
					CoinsGenerator(coins);
				}
			
				// Range(0, 5) gives 0 to 4, so a bird appears on one step in five.
				birdChance= Random.Range(0, 5);
				if (birdChance == 1 && bird != null){
					StartCoroutine(Wait());
				}
			}
		}
	}

	void EnemyGeneration(GameObject[] arries){
		
		
		if (arries.Length > 0){
			
		   // Environment 0 picks one of the first two enemies; any other environment n uses index
		   // n + 1, e.g. 1 uses 2.
		   if (GameController.control.currentEnvironmentIndex == 0){
				currentEnemy= Instantiate(arries[Random.Range(0, 2)],
				trans.position,
				Quaternion.identity) as GameObject;
			}else{
				
				currentEnemy= Instantiate(arries[GameController.control.currentEnvironmentIndex + 1], trans.position, Quaternion.identity) as GameObject;	
			}
			currentEnemy.transform.parent= gameObject.transform;
			currentEnemy.GetComponent<EnemySpikeRoller>().speed += enemySpeed;
			// randTime starts at 0, so the first enemy appears on the first Update. Each spawn
			// adds 2.0 to 2.4 s and timerEnemy is never reset, so later enemies come roughly every
			// 2 seconds.
			randTime += Random.Range(20, 25) / 10f;
		}
	}
	
	IEnumerator Wait() {
		currentBird= bird;
    	// Integer Range(0, 1) always returns 0, so the bird appears after a zero-second wait.
    	yield return new WaitForSeconds (Random.Range(0, 1));
		currentBird= Instantiate(bird, 
		new Vector3(6, transform.position.y + 2.12f, 0),
		Quaternion.identity) as GameObject;
		currentBird.transform.parent= transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (counter == 2){
			GameController.control.readyToMoveDown= true;
		}
			
			
		if (move && !child){
			IceBergMove();
		}else if (!child){
			// A resting root step has its y and z held at posY and posZ; x is left free.
			gameObject.transform.position= new Vector3(gameObject.transform.position.x, posY, posZ);
		}
		
		if (generateEnemy){
			if (timerEnemy < randTime){
				timerEnemy += Time.deltaTime;	
			}else{
				
				EnemyGeneration(enemies);
			}
		}
	}
	
	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "Pingu"){
			counter++;
		}
	}
	
	void OnCollisionExit2D(Collision2D other){
		if (other.gameObject.tag == "Pingu"){
			counter--;
		}
		
		if (counter != 2){
			// Any exit that leaves a count other than 2 clears readyToMoveDown.
			GameController.control.readyToMoveDown= false;
		}
	}
	
	void PosRes(){
		urbanPos= posFirst;
	}
	
	void CoinsGenerator(GameObject[] list){
		if (Random.Range(0, 50) == 1){
			
			// One chance in 50 per step.
			currentObject= Instantiate(list[Random.Range(0, list.Length -2)],
			new Vector3(transform.position.x,
				transform.position.y + 0.4f , 
				transform.position.z),
				Quaternion.identity) as GameObject;
			currentObject.gameObject.transform.parent= transform;
		}
	}
	
	void UrbanGenerator(GameObject[] list){
		PosRes();
			
		urbanPos= new Vector3(urbanPos.x + 0.2f, urbanPos.y + 0.22f, urbanPos.z);
		
		for (int i= 0; i < list.Length; i++){
			// Each array entry gives a 1-in-10 chance of a prop; each prop placed shifts the next
			// one 0.55 units right.
			if (Random.Range(0, 10) == 1){
				currentObject= Instantiate(urban[Random.Range(0, urban.Length)]
					,urbanPos, Quaternion.identity) as GameObject;
				currentObject.gameObject.transform.parent= gameObject.transform;
				urbanPos= new Vector3(urbanPos.x + 0.55f, urbanPos.y, urbanPos.z);
			}
		}
	}
	
	void IceBergMove(){
		// currentspeed rises by speedController each frame and Lerp clamps it at 1, so a value of
		// 0.05 lowers the step 2.4 units over about 20 frames. Once past 1 it resets, and posY
		// takes the new height so the next move starts from there.
		if (currentspeed <= 1 ){
			GameController.control.movingDown= true;
			currentspeed += speedController; 
			float yUp= Mathf.Lerp(posY , posY-2.4f, currentspeed);  
			gameObject.transform.position= new Vector3 (gameObject.transform.position.x, yUp, gameObject.transform.position.z);
		}else{
			GameController.control.movingDown= false;
			currentspeed= 0;
			move= false;
			posY= gameObject.transform.position.y;
		}
	}
}
