/*
 * Takes screenshots and opens Android's share chooser from script calls. ScreenShot captures the
 * screen under screenshotName; when withImage is set, CallShare attaches a file URI for that name
 * under persistentDataPath, so it relies on a capture of that name already being there. instance
 * refers to the Share that woke last.
 */
using UnityEngine;

/// <summary>
/// Shares a screenshot and a text through the Android share sheet.
/// </summary>
public class Share : MonoBehaviour {
	public static Share instance;
	public string screenshotName = "screenshot.png";

	void Awake () {
		instance = this;
	}

	public void ScreenShot () {
		Application.CaptureScreenshot (screenshotName);
	}

	public void CallShare (string subject, string url, string text, bool withImage) {
		AndroidJavaObject intent = new AndroidJavaObject ("android.content.Intent");
		intent.Call ("setAction", "android.intent.action.SEND");
		intent.Call ("setType", withImage ? "image/png" : "text/plain");
		intent.Call ("putExtra", "android.intent.extra.SUBJECT", subject);
		// An empty url adds nothing; otherwise it follows the text on its own line.
		intent.Call ("putExtra", "android.intent.extra.TEXT", text + (url == "" ? "" : "\n" + url));
		if (withImage) {
			AndroidJavaObject uri = new AndroidJavaObject ("android.net.Uri", "file://" + Application.persistentDataPath + "/" + screenshotName);
			intent.Call ("putExtra", "android.intent.extra.STREAM", uri);
		}
		AndroidJavaObject activity = new AndroidJavaObject ("com.unity3d.player.UnityPlayer");
		activity.Call ("startActivity", intent);
	}
}
