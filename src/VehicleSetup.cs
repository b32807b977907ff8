/*
 * Activates the equipped vehicle, retrying each LateUpdate until it is active; after one second
 * without success the Game scene is loaded again.
 */
using UnityEngine;

public class VehicleSetup : MonoBehaviour
{
	public CarController2D[] 	vehicles;

	public bool hasAssignedVehicle;
	
	public VehicleType vechicleType;
	
	void Start () 
	{
	}

	void LateUpdate()
	{
		if(!hasAssignedVehicle)
		{
			if (Time.timeSinceLevelLoad > 1f)
			{
				Loader.LoadLevel("Game");
			}
			else
			{
				SetVehicle();	
			}
		}
	}
	
	void SetVehicle()
	{
		int vehicleIndex = Prefs.GetVehicleEquipped();
		
		for (int x=0; x<vehicles.Length; x++)
		{
			if (vehicles[x].vehicleType == (VehicleType)vehicleIndex)
			{
				vehicles[x].gameObject.SetActive(true);
				
				// Counts as assigned only when the object is really active, which also needs its
				// parents active.
				hasAssignedVehicle = vehicles[x].gameObject.activeInHierarchy;

				print(Prefs.GetVehicleEquipped() + "   " + vehicles[x].vehicleType);
			}
		}
	}
}
