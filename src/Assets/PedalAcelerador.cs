using UnityEngine;

/// <summary>
/// Holds the accelerator state in forward for CamionManejo. Each unpaused Update sets it to 1 when
/// the Vertical axis is negative or, on iPhone, Android or WP8, a touch hits the texture. Elsewhere
/// the left mouse over the texture or the W key also sets it. Alpha shows 0.2 idle and 0.35
/// pressed.
/// </summary>
public class PedalAcelerador : MonoBehaviour {
	
	public int forward=0;
	
	void Start () {
		
	}
	

	void Update () {
		
		if (d.pause)
			return;
		
		// Cleared before the checks, so forward drops to 0 on the first frame without input; the
		// early return on d.pause keeps the last value.
		forward = 0;
		
		Color color = guiTexture.color;
		color.a = 0.2f;
		guiTexture.color = color;
		
		if(Input.GetAxis("Vertical") < 0){
			print("Menor");
			
			Color color2 = guiTexture.color;
			color2.a = 0.35f;
			guiTexture.color = color2;
			
			forward = 1;
		}
		else if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.WP8Player){
		
			foreach (Touch touch in Input.touches)
			{
				if (guiTexture.HitTest(touch.position))
				{
					Color color2 = guiTexture.color;
					color2.a = 0.35f;
					guiTexture.color = color2;
					
					forward = 1;
				}
			}
		     
		}
		else{
		
			if(Input.GetMouseButton(0)&&guiTexture.HitTest(Input.mousePosition)){
					Color color2 = guiTexture.color;
					color2.a = 0.35f;
					guiTexture.color = color2;
					
					forward = 1;
			}
			
			if(Input.GetKey(KeyCode.W)){
				Color color2 = guiTexture.color;
				color2.a = 0.35f;
				guiTexture.color = color2;		
				forward = 1;	
			}
		}
		
	}

}
