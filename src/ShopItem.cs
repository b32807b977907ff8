using UnityEngine;

public class ShopItem : MonoBehaviour {

	public Shop shop;
	
	public VehicleType vehicleType;
	
	public int price;
	
	public GameObject priceHolder;
	public UILabel priceGUI;
	public UILabel purchasedStatusGUI;
	
	public bool isPurchased;
	public bool isEquipped;

	/// <summary>
	/// One shop entry per vehicle. On Start it finds its child labels, shows its price, and marks
	/// itself owned if its vehicle's int appears in the saved dash-separated list. Purchase copies
	/// its data into the shared Shop, then buys the vehicle when unowned or equips it when owned.
	/// UpdateItemStatus redraws the button text and color from the saved equipped vehicle.
	/// </summary>
	void Start () {
		priceGUI = transform.FindChild("price/Label").GetComponent<UILabel>();
		purchasedStatusGUI = transform.FindChild("button/buy/Label").GetComponent<UILabel>();
		priceHolder = transform.FindChild("price").gameObject;
	
		priceGUI.text = price.ToString();
		CheckPurchased();
	}
	
	void CheckPurchased(){
		string purchased = Prefs.GetPurchasedVehicles();
		// Splits on the dash character, and every piece is parsed as an int.
		string[] purchasedVehicles = purchased.Split("-"[0]);
		for(int i=0;i<purchasedVehicles.Length;i++){
			if(	int.Parse(purchasedVehicles[i]) == (int)vehicleType){
				isPurchased = true;
				UpdateItemStatus();
			}
		}
	}
	
	public void UpdateItemStatus(){
		
		if(isPurchased){
			purchasedStatusGUI.text = (Prefs.GetVehicleEquipped() == (int)vehicleType)?"[ Equipped ]":"Equip";
			priceHolder.SetActive(false);		
		}
		
		if(Prefs.GetVehicleEquipped() == (int)vehicleType){
			purchasedStatusGUI.color = new Color(1f,0.65f,0.11f);
			isEquipped = true;
			
		}else{
			purchasedStatusGUI.color = new Color(0.58f,0.33f,0.89f);
			isEquipped = false;
		}
		

	}
	
	public void Purchase(){
		
		if(Prefs.GetVehicleEquipped() == (int)vehicleType){
			shop.isEquipped = true;
		}else{
			shop.isEquipped = false;
		}
		
		shop.vehicleType = vehicleType;
		shop.price = price;
		shop.isPurchased = isPurchased;
		
		if(!isPurchased){
			shop.PurchaseItem();
			// Rereading the saved list marks this item owned only if the purchase actually went
			// through.
			CheckPurchased();
		}else{
			shop.EquipItem();
			UpdateItemStatus();
		}
		
		
		

	}

}
