/*
 * Scrolls the material texture horizontally with the target's x times multiplier.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {
	public float multiplier;
	public Transform lookAtTarget;
	
	void Update()
	{
		renderer.material.mainTextureOffset = new Vector2(lookAtTarget.position.x * multiplier, -0.01f);
	}
}
