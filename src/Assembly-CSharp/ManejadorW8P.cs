using UnityEngine;

[System.Serializable]
public class ManejadorW8P : MonoBehaviour {
	
	public string adUnitId;
	
	//Muestra la publicidad de la pantalla de carga en Windows Phone
	public void Mostrar () {
		PhoneAdControl.Show(adUnitId);
	}
	
	public void Ocultar () {
		PhoneAdControl.Hide();
	}
}
