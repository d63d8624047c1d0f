using UnityEngine;
using System;

[Serializable]
public class UnibillComprar : MonoBehaviour {
	
	 void Awake () {
		Unibiller.onPurchaseComplete -= Comprado;
		Unibiller.onPurchaseComplete += Comprado;
	}
	
	public void Comprar (string id) {
		Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(id));
	}
	
	//Compra completada: "truck_N" queda comprado, "unlocklevels" abre todos los niveles y recarga la escena para que los botones lo lean
	static void Comprado (PurchasableItem item) {
		if(item.Id.StartsWith("truck_"))
			PlayerPrefs.SetString("Purchased_Truck_" + item.Id.Split('_')[1], "yes");
		
		if(item.Id == "unlocklevels"){
			for(int i = 0; i < GameManager.totalLevels; i++)
				GameManager.levels[i] = "unlocked";
			PlayerPrefs.SetInt("unlockedLevels", GameManager.totalLevels);
			Application.LoadLevel(Application.loadedLevelName);
		}
		PlayerPrefs.Save();
	}
}
