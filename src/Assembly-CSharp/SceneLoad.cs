/*
 * Loads the sceneName level after time seconds of scaled game time from start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SceneLoad : MonoBehaviour {
	
	public int time;
	public string sceneName;
	
	public void Start () {
		
		StartCoroutine(LoadScene(sceneName,time));
	}
	
	public IEnumerator LoadScene(string sceneName,int time) {
		
		yield return new WaitForSeconds(time);
		Application.LoadLevel(sceneName);
	}
}
