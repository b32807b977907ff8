/*
 * Runs the vehicle shop screen: it shows the coin balance, buys or equips the vehicle described by
 * its public fields, and then refreshes every listed item. A ShopItem copies its vehicle, price
 * and flags into those fields before calling PurchaseItem or EquipItem, so the fields always
 * describe the last item tapped.
 */
using UnityEngine;

public enum VehicleType{
	None,
	SportsCar,
	Motorcycle,
	MonsterTruck,
	Ambulance,
	Truck,
	Tractor
}

public class Shop : MonoBehaviour {
	
	public VehicleType vehicleType;
	public int price;
	public bool isPurchased;
	public bool isEquipped;
	
	public UILabel coinsGUI;
	public ShopItem[] shopItem;

	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
		coinsGUI.text = Prefs.GetCoins().ToString();
		AdMobUnityPlugin.HideAds();
	}
	
	void Back(){
		Loader.LoadLevel(Prefs.lastScene);
	}
	
	// VEHICLE PURCHASE FUNCTION
	public void PurchaseItem(){
		int coins = Prefs.GetCoins();
		// Exactly enough coins is sufficient; with too few, nothing is saved or changed.
		if(coins >= price) {
			
			string purchasedVehicles = Prefs.GetPurchasedVehicles();
			// Owned vehicles are saved as enum ints joined by dashes, so buying Truck (5) appends
			// "-5" to the stored string.
			Prefs.SetPurchasedVehicles(purchasedVehicles+"-"+(int)vehicleType);

			Prefs.SetCoins(Prefs.GetCoins()-price);
			
			Prefs.SetVehicleEquipped((int)vehicleType);

			RefreshItems();
			
			coinsGUI.text = Prefs.GetCoins().ToString();
		
		}else{
			print("Not Enough Coins");
		}
	}
	
	// VEHICLE EQUIP FUNCTION
	public void EquipItem(){
		
		if(!isEquipped){
			Prefs.SetVehicleEquipped((int)vehicleType);
		}
		
		RefreshItems();
		
	}
	
	// UPDATE ITEMS DISPLAY
	void RefreshItems(){
		for(int i=0;i<shopItem.Length;i++){
			shopItem[i].UpdateItemStatus();
		}
		print((int)vehicleType+"    "+price+"     isPurchased: "+isPurchased+"     isEquipped: "+isEquipped+"     purchased:"+Prefs.GetPurchasedVehicles()+"    equipped:"+Prefs.GetVehicleEquipped());
	}
	
	
}
