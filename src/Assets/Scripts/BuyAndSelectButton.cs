/*
 * One button either buys or selects the truck that a TruckContainer is showing. Each frame,
 * verificarComprado reads that truck's instance name and its Purchased_Truck_N PlayerPrefs flag,
 * sets the button texture and sets canSelect. A tap or click then calls Buy, which passes the
 * truck's base name to UnibillComprar.Comprar, or Select, which saves the pick and loads
 * main_menu. Start marks truck 1 as purchased and saves it.
 */
using UnityEngine;
using System;

[Serializable]
public class BuyAndSelectButton : MonoBehaviour {

	public TruckContainer truckContainer; //truckContains es el contenedor de camiones
	public Texture2D selectTexture;
	public Texture2D buyTexture;
	public bool canSelect;
	public UnibillComprar unibillComprar;
	
	
	 void Start () {
		PlayerPrefs.SetString("Purchased_Truck_1", "yes");
		PlayerPrefs.Save();
			
	}
	
	 void Update () {
		
		// This runs before the pause check, so the texture keeps tracking the shown truck even
		// while input is ignored.
		verificarComprado(); // Verifica que camion fue comprado
		
		if(d.pause)
			return;
			
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) {
			foreach (Touch touch in Input.touches)
			{ 	
				// canSelect was set this frame by verificarComprado, so the action always matches
				// the texture on screen.
				if (guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began)
				{ 	if(canSelect == false)
						Buy();
					else
						Select();
				}
			}
		}else
		{
			if (Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)){ 
				if(canSelect == false)
						Buy();
					else
						Select();
			}
		}
		
	}
	
	 /// <summary>
	 /// Saves the truck's base name as pickedTruck, resets pickedTrailer to trailer_1, and saves
	 /// before the level loads so the main menu reads the new values.
	 /// </summary>
	 void Select () {
		
		string truckName = truckContainer.currentTruck.name.Split('(')[0]; //Si el nombre es 'truck_1(Clone)', se queda con lo que esta antes del (  'truck_1(Clone)' >> 'truck_1' 
		PlayerPrefs.SetString("pickedTruck", truckName);
		PlayerPrefs.SetString("pickedTrailer", "trailer_1");
		PlayerPrefs.Save();
		Application.LoadLevel("main_menu");
	}
	
	 void Buy () {
		
		// A name without '(' comes back whole from Split, so both instance and prefab names give
		// the base name.
		string truckName = truckContainer.currentTruck.name.Split('(')[0]; 
				unibillComprar.Comprar(truckName);
	}
	
	 /// <summary>
	 /// Only instance names truck_1(Clone) through truck_11(Clone) are matched; any other name
	 /// leaves the texture and canSelect as they were last set. Truck 1 can always be selected
	 /// without checking a flag. For the others, the flag must equal "yes" exactly; a missing key
	 /// reads as an empty string, so the buy texture is shown. Adding a truck means adding another
	 /// block here with its own Purchased_Truck_N key.
	 /// </summary>
	 void verificarComprado () {
		
		if(truckContainer.currentTruck.name == "truck_1(Clone)"){
				guiTexture.texture = selectTexture;
				canSelect = true;
		}
		if(truckContainer.currentTruck.name == "truck_2(Clone)"){
			if(PlayerPrefs.GetString("Purchased_Truck_2") == "yes"){
				guiTexture.texture = selectTexture;
				canSelect = true;
			}
			else{
				guiTexture.texture = buyTexture;
				canSelect = false;
			}
		}
		if(truckContainer.currentTruck.name == "truck_3(Clone)"){
			if(PlayerPrefs.GetString("Purchased_Truck_3") == "yes"){
				guiTexture.texture = selectTexture;
				canSelect = true;
			}
			else{
				guiTexture.texture = buyTexture;
				canSelect = false;
			}
		}
		if(truckContainer.currentTruck.name == "truck_4(Clone)"){
			if(PlayerPrefs.GetString("Purchased_Truck_4") == "yes"){
				guiTexture.texture = selectTexture;
				canSelect = true;
			}
			else{
				guiTexture.texture = buyTexture;
				canSelect = false;
			}
		}
		if(truckContainer.currentTruck.name == "truck_5(Clone)"){
			if(PlayerPrefs.GetString("Purchased_Truck_5") == "yes"){
				guiTexture.texture = selectTexture;
				canSelect = true;
			}
			else{
				guiTexture.texture = buyTexture;
				canSelect = false;
			}
		}
		if(truckContainer.currentTruck.name == "truck_6(Clone)"){
			if(PlayerPrefs.GetString("Purchased_Truck_6") == "yes"){
				guiTexture.texture = selectTexture;
				canSelect = true;
			}
			else{
				guiTexture.texture = buyTexture;
				canSelect = false;
			}
		}
		if(truckContainer.currentTruck.name == "truck_7(Clone)"){
			if(PlayerPrefs.GetString("Purchased_Truck_7") == "yes"){
				guiTexture.texture = selectTexture;
				canSelect = true;
			}
			else{
				guiTexture.texture = buyTexture;
				canSelect = false;
			}
		}
		if(truckContainer.currentTruck.name == "truck_8(Clone)"){
			if(PlayerPrefs.GetString("Purchased_Truck_8") == "yes"){
				guiTexture.texture = selectTexture;
				canSelect = true;
			}
			else{
				guiTexture.texture = buyTexture;
				canSelect = false;
			}
		}
		if(truckContainer.currentTruck.name == "truck_9(Clone)"){
			if(PlayerPrefs.GetString("Purchased_Truck_9") == "yes"){
				guiTexture.texture = selectTexture;
				canSelect = true;
			}
			else{
				guiTexture.texture = buyTexture;
				canSelect = false;
			}
		}
		if(truckContainer.currentTruck.name == "truck_10(Clone)"){
			if(PlayerPrefs.GetString("Purchased_Truck_10") == "yes"){
				guiTexture.texture = selectTexture;
				canSelect = true;
			}
			else{
				guiTexture.texture = buyTexture;
				canSelect = false;
			}
		}
		if(truckContainer.currentTruck.name == "truck_11(Clone)"){
			if(PlayerPrefs.GetString("Purchased_Truck_11") == "yes"){
				guiTexture.texture = selectTexture;
				canSelect = true;
			}
			else{
				guiTexture.texture = buyTexture;
				canSelect = false;
			}
		}
	}
}
