/*
 * Ends the level from the trailer's contacts. Touching any collider outside the listed names, the
 * Truck hierarchy and the Ground tag plays a crash sound and calls GameOver. Staying inside
 * WinPoint calls Win when parkInReverseToWin is set.
 */
using UnityEngine;
using System;

[Serializable]
public class Trailer : MonoBehaviour {
	
	LevelManager levelManager;
	
	public AudioClip CrashSound;
	
	 void Start () {
		
		levelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent(typeof(LevelManager)) as LevelManager;
	}
	
	 void OnCollisionEnter (Collision collision) {
		
		if(collision.collider.name != "Puente" && collision.collider.transform.root.name != "Truck" && collision.collider.name != "Ground" && collision.collider.name != "Subida" && collision.collider.name != "Truck" && collision.collider.name != "Acoplado" && collision.collider.tag != "Ground") {
			
			// Checking gameEnded keeps later hits from playing the sound or calling GameOver again
			// once the level is over.
			if (!LevelManager.gameEnded) {
				
				audio.PlayOneShot(CrashSound);
				levelManager.GameOver("Oh no, you have crashed!");
			}
		}
	}
	
	 void OnTriggerStay (Collider other) {
		
		if(other.name == "WinPoint") {
			
			if (!LevelManager.gameEnded && levelManager.parkInReverseToWin) {
				
				levelManager.Win();
			}
		}
	}
}
