/*
 * Toggles pause with Escape or P outside the splash scene and persists across scenes; on WP8 in
 * truck selection, Escape quits instead. Pause shows the buttons group, sets time scale to 0 and
 * mutes audio, and UnPause reverses each step. The static pause flag is shared with PauseButtons,
 * which clears it when resuming.
 */
using UnityEngine;

[System.Serializable]
public class d : MonoBehaviour {
    
    public GameObject buttons;
	public static bool pause;
    
    public void Awake() {
        DontDestroyOnLoad(transform.gameObject);
        pause = false;
    }
    
	public void Update () {
	    
        if (Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName!="splashscreen") {
            if(Application.platform == RuntimePlatform.WP8Player && Application.loadedLevelName == "select_truck")
                Application.Quit();
            else if(!pause)
                Pause();
            else
                UnPause();
        }
        
        if (Input.GetKeyDown(KeyCode.P) && Application.loadedLevelName!="splashscreen") {
            if(!pause)
                Pause();
            else
                UnPause();
        }
	}
    
    public void Pause () {
		buttons.SetActive(true);
		Time.timeScale = 0;
        pause = true;
        AudioListener.volume = 0;
    }
    
    public void UnPause (){    
        Time.timeScale = 1;
        pause = false;
        AudioListener.volume=1;
		buttons.SetActive(false);
    }
}
