/*
 * Destroys its game object three seconds after it starts.
 */
using UnityEngine;

public class DestroyEffect : MonoBehaviour {


	void Start () 
	{
		Destroy(gameObject,3);
	}
	
	void Update () 
	{
	
	}
}
