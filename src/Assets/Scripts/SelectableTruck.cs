/*
 * Destroys the object named Shadow at start on OpenGL ES 2.0/3.0 or Direct3D devices, except on
 * WP8 or a Tegra GPU.
 */
using UnityEngine;
using System;

[Serializable]
public class SelectableTruck : MonoBehaviour {
	
	void Start () {
	   if(SystemInfo.graphicsDeviceVersion.Contains("OpenGL ES 2.0") || SystemInfo.graphicsDeviceVersion.Contains("OpenGL ES 3.0") || 
	      SystemInfo.graphicsDeviceVersion.Contains("Direct3D")){
			
			if(Application.platform != RuntimePlatform.WP8Player && !SystemInfo.graphicsDeviceName.Contains("Tegra")){	
				Destroy(GameObject.Find("Shadow"));
		   }		
		}
	}
}
