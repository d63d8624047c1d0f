/*
 * Rotates this object each second by the velocity Euler angles, in degrees.
 */
using UnityEngine;

[System.Serializable]
public class Rotate : MonoBehaviour {
	
	public Vector3 velocity;
	
	public void Start () {

	}
	
	public void Update () {
		transform.Rotate(velocity * Time.deltaTime);
	}
}
