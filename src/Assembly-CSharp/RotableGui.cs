/*
 * Draws the steering-wheel texture through immediate-mode GUI, rotated to follow a SteeringWheel
 * script's angle. Start picks the texture from the pickedTruck preference, lays out the draw
 * rectangle and zeroes the scale. UpdateSettings takes the screen anchor plus a size and offset
 * scaled from a 480-pixel-wide layout and turns them into the rect and its centre pivot. OnGUI
 * takes the negated wheel angle on each call, rejects jumps over 180 degrees, and draws with the
 * GUI matrix rotated around the pivot.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class RotableGui : MonoBehaviour {
	
    public SteeringWheel steeringWheelScript;
	
	public Texture2D texture;
    public Color color = Color.white;
    public float angle;
	public Vector2 size = new Vector2 (128, 128);
    public AlignmentScreenpoint ScreenpointToAlign = AlignmentScreenpoint.TopLeft;
    public Vector2 relativePosition = new Vector2 (0, 0);
 
    private Vector2 pos = new Vector2 (0, 0);
    private Rect rect;
    private Vector2 pivot;
    
    public string trabado = "";

	public void Start () {
		// Each truck loads its own wheel, except truck_2, which also uses SteerWheel_6; any other
		// value keeps the assigned texture.
		if(PlayerPrefs.GetString("pickedTruck")=="truck_1")
			texture=Resources.Load("SteerWheel_1") as Texture2D;
		if(PlayerPrefs.GetString("pickedTruck")=="truck_2")
			texture=Resources.Load("SteerWheel_6") as Texture2D;
		if(PlayerPrefs.GetString("pickedTruck")=="truck_3")
			texture=Resources.Load("SteerWheel_3") as Texture2D;
		if(PlayerPrefs.GetString("pickedTruck")=="truck_4")
			texture=Resources.Load("SteerWheel_4") as Texture2D;
		if(PlayerPrefs.GetString("pickedTruck")=="truck_5")
			texture=Resources.Load("SteerWheel_5") as Texture2D;
		if(PlayerPrefs.GetString("pickedTruck")=="truck_6")
			texture=Resources.Load("SteerWheel_6") as Texture2D;
		if(PlayerPrefs.GetString("pickedTruck")=="truck_7")
			texture=Resources.Load("SteerWheel_7") as Texture2D;
		if(PlayerPrefs.GetString("pickedTruck")=="truck_8")
			texture=Resources.Load("SteerWheel_8") as Texture2D;	
		 if(PlayerPrefs.GetString("pickedTruck")=="truck_9")
			texture=Resources.Load("SteerWheel_9") as Texture2D;
		if(PlayerPrefs.GetString("pickedTruck")=="truck_10")
			texture=Resources.Load("SteerWheel_10") as Texture2D;
		if(PlayerPrefs.GetString("pickedTruck")=="truck_11")
			texture=Resources.Load("SteerWheel_11") as Texture2D;

		UpdateSettings();
		transform.localScale=new Vector4(0, 0, 0, 0);
	}
	
	public void UpdateSettings () {

		Vector2 position = new Vector2 (0, 0);
		AlignmentScreenpoint positionType = ScreenpointToAlign;
		if (positionType == AlignmentScreenpoint.TopLeft) {
			position = new Vector2 (0, 0);
		}
		else if (positionType == AlignmentScreenpoint.TopMiddle) {
			position = new Vector2 (Screen.width / 2, 0);
		}
		else if (positionType == AlignmentScreenpoint.TopRight) {
			position = new Vector2 (Screen.width, 0);
		}
		else if (positionType == AlignmentScreenpoint.LeftMiddle) {
			position = new Vector2 (0, Screen.height / 2);
		}
		else if (positionType == AlignmentScreenpoint.RightMiddle) {
			position = new Vector2 (Screen.width, Screen.height / 2);
		}
		else if (positionType == AlignmentScreenpoint.BottomLeft) {
			position = new Vector2 (0, Screen.height);
		}
		else if (positionType == AlignmentScreenpoint.BottomMiddle) {
			position = new Vector2 (Screen.width / 2, Screen.height);
		}
		else if (positionType == AlignmentScreenpoint.BottomRight) {
			position = new Vector2 (Screen.width, Screen.height);
		}

		// Inspector values for size and relativePosition are overwritten here. On an 800-wide
		// screen the wheel is 213 pixels square and sits 133 right and 133 up from the anchor,
		// since GUI y grows downward.
		size.x=(Screen.width*128)/480;
		size.y=size.x*128/128;
		relativePosition.x=(Screen.width*80)/480;		
		relativePosition.y=-relativePosition.x*128/128;
		
		pos = position + relativePosition;
		// The rect is centred on pos, so pivot equals pos.
		rect = new Rect (pos.x - size.x * 0.5f, pos.y - size.y * 0.5f, size.x, size.y);
		pivot = new Vector2 (rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
	}
	
	public void OnGUI() {
		float previousAngle = angle;
		angle =  - steeringWheelScript.angle;

		trabado = null;
		// A change over 180 degrees between calls is rejected and the old angle kept. For example,
		// going from 170 to -175 is a 345 drop, so angle stays 170 and trabado becomes derecha.
		if(previousAngle - angle > 180)
		{
			trabado = "derecha";
			angle = previousAngle;
		}
		if(angle - previousAngle > 180)
		{
			trabado = "izquierda";
			angle = previousAngle;
		}

	    if (Application.isEditor) 
	        UpdateSettings();
	       
		// Restoring GUI.matrix keeps the rotation from applying to GUI drawn afterwards.
		Matrix4x4 matrixBackup = GUI.matrix;
		GUIUtility.RotateAroundPivot (-angle, pivot);
		GUI.color = color;
		GUI.DrawTexture (rect, texture);
		GUI.matrix = matrixBackup;
	}
}
