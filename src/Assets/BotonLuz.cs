/*
 * Toggles the scene object named Luz from a screen button and swaps the button's texture to match.
 * Start finds the object, loads the two textures from Resources and switches the object off.
 * Update then flips the object on each press and ignores input while d.pause is set.
 */
using UnityEngine;

public class BotonLuz : MonoBehaviour {
	
	public GameObject luzObject;
	public Texture botonOn;
	public Texture botonOff;
	
	void Start () 
	{
		luzObject =  GameObject.Find("Luz");
		botonOn = Resources.Load("BotonLuzOn")as Texture;
		botonOff = Resources.Load("BotonLuzOff")as Texture;
		
		luzObject.SetActive(false);
	}
	
	void Update () {
		
		if (d.pause)
			return;
		
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.WP8Player){
		
			foreach (Touch touch in Input.touches)
			{
				if (guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began)
				{
					if(!luzObject)
						luzObject =  GameObject.Find("Luz");
					
					// This reads activeInHierarchy, so an object held off by an inactive parent
					// counts as off, and the press sets it active again.
					if(luzObject.gameObject.activeInHierarchy){
						luzObject.SetActive(false);
						guiTexture.texture = botonOff;
					}
					else{
						luzObject.SetActive(true);
						guiTexture.texture = botonOn;
					}
				}
			}
		     
		}
		else{
		
			if(Input.GetMouseButtonDown(0)&&guiTexture.HitTest(Input.mousePosition)){
					
					if(!luzObject)
						luzObject =  GameObject.Find("Luz");
					
					if(luzObject.gameObject.activeInHierarchy){
						luzObject.SetActive(false);
						guiTexture.texture = botonOff;
					}
					else{
						luzObject.SetActive(true);
						guiTexture.texture = botonOn;
					}
										
			}
		}
		
	}

}
