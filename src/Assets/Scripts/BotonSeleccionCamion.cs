/*
 * Shows this button's truck prefab in the shared truck container, and its stats texture, when this
 * GUI texture is tapped or clicked, or at start if the saved pick matches this button. The static
 * currentTruck is shared by every instance, so loading one truck destroys whichever truck another
 * button loaded. When no truck has been saved yet, Start marks truck_1 as purchased and picked.
 */
using UnityEngine;
using System;

[Serializable]
public class BotonSeleccionCamion : MonoBehaviour {
	public GameObject camionPrefab;
	public Texture2D camionStats;
	private GameObject truckContainer;
	private GUITexture statsContainer;
	public static GameObject currentTruck;
	
	 void Start () {
		truckContainer = GameObject.Find ("TrucksContainer");
		statsContainer = GameObject.Find ("TruckStats").guiTexture;
		
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString ("pickedTruck"))){
			// The prefab's name must equal the saved string exactly for this button to load its
			// truck on start.
			if(PlayerPrefs.GetString ("pickedTruck") == camionPrefab.name){
				CargarCamion();
			}
		}else{
			PlayerPrefs.SetString("Purchased_Truck_1", "yes");
			PlayerPrefs.SetString ("pickedTruck", "truck_1");
		}
		
		PlayerPrefs.Save();
				
	}
	
		
	 void Update () {
				
		if(d.pause)
			return;
		
		// Touch platforms act on any touch that begins over the button; other platforms use a left
		// mouse press.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) {
			foreach (Touch touch in Input.touches)
			{ 	
				if (guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began)
				{ 
					CargarCamion();
				}
			}
		}else
		{
			if (Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)){ 
				CargarCamion();
				}
		
		} 
	}
	
	 void CargarCamion () {
		if(currentTruck)
				Destroy(currentTruck);
		
		currentTruck = (GameObject)Instantiate(camionPrefab, truckContainer.transform.position, truckContainer.transform.rotation);
		currentTruck.transform.parent = truckContainer.transform;
		Vector3 position = currentTruck.transform.localPosition;
		// The new truck is placed two units further along the container's local z than the
		// container's own position.
		position.z = currentTruck.transform.localPosition.z + 2;
		currentTruck.transform.localPosition = position;
		statsContainer.texture = camionStats;
	}
	
}
