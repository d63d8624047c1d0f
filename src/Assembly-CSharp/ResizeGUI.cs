/*
 * Scales a GUI texture's pixel inset from a 480 by 320 design layout to the current screen at
 * start.
 */
using UnityEngine;

[System.Serializable]
public class ResizeGUI : MonoBehaviour {
	
	public int imageWidth;
    public int imageHeight;
    public int imageX;
    public int imageY;
	
	public void Start () {
	    // Zero scale makes the GUITexture size come from pixelInset alone.
	    transform.localScale=new Vector4(0, 0, 0, 0);
	    imageWidth = (int)guiTexture.pixelInset.width;
	    imageHeight = (int)guiTexture.pixelInset.height;
	    imageX=(int)guiTexture.pixelInset.x;
	    imageY=(int)guiTexture.pixelInset.y;
	    
	    Rect inset = guiTexture.pixelInset;
	    if(name=="Background") {
	       inset.width = Screen.width;
	       inset.height = Screen.height;
	       inset.x = -Screen.width/2;
	       inset.y = -Screen.height/2;
	    }	      
	    else {
	       inset.width = (Screen.width*imageWidth)/480;
	       // Height keeps the original aspect ratio: a 96 by 48 image on an 800-wide screen
	       // becomes 160 by 80.
	       inset.height = inset.width*imageHeight/imageWidth;
	       inset.x = (Screen.width*imageX)/480;
	       inset.y = (Screen.height*imageY)/320;  
	    }
	    guiTexture.pixelInset = inset;
	}
}
