/*
 * Makes a button act by its tipoBoton value: menu loads main_menu, repetir reloads the current
 * scene, and siguiente moves on to LevelManager.nextLevel. On iPhone and Android it fires on a
 * touch that begins over the button; on any other platform it fires on a left-click.
 */
using UnityEngine;

public class BotonesResultado : MonoBehaviour {
	
	public Boton tipoBoton;
	
	void Update () {
		
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android){
		
			foreach (Touch touch in Input.touches)
			{
				if (guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began)
				{
				
					if(tipoBoton==Boton.menu)
						Application.LoadLevel("main_menu");
					if(tipoBoton==Boton.repetir){
						LevelManager.gameEnded = false;
						Application.LoadLevel(Application.loadedLevelName);
					}
					if(tipoBoton==Boton.siguiente){
						LevelManager.gameEnded = false;
						// The scene name is built from the number and kept in
						// GameManager.levelToLoad. For example, nextLevel 7 gives level_7 and
						// loads the scene named loading, while nextLevel 26 gives level_26 and
						// goes back to main_menu instead.
						GameManager.levelToLoad="level_"+LevelManager.nextLevel;
						if(GameManager.levelToLoad=="level_26")
							Application.LoadLevel("main_menu");
						else
							Application.LoadLevel("loading");
					}
					
					
				}
			}
		     
		}
		else{
		
			if(Input.GetMouseButtonDown(0)&&guiTexture.HitTest(Input.mousePosition)){
					
					if(tipoBoton==Boton.menu)
						Application.LoadLevel("main_menu");
					if(tipoBoton==Boton.repetir){
						LevelManager.gameEnded = false;
						Application.LoadLevel(Application.loadedLevelName);
					}
					if(tipoBoton==Boton.siguiente){
						LevelManager.gameEnded = false;
						GameManager.levelToLoad="level_"+LevelManager.nextLevel;
						if(GameManager.levelToLoad=="level_26")
							Application.LoadLevel("main_menu");
						else
							Application.LoadLevel("loading");
					}
										
			}
		}
		
	}

}
