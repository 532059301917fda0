using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class FishPoint : MonoBehaviour {

    public int score;
    public bool powerUp;
    public GameObject takeEffect;
	void Start () {
	
	}


	void Update () {
	
	}
}
