/*
 * While a started game is not over, shows the straight-line distance from startPos in whole
 * metres, beside the saved best.
 */
using UnityEngine;

public class DistanceControl : MonoBehaviour {
	public UILabel distanceGUI;
	public UILabel best_distanceGUI;


	public static int totalDistance = 0;
	public static int best_distance = 0;
	public static Vector2 startPos = Vector2.zero;
	// Use this for initialization
	void Start () {
		totalDistance = 0; //Reset
		best_distance = Prefs.GetHighScore();
		best_distanceGUI.text = best_distance.ToString() + "m"; 
	}
	
	void LateUpdate () {
		   

		if(!GameManager.isGameOver && GameManager.hasStarted){
			float dist = Vector2.Distance(startPos, transform.position);
			totalDistance = (int)dist;
			int best = Prefs.GetHighScore();
			// best_distance tracks the run only after it passes the saved high score; nothing here
			// saves it.
			if(totalDistance > best){
				best_distance = totalDistance;
			}
			distanceGUI.text = totalDistance.ToString() + "m";
		}
	}
}
