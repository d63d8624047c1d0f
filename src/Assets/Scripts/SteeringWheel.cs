/*
 * Computes a steering angle each frame from a RotableGui wheel, the Horizontal axis, and the mouse
 * or touches over the wheel. Each source overwrites the angle set before it in the same frame, so
 * a press on the wheel beats the axis, and the axis beats the lock or the easing back to zero. The
 * angle is measured from straight up, negative when the pointer is left of the wheel's pivot.
 */
using UnityEngine;
using System;

[Serializable]
public class SteeringWheel : MonoBehaviour {
	
	public RotableGui rotableGUIScript;
	public float angle;
	public Vector2 pivotPoint = new Vector2(80, 80);
	public Touch finger;
	 void Start () {
		
	}
	
	 void Update () {

		if(d.pause)
			return;
		
		//***Posici—n del centro de la ruedita*********
			pivotPoint.x = rotableGUIScript.relativePosition.x;
			// The y coordinate is copied with its sign reversed.
			pivotPoint.y = -rotableGUIScript.relativePosition.y;
		
		
		// With no lock, the angle eases toward 0 by a fraction of 2*deltaTime per frame; at 60
		// fps, 90 becomes about 87. With a lock, the angle is set fresh each frame near ±180, for
		// example about -174 for derecha at 60 fps, and is not accumulated.
		if (string.IsNullOrEmpty(rotableGUIScript.trabado))
			angle = Mathf.Lerp(angle, 0, 2 * Time.deltaTime);
		else
			if (rotableGUIScript.trabado == "derecha")
				angle = Mathf.Lerp(-180, 0, 2 * Time.deltaTime);
			else
				if (rotableGUIScript.trabado == "izquierda")
						angle = Mathf.Lerp(180, 0, 2 * Time.deltaTime);
		
		if (Input.GetAxis("Horizontal") != 0)
			angle = 170 * Input.GetAxis("Horizontal"); // Keyboard, joystick or XBox360 input. 
		
		//--------------------------------------------------------------
		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.WP8Player) {
			// check if any mouse button is held down
			if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2)) {
				// The hit area runs from the screen's bottom-left corner to 1.3 times the wheel
				// size.
				if(Input.mousePosition.x > 0 && Input.mousePosition.x < rotableGUIScript.size.x * 1.3f && Input.mousePosition.y > 0 && Input.mousePosition.y < rotableGUIScript.size.y * 1.3f) {		
					if (Input.mousePosition.x < pivotPoint.x) {		
						// Vector2.Angle is unsigned (0 to 180), so the sign comes from which side
						// of the pivot the pointer is on; a pointer straight to the right of the
						// pivot gives 90.
						angle = -Vector2.Angle(new Vector2(0, 1),Input.mousePosition - (Vector3)pivotPoint);
					} else {
						angle = Vector2.Angle(new Vector2(0, 1),Input.mousePosition - (Vector3)pivotPoint);
						
					}
				}
			}
			
			
	}else{
		foreach (Touch finger in Input.touches) {
				if(finger.position.x > 0 && finger.position.x < rotableGUIScript.size.x * 1.3f && finger.position.y > 0 && finger.position.y < rotableGUIScript.size.x * 1.3f) {		
					if (finger.position.x < pivotPoint.x) {		
					  angle = -Vector2.Angle(new Vector2(0, 1),finger.position - pivotPoint);
					} else {
						angle = Vector2.Angle(new Vector2(0, 1),finger.position - pivotPoint);
						
					}
				}
			}
	}

		
	}
	
	
	
}
