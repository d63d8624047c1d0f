/*
 * Spins this object about its local z axis at 50 degrees per second.
 */
using UnityEngine;


[System.Serializable]
public class Arrow3D : MonoBehaviour {
    
    public void Update () {
		transform.Rotate(new Vector3(0,0,50 * Time.deltaTime)); 		
    }
}
