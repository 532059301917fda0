using UnityEngine;

public class Desroyer : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Destroys whatever enters its trigger, regardless of tag or layer.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		Destroy(other.gameObject);
	}
	void OnCollisionEnter2D(Collision2D other)
	{
		Destroy(other.gameObject);
	}
}
