using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store.Example;

// Level 2 as its scene would hold it: the shop. SelectedCharacter sits on the centre slot (a
// trigger at the row's height) and builds the row; ShopControler runs the store and the buttons.
public static class Level2 {
	static readonly string[] environments = { "forest", "desert", "snow", "farm" };

	public static void Build () {
		Assets.AddGameController ();
		Assets.Add<Camera> (Assets.Make ("Main Camera", null, 0, 0));
		var images = new Sprite[environments.Length];
		var titles = new Sprite[environments.Length];
		for (int i = 0; i < images.Length; i++) {
			images[i] = Assets.Sprite (environments[i]);
			titles[i] = Assets.Sprite (environments[i] + " title");
		}
		var grey = Shader.Find ("greyScale");
		var canvas = Assets.Make ("Canvas");

		var slot = Assets.Make ("SelectedCharacter", null, 0, -2.5f);
		Assets.Collider (slot, true);
		Assets.Sound (slot, "select");
		var sel = Assets.Add<SelectedCharacter> (slot);
		Assets.Add<Slot> (slot);
		sel.mat = new Material (grey) { name = "grey" };
		sel.environmentImages = images;
		sel.nameOfEnvironments = titles;
		sel.enviromentImageShower = Assets.Make ("EnvironmentImage", null, 0, 0);
		Assets.Look (sel.enviromentImageShower, "environment");
		sel.nameOfEnvironment = Assets.Make ("EnvironmentName", null, 0, 3.5f);
		Assets.Look (sel.nameOfEnvironment, "environment title");
		sel.tet = Assets.Label (canvas, "CharacterName", "");
		var buy = Assets.Button (canvas, "Buy");
		buy.GetComponent<RectTransform> ().sizeDelta = new Vector2 (210, 80);
		sel.button = buy.GetComponent<Button> ();
		sel.text = Assets.Label (buy, "BuyText", "");
		sel.avialable = Assets.Sprite ("button available");
		sel.nonAvialable = Assets.Sprite ("button locked");

		var shop = Assets.Add<ShopControler> (Assets.Make ("ShopControler"));
		Assets.Sound (shop.gameObject, "click");
		shop.text = sel.text;
		shop.character = sel;
		shop.greyScale = grey;
		shop.mat = new Material (Shader.Find ("Sprites/Default")) { name = "Sprites-Default" };
		shop.buyScreen = Assets.Make ("BuyScreen", canvas, false);
		shop.pressAgainToExit = Assets.Label (canvas, "PressAgainToExit", "Press back again to exit", false).gameObject;
		sel.button.onClick.AddListener (shop.Buy);
		Button (canvas, "RestorePurchase", "Restore", shop.RestorePurchase);
		Button (canvas, "BuyAllCharacters", "Buy all", shop.BuyAllCharacters);
		Button (canvas, "Back", "Back", shop.Back);
		Button (shop.buyScreen, "CloseBuyScreen", "Close", shop.CloseBuyScreen);
	}

	static void Button (GameObject parent, string name, string label, UnityEngine.Events.UnityAction click) {
		var b = Assets.Button (parent, name);
		Assets.Label (b, name + "Text", label);
		b.GetComponent<Button> ().onClick.AddListener (click);
	}

	// The centre slot's trigger contacts (contacts are the host's part): a row character whose
	// centre is within 0.5 of the slot's is inside it. The row copies have no trigger handlers once
	// their PinguController is gone, so only the slot is told.
	public class Slot : MonoBehaviour {
		readonly List<GameObject> inside = new List<GameObject> ();
		void LateUpdate () {
			inside.RemoveAll (g => g == null);
			foreach (var c in GetComponent<SelectedCharacter> ().chars.ToArray ()) {
				if (c == null) continue;
				bool now = Mathf.Abs (c.transform.position.x - transform.position.x) < 0.5f, was = inside.Contains (c);
				if (now && !was) inside.Add (c);
				if (!now && was) inside.Remove (c);
				if (now || was)
					SendMessage (now ? (was ? "OnTriggerStay2D" : "OnTriggerEnter2D") : "OnTriggerExit2D", c.GetComponent<Collider2D> (), SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	// The row as a player sees it: the environment, each character with its x, "grey" when it has
	// the locked material, "*" when it is enlarged on the centre slot.
	public static string Row () {
		foreach (var g in Host.Objects) {
			var sel = g.activeInHierarchy ? g.GetComponent<SelectedCharacter> () : null;
			if (sel == null) continue;
			var s = new StringBuilder ("shop: " + sel.enviromentImageShower.GetComponent<SpriteRenderer> ().sprite.name + ":");
			foreach (var c in sel.chars) {
				if (c == null) continue;
				s.Append (" [" + c.name.Replace ("(Clone)", "") + " " + c.transform.position.x.ToString ("0.##", CultureInfo.InvariantCulture));
				if (c.GetComponent<SpriteRenderer> ().sharedMaterial == sel.mat) s.Append (" grey");
				s.Append (c.transform.localScale.x > 1 ? " *]" : "]");
			}
			return s.ToString ();
		}
		return "";
	}
}
