/*
 * Runs a character-selection screen that fills a horizontal row with clones of each character
 * whose PinguController lists the current environment. Each clone gets a Scroller and sits 1.5
 * units from the last. Dragging in the lower part of the screen slides the row, and on release
 * gives each clone a snap target on the 1.5 grid. A horizontal swipe in the upper part cycles the
 * environment and rebuilds the row. The clone inside this object's trigger is enlarged, named in
 * tet, and drives the button: Play for owned characters, or a Soomla store price for ones that can
 * be bought. Characters missing from avialableCharacter get the material mat.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

namespace Soomla.Store.Example
{
public class SelectedCharacter : MonoBehaviour 
{
	public Material mat;
	public List<GameObject> chars = new List<GameObject> ();
	public Sprite[] environmentImages;
	public Sprite[] nameOfEnvironments;
	public GameObject nameOfEnvironment;
	public GameObject enviromentImageShower;
	/// <summary>
	/// This is the spawn point for the next clone, and each clone moves it 1.5 units right;
	/// resetPos keeps the start so a rebuilt row begins at x 0.
	/// </summary>
	private Vector3 lastPos = new Vector3 (0f,-2.5f,0f);
	public Text tet;
	public Text text;
	public Button button;
	/// <summary>
	/// Position in allCharacters of the character last looked up by FindIndexAndMarkLocked or
	/// FindIndex.
	/// </summary>
	public int index;
	public Sprite avialable;
	public Sprite nonAvialable;
	public int localIndex;
	private Vector3 resetPos;
	private Vector2 fp;
	private Vector2 fpl;
	private Vector2 lp;
	private int selectedIndex ;
	private GameObject currentChar;
	private int count;
	private int counter;
	private bool chooseSide;
	private int multi;
	private int slotFromFirst;
	private int slotsToLast;


	public void PlaySound()
	{
		if (GameController.control.soundController) 
		{
			audio.Play ();
		}
	}

	/// <summary>
	/// Widens the button in proportion for labels over 8 characters, using integer math: 12
	/// characters give 12*210/8 = 315, and shorter labels keep 210. The height stays as it is.
	/// </summary>
	private void BuyButtonResizer(Button button,Text tex)
	{
		if (tex.text.Length > 8) 
		{
			RectTransform buttonRect = button.GetComponent<RectTransform> ();
			buttonRect.sizeDelta = new Vector2 (tex.text.Length *210 / 8, buttonRect.rect.height);
		} 
		else 
		{
			RectTransform buttonRect = button.GetComponent<RectTransform> ();
			buttonRect.sizeDelta = new Vector2 (210, buttonRect.rect.height);
		}
	}


	/// <summary>
	/// Reads the localized price of the store item whose product id is asset from its market
	/// purchase type into text, then refits the button.
	/// </summary>
	private void GetCurrencyInfo(Text text,string asset)
	{

		PurchasableVirtualItem purchasableItem = StoreInfo.GetPurchasableItemWithProductId (asset);
		MarketItem marketItem = ((PurchaseWithMarket)purchasableItem.PurchaseType).MarketItem;
		text.text = marketItem.MarketPriceAndCurrency;
		BuyButtonResizer (button, text);
	}

	void Start () 
	{
		// currentEnvironmentIndex must be in range of both sprite arrays, which are indexed in
		// parallel.
		enviromentImageShower.GetComponent<SpriteRenderer> ().sprite = environmentImages [GameController.control.currentEnvironmentIndex];
		nameOfEnvironment.GetComponent<SpriteRenderer> ().sprite = nameOfEnvironments [GameController.control.currentEnvironmentIndex];
		resetPos = lastPos;
		// Character 0 counts as owned when nothing is recorded yet.
		if (GameController.control.avialableCharacter.Count == 0) 
		{
			GameController.control.avialableCharacter.Add(0);
		}
		float currentIndex = GameController.control.currentCharIndex;

			foreach (GameObject go in GameController.control.allCharacters) 
			{
				foreach (int environment in go.GetComponent <PinguController> ().environmentIndex) 
				{
					if (environment == GameController.control.currentEnvironmentIndex ) 
					{
						currentChar = Instantiate (go, lastPos, Quaternion.identity) as GameObject;
						Destroy (currentChar.GetComponent <PinguController> ());
						Destroy (currentChar.GetComponent <JumpPath> ());
						currentChar.AddComponent<Scroller> ();
						// A kinematic body is not pulled by gravity, so the preview stays in the
						// row.
						currentChar.rigidbody2D.isKinematic = true;
						chars.Add (currentChar);
						lastPos = new Vector3 (lastPos.x + 1.5f, lastPos.y, 0f);
						// Unity names clones with the seven-character suffix "(Clone)". Cutting it
						// gives the prefab name, such as "Fox(Clone)" to "Fox", which is matched
						// against allCharacters.
						string characterName = currentChar.name.Substring (0, currentChar.name.Length - 7);
						FindIndexAndMarkLocked (characterName, currentChar);
					}
				}
			}
			selectedIndex = (int)currentIndex;
			// Shifting every clone left by currentCharIndex*1.5 puts that row position at x 0:
			// with currentCharIndex 2 the row moves 3 units and the third clone is centered.
			currentIndex *= 1.5f ;

			for (int i = 0; i < chars.Count ; i++) 
			{
				
				chars [i].transform.position = new Vector3 (chars [i].transform.position.x - currentIndex, chars [i].transform.position.y, 0);
			}


	}

	void Update ()
	{
		BuyButtonResizer (button, text);
		SwipeController ();
	}

	/// <summary>
	/// Maps a position in allCharacters (0 to 43) to its store product id; any other value returns
	/// null.
	/// </summary>
	string GetProductId(int index)
	{

		if (index == 0) 
		{
			return "com.elvaren.stickyjump.snowbear";
		} 
		else if (index == 1) 
		{
			return "com.elvaren.stickyjump.yellowparrot";
		} 
		else if (index == 2) 
		{
			return "com.elvaren.stickyjump.camel";
		} 
		else if (index == 3) 
		{
			return "com.elvaren.stickyjump.deer";
		} 
		else if (index == 4) 
		{
			return "com.elvaren.stickyjump.frog";
		} 
		else if (index == 5) 
		{
			return "com.elvaren.stickyjump.horse";
		} 
		else if (index == 6) 
		{
			return "com.elvaren.stickyjump.jaguar";
		} 
		else if (index == 7) 
		{
			return "com.elvaren.stickyjump.lion";
		} 
		else if (index == 8) 
		{
			return "com.elvaren.stickyjump.mrsnow";
		} 
		else if (index == 9) 
		{
			return "com.elvaren.stickyjump.meerkat";
		} 
		else if (index == 10) 
		{
			return "com.elvaren.stickyjump.monkey";
		} 
		else if (index == 11) 
		{
			return "com.elvaren.stickyjump.babymonkey";
		} 
		else if (index == 12) 
		{
			return "com.elvaren.stickyjump.mouse";
		} 
		else if (index == 13) 
		{
			return "com.elvaren.stickyjump.greenparrot";
		} 
		else if (index == 14) 
		{
			return "com.elvaren.stickyjump.pig";
		} 
		else if (index == 15) 
		{
			return "com.elvaren.stickyjump.sweetpenguin";
		} 
		else if (index == 16) 
		{
			return "com.elvaren.stickyjump.rabbit";
		} 
		else if (index == 17) 
		{
			return "com.elvaren.stickyjump.squirrel";
		} 
		else if (index == 18) 
		{
			return "com.elvaren.stickyjump.unicorn";
		} 
		else if (index == 19) 
		{
			return "com.elvaren.stickyjump.yeti";
		} 
		else if (index == 20) 
		{
			return "com.elvaren.stickyjump.sheep";
		} 
		else if (index == 21) 
		{
			return "com.elvaren.stickyjump.fox";
		} 
		else if (index == 22) 
		{
			return "com.elvaren.stickyjump.brownrabbit";
		} 
		else if (index == 23) 
		{
			return "com.elvaren.stickyjump.dog";
		} 
		else if (index == 24) 
		{
			return "com.elvaren.stickyjump.leopard";
		} 
		else if (index == 25) 
		{
			return "com.elvaren.stickyjump.lucycat";
		} 
		else if (index == 26) 
		{
			return "com.elvaren.stickyjump.babypanda";
		} 
		else if (index == 27) 
		{
			return "com.elvaren.stickyjump.cutepenguin";
		} 
		else if (index == 28) 
		{
			return "com.elvaren.stickyjump.snowmonkey";
		} 
		else if (index == 29) 
		{
			return "com.elvaren.stickyjump.tiger";
		} 
		else if (index == 30) 
		{
			return "com.elvaren.stickyjump.blackcat";
		} 
		else if (index == 31) 
		{
			return "com.elvaren.stickyjump.whitetiger";
		} 
		else if (index == 32) 
		{
			return "com.elvaren.stickyjump.yak";
		} 
		else if (index == 33) 
		{
			return "com.elvaren.stickyjump.zebra";
		} 
		else if (index == 34) 
		{
			return "com.elvaren.stickyjump.feddec";
		} 
		else if (index == 35) 
		{
			return "com.elvaren.stickyjump.husky";
		} 
		else if (index == 36) 
		{
			return "com.elvaren.stickyjump.rhino";
		} 
		else if (index == 37) 
		{
			return "com.elvaren.stickyjump.toadish";
		} 
		else if (index == 38) 
		{
			return "com.elvaren.stickyjump.wolf";
		} 
		else if (index == 39) 
		{
			return "com.elvaren.stickyjump.brownbear";
		} 
		else if (index == 40) 
		{
			return "com.elvaren.stickyjump.cow";
		} 
		else if (index == 41) 
		{
			return "com.elvaren.stickyjump.giraffe";
		} 
		else if (index == 42) 
		{
			return "com.elvaren.stickyjump.owl";
		} 
		else if (index == 43) 
		{
			return "com.elvaren.stickyjump.skunk";
		} 



		return null;
	}

	private void SwipeController()
	{
		if(Input.GetMouseButtonDown(0))
		{
			// fp keeps the press point for the test on release, while fpl and lp track the current
			// and previous pointer positions during the drag. The slot counters restart with each
			// press.
			fp = Input.mousePosition ;
			fpl = Input.mousePosition ;
			lp = Input.mousePosition ;
			slotFromFirst = 0;
			slotsToLast = chars.Count - 1;

		}
		else if(Input.GetMouseButton(0))
		{
			// Screen y runs up from the bottom, so the row follows the drag only while the pointer
			// stays below height/1.8, which is about 1066 pixels on a 1920-pixel screen.
			if(fpl.y < Screen.height / 1.8f )
			{
				fpl = Input.mousePosition;
				// lp.x - fpl.x below 0 means the pointer moved right. The row follows rightward
				// only while the first clone is at or left of 0, and leftward only while the last
				// clone is at or right of 0. Each pixel moves the row 0.01 units, so a 50-pixel
				// drag moves it 0.5.
				if(chars[0].transform.position.x <= 0 && lp.x - fpl.x < 0)
				{
					for(int i = 0 ; i < chars.Count ; i++)
					{
						chars [i].transform.position = new Vector3 (chars [i].transform.position.x - (lp.x - fpl.x) / 100, chars [i].transform.position.y, chars[i].transform.position.z);
					}
				}
				if(chars[chars.Count - 1].transform.position.x >= 0 && lp.x - fpl.x > 0 )
				{
					for(int i = 0 ; i < chars.Count ; i++)
					{
						chars [i].transform.position = new Vector3 (chars [i].transform.position.x - (lp.x - fpl.x) / 100, chars [i].transform.position.y, chars[i].transform.position.z);
					}
				}
				lp = Input.mousePosition ;
			}

		}
		else if(Input.GetMouseButtonUp(0))
		{
			lp = Input.mousePosition;
			// A release counts as an environment swipe when it began in the upper part and moved
			// more than 40 pixels sideways, and more sideways than vertically. A leftward swipe
			// goes to the next environment and a rightward one to the previous.
			if( fp.x - lp.x > 40f  && fp.y > Screen.height /1.8f && fp.x - lp.x > Mathf.Abs(Mathf.Abs(fp.y) -Mathf.Abs(lp.y)))
			{
				IncreaseEnviromentIndex();
			}
			else if( fp.x - lp.x < -40f  && fp.y > Screen.height /1.8f && lp.x - fp.x > Mathf.Abs(Mathf.Abs(fp.y) -Mathf.Abs(lp.y)))
			{
				DecreaseEnviromentIndex();
			}
			else 
			{
				// Otherwise every clone gets a snap target on the 1.5 grid. While the first clone
				// is left of 0 and the last is right of -1, the targets start at the first clone's
				// nearest slot and rise by 1.5. A first clone at -2.0 gives slot -1, so the
				// targets are -1.5, 0, 1.5 and so on.
				multi = NearestSlot (chars [0].transform.position.x );
				foreach(GameObject go in chars)
				{
					go.GetComponent <Scroller>().currentPos = go.transform.position;
					if(chars[0].transform.position.x < 0)
					{
						if(chars[chars.Count -1].transform.position.x > -1 )
						{
							go.GetComponent<Scroller>().targetPos = new Vector3(multi * 1.5f,0,0);
							if(chooseSide)
							{
								multi--;
							}
							else 
							{
								multi++;
							}
						}
						else
						{
							// When the last clone is at or below -1, the row is laid out so the
							// last clone ends at 0 and the others sit 1.5 apart to its left.
							if(chars[0].transform.position.x >= 0)
							{
								go.GetComponent<Scroller>().targetPos = new Vector3(slotFromFirst * 1.5f,0,0);
								slotFromFirst++;
							}
							else if(chars[chars.Count -1].transform.position.x <= 0)
							{
								go.GetComponent<Scroller>().targetPos = new Vector3(-slotsToLast * 1.5f,0,0);
								slotsToLast --;
							}		
						}
					}
					else
					{
						// With the first clone at or right of 0, the row snaps so the first clone
						// sits at 0 and the rest follow at 1.5 intervals.
						if(chars[0].transform.position.x >= 0)
						{
							go.GetComponent<Scroller>().targetPos = new Vector3(slotFromFirst * 1.5f,0,0);
							slotFromFirst++;
						}
						else if(chars[chars.Count -1].transform.position.x <= 0)
						{
							go.GetComponent<Scroller>().targetPos = new Vector3(-slotsToLast * 1.5f,0,0);
							slotsToLast --;
						}
					}
					go.GetComponent <Scroller>().startScroll = true;

				}
				multi = 0;
			}

		}
	}


	/// <summary>
	/// Rounds |f| to the nearest multiple of 1.5 by subtracting 1.5 until at most 0.75 remains,
	/// keeps the sign, and records it in chooseSide: 0.8 gives 1, 0.75 gives 0 and -2.0 gives -1.
	/// </summary>
	private int NearestSlot(float f)
	{
		int count = 0;
		if(f < 0)
		{
			chooseSide = false;
			f *= -1; 
		}
		else 
		{
			chooseSide = true;
		}
		while(f > 0.75f )
		{
			f -= 1.5f;
			count++;
		}
		if (chooseSide)
		{
			return count;
		}
		else
		{
			return -count;
		}
	}

	/// <summary>
	/// Steps to the next environment, wrapping to 0 after the last entry of environmentImages, and
	/// shows its sprites. It then rebuilds the row from resetPos, so the first clone starts at x 0
	/// rather than being shifted to currentCharIndex.
	/// </summary>
	public void IncreaseEnviromentIndex()
	{
		if (GameController.control.currentEnvironmentIndex < environmentImages.Length - 1) 
		{
			GameController.control.currentEnvironmentIndex++;
		} 
		else 
		{
			GameController.control.currentEnvironmentIndex =0;
		}

		enviromentImageShower.GetComponent<SpriteRenderer> ().sprite = environmentImages [GameController.control.currentEnvironmentIndex];
		nameOfEnvironment.GetComponent<SpriteRenderer> ().sprite = nameOfEnvironments [GameController.control.currentEnvironmentIndex];


				foreach (GameObject ch in chars) 
				{
						// Destroy takes effect at the end of the frame, while chars is cleared at
						// once so the rebuild starts from an empty list.
						Destroy (ch);
				}
				chars.Clear ();
				lastPos = resetPos;
		

		
		
		foreach (GameObject go in GameController.control.allCharacters) 
		{
			foreach (int environment in go.GetComponent <PinguController> ().environmentIndex) 
			{
				if (environment == GameController.control.currentEnvironmentIndex ) 
				{
					currentChar = Instantiate (go, lastPos, Quaternion.identity) as GameObject;
					Destroy (currentChar.GetComponent <PinguController> ());
					Destroy (currentChar.GetComponent <JumpPath> ());
					currentChar.AddComponent<Scroller> ();
					currentChar.rigidbody2D.isKinematic = true;
					chars.Add (currentChar);
					lastPos = new Vector3 (lastPos.x + 1.5f, lastPos.y, 0f);
					string characterName = currentChar.name.Substring (0, currentChar.name.Length - 7);
					FindIndexAndMarkLocked (characterName, currentChar);
				}
			}
		}
		selectedIndex = 0;
	}

	/// <summary>
	/// Works like IncreaseEnviromentIndex but steps back, wrapping from 0 to the last environment.
	/// </summary>
	public void DecreaseEnviromentIndex()
	{
		if (GameController.control.currentEnvironmentIndex > 0) 
		{
			GameController.control.currentEnvironmentIndex--;
		} 
		else 
		{
			GameController.control.currentEnvironmentIndex =environmentImages.Length -1;
		}

		enviromentImageShower.GetComponent<SpriteRenderer> ().sprite = environmentImages [GameController.control.currentEnvironmentIndex];
		nameOfEnvironment.GetComponent<SpriteRenderer> ().sprite = nameOfEnvironments [GameController.control.currentEnvironmentIndex];

		foreach (GameObject ch in chars) 
		{
			Destroy (ch);
		}
		chars.Clear ();
		lastPos = resetPos;
		
		
		foreach (GameObject go in GameController.control.allCharacters) 
		{
			foreach (int environment in go.GetComponent <PinguController> ().environmentIndex) 
			{
				if (environment == GameController.control.currentEnvironmentIndex ) 
				{
					currentChar = Instantiate (go, lastPos, Quaternion.identity) as GameObject;
					Destroy (currentChar.GetComponent <PinguController> ());
					Destroy (currentChar.GetComponent <JumpPath> ());
					currentChar.AddComponent<Scroller> ();
					currentChar.rigidbody2D.isKinematic = true;
					chars.Add (currentChar);
					lastPos = new Vector3 (lastPos.x + 1.5f, lastPos.y, 0f);
					string characterName = currentChar.name.Substring (0, currentChar.name.Length - 7);
					FindIndexAndMarkLocked (characterName, currentChar);
				}
			}
		}
		selectedIndex = 0;

	}

	/// <summary>
	/// Returns the clone's position in chars, or 0 when it is not in the row.
	/// </summary>
	private int FindLocalIndex(GameObject character)
	{
		for(int i = 0 ; i < chars.Count ; i++)
		{
			if(chars[i] == character)
			{
				return i;
			}
		}
		return 0;
	}
	/// <summary>
	/// Enlarges the entering preview 2.5 times in x and y, puts its sprites on sorting layer ID 2,
	/// and plays the sound. It then shows the preview's name in tet and updates index, the button
	/// and localIndex. OnTriggerExit2D divides the scale back, so enter and exit must stay paired.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Pingu") 
		{
			other.gameObject.transform.position= new Vector3 (other.gameObject.transform.position.x,other.gameObject.transform.position.y,other.gameObject.transform.position.z);
			other.gameObject.transform.localScale = new Vector3(other.gameObject.transform.localScale.x * 2.5f,other.gameObject.transform.localScale.y * 2.5f,1f);
			string characterName = other.gameObject.name.Substring (0, other.gameObject.name.Length - 7);
			SpriteRenderer[] spGo = other.gameObject.GetComponentsInChildren<SpriteRenderer> ();
			PlaySound ();
			foreach (SpriteRenderer sp in spGo) 
			{
				sp.sortingLayerID = 2;
			}
			tet.text = characterName;
			FindIndex (characterName);
			localIndex = FindLocalIndex (other.gameObject);
		}

	}

	/// <summary>
	/// Keeps the sprites on layer ID 2 for as long as the preview overlaps.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{
		if (other.gameObject.tag == "Pingu") 
		{
			SpriteRenderer[] spGo = other.gameObject.GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer sp in spGo) 
			{
				sp.sortingLayerID = 2;
			}
		}

	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag == "Pingu") 
		{
			SpriteRenderer[] spGo = other.gameObject.GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer sp in spGo) 
			{
				sp.sortingLayerID = 1;
			}
			other.gameObject.transform.localScale = new Vector3(other.gameObject.transform.localScale.x / 2.5f,other.gameObject.transform.localScale.y / 2.5f,1f);
			other.gameObject.transform.position= new Vector3(other.gameObject.transform.position.x,other.gameObject.transform.position.y,other.gameObject.transform.position.z);
		}

	}

	/// <summary>
	/// Sets index to the character's position in allCharacters. When that position is not in
	/// avialableCharacter, every SpriteRenderer of the clone and its children gets the material
	/// mat; owned characters return early and keep theirs.
	/// </summary>
	private void FindIndexAndMarkLocked (string name ,GameObject character)
	{
		
		for (int i = 0; i < GameController.control.allCharacters.Length; i++) {
			if (name == GameController.control.allCharacters [i].name) {
				index = i;
					for (int j = 0; j < GameController.control.avialableCharacter.Count; j++) {
						if (GameController.control.avialableCharacter [j] == i) {
							return;
						}
					}
					SpriteRenderer[] spGo = character.GetComponentsInChildren<SpriteRenderer> ();
					foreach (SpriteRenderer sp in spGo) {
						sp.GetComponent<SpriteRenderer> ().material = mat;
					}
				}	
			}
		}

	/// <summary>
	/// Sets up the button for the named character. An owned character gets the available sprite,
	/// the text Play, and indexOfCharacter set to its entry's position in avialableCharacter rather
	/// than in allCharacters. With avialableCharacter [0, 5, 9] and character 9, indexOfCharacter
	/// becomes 2.
	/// </summary>
	private void FindIndex (string name)
	{

		for (int i = 0; i < GameController.control.allCharacters.Length; i++) 
		{
			if (name == GameController.control.allCharacters [i].name) 
			{
				index = i;
				for(int j = 0 ; j < GameController.control.avialableCharacter.Count ;j++)
				{
					if (GameController.control.avialableCharacter [j] == i) 
					{
						button.image.sprite = avialable;
						GameController.control.indexOfCharacter = j;
						text.text = "Play";
						return;
					}

					
				}
				// For a character not owned, the price is fetched only when buying is enabled. The
				// button counts as buyable when the text holds something other than Play or empty,
				// and when no price was fetched the test runs on the text already there.
				if (GameController.control.avialableForBuy) 
				{
					GetCurrencyInfo (text, GetProductId (i));
				}
				if (text.text != "Play" && text.text != string.Empty) 
				{
					button.image.sprite = avialable;

				}
				else 
				{
					button.image.sprite = nonAvialable;
					text.text = string.Empty;

				}
			}
		}
	}

}
}
