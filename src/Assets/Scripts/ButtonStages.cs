/*
 * Routes a tap or click on this GUI texture to the scene's GameManager, choosing the action by
 * this GameObject's name. PrevStage calls Back and SelectStage_1 to SelectStage_3 show the stage
 * with the matching number. A name outside these does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonStages : MonoBehaviour {

	public int loadStage;
	private GameManager gameManager;
	
	 void Start () {
		// The scene must hold an object named GameManager when Start runs, or the lookup fails.
		gameManager = GameObject.Find("GameManager").GetComponent("GameManager") as GameManager;
	}
	
	 void Update () {
		
				
		if(d.pause)
			return;
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) {
			foreach (Touch touch in Input.touches)
			{ 	
				if (guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began)
				{ 
					// These are separate checks, not else-if, but the names are distinct, so at
					// most one call runs per tap.
					if(transform.name == "PrevStage"){
						gameManager.Back();
					}
					if(transform.name == "SelectStage_1"){
						gameManager.ShowStage("Stage_1");
					}
					if(transform.name == "SelectStage_2"){
						gameManager.ShowStage("Stage_2");
					}
					if(transform.name == "SelectStage_3"){
						gameManager.ShowStage("Stage_3");
					}
			
					
				}
			}
		}else
		{
			// The mouse branch repeats the touch branch, so a change to the name mapping must be
			// made in both places.
			if (Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)){ 
				if(transform.name == "PrevStage"){
						gameManager.Back();
					}
					if(transform.name == "SelectStage_1"){
						gameManager.ShowStage("Stage_1");
					}
					if(transform.name == "SelectStage_2"){
						gameManager.ShowStage("Stage_2");
					}
					if(transform.name == "SelectStage_3"){
						gameManager.ShowStage("Stage_3");
					}
			}
		}
		
		
		
		
		
		
		
	}
}
