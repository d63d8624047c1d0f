/*
 * Switches the scene between several named cameras from an on-screen GUI texture button. Start
 * finds the cameras by object name and shows the normal view. After that, each press advances
 * currentCamera through the cycle normal → extra (or top if there is no extra camera) → top →
 * first → normal. Every Set method turns its own cameras on and all the others off, then records
 * the new view in currentCamera.
 */
using UnityEngine;

[System.Serializable]
public class CameraChangeButton : MonoBehaviour {
	public Cameras currentCamera;
	
	GameObject cameraNormal;
	GameObject cameraTop;
	GameObject cameraFirst = null;
	GameObject cameraBack = null;
	GameObject extraCamera = null;
	
	public void Start() {
		cameraNormal = GameObject.Find("Main Camera");
		cameraTop = GameObject.Find("Camera Top");
		cameraFirst = GameObject.Find("Camera First");
		cameraBack = GameObject.Find("Camera Back");
		extraCamera = GameObject.Find("CameraSecurity");
		// Play always begins in the normal view, whatever currentCamera was set to in the
		// Inspector.
		SetCameraNormal();
	}
	
	public void Update () {
		if (d.pause) return;		
		// Alpha is reset to 0.2 every frame, so the 0.35 set on a press is visible only during
		// that frame.
		Color oriColor = guiTexture.color;
		oriColor.a = 0.2f;
		guiTexture.color = oriColor;

		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) {
				// Each touch that begins on the button in the same frame advances the cycle once.
				for(var i=0; i < Input.touches.Length; i++) {
					if (guiTexture.HitTest(Input.touches[i].position) && Input.touches[i].phase == TouchPhase.Began)
			   {
				   Color color = guiTexture.color;
				   color.a = 0.35f;					
				   guiTexture.color = color;
				   if (currentCamera == Cameras.extra)
					   SetCameraTop ();
				   else if (currentCamera == Cameras.top)
					   SetCameraFirst ();
				   else if (currentCamera == Cameras.first)
					   SetCameraNormal ();
				   else if (currentCamera == Cameras.normal)
				   {
					   // The extra view joins the cycle only when a CameraSecurity object was
					   // found in Start.
					   if (extraCamera)
						   SetCameraExtra();
					   else 
						   SetCameraTop();
				   }
			   }
		   	} 
		}else {	
				if (Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition)) {
					Color color = guiTexture.color;
					color.a = 0.35f;
					guiTexture.color = color;
				if (currentCamera == Cameras.extra)
					SetCameraTop();
				else if (currentCamera == Cameras.top)
					SetCameraFirst();
				else if (currentCamera == Cameras.first)
					SetCameraNormal();
				else if (currentCamera == Cameras.normal)
				{
					if (extraCamera)
						SetCameraExtra();
					else 
						SetCameraTop();
				}
			}		
		}
	}
	
	public virtual void SetCameraTop () {
		// Only extraCamera is null-checked, so the other four objects must have been found in
		// Start, or SetActive throws.
		cameraNormal.SetActive(false);
		cameraFirst.SetActive(false);
		cameraTop.SetActive(true);
		cameraBack.SetActive(false);
		if (extraCamera)
			extraCamera.SetActive(false);
		currentCamera = Cameras.top;
	}
	
	public virtual void SetCameraNormal () {
		cameraNormal.SetActive(true);
		cameraFirst.SetActive(false);
		cameraTop.SetActive(false);
		cameraBack.SetActive(false);
		if (extraCamera)
			extraCamera.SetActive(false);
		currentCamera = Cameras.normal;
	}
	
	public virtual void SetCameraFirst () {
		cameraNormal.SetActive(false);
		cameraFirst.SetActive(true);
		cameraTop.SetActive(false);
		// The first-person view turns on the back camera together with the first camera.
		cameraBack.SetActive(true);
		if (extraCamera)
			extraCamera.SetActive(false);
		currentCamera = Cameras.first;
	}
	
	public virtual void SetCameraExtra () {
		cameraNormal.SetActive(false);
		cameraFirst.SetActive(false);
		cameraTop.SetActive(false);
		cameraBack.SetActive(false);
		if (extraCamera)
			extraCamera.SetActive(true);
		currentCamera = Cameras.extra;
	}
	
	public virtual void Main () {}
}
