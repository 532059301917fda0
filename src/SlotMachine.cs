/*
 * Runs a slot machine of reel planes. Spin spends 100 coins and pushes every plane down with a
 * random force picked at start. Each collider tagged MainCamera that enters this trigger gets the
 * next logo and moves up 4 units, and all planes' velocities are divided by 1.1. Once the entering
 * plane falls slower than 1 unit per second, the reels stop, and the logo on the plane between
 * local heights 5 and 7 picks the prize character. The prize is shown enlarged and, if new, added
 * to the owned list and selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotMachine : MonoBehaviour {

    public GameObject button;
    public Texture2D[] characterLogos;
    public GameObject[] planes;
    public float speed;
    int counter;
    bool stopped;

	// Use this for initialization
	void Start () {
        // Integer Range excludes its upper bound, so the force is between -300 and -599; it is
        // negative so the reels move down.
        speed = Random.Range(300, 600)*-1;
        // One logo counter is shared by all planes and starts at 3, so the first entry gets logo
        // 4, or logo 0 if there are no more than 4 logos.
        counter = 3;
	}
	
	public void Spin () {
        // With under 100 coins, nothing moves and no coins are taken.
        if (GameController.control.coins >= 100)
        {
            Vector2 vector = new Vector2(0, speed);
            foreach (GameObject go in planes)
            {
                go.gameObject.rigidbody2D.AddForce(vector, ForceMode2D.Force);
            }
            GameController.control.coins -= 100;
        }
	}
    public void GoToMainScene()
    {
        Application.LoadLevel(0);
    }
    GameObject currentChar;
    /// <summary>
    /// Returns the first position of k in arr, or 0 when k is absent.
    /// </summary>
    int IndexFounder(int k, List<int> arr)
    {
        for (int i = 0; i < arr.Count; i++)
        {
            if (arr[i] == k)
            {
                return i;
            }
        }
        return 0;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "MainCamera")
        {
            
            counter++;
            // Wraps past the last logo, e.g. with 6 logos the counter goes from 5 to 0.
            if (counter >= characterLogos.Length) 
            {
                counter = 0;
            }
            other.gameObject.GetComponent<MeshRenderer>().material.mainTexture = characterLogos[counter];
            other.gameObject.transform.position =
           new Vector3(
               other.gameObject.transform.position.x,
               other.gameObject.transform.position.y + 4,
              other.gameObject.transform.position.z);
            foreach (GameObject go in planes)
            {

                // Each entry slows every plane, e.g. a velocity of -10 becomes about -9.09.
                go.gameObject.rigidbody2D.velocity /= 1.1f;
            }
            // Only the entering plane's speed decides the stop; y above -1 means it falls slower
            // than 1 unit per second.
            if(other.gameObject.rigidbody2D.velocity.y >-1)
            {
                foreach (GameObject go in planes)
                {
                    go.gameObject.rigidbody2D.velocity = Vector2.zero;
                }
                foreach (GameObject go in planes)
                {
                    // The first plane resting between local heights 5 and 7 whose texture matches
                    // a logo decides the prize.
                    if (go.transform.localPosition.y > 5)
                    {
                        if (go.transform.localPosition.y < 7)
                        {
                            for (int i = 0; i < characterLogos.Length; i++)
                            {
                                if (go.GetComponent<MeshRenderer>().material.mainTexture == characterLogos[i])
                                {
                                    // The logo index is also used as the index into allCharacters,
                                    // so both arrays must be in the same order. The last spin's prize goes first.
                                    Destroy(currentChar);
                                    currentChar = Instantiate(GameController.control.allCharacters[i], new Vector3(0.02f, 2.5f, 0), Quaternion.identity) as GameObject;
                                    // Doubles width and height and sets the z scale to 1, so the
                                    // prize is shown larger.
                                    currentChar.transform.localScale = new Vector3(currentChar.transform.localScale.x * 2, currentChar.transform.localScale.y * 2, 1);
                                    Destroy(currentChar.GetComponent<PinguController>());
                                    button.SetActive(true);
                                    foreach (int k in GameController.control.avialableCharacter)
                                    {
                                        // A character already owned is shown but not added
                                        // again; the spent coins are saved.
                                        if (k == i)
                                        {
                                            GameController.control.Save();
                                            return;
                                        }
                                    }
                                    GameController.control.avialableCharacter.Add(i);
                                    // The new index was just added, so IndexFounder returns its
                                    // last position in the owned list.
                                    GameController.control.indexOfCharacter = IndexFounder(i,GameController.control.avialableCharacter);
                                    GameController.control.Save();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
