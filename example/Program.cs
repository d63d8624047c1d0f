// The example: plays the game on the engine stand-in as a player would, from the main menu to a
// won level_1, and prints what the game's scripts did.
using UnityEngine;

Host.Reset();
Scenes.Install();
Host.Load("main_menu");
Host.Frame();
Scenes.Click(GameObject.Find("SelectStage_1").guiTexture);
GUITexture level1 = GameObject.Find("Level1").guiTexture, level2 = GameObject.Find("Level2").guiTexture;
System.Console.WriteLine("main_menu: Level1 shows " + level1.texture.name + " with " + level1.gameObject.GetComponentsInChildren(typeof(GUITexture))[1].guiTexture.texture.name
	+ ", Level2 shows " + level2.texture.name);

Rect button = level1.GetScreenRect();
Input.MouseDown(button.x + 1, button.y + 1);
Host.Frame();
Input.MouseUp();
System.Console.WriteLine("clicked Level1: scene " + Application.loadedLevelName + ", levelToLoad " + GameManager.levelToLoad);
Host.Frame();
Host.Frame();
System.Console.WriteLine("scene " + Application.loadedLevelName + ": " + GameObject.Find("Truck") + " at " + GameObject.Find("Truck").transform.position
	+ ", " + GameObject.Find("Trailer") + " at " + GameObject.Find("Trailer").transform.position + ", sky " + RenderSettings.skybox);

// The player holds W and the mouse on the steering wheel; the host moves the truck as physics would.
var truck = GameObject.Find("Truck").GetComponent<CamionManejo>();
Input.KeyDown(KeyCode.W);
Input.MouseDown(150, 80);
for (int second = 1; second <= 3; second++) {
	truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
	truck.FrontLeftWheel.rpm = truck.FrontRightWheel.rpm = 300 * second;
	Host.Run(1);
	System.Console.WriteLine("t=" + second + "s: motor torque " + truck.MiddleLeftWheel.motorTorque.ToString("0.0") + ", gear " + truck.CurrentGear
		+ ", steer angle " + truck.FrontLeftWheel.steerAngle.ToString("0.0") + ", clock " + GameObject.Find("TimerLabel").guiText.text
		+ ", task \"" + GameObject.Find("GUITask").guiText.text.Split('\n')[0] + "\"");
}
Input.KeyUp(KeyCode.W);
Input.MouseUp();

// The truck backs its hitch into the trailer's: the physics engine reports the trigger.
GameObject.Find("Truck/EngancheCamion").SendMessage("OnTriggerStay", GameObject.Find("Trailer/EngancheAcoplado").GetComponent<BoxCollider>());
Host.Frame();
GUITexture hitchButton = GameObject.Find("GUIElements/GameControls/Acoplado/BotonEnganche").guiTexture;
System.Console.WriteLine("in the hitch zone: hitch button shown " + hitchButton.enabled);
Scenes.Click(hitchButton);
System.Console.WriteLine("hitched: " + truck.AttachedTrailer + ", trailer joint to " + GameObject.Find("Trailer").GetComponent<ConfigurableJoint>().connectedBody.name
	+ ", task \"" + GameObject.Find("GUITask").guiText.text + "\"");

// Stopped on the WinPoint.
truck.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
truck.gameObject.SendMessage("OnTriggerStay", GameObject.Find("WinPoint").GetComponent<BoxCollider>());
Host.Frame();
System.Console.WriteLine("result: \"" + GameObject.Find("GUIResults/ResultLabel").guiText.text + "\", " + GameObject.Find("GUIResults/Stars").guiTexture.texture
	+ " with " + GameObject.Find("TimerLabel").guiText.text + " s left");
System.Console.WriteLine("level 2 is now " + GameManager.levels[1] + " (unlockedLevels " + PlayerPrefs.GetInt("unlockedLevels") + ", levelStars " + PlayerPrefs.GetString("levelStars") + ")");
