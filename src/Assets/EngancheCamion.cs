/*
 * Couples the Trailer object's ConfigurableJoint to the Truck rigidbody and drives an on-screen
 * coupling button. While this collider, tagged EngancheCamion, overlaps one tagged
 * EngancheAcoplado and nothing is coupled, the button shows and permitirEnganchar is set.
 * Enganchar and Desenganchar set or clear the joint's connected body.
 */
using UnityEngine;

public class EngancheCamion : MonoBehaviour {
	
	public bool permitirEnganchar;
	public bool enganchado;
	public GUITexture guiEnganche;
	public Texture2D texturaEnganchar;
	public Texture2D texturatDesenganchar;
	public Rigidbody engancheCamion;
	private ConfigurableJoint joint;
	
	void Start () {
		if(GameObject.Find("Trailer"))
			joint = GameObject.Find("Trailer").GetComponent("ConfigurableJoint")as ConfigurableJoint;
		
		guiEnganche=GameObject.Find("GUIElements/GameControls/Acoplado/BotonEnganche").GetComponent("GUITexture")as GUITexture;
	
		guiEnganche.enabled = false;
	}
	
	void OnTriggerStay(Collider other) {
		
		
		if(GetComponent<Collider>().tag == "EngancheCamion" && other.tag=="EngancheAcoplado" && enganchado==false){
			guiEnganche.enabled = true;
			guiEnganche.texture = texturaEnganchar;
			permitirEnganchar = true;
		}
		
		
	}
	
	void OnTriggerExit(Collider other){
		if(GetComponent<Collider>().tag == "EngancheCamion" && other.tag=="EngancheAcoplado" && enganchado==false)
			guiEnganche.enabled = false;
		
		// This flag is cleared on every exit, whatever the other collider's tag or the coupling
		// state.
		permitirEnganchar = false;
	}
	
	public void Enganchar(){
		enganchado = true;
		joint.connectedBody = GameObject.Find("Truck").GetComponent<Rigidbody>();
		guiEnganche.texture = texturatDesenganchar;
	}
	
	public void Desenganchar(){
		enganchado = false;
		joint.connectedBody = null;
	}
	
	
}
