/*
 * Drives a level-select button. Start asks the GameManager whether this button's level is unlocked
 * and loads the button and star textures from Resources to match. While d.pause is false, a touch
 * or left click on an unlocked button stores the level's scene name in GameManager and switches to
 * the "loading" scene.
 */
using UnityEngine;


[System.Serializable]
public class LoadLevelButton : MonoBehaviour {
	
    public int levelToLoad;
    public bool nivelDesbloqueado;
    
    private GameManager gameManagerScript;
	
    private GUITexture levelStars;
    
	public void Start () {	    
        gameManagerScript = GameObject.FindWithTag("GameManager").GetComponent("GameManager") as GameManager;
        // Any state string other than "unlocked" counts as locked.
        if(gameManagerScript.EstadoNivel(levelToLoad) == "unlocked")
            nivelDesbloqueado = true;
        else
            nivelDesbloqueado = false;
            
        
        // Uses the second GUITexture found on this object and its children as the star display, so
        // at least two must exist.
        levelStars = this.gameObject.GetComponentsInChildren(typeof(GUITexture))[1] as GUITexture;
        
        if(nivelDesbloqueado) {
            guiTexture.texture = Resources.Load("BotonLevel"+levelToLoad) as Texture;
            // The star texture name comes from the saved star count, so a level with 2 stars loads
            // "Stars_2".
            levelStars.guiTexture.texture = Resources.Load("Stars_"+gameManagerScript.EstrellasNivel(levelToLoad)) as Texture;   
        }
        else {
            guiTexture.texture = Resources.Load("BotonLevelCandado") as Texture;
            // Locked levels always show "Stars_0".
            levelStars.guiTexture.texture = Resources.Load("Stars_0") as Texture;
        }
	}
    
    public void Update() {

        if(d.pause)
            return;
            
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            foreach (Touch touch in Input.touches) {
                if(guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began && nivelDesbloqueado)
                    CargarNivel(levelToLoad.ToString());
            }
        }
        //Pc Input
        else{if (Input.GetMouseButtonDown (0) && guiTexture.HitTest(Input.mousePosition) && nivelDesbloqueado)
            CargarNivel(levelToLoad.ToString());
        }
    }
    
    public void CargarNivel(string levelToLoad){
        // The parameter shadows the field. For level 4 this stores "level_4" in the static
        // GameManager.levelToLoad before the "loading" scene is opened.
        GameManager.levelToLoad="level_"+levelToLoad;
        Application.LoadLevel("loading");
    }
	
}
