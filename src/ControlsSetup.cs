/*
 * After a 0.7 second delay on each enable, points both buttons at the car whose vehicleType
 * matches the equipped vehicle index; if none match, the buttons keep their old targets.
 */
using UnityEngine;
using System.Collections;

public class ControlsSetup : MonoBehaviour {
	
	public CarController2D[] cars;
	public UIButtonMessage button1;
	public UIButtonMessage button2;

	void OnEnable(){
		StartCoroutine(SetVehicle());
	}

	IEnumerator SetVehicle(){
		yield return new WaitForSeconds(.7f);
		int currentCarIndex = Prefs.GetVehicleEquipped();
		for(int i = 0; i < cars.Length; i++){
			if((int)cars[i].vehicleType == currentCarIndex){
				button1.target = cars[i].gameObject;
				button2.target = cars[i].gameObject;
			}
		}

	}
}
