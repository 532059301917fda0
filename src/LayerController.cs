/*
 * Holds a reference to a layer object and does nothing per frame.
 */
using UnityEngine;

public class LayerController : MonoBehaviour 
{
	public GameObject layer;
	void Start () 
	{
	
	}

	void Update () 
	{
	
	}
}
