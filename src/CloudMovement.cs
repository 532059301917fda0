/*
 * Drifts a cloud sideways at speed divided by a random 5 to 24, in a random direction.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour 
{
	public float speed;
	void Start () 
	{
		int x = Random.Range (5, 25);
		if(Random.Range(0,2) == 1)
		{
			speed *= -1;
		}
		speed /= x;
	}
	
	void Update () 
	{
		transform.Translate (speed * Time.deltaTime , 0 , 0); 
	}
}
