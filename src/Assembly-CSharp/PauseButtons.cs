/*
 * Runs one pause-menu button, chosen by the object's name. On Android, iPhone or WP8 a touch
 * beginning on its GUI texture triggers it; elsewhere a left mouse button held over it does.
 * MainMenu and ResumeGame restore time scale and volume, clear d.pause and hide the buttons group,
 * and MainMenu also loads main_menu. ExitGame quits the application.
 */
using UnityEngine;

[System.Serializable]
public class PauseButtons : MonoBehaviour {
	
    public GameObject buttons;
    
	public void Update () {
		
	    if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) {
            foreach (Touch touch in Input.touches) {
                if(guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began) {
                    
                    // The names are checked with separate ifs, but one object has one name, so at
                    // most one action runs per touch.
                    if(transform.name == "MainMenu") {
                        Time.timeScale = 1;
                        buttons.SetActive(false);
                        d.pause = false;
                        AudioListener.volume = 1;
                        Application.LoadLevel("main_menu");
                    }
                    if(transform.name == "ResumeGame") {
                        Time.timeScale = 1;
                        d.pause = false;
                        AudioListener.volume = 1;
                        buttons.SetActive(false);
                    }   
                    if(transform.name == "ExitGame") {
                        Application.Quit();
                    }
                        
                }    
            }
        }
        //Pc Input
        else{if (Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition)) {
            
                // GetMouseButton stays true while held, unlike the touch branch's Began check, so
                // this can fire on several frames in a row.
                if(transform.name == "MainMenu") {
                    Time.timeScale = 1;
                    buttons.SetActive(false);
                    d.pause = false;
                    AudioListener.volume = 1;
                    Application.LoadLevel("main_menu");
                }
                if(transform.name == "ResumeGame") {
                    Time.timeScale = 1;
                    d.pause = false;
                    AudioListener.volume = 1;
                    buttons.SetActive(false);
                }   
                if(transform.name == "ExitGame") {
                    Application.Quit();
                }
            }
        }
	}
}
