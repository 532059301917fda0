using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class DisableAwardWindow : MonoBehaviour {
	
	private float timer;

	void Start () {
	}

	void Update () {
		if (timer < 5) {
			timer+=Time.deltaTime;
		} else {
			gameObject.SetActive (false);
		}
	}

	void OnEnable() {
		if (GameController.control.soundController) {
            audio.Play();
		}
		timer = 0;
	}
}
