/*
 * Runs a coin-operated capsule machine that hands out a random character. PlayGiftMachine charges
 * 100 coins and starts the animator along a randomly chosen Left or Right branch, ChangeCapsule
 * picks matching capsule sprites, and CharacterGenerate spawns a random character, then either
 * records it as unlocked or refunds 20 coins for a duplicate. The fields rand and k carry choices
 * between calls: ActiveCapsuleButton reads rand, so ChangeCapsule must run first, and
 * GotoMainScene reads k, so CharacterGenerate must run first. Back, BackToMain and GotoMainScene
 * all load scene 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftMachine : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the stick sound and index 1 the capsule sound; each plays only while the shared
    /// sound setting is on.
    /// </summary>
    public AudioClip[] clip;
    public GameObject machine;
    public Sprite[] top;
    public Sprite[] bottom;
    public GameObject tryAgainButton;
    public Sprite tryAgainAviavable, tryAgainNotAvialable;
    public GameObject parent;
    public GameObject BG;
    public GameObject topCapsule, botCapsule, stick, capsule, tryThis, back;
    public GameObject gameScreen, gameRunScreen;
    public Text newAndOld;
    public GameObject backButton;
    public Sprite[] bGofCapsule;
    /// <summary>
    /// Chosen by ChangeCapsule and used for top, bottom and bGofCapsule, so bottom and bGofCapsule
    /// need at least as many entries as top, in matching order.
    /// </summary>
    private int rand;
    public Sprite bgDefualt;
    private int topLayer, botLayer;
    /// <summary>
    /// Spawned prize on display; PlayGiftMachine and Play destroy it before the next round.
    /// </summary>
    private GameObject currentChar;
    
    public void SoundOfStick()
    { 
        if(GameController.control.soundController)
        {
            GetComponent<AudioSource>().clip = clip[0];
            GetComponent<AudioSource>().Play();
        }
    }
    public void SoundOfCapsule()
    {
        if(GameController.control.soundController)
        {
            GetComponent<AudioSource>().clip = clip[1];
            GetComponent<AudioSource>().Play();
        }
    }
    
   
    /// <summary>
    /// Index into allCharacters of the last prize, kept for GotoMainScene.
    /// </summary>
    int k;
    /// <summary>
    /// Returns the position of k in arr by linear search; a value not in the list gives 0, the
    /// first entry. The parameter k hides the field of the same name.
    /// </summary>
    int IndexFounder(int k, List<int> arr)
    {
        for (int a = 0; a < arr.Count; a++)
        {
            if (arr[a] == k)
            {
                return a;
            }
        }
        return 0;
    }
    public void Back()
    {
        newAndOld.gameObject.SetActive(false);
        Application.LoadLevel(1);
    }
    public void CharacterGenerate()
    {
        SoundOfCapsule();
        newAndOld.gameObject.SetActive(true);
        // Integer Random.Range excludes the upper bound, so with 5 characters k is 0 to 4, always
        // a valid index.
        k = UnityEngine.Random.Range(0, GameController.control.allCharacters.Length);
        currentChar = Instantiate(GameController.control.allCharacters[k], GameController.control.allCharacters[k].transform.position, Quaternion.identity) as GameObject;
        currentChar.transform.localScale = new Vector3(currentChar.transform.localScale.x * 2, currentChar.transform.localScale.y * 2, 1);
        currentChar.transform.parent = this.gameObject.transform;
        // Picks one of the character's listed environments at random, before its controller is
        // removed below.
        GameController.control.currentEnvironmentIndex = currentChar.GetComponent<PinguController>().environmentIndex[UnityEngine.Random.Range(0, currentChar.GetComponent<PinguController>().environmentIndex.Length)];
        // Removing PinguController and making the body kinematic leaves a static display copy that
        // physics won't move.
        Destroy(currentChar.GetComponent<PinguController>());
        currentChar.GetComponent<Rigidbody2D>().isKinematic = true;
        SpriteRenderer[] sprites = currentChar.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sp in sprites)
        {
            // Every child sprite goes to sorting layer ID 4 and is raised by 10 in order so the
            // prize draws over the machine.
            sp.sortingLayerID = 4;
            sp.sortingOrder += 10;
        }
        // Duplicate prize: refund 20, save the coins and return early, so the list is not changed.
        foreach (int a in GameController.control.avialableCharacter)
        {
            if (a == k)
            {
                newAndOld.text = "Oops!! you have already unlocked this character\n before so we are giving 20 coins back.";
                newAndOld.fontSize = 24;
                GameController.control.coins += 20;
                GameController.control.Save();
                return;
            }
        }
        newAndOld.fontSize = 40;
        newAndOld.text = "NEW!";
        // First win of this character: add it to the unlocked list and save.
        GameController.control.avialableCharacter.Add(k);
        GameController.control.Save();
    }
    public void ShareAndroid()
    {
        Share.instance.ScreenShot();
        Share.instance.CallShare("share","","Hey!! I scored " + GameController.control.score + " playing Sticky Jump\nYou can also download it from http://www.game-studio.example/sj", true);
    }
    public void PlayGiftMachine()
    {
        // Below 100 coins nothing happens: no charge and no animation.
        if (GameController.control.coins >= 100)
        {
            if (currentChar != null)
            {
                Destroy(currentChar);
            }
            // Range(0, 2) yields 0 or 1, a fifty-fifty choice of animator branch.
            if (UnityEngine.Random.Range(0, 2) == 1)
            {
                GetComponent<Animator>().SetBool("Left", true);
                GetComponent<Animator>().SetBool("Right", false);
            }
            else
            {
                GetComponent<Animator>().SetBool("Left", false);
                GetComponent<Animator>().SetBool("Right", true);
            }
            GetComponent<Animator>().speed = 1;
            // Puts the capsule halves behind other sprites; CapsuleLayer later raises them to 5
            // and 4.
            topCapsule.GetComponent<SpriteRenderer>().sortingOrder = -2;
            botCapsule.GetComponent<SpriteRenderer>().sortingOrder = -3;
            GameController.control.coins -= 100;
            // Shows whether the remaining coins pay for another round: 250 coins leave 150 and
            // show the available sprite, 150 leave 50 and show the unavailable one.
            if (GameController.control.coins >= 100)
            {
                tryAgainButton.GetComponent<Image>().sprite = tryAgainAviavable;
            }
            else
            {
                tryAgainButton.GetComponent<Image>().sprite = tryAgainNotAvialable;
            }
            backButton.SetActive(false);
        }
    }
    public void BackToMain()
    {
        Application.LoadLevel(1);
    }
    /// <summary>
    /// Resets for another round without charging, only when at least 100 coins remain: default
    /// background and scale, animator rewound to "New State", stick shown again.
    /// </summary>
    public void Play()
    {
        if (GameController.control.coins >= 100)
        {
            BG.transform.localScale = new Vector3(2.5f, 2.8f, 1);
            BG.GetComponent<SpriteRenderer>().sprite = bgDefualt;

            newAndOld.gameObject.SetActive(false);
            GetComponent<Animator>().SetBool("Left", false);
            GetComponent<Animator>().SetBool("Right", false);
            GetComponent<Animator>().Play("New State", -1, 0);
            tryThis.SetActive(false);
            back.SetActive(false);
            stick.SetActive(true);
            if (currentChar != null)
            {
                Destroy(currentChar);
            }
        }
        
    }
    public void OpenCapsule()
    {
        GetComponent<Animator>().speed = 1;
    }
    /// <summary>
    /// Speed 0 holds the animator on its current frame until OpenCapsule or PlayGiftMachine sets it
    /// back to 1.
    /// </summary>
    public void StopAnim()
    {
        GetComponent<Animator>().speed = 0;
    }

    public void ChangeCapsule()
    {
        // rand indexes top, and the same value picks the matching bottom sprite and later the
        // capsule background.
        rand = UnityEngine.Random.Range(0, top.Length);
        topCapsule.GetComponent<SpriteRenderer>().sprite = top[rand];
        botCapsule.GetComponent<SpriteRenderer>().sprite = bottom[rand];
    }

    public void CapsuleLayer()
    {
        // Top half at 5 sits above the bottom half at 4 so the halves overlap in order.
        topCapsule.GetComponent<SpriteRenderer>().sortingOrder = 5;
        botCapsule.GetComponent<SpriteRenderer>().sortingOrder = 4;
    }
    public void DisActiveStickButton()
    {
        stick.SetActive(false);
    }
    public void OnStart()
    {
        ActiveStickButton();
        ChangeCapsule();
        TryThisButtonDisActive();
    }
    public void ActiveStickButton()
    {
    }

    public void ActiveCapsuleButton()
    {
        // Shows the background matching the capsule chosen in ChangeCapsule, at a smaller 1.5 by 2
        // scale.
        BG.transform.localScale = new Vector3(1.5f, 2f, 1);
        BG.GetComponent<SpriteRenderer>().sprite = bGofCapsule[rand];
        capsule.SetActive(true);
    }
    public void DisActiveCapsuleButton()
    {
        capsule.SetActive(false);
    }
    public void GotoMainScene()
    {
        newAndOld.gameObject.SetActive(false);
        // Converts k from an allCharacters index into its position in the unlocked list; k is in
        // that list after both a new and a duplicate prize.
        GameController.control.indexOfCharacter = IndexFounder(k, GameController.control.avialableCharacter);
        GameController.control.gameOver = false;
        GameController.control.Save();
        Application.LoadLevel(1);

    }
    public void TryThisButtonDisActive()
    {
        tryThis.SetActive(false);
        back.SetActive(false);
    }
    public void TryThisButtonActive()
    {
        tryThis.SetActive(true);
        back.SetActive(true);
    }
}
