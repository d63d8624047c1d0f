/*
 * Moves the camera rig while an on-screen GUI texture button is held, acting on either of two
 * camera transforms found by name in Awake. CameraChangeButton.currentCamera picks the mode, and
 * the direction field picks the sign of the motion. In normal mode cameraTarget turns about Y at
 * 60 degrees per second. In top mode cameraTop moves along its own Z axis at 50 units per second.
 * Every unpaused frame then re-centres cameraTop over cameraTarget.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	
	private CameraChangeButton cameraChange;
	private Transform cameraTarget;
	public Directions direction;
	private Transform cameraTop;
	
	void Awake () {
		
		// These exact scene object names must exist. Find returns null otherwise, and these lines
		// then throw.
		cameraTarget = GameObject.Find("TargetCamera").transform;
		cameraTop = GameObject.Find("Camera Top").transform;
		cameraChange = GameObject.Find("CameraChange").GetComponent(typeof(CameraChangeButton)) as CameraChangeButton;
		
	}
	
	void Update () {
		
		if (d.pause)
			return;
		
		// Alpha is reset to 0.2 each frame and raised to 0.35 only on a frame with a hit, so the
		// button looks pressed just while held.
		Color color = guiTexture.color;
		color.a = 0.2f;
		guiTexture.color = color;
		
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.WP8Player){
		
			// The step runs once per touch over the texture, so two fingers on it double the
			// motion that frame.
			foreach (Touch touch in Input.touches)
			{
				if (guiTexture.HitTest(touch.position))
				{
					Color color2 = guiTexture.color;
					color2.a = 0.35f;
					guiTexture.color = color2;
					
					if(cameraChange.currentCamera == Cameras.normal){
						// At 60 degrees per second and a 0.02 s frame, each frame turns by 1.2
						// degrees: positive for izquierda, negative for derecha.
						if(direction == Directions.izquierda)
							cameraTarget.Rotate(0,60*Time.deltaTime,0);
						if(direction == Directions.derecha)
							cameraTarget.Rotate(0,60*Time.deltaTime*-1,0);
					}else if(cameraChange.currentCamera == Cameras.top){
						if(direction == Directions.izquierda)
							cameraTop.Translate(0,0,50*Time.deltaTime*-1);
						if(direction == Directions.derecha)
							cameraTop.Translate(0,0,50*Time.deltaTime);
					}
				}
			}
		     
		}
		else{
		
			if(Input.GetMouseButton(0)&&guiTexture.HitTest(Input.mousePosition)){
					Color color2 = guiTexture.color;
					color2.a = 0.35f;
					guiTexture.color = color2;
					
					if(cameraChange.currentCamera == Cameras.normal){
						if(direction == Directions.izquierda)
							cameraTarget.Rotate(0,60*Time.deltaTime,0);
						if(direction == Directions.derecha)
							cameraTarget.Rotate(0,60*Time.deltaTime*-1,0);
					}else if(cameraChange.currentCamera == Cameras.top){
						if(direction == Directions.izquierda)
							cameraTop.Translate(0,0,50*Time.deltaTime*-1);
						if(direction == Directions.derecha)
							cameraTop.Translate(0,0,50*Time.deltaTime);
					}
					
					
			}
		}
		
		// This overwrites x and z with the target's, so only the y part of a top-mode Translate
		// lasts. Height is clamped, for example y 90 becomes 80.
		cameraTop.position = new Vector3(cameraTarget.position.x,Mathf.Clamp(cameraTop.position.y,15,80),cameraTarget.position.z);
		
	}

}
