/*
 * Once Shake is called, shrinks the orthographic camera size to targetFieldOfView, then regrows it
 * to its starting size.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {

	public float targetFieldOfView;
	Camera cam;
	bool readyToShake;
	bool hasZoomed;
	float camSize;
	
	void Awake(){
		cam = GetComponent<Camera>();


	}
	
	// Use this for initialization
	void Start () {
		camSize = cam.orthographicSize;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(readyToShake){
			
			if(cam.orthographicSize > targetFieldOfView && !hasZoomed){
				cam.orthographicSize -= 1.2f;
			}else{
				cam.orthographicSize += 0.8f;
				// Latches, so later frames only grow the size until the clamp stops it at camSize.
				hasZoomed = true;
				
			}
			
			cam.orthographicSize = Mathf.Clamp(cam.orthographicSize, targetFieldOfView, camSize);
			
		}
	}
	
	public void Shake(){
		
		readyToShake = true;
	}
}
