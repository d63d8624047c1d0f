/*
 * Continues to GameManager.levelToLoad from an intermediate scene. Outside Windows Phone 8 it
 * shows the loading texture and loads immediately. On WP8 it calls Mostrar on the scene's
 * ManejadorW8P; a touch beginning on this GUI texture later calls Ocultar, shows loading and loads
 * the level.
 */
using UnityEngine;

[System.Serializable]
public class LoadLevel : MonoBehaviour {
    
    public GUITexture loading;
    public ManejadorW8P manejadorAdWP8;
	
	public void Start () {
		if(Application.platform != RuntimePlatform.WP8Player) {
            loading.enabled = true;
            guiTexture.enabled = false;
		    Application.LoadLevel(GameManager.levelToLoad);
		}
        else {
            loading.enabled = false;
            manejadorAdWP8 = FindObjectOfType ( typeof(ManejadorW8P) ) as ManejadorW8P;
            manejadorAdWP8.Mostrar();
        }
	}
	
	public void Update () {
	    
	    foreach (Touch touch in Input.touches) {
            if(guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began) {
                manejadorAdWP8.Ocultar();
                loading.enabled = true;
                guiTexture.enabled = false;
                Application.LoadLevel(GameManager.levelToLoad);
            }
        }
	}
}
