using UnityEngine;

/// <summary>
/// The vehicle. Gas and brake come from the buttons that ControlsSetup points at it; the first press
/// of gas starts the run. Speed moves by Acceleration per second toward MaxSpeed while gas is held,
/// down while the brake is, and back toward 0 when neither is.
/// </summary>
public class CarController2D : MonoBehaviour {

	public VehicleType vehicleType;
	public float MaxSpeed;
	public float Acceleration;
	
	bool isAccelerating;
	bool isBraking;
	float speed;
	
	public void Accelerate(bool isPressed){
		isAccelerating = isPressed;
		if(isPressed && !GameManager.hasStarted){
			GameManager.hasStarted = true;
			DistanceControl.startPos = transform.position;
		}
	}
	
	public void Brake(bool isPressed){
		isBraking = isPressed;
	}
	
	void Update () {
		float change = Acceleration * Time.deltaTime;
		if(isAccelerating){
			speed += change;
		}else if(isBraking){
			speed -= change;
		}else{
			speed -= Mathf.Clamp(speed, -change, change);
		}
		speed = Mathf.Clamp(speed, -MaxSpeed, MaxSpeed);
		transform.position = new Vector2(transform.position.x + speed * Time.deltaTime, transform.position.y);
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		// The driver hitting the ground ends the run.
		if(coll.name == "New Terrain2D"){
			GameManager.isGameOver = true;
			GameManager.gameOverType = GameOverType.Crash;
		}
	}
}
