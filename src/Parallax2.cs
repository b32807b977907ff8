/*
 * Eases this object's x toward the target's scaled x each frame, leaving y unchanged.
 */
using UnityEngine;

public class Parallax2 : MonoBehaviour {
	public float multiplier;
	public Transform referenceTarget;
	
	void LateUpdate()
	{
		transform.position = new Vector2(Mathf.Lerp(transform.position.x, referenceTarget.position.x * multiplier, Time.deltaTime * 30), transform.position.y);
	}
}
