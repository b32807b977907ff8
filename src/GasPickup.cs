/*
 * Fuel can that waits ahead of the player, drops when the camera comes within 80 units and lands.
 * On contact it refills the player's GasControl, then jumps further ahead.
 */
using UnityEngine;

public class GasPickup : MonoBehaviour {
	
	public float 		amountToAdd;
	public Transform	cam;
	public AudioClip sound;
	
	void Start()
	{
		cam = GameObject.Find("FollowCam").transform;
		
		transform.position = new Vector2(transform.position.x + Random.Range(-20f, 10f), transform.position.y);
		
		InvokeRepeating("CheckDistance", 0, 0.8f);
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.tag != "Player")
		{
			rigidbody2D.gravityScale = 0;
		}
		else
		{
			Pickup(coll);	
		}
	}
	
	void Pickup(Collider2D obj)
	{
		// Expects the GasControl on the first child of the player's root object; the clamp in
		// GasControl caps any overfill on its next tick.
		GasControl gas = obj.transform.root.GetChild(0).GetComponent<GasControl>();

		gas.currentGasAmount += amountToAdd;
		
		Relocate();
		Sounds.Play(sound);
	}
	
	void Relocate()
	{
		float distance = Random.Range(155f, 185f);
		
		transform.position = new Vector2(transform.position.x + distance, 40);
		
		rigidbody2D.gravityScale = 0;
		
		rigidbody2D.mass = 0;
	}
	
	void CheckDistance()
	{
		if (Vector2.Distance(cam.position, transform.position) < 80)
		{
			Activate();
		}
	}
	
	void Activate()
	{
		rigidbody2D.mass = 10000;
		rigidbody2D.gravityScale = 700;
	}
}
