using UnityEngine;
using System;

[Serializable]
public class TruckContainer : MonoBehaviour {
	
	//El camion que se muestra, lo haya puesto la lista o un BotonSeleccionCamion
	public GameObject currentTruck {
		get { return BotonSeleccionCamion.currentTruck; }
	}
	
	 void Awake () {
		string picked = PlayerPrefs.GetString("pickedTruck");
		CargarCamion(string.IsNullOrEmpty(picked) ? "truck_1" : picked);
	}
	
	public void CargarCamion (string nombre) {
		if(currentTruck)
			Destroy(currentTruck);
		
		BotonSeleccionCamion.currentTruck = (GameObject)Instantiate(Resources.Load("Prefabs/" + nombre), transform.position, transform.rotation);
		BotonSeleccionCamion.currentTruck.transform.parent = transform;
	}
}
