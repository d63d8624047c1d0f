/*
 * Keeps this music object across scene loads, stopping it in the loading scene and resuming it in
 * main_menu.
 */
using UnityEngine;
using System;

[Serializable]
public class Music : MonoBehaviour {
	
	 void Awake () {

		DontDestroyOnLoad(transform.gameObject);
	}
	
	 void Update () {
		
		if(Application.loadedLevelName == "loading"){
				audio.Stop();
		}
		if(Application.loadedLevelName == "main_menu"){
			if(!audio.isPlaying){
					audio.Play();
			}
		}
	}
}
