/*
 * Gets mass and gravity once the FollowCam is within 80 units (checked every 0.8 seconds) unless
 * it has landed; terrain contact zeroes them and marks it landed, and Player contact adds one
 * coin.
 */
using UnityEngine;

public class CoinPickup : MonoBehaviour {
	public Transform cam;
	public float relocateOffset;
	public AudioClip sound;
	public Collider2D boxCollider;
	public bool hasLanded;
	

	void Awake(){
		cam = GameObject.Find("FollowCam").transform;
		InvokeRepeating("CheckDistance",0,0.8f);

	}
	
	// Use this for initialization
	void Start () {

		// Every coin is removed after 12 seconds, collected or not.
		Destroy (gameObject, 12);

	}

	void OnTriggerEnter2D (Collider2D coll) {
		if(coll.name == "New Terrain2D"){
			Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			transform.position = pos;
			rigidbody2D.gravityScale = 0f;
			rigidbody2D.mass = 0;
			boxCollider.enabled = false;
			hasLanded = true;
		}
		if(coll.tag == "Player")
		{
			Pickup(coll);
		}     
	}
	
	
	void Pickup(Collider2D obj){
		
		// Destroy takes effect after the current frame, so the coin count and sound below still
		// run.
		Destroy(gameObject);
		CoinsManager.AddCoins( 1 );
		Sounds.Play(sound);
		
	}

	void CheckDistance(){
		if(Vector2.Distance(cam.position, transform.position) < 80 && !hasLanded){
			Activate();
		}
	}

	void Activate(){
		rigidbody2D.mass = 1;
		rigidbody2D.gravityScale = 2;
	}
}
