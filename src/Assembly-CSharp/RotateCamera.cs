/*
 * Yaws this object at up to 90 degrees per second: Q and E turn opposite ways, and LookHorizontal
 * turns with its sign reversed.
 */
using UnityEngine;

[System.Serializable]
public class RotateCamera : MonoBehaviour {
	
	public void Update () {
		if(Input.GetKey(KeyCode.Q))
	      transform.Rotate(0,90*Time.deltaTime,0);
	    if(Input.GetKey(KeyCode.E))
	      transform.Rotate(0,-90*Time.deltaTime,0);
	      
	    if(Input.GetAxis("LookHorizontal")!=0)
	      transform.Rotate(0,90*Input.GetAxis("LookHorizontal")*Time.deltaTime*-1,0);
	}
}
