/*
 * Mirrors the saved coin total in a static field and label; AddCoins raises both the field and the
 * stored value, and needs Start to have set the label.
 */
using UnityEngine;

public class CoinsManager : MonoBehaviour {
	public static int coins = 0;
	public static UILabel coinsGUI;
	public UILabel coinsLabel;
	// Use this for initialization
	void Start () {
		coinsGUI = coinsLabel;
		coins = Prefs.GetCoins();
		UpdateGUI ();
	}

	static void UpdateGUI() {
		coinsGUI.text = coins.ToString();
	}

	public static void AddCoins(int val){
		coins += val;
		Prefs.SetCoins(Prefs.GetCoins() + val);
		UpdateGUI();
	}
}
