/*
 * Camera follow that aims at the body of the equipped vehicle and eases toward it with a fixed
 * offset, held at z = -10.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public CarController2D[] vehicles;
	private Transform thisTransform;	

	public Transform target;

	public float offsetX;
	public float offsetY;
	
	void Start () 
	{
		thisTransform = transform;

		SetVehicle();
	}

	private void SetVehicle()
	{
		int vehicleIndex = Prefs.GetVehicleEquipped();
		
		for (int x=0; x<vehicles.Length; x++)
		{
			// If several vehicles match, the last one wins; with no match the inspector target
			// stays.
			if (vehicles[x].vehicleType == (VehicleType)vehicleIndex)
			{
				target = vehicles[x].transform.FindChild("body");
			}
		}
	}
	
	void LateUpdate()
	{
		
		thisTransform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(target.position.x + offsetX, target.position.y + offsetY, -10f), Time.deltaTime * 15);
	}
}
