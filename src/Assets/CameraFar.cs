/*
 * Every frame turns this object toward the Truck object found in Start.
 */
using UnityEngine;

public class CameraFar : MonoBehaviour {
	public Transform target;
	void Start () {
		target = GameObject.Find("Truck").transform;
	}
	
	void Update () {
		transform.LookAt(target);
	}
}
