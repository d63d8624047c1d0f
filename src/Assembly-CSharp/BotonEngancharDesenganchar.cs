/*
 * Toggles the truck's trailer coupling when this object's GUI texture is pressed, and switches the
 * follow camera between near and far framing to match. Start looks up the camera, truck and hitch
 * components and begins on the near camera. Update reads touches on Android, iPhone and WP8 and
 * the left mouse button elsewhere. A press detaches if the hitch reports it is coupled, and
 * otherwise attaches only when the hitch permits it.
 */
using UnityEngine;

[System.Serializable]
public class BotonEngancharDesenganchar : MonoBehaviour {
	
	public SmoothFollow smoothFollow;
    public CamionManejo truckScript;
    public EngancheCamion engancheAcopladoScript;
	
    
    private float newCameraPosition = 0;
    private float newCameraPivotPosition = 0;
	
	public void Start () {
		// These lookups need objects at "Main Camera", "Truck" and "Truck/EngancheCamion" when
		// Start runs, or later calls through these fields fail.
		smoothFollow = GameObject.Find("Main Camera").GetComponent("SmoothFollow") as SmoothFollow;
        truckScript = GameObject.Find("Truck").GetComponent("CamionManejo") as CamionManejo;
        engancheAcopladoScript = GameObject.Find("Truck/EngancheCamion").GetComponent("EngancheCamion") as EngancheCamion;
        // Starting on the near camera matches the uncoupled state this script assumes at load.
        NearCamera();
	}
	
	public void Update () {
	    if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) {
            foreach (Touch touch in Input.touches) {
                if(guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Began) {
            		
            		// The truck's AttachedTrailer flag is set alongside each hitch call so the two
            		// stay in step. A press while uncoupled and not permitted changes nothing.
            		if(engancheAcopladoScript.enganchado){
                        truckScript.AttachedTrailer=false;
            			engancheAcopladoScript.Desenganchar();
                        NearCamera();
            		}
            		else if(engancheAcopladoScript.permitirEnganchar){
                        truckScript.AttachedTrailer=true;
            			engancheAcopladoScript.Enganchar();
                        FarCamera();
            		}
        		}
        	}
        }
        else{
            //Pc input
            if (Input.GetMouseButtonDown (0) && guiTexture.HitTest(Input.mousePosition)) {
               if (engancheAcopladoScript.enganchado){
                        truckScript.AttachedTrailer=false;
                        engancheAcopladoScript.Desenganchar();
                        NearCamera();
                    }
                    else if (engancheAcopladoScript.permitirEnganchar){
                        truckScript.AttachedTrailer=true;
                        engancheAcopladoScript.Enganchar();
                        FarCamera();
                    }  
            }
        }	  
	}
	
	public void FarCamera() {
	    smoothFollow.closeCamera = false;
	}
	
	public void NearCamera() {
	    smoothFollow.closeCamera = true;
	}
}
