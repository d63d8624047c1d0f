/*
 * On devices that report shadow support, destroys the object named Shadow once per level; borrada
 * marks it done until OnLevelWasLoaded clears it.
 */
using UnityEngine;

[System.Serializable]
public class PerformanceManager : MonoBehaviour {
    
    private bool borrada;
    
	public void Update () {
        if(SystemInfo.supportsShadows && GameObject.Find("Shadow") != null && !borrada) {
            Destroy(GameObject.Find("Shadow"));
            borrada = true;
            
            print("sombra borrada");
        }    
	}
    
    public void OnLevelWasLoaded() {
        borrada = false;
    }
}
