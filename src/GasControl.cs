/*
 * Burns fuel on a timer once the run has started and ends the game when the gas bar empties,
 * stopping the car.
 */
using UnityEngine;

public class GasControl : MonoBehaviour {
	
	public float 	maxGasAmount;
	public float	currentGasAmount;
	
	public UISlider gasBar;
	
	// Use this for initialization
	void Start () 
	{
		currentGasAmount = maxGasAmount;
		
		// Each tick removes one unit, 20 ticks a second, so a maxGasAmount of 100 lasts about 5 s.
		InvokeRepeating("UpdateSlider", 1f, 0.05f);
	}
	
	public void UpdateSlider()
	{
		if (GameManager.hasStarted && !GameManager.isGameOver)
		{
			currentGasAmount--;
			
			currentGasAmount = Mathf.Clamp(currentGasAmount, 0, maxGasAmount);
			
			gasBar.value = Mathf.Lerp(gasBar.value, currentGasAmount / maxGasAmount, Time.deltaTime * 20f);
			
			if (gasBar.value <= 0.01f)
			{
				GameManager.isGameOver = true;
				GameManager.gameOverType = GameOverType.OutOfGas;
				
				this.GetComponent<CarController2D>().MaxSpeed = 0f;
				this.GetComponent<CarController2D>().Acceleration = 0f;
			}
		}
	}
}
