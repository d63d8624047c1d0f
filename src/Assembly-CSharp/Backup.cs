/*
 * Manages a close button for an advertisement overlay shown after level loads. Awake keeps only
 * the object named skipAdvButton alive across scenes, so its OnLevelWasLoaded runs for later
 * levels. Outside the splash, truck selection and main menu scenes, that handler shows the button
 * and the AdvDownload texture, sets the static showingAdv flag and disables the Volante
 * steering-wheel GUI. A touch or click on the button hides the overlay, resets time scale and
 * audio volume to 1 and re-enables the wheel. In the loading scene it then continues to
 * GameManager.levelToLoad.
 */
using UnityEngine;

namespace LoadLevelBackup {
	[System.Serializable]
	public class Backup : MonoBehaviour {
		
		public static bool showingAdv;
		public string levelToLoad;
		
		public GUITexture adv;
		public GUITexture download;
		
		private RotableGui volante; 
		
		public void Awake() {
		    if(name == "skipAdvButton")
			DontDestroyOnLoad(transform.gameObject);
		}
		
		public void Start () {
		    adv = GameObject.Find("AdvManager").GetComponent(typeof(GUITexture)) as GUITexture;
		}
		
		public void OnLevelWasLoaded() {
		    print(Application.loadedLevelName);
		    if(Application.loadedLevelName != "splashscreen" && Application.loadedLevelName != "select_truck"  && Application.loadedLevelName != "main_menu") {
			   guiTexture.enabled = true;
			   showingAdv = true;
			   
			   download = GameObject.Find("AdvDownload").GetComponent(typeof(GUITexture)) as GUITexture;
			   
			   if(download)
				  download.enabled = true;
				
			   if(Application.loadedLevelName != "loading")   
				  volante = GameObject.Find("Volante").GetComponent(typeof(RotableGui)) as RotableGui;
				  
			   if(volante)
				  volante.enabled = false;			  
			}
		}
		
		public void Update () {
            // Mobile players check every touch that began on the button this frame; all other
            // platforms use a left mouse press instead.
            if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                foreach (Touch touch in Input.touches) {
                    if(guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began) {
                        adv.enabled = false;
						download.enabled = false;
                        guiTexture.enabled = false;
                        showingAdv = false;
                        Time.timeScale = 1;
                        AudioListener.volume = 1;
				    	
                        if(Application.loadedLevelName == "loading")
                            Application.LoadLevel(GameManager.levelToLoad);
						
						if(volante)
						   volante.enabled = true;
                    }
                }
            }
		    
            else if (Input.GetMouseButtonDown (0) && guiTexture.HitTest(Input.mousePosition)) {
				adv.enabled = false;
				download.enabled = false;
                guiTexture.enabled = false;
                showingAdv = false;
                Time.timeScale = 1;
                AudioListener.volume = 1;                     
                
                if(Application.loadedLevelName == "loading")
                    Application.LoadLevel(GameManager.levelToLoad);
				
				if(volante)
				   volante.enabled = true;
            }
		}
	}
}
