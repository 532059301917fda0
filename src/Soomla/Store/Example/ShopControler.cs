/*
 * Drives a character shop screen that sells characters as in-app purchases through the Soomla
 * store and unlocks them locally once they are owned. Start initializes the store with
 * CharacterAssets if needed and subscribes to its events. Buy starts a purchase for the selected
 * character, or starts play when the label already reads "Play". Update polls the store balance of
 * the selected character every few seconds, and CheckIAP_PurchaseStatus unlocks it the first time
 * its balance reaches one. Unlocking restyles the character's sprites and button, and records the
 * character in the shared GameController.control lists, which later code saves and reads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

namespace Soomla.Store.Example
{
	public class ShopControler:MonoBehaviour
	{
		/// <summary>
		/// Seconds between two purchase checks in Update, two by default. Raising it delays how
		/// soon a finished purchase shows up on screen; lowering it makes the polling call the
		/// store more often.
		/// </summary>
		public float secTime = 2f;
		/// <summary>
		/// Level time, in seconds since the level loaded, at which Update runs the next purchase
		/// check. Each check sets it to the current time plus secTime, so it only moves forward.
		/// </summary>
		public float totTime;
		public int index;
		/// <summary>
		/// Label that Buy reads to choose between starting play and starting a purchase: exactly
		/// "Play" starts play, any other non-empty text buys, and empty text does nothing.
		/// </summary>
		public Text text;
		/// <summary>
		/// Panel that CloseBuyScreen hides. Nothing in this class shows it again.
		/// </summary>
		public GameObject buyScreen;
		public Shader greyScale;
		/// <summary>
		/// Selection this shop works on. Its index picks the store item to check and to buy, its
		/// localIndex picks which sprite group is restyled, and its text and button show the owned
		/// state.
		/// </summary>
		public SelectedCharacter character;
		/// <summary>
		/// Material put on every SpriteRenderer of a character when CheckIAP_PurchaseStatus finds
		/// it newly owned, so the sprites change look at the moment of unlocking.
		/// </summary>
		public Material mat;
		
		/// <summary>
		/// Asks the store to restore past transactions. Any exception is caught and logged with a
		/// "SOOMLA/UNITY" prefix joined straight to the message with no separator, so a failed
		/// restore never stops the caller. If the restore raises a character's balance, the next
		/// periodic check in Update unlocks that character like a new purchase.
		/// </summary>
		public void RestorePurchase ()
		{
			try {
				SoomlaStore.RestoreTransactions ();
			} catch (Exception e) {
				Debug.Log("SOOMLA/UNITY"+ e.Message);
			}
		}
		/// <summary>
		/// Object used as a two-step exit guard. The first Escape release activates it, and the
		/// next release while it is still active quits.
		/// </summary>
		public GameObject pressAgainToExit;

		bool reachLeft;
		bool reachRight;
		bool touchBegan;
		bool touchEnded;
		bool rightSwipe;
		bool leftSwipe;
		
		/// <summary>
		/// Plays this object's AudioSource through the legacy audio property, but only when the
		/// shared sound flag on GameController.control is set. When the flag is off, the call does
		/// nothing.
		/// </summary>
		public void PlaySound ()
		{
			if (GameController.control.soundController) {
				audio.Play ();
			}

		}
		
		/// <summary>
		/// Handler for the store's initialized event, subscribed in Start. Its body is empty, so
		/// the event has no effect here.
		/// </summary>
		public void onSoomlaInitialized ()
		{
			
		}
		
		/// <summary>
		/// Handler for the store's billing-supported event. It sets the shared avialableForBuy flag
		/// so other code can tell that purchases can be made. Nothing in this class sets the flag
		/// back to false.
		/// </summary>
		public void onBillingSupported ()
		{
			GameController.control.avialableForBuy = true;
		}

		/// <summary>
		/// Initializes the store only when it is not initialized yet, so loading this scene again
		/// does not set up the store a second time. Each run of Start then adds both event handlers
		/// again.
		/// </summary>
		void Start ()
		{
			if (!SoomlaStore.Initialized) {
				SoomlaStore.Initialize (new CharacterAssets ());
			}
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaInitialized;
			StoreEvents.OnBillingSupported += onBillingSupported;
		}
		
		/// <summary>
		/// Runs once per frame and does two independent jobs: the Escape exit guard, and the timed
		/// purchase check. The exit check comes first, but it does not stop the purchase check from
		/// running in the same frame.
		/// </summary>
		void Update ()
		{
			// GetKeyUp fires once per release of the key, so holding Escape down counts as a
			// single press of the exit guard.
			if (Input.GetKeyUp (KeyCode.Escape)) {
				if (pressAgainToExit.activeSelf == false) {
					pressAgainToExit.SetActive (true);
				} else {
					Application.Quit ();
				}
			}
			// Throttles the store query. With secTime 2 and totTime still 0, the first frame after
			// load runs a check at, say, t = 0.02 and moves totTime to 2.02. No further check runs
			// until a frame after 2.02 seconds, so the store is polled about every two seconds and
			// not once per frame.
			if (Time.timeSinceLevelLoad > totTime) {
				// Only the currently selected character is checked. A character bought while
				// another one is selected is unlocked once the selection returns to it.
				CheckIAP_PurchaseStatus (character.index);
				totTime = Time.timeSinceLevelLoad + secTime;
			}

		}
		/// <summary>
		/// Unlocks the character whose number is given once the store shows at least one of its
		/// items owned. An if/else chain maps each number from 0 to 43 to one item id, the same
		/// mapping that Buy uses, and any other number does nothing. Every branch does the same
		/// work: it returns early if the character is already unlocked, otherwise it restyles the
		/// display and adds the character to the shared list. Because of the early return, repeated
		/// polls after the first unlock change nothing.
		/// </summary>
		void CheckIAP_PurchaseStatus (int index)
		{
			// Branch for character 0. The 43 branches after it differ only in the item id they
			// query and in extra balance logging for 32 to 43, so any change to the unlock steps
			// has to be repeated in each branch.
			if (index == 0) {
				// A balance of one or more counts as owned, so buying the same item again still
				// unlocks the character only once.
				if (StoreInventory.GetItemBalance ("cutepenguin_item_id") >= 1) {
					// Duplicate guard: if the number is already in the unlocked list, the return
					// leaves the whole method. This keeps the list free of repeats and stops the
					// UI and indexOfCharacter from being reset on every poll.
					foreach (int c in GameController.control.avialableCharacter)
						if (c == index)
							return;
					
									// Switches the selection's label and button sprite to the
									// owned state. When this label is also the text that Buy
									// reads, the next press starts play instead of buying again.
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									// The sprites come from chars[localIndex] and not from the
									// index parameter, so the group that gets restyled is whatever
									// the selection currently points at locally.
									// GetComponentsInChildren also includes the root object's own
									// SpriteRenderer if it has one.
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									// Gives each renderer the shared mat. Assigning material
									// through the renderer's property affects only these renderers
									// and leaves other users of the old material as they are.
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									// Records the unlock in the shared list. The list keeps unlock
									// order, not character order.
									GameController.control.avialableCharacter.Add (index);
									// Points indexOfCharacter at the newly added entry's position
									// in the list, not at the character number. Example: with the
									// list [0, 3], unlocking character 7 gives [0, 3, 7] and sets
									// indexOfCharacter to 2.
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 1) {
				if (StoreInventory.GetItemBalance ("yellowparrot_item_id") >= 1) {
					foreach (int c in GameController.control.avialableCharacter)
						if (c == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 2) {
				if (StoreInventory.GetItemBalance ("camel_item_id") >= 1) {
					foreach (int c in GameController.control.avialableCharacter)
						if (c == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 3) {
				if (StoreInventory.GetItemBalance ("deer_item_id") >= 1) {
					// Same steps as the branches above for character 3. The loop variable is named
					// i here and in the branches after this one, while the earlier branches use c.
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									// For this character the label and button sprite are also set
									// again inside the loop, once per renderer. This writes the
									// same values as the lines before the loop, so the result does
									// not change.
									foreach (SpriteRenderer sp in spList) {
										character.text.text = "Play";
										character.button.image.sprite = character.avialable;
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 4) {
				if (StoreInventory.GetItemBalance ("frog_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 5) {
				if (StoreInventory.GetItemBalance ("horse_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 6) {
				if (StoreInventory.GetItemBalance ("jaguar_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 7) {
				if (StoreInventory.GetItemBalance ("lion_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 8) {
				if (StoreInventory.GetItemBalance ("mrsnow_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 9) {
				if (StoreInventory.GetItemBalance ("meerkat_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 10) {
				if (StoreInventory.GetItemBalance ("monkey_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 11) {
				if (StoreInventory.GetItemBalance ("babymonkey_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 12) {
				if (StoreInventory.GetItemBalance ("mouse_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 13) {
				if (StoreInventory.GetItemBalance ("greenparrot_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 14) {
				if (StoreInventory.GetItemBalance ("pig_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 15) {
				if (StoreInventory.GetItemBalance ("sweetpenguin_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 16) {
				if (StoreInventory.GetItemBalance ("rabbit_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 17) {
				if (StoreInventory.GetItemBalance ("squirrel_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 18) {
				if (StoreInventory.GetItemBalance ("unicorn_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 19) {
				if (StoreInventory.GetItemBalance ("yeti_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 20) {
				if (StoreInventory.GetItemBalance ("sheep_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 21) {
				if (StoreInventory.GetItemBalance ("fox_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 22) {
				if (StoreInventory.GetItemBalance ("brownrabbit_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 23) {
				if (StoreInventory.GetItemBalance ("dog_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 24) {
				if (StoreInventory.GetItemBalance ("leopard_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 25) {
				if (StoreInventory.GetItemBalance ("lucycat_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 26) {
				if (StoreInventory.GetItemBalance ("babypanda_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 27) {
				if (StoreInventory.GetItemBalance ("snowbear_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 28) {
				if (StoreInventory.GetItemBalance ("snowmonkey_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 29) {
				if (StoreInventory.GetItemBalance ("tiger_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 30) {
				if (StoreInventory.GetItemBalance ("blackcat_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 31) {
				if (StoreInventory.GetItemBalance ("whitetiger_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 32) {

				// From character 32 onward each branch logs the item's balance before testing it,
				// so the store is queried twice in these branches on every poll.
				Debug.Log (StoreInventory.GetItemBalance ("yak_item_id"));
				if (StoreInventory.GetItemBalance ("yak_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 33) {

				Debug.Log (StoreInventory.GetItemBalance ("zebra_item_id"));
				if (StoreInventory.GetItemBalance ("zebra_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 34) {

				// The item id is used exactly as written and must match the id registered in
				// CharacterAssets for the balance to be found.
				Debug.Log (StoreInventory.GetItemBalance ("feddec_item_id"));
				if (StoreInventory.GetItemBalance ("feddec_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 35) {
				
				Debug.Log (StoreInventory.GetItemBalance ("husky_item_id"));
				if (StoreInventory.GetItemBalance ("husky_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 36) {
				
				Debug.Log (StoreInventory.GetItemBalance ("rhino_item_id"));
				if (StoreInventory.GetItemBalance ("rhino_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 37) {
				
				Debug.Log (StoreInventory.GetItemBalance ("toadish_item_id"));
				if (StoreInventory.GetItemBalance ("toadish_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 38) {
				
				Debug.Log (StoreInventory.GetItemBalance ("wolf_item_id"));
				if (StoreInventory.GetItemBalance ("wolf_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 39) {
				
				Debug.Log (StoreInventory.GetItemBalance ("brownbear_item_id"));
				if (StoreInventory.GetItemBalance ("brownbear_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 40) {
				
				Debug.Log (StoreInventory.GetItemBalance ("cow_item_id"));
				if (StoreInventory.GetItemBalance ("cow_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 41) {
				
				Debug.Log (StoreInventory.GetItemBalance ("giraffe_item_id"));
				if (StoreInventory.GetItemBalance ("giraffe_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 42) {
				
				Debug.Log (StoreInventory.GetItemBalance ("owl_item_id"));
				if (StoreInventory.GetItemBalance ("owl_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			} else if (index == 43) {
				
				Debug.Log (StoreInventory.GetItemBalance ("skunk_item_id"));
				if (StoreInventory.GetItemBalance ("skunk_item_id") >= 1) {
					foreach (int i in GameController.control.avialableCharacter)
						if (i == index)
							return;
					
									character.text.text = "Play";
									character.button.image.sprite = character.avialable;
									SpriteRenderer[] spList = character.chars [character.localIndex].GetComponentsInChildren<SpriteRenderer> ();
					
									foreach (SpriteRenderer sp in spList) {
										sp.GetComponent<SpriteRenderer> ().material = mat;
									}
									GameController.control.avialableCharacter.Add (index);
									GameController.control.indexOfCharacter = GameController.control.avialableCharacter.Count - 1;
				}
			}
		}
		/// <summary>
		/// Unlocks every character at once without going through the store. It clears the shared
		/// list and refills it with 0 up to allCharacters.Length minus one, so a length of 44 gives
		/// the list [0, 1, …, 43] in order. It does not change indexOfCharacter, sprites, materials
		/// or labels.
		/// </summary>
		public void BuyAllCharacters ()
		{
			
			// Clearing first keeps each number in the list once and drops the earlier unlock
			// order.
			GameController.control.avialableCharacter.Clear ();
			for (int i = 0; i < GameController.control.allCharacters.Length; i++) {
				
				GameController.control.avialableCharacter.Add (i);
			}
		}

		/// <summary>
		/// Handler for the shop's main button, keyed on the label text. "Play" saves the shared
		/// game state and loads scene 1. Any other non-empty label starts a purchase of the
		/// selected character's item. Completing the purchase is not handled here: the periodic
		/// check in Update later sees the new balance and unlocks the character.
		/// </summary>
		public void Buy ()
		{
			if (text.text == "Play") {
				// Saving happens before the scene load so that the unlocked list and
				// indexOfCharacter written by this screen are stored first.
				GameController.control.Save ();
				Application.LoadLevel (1);
			} else if (text.text != "Play" && text.text != string.Empty) {
				
				
				// Each selected index from 0 to 43 maps to the same item id used in
				// CheckIAP_PurchaseStatus, and any index outside that range starts no purchase.
				// When changing the list of characters, update both chains together.
				if (character.index == 0) {
					try {
						// BuyItem only starts the store purchase flow. A UnityException it throws
						// is caught and ignored, so a failed start leaves the label unchanged and
						// the player can press again.
						StoreInventory.BuyItem ("cutepenguin_item_id");
						
					} catch (UnityException e) {
						
					}
					
					
				} else if (character.index == 1) {
					try {
						StoreInventory.BuyItem ("yellowparrot_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 2) {
					try {
						StoreInventory.BuyItem ("camel_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 3) {
					try {
						StoreInventory.BuyItem ("deer_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 4) {
					try {
						StoreInventory.BuyItem ("frog_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 5) {
					try {
						StoreInventory.BuyItem ("horse_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 6) {
					try {
						StoreInventory.BuyItem ("jaguar_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 7) {
					try {
						StoreInventory.BuyItem ("lion_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 8) {
					try {
						StoreInventory.BuyItem ("mrsnow_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 9) {
					try {
						StoreInventory.BuyItem ("meerkat_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 10) {
					try {
						StoreInventory.BuyItem ("monkey_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 11) {
					try {
						StoreInventory.BuyItem ("babymonkey_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 12) {
					try {
						StoreInventory.BuyItem ("mouse_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 13) {
					try {
						StoreInventory.BuyItem ("greenparrot_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 14) {
					try {
						StoreInventory.BuyItem ("pig_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 15) {
					try {
						StoreInventory.BuyItem ("sweetpenguin_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 16) {
					try {
						StoreInventory.BuyItem ("rabbit_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 17) {
					try {
						StoreInventory.BuyItem ("squirrel_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 18) {
					try {
						StoreInventory.BuyItem ("unicorn_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 19) {
					try {
						StoreInventory.BuyItem ("yeti_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 20) {
					try {
						StoreInventory.BuyItem ("sheep_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 21) {
					try {
						StoreInventory.BuyItem ("fox_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 22) {
					try {
						StoreInventory.BuyItem ("brownrabbit_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 23) {
					try {
						StoreInventory.BuyItem ("dog_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 24) {
					try {
						StoreInventory.BuyItem ("leopard_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 25) {
					try {
						StoreInventory.BuyItem ("lucycat_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 26) {
					try {
						StoreInventory.BuyItem ("babypanda_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 27) {
					try {
						StoreInventory.BuyItem ("snowbear_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 28) {
					try {
						StoreInventory.BuyItem ("snowmonkey_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 29) {
					try {
						StoreInventory.BuyItem ("tiger_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 30) {
					try {
						StoreInventory.BuyItem ("blackcat_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 31) {
					try {
						StoreInventory.BuyItem ("whitetiger_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 32) {
					try {
						StoreInventory.BuyItem ("yak_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 33) {
					try {
						StoreInventory.BuyItem ("zebra_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 34) {
					// Same item id as the one polled for character 34, so a purchase made here is
					// the one the periodic check later finds.
					try {
						StoreInventory.BuyItem ("feddec_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 35) {
					try {
						StoreInventory.BuyItem ("husky_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 36) {
					try {
						StoreInventory.BuyItem ("rhino_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 37) {
					try {
						StoreInventory.BuyItem ("toadish_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 38) {
					try {
						StoreInventory.BuyItem ("wolf_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 39) {
					try {
						StoreInventory.BuyItem ("brownbear_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 40) {
					try {
						StoreInventory.BuyItem ("cow_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 41) {
					try {
						StoreInventory.BuyItem ("giraffe_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 42) {
					try {
						StoreInventory.BuyItem ("owl_item_id");
						
					} catch (UnityException e) {
						
					}
				} else if (character.index == 43) {
					// Last mapped character. Any higher selected index falls through every branch
					// and starts no purchase.
					try {
						StoreInventory.BuyItem ("skunk_item_id");
						
					} catch (UnityException e) {
						
					}
				}

				
			}
		}
		/// <summary>
		/// Loads scene 1 without saving, unlike the "Play" path in Buy. Unlocks made on this screen
		/// are saved only if other code saves the shared state.
		/// </summary>
		public void Back ()
		{
			Application.LoadLevel (1);
		}
		
		/// <summary>
		/// Only deactivates the panel. It leaves the selection, the label and the purchase polling
		/// as they were.
		/// </summary>
		public void CloseBuyScreen ()
		{
			buyScreen.SetActive (false);
		}
		
	}
}
