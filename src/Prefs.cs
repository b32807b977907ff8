/*
 * Static access to saved game values, each under a fixed key through CryptoPlayerPrefs; lastScene
 * lives only in memory.
 */
using UnityEngine;

public class Prefs : MonoBehaviour
{
	public static string lastScene = "MainMenu";
	
	public static void SetStartPrefs()
	{
		// A stored isFirstRun of 0 counts as first launch; the flag is set before the defaults, so
		// this runs once.
		if (CryptoPlayerPrefs.GetInt("isFirstRun") == 0)
		{
			CryptoPlayerPrefs.SetInt("isFirstRun", 1);
			
			ResetPrefs();
		}
	}

	public static void ResetPrefs()
	{
		SetCoins(0);
		SetHighScore(0);
		
		// New players start with vehicle 1 equipped and owned; the purchased list is kept as a
		// string.
		SetVehicleEquipped(1);
		SetPurchasedVehicles("1");
	}
	
	public static void SetCoins(int val)
	{
		CryptoPlayerPrefs.SetInt("coins", val);
	}
	
	public static int GetCoins()
	{
		return CryptoPlayerPrefs.GetInt("coins");
	}
	
	public static void SetHighScore(int val)
	{
		CryptoPlayerPrefs.SetInt("highscore", val);
	}
	
	public static int GetHighScore()
	{
		return CryptoPlayerPrefs.GetInt("highscore");
	}
	
	public static void SetVehicleEquipped(int index)
	{
		CryptoPlayerPrefs.SetInt("VehicleEquipped", index);
	}
	
	public static int GetVehicleEquipped()
	{
		return CryptoPlayerPrefs.GetInt("VehicleEquipped");
	}
	
	public static void SetPurchasedVehicles(string val)
	{
		CryptoPlayerPrefs.SetString("vehiclesPurchased", val);
	}
	
	public static string GetPurchasedVehicles()
	{
		return CryptoPlayerPrefs.GetString("vehiclesPurchased");
	}
}
