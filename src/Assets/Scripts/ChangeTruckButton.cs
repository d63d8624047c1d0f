/*
 * Loads the select_truck scene when this GUI texture is pressed, checking touches on mobile
 * players and the mouse everywhere else.
 */
using UnityEngine;
using System;

[Serializable]
public class ChangeTruckButton : MonoBehaviour {
	
	// Update is called once per frame
	 void Update () {
		
		if(d.pause)
			return;
			
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) {
			foreach (Touch touch in Input.touches) { 	
				// Only touches in their Began phase count, so a finger held on the button does not
				// trigger the load again.
				if (guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began) { 	
					Application.LoadLevel("select_truck");
				}
			}
		}else{
			if (Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition)){ 
				
				Application.LoadLevel("select_truck");
			}
		}
		
	}
}
