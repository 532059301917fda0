/*
 * Scrolls this object's material texture by a UV offset that grows every frame.
 */
using UnityEngine;

public class LoopingBG : MonoBehaviour {

	public Vector2 uvAnimationRate;
	
	Vector2 uvOffset = Vector2.zero;

	// Use this for initialization
	void Start () {
	
	}
	
	void LateUpdate()
	{
		// Scaled by deltaTime, so a rate of (0, 0.5) shifts half a texture per second; it keeps
		// growing even while the renderer is disabled.
		uvOffset += (uvAnimationRate * Time.deltaTime);
		
		if(renderer.enabled)
		{
			renderer.material.SetTextureOffset("_MainTex", uvOffset);
		}
	}
}
