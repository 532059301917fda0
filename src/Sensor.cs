using UnityEngine;

public class Sensor : MonoBehaviour {

	bool pingu1 = false;
	bool pingu2 = false;
	/// <summary>
	/// This is public so other scripts can read or set it; nothing here changes it.
	/// </summary>
	public bool moveDown = false;

	// Use this for initialization
	void Start () {
	
	}
}
