/*
 * Keeps one game-state object alive across scene loads. It holds tuning values, counters and the
 * selected character, and writes two save files under Application.persistentDataPath with
 * BinaryFormatter. Save copies chosen fields into a new PlayerData and serializes it. Load reads
 * that file back through SaveDataBinder and overwrites the same fields, and leaves them as they
 * are when no file exists. SaveGiftTime and LoadGiftTime do the same for the gift timestamp and
 * its index in a separate file. Other scripts reach this state only through the static control
 * field, so Awake must have run before their Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

public class GameController : MonoBehaviour {
	public bool soundController=true;
	public int currentEnvironmentIndex;
	public int gameOverCount;
	[HideInInspector]
	public bool avialableForBuy;
	public List<int> avialableCharacter=new List<int>();
	public float timer=0;
	public bool guide=false;
	public bool gameOver=false;
	public bool gameStart=false;
	public bool enterFirstTime=true;
	/// <summary>
	/// Set by the first instance to run Awake; other scripts read and write the shared state only
	/// through this reference.
	/// </summary>
	public static GameController control;
	public int score=0;
	public int highScore=0;
	public int indexOfCharacter;
	public int coins=0;
	public int coins1=0;
	public float currentCharIndex=0;
	public GameObject[] allCharacters;
	/// <summary>
	/// One-shot request: GeneralController.Update acts on it when true and sets it back to false in
	/// the same frame.
	/// </summary>
	public bool move=false;

	public float passScore;
	public int indexOfNotification=0;
	public int[] notificationDuration;
	[HideInInspector]
	public float enemySpeed=0.0f;
	public float ballTimeMax;
	public float ballTimeMin;
	public float timeIcrease;
	public int takePointSolo;
	public int takePointDouble;
	public int stepDifficult;
	public int forceForSnowMin;
	public int forceForSnowMax;
	public float playerSpeed;
	
	public DateTime time;
	public int giftTimeIndex = 0;
	[HideInInspector]
	public bool loggedIn;

	public int collectCount=0;
	public int jumpCount=0;
	public int escapeFromBouncingBall=0;
	[HideInInspector]
	public float duration=0.0f;
	[HideInInspector]
	public GameObject takedAchievements;
	public bool readyToMoveDown;
	/// <summary>
	/// While true, GeneralController ignores presses and releases.
	/// </summary>
	public bool movingDown;
	
	void Awake () {
		Application.targetFrameRate = 60;
		// The first instance is kept across scene loads; any instance that arrives with a later
		// scene while one already exists is destroyed, so only one set of fields is ever saved or
		// loaded.
		if (control == null) { 
			DontDestroyOnLoad (gameObject);
			control = this;
		} else if (control != this) {
			Destroy (gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			if (FB.IsLoggedIn) {
				FB.Logout ();
			} 
		}
	}
	public void Save(){
		BinaryFormatter bf = new BinaryFormatter ();
	
		using FileStream file = File.Create (Application.persistentDataPath + "/StickyBirdsPlayerData.dat");
		PlayerData data = new PlayerData ();
		// data starts with highScore 0, so this copies only a positive high score: 12 is saved as
		// 12, while 0 or a negative value is saved as 0.
		if (data.highScore < highScore) {
			data.highScore = highScore;
		}
		data.soundControl = soundController;
		data.firstTimeGuide=enterFirstTime;
		data.currentEnvironmentIndex = currentEnvironmentIndex;
		data.collectCount = collectCount;
		data.jumpCount = jumpCount;
		data.duration = duration;
		data.coins = coins;
		data.coins1 = coins1;
		data.escapeFromBouncingBall = escapeFromBouncingBall;
		data.indexOfNotification=indexOfNotification;
		// The list is serialized with its contents, so every unlocked character index goes into
		// the file.
		data.avialableCharacter = avialableCharacter;
		data.indexOfCharacter = indexOfCharacter;
		bf.Serialize (file, data);
		file.Close ();
	}
	public void Load(){
		// With no file, every field keeps its current value; on a first run these are the
		// initializer or inspector values.
		if (File.Exists (Application.persistentDataPath + "/StickyBirdsPlayerData.dat")) {
			BinaryFormatter bf = new BinaryFormatter ();
			// Types resolve only through SaveDataBinder, so a file naming any other type throws
			// SerializationException instead of loading.
			bf.Binder = new SaveDataBinder ();
			using FileStream file = (File.Open (Application.persistentDataPath + "/StickyBirdsPlayerData.dat", FileMode.Open));
			PlayerData data = (PlayerData)bf.Deserialize (file);
			file.Close ();
			highScore = data.highScore;
			currentEnvironmentIndex = data.currentEnvironmentIndex;
			soundController = data.soundControl;
			enterFirstTime = data.firstTimeGuide;
			collectCount = data.collectCount;
			jumpCount = data.jumpCount;
			duration = data.duration;
			coins = data.coins;
			coins1 = data.coins1;
			escapeFromBouncingBall = data.escapeFromBouncingBall;
			indexOfCharacter = data.indexOfCharacter;
			// Replaces the list with the deserialized one; PlayerController.Start indexes it with
			// indexOfCharacter, so the saved index must stay below its count.
			avialableCharacter = data.avialableCharacter;
			indexOfNotification = data.indexOfNotification;
		}
	}
	public void SaveGiftTime(){
		BinaryFormatter bf = new BinaryFormatter ();
		
		using FileStream file = File.Create (Application.persistentDataPath + "/GiftTime.dat");
		GiftTime data = new GiftTime ();
		data.time = time;
		data.index = giftTimeIndex;
		bf.Serialize (file, data);
		file.Close ();
	}
	public void LoadGiftTime(){
		// Same steps as Load, for the separate gift file; if it is missing, time and giftTimeIndex
		// are unchanged.
		if (File.Exists (Application.persistentDataPath + "/GiftTime.dat")) {
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new SaveDataBinder ();
			using FileStream file = (File.Open (Application.persistentDataPath + "/GiftTime.dat", FileMode.Open));
			GiftTime data = (GiftTime)bf.Deserialize (file);
			file.Close ();
			time = data.time;
			giftTimeIndex = data.index;
			
		}
	}
}
/// <summary>
/// Whitelist binder. Only the full names of PlayerData, GiftTime and List&lt;int&gt; resolve,
/// and the assembly name is ignored. Adding a field of another reference type to a save class
/// requires an entry here, or loading will fail.
/// </summary>
sealed class SaveDataBinder : SerializationBinder {
	public override Type BindToType (string assemblyName, string typeName) {
		if (typeName == typeof(PlayerData).FullName) return typeof(PlayerData);
		if (typeName == typeof(GiftTime).FullName) return typeof(GiftTime);
		// A closed List<int> is named with the assembly-qualified name of Int32 inside double
		// brackets, so only this prefix is compared and the rest of that name is accepted as is.
		if (typeName.StartsWith ("System.Collections.Generic.List`1[[System.Int32,")) return typeof(List<int>);
		throw new SerializationException ("Unexpected type in save data: " + typeName);
	}
}
[Serializable]
class GiftTime{
	public DateTime time;
	public int index;
}
[Serializable]
class PlayerData{
	public int currentEnvironmentIndex;
	public int highScore;
	public int coins;
	public int coins1;
	public int escapeFromBouncingBall;
	public bool soundControl;
	public bool firstTimeGuide;
	public int collectCount;
	public int jumpCount;
	public float duration;
	public int indexOfNotification;
	public int indexOfCharacter;
	/// <summary>
	/// Save assigns this field unconditionally, so the empty list from the initializer is not what
	/// gets written.
	/// </summary>
	public List<int> avialableCharacter=new List<int>();
}
