// The host's part of the scenes that the example plays (main_menu, loading, level_1) and the
// truck and trailer prefabs: the objects that the Unity editor would hold, which the scripts look up.
using System;
using UnityEngine;

public static class Scenes {
	public static GameObject Go(string name, GameObject parent = null, params Type[] components) {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// A GUI button at a point of the screen in viewport units, 64 pixels square.
	public static GameObject Button(string name, GameObject parent, float x, float y, params Type[] components) {
		GameObject go = Go(name, parent, typeof(GUITexture));
		go.transform.localPosition = new Vector3(x, y, 0);
		// The inset starts at 0,0, so the button's lower-left corner sits at its position: on the
		// 480 by 320 screen that Host.Reset sets, a root button at 0.85, 0.05 covers 408, 16 to
		// 472, 80.
		go.guiTexture.pixelInset = new Rect(0, 0, 64, 64);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// The player clicks a GUI texture: the mouse goes down on it for a frame and up the next.
	public static void Click(GUITexture button) {
		Rect r = button.GetScreenRect();
		// Presses at the rect's centre, for that rect 440, 48.
		Input.MouseDown(r.x + r.width / 2, r.y + r.height / 2);
		// Scripts see GetMouseButtonDown only in this frame, since the end of frame clears it, so
		// the release must come in a second frame to be seen as GetMouseButtonUp.
		Host.Frame();
		Input.MouseUp();
		Host.Frame();
	}

	public static void Install() {
		// A builder runs after the old scene's unkept root objects are removed, then Awake and
		// OnLevelWasLoaded follow.
		Host.scenes["main_menu"] = MainMenu;
		Host.scenes["loading"] = () => {
			var load = Button("Loading", null, 0.5f, 0.5f, typeof(LoadLevel)).GetComponent<LoadLevel>();
			load.loading = Button("LoadingText", null, 0.5f, 0.2f).guiTexture;
		};
		Host.scenes["level_1"] = Level;
		// Resources keeps these until the next Reset, so any scene can load them by path.
		Truck();
		Trailer();
	}

	static void MainMenu() {
		GameObject manager = Go("GameManager", null, typeof(GameManager));
		manager.tag = "GameManager";
		var gameManager = manager.GetComponent<GameManager>();
		gameManager.stageChoice = Go("Stages");
		// Three stage buttons share one row at mid-height, at x 0.2, 0.4 and 0.6.
		for (int s = 1; s <= 3; s++) Button("SelectStage_" + s, gameManager.stageChoice, 0.2f * s, 0.5f, typeof(ButtonStages));
		gameManager.stages = new GameObject[3];
		for (int s = 0; s < 3; s++) {
			GameObject stage = gameManager.stages[s] = Go("Stage_" + (s + 1));
			Button("PrevStage", stage, 0, 0.9f, typeof(ButtonStages));
			// With totalLevels 25, Stage_1 holds levels 1 to 9 and Stage_2 holds 10 to 18, while
			// Stage_3 stops at l = 7 with level 25.
			for (int l = 1; l <= 9 && s * 9 + l <= GameManager.totalLevels; l++) {
				GameObject level = Button("Level" + (s * 9 + l), stage, 0.1f * l, 0.5f, typeof(LoadLevelButton));
				level.GetComponent<LoadLevelButton>().levelToLoad = s * 9 + l;
				// The example reads this Stars child as index 1 of the button's GUITextures, after
				// the button's own.
				Go("Stars", level, typeof(GUITexture));
			}
			// Stages start hidden, so only the stage choice shows until GameManager.ShowStage
			// activates one.
			stage.SetActive(false);
		}
	}

	static void Level() {
		var manager = Go("LevelManager", null, typeof(LevelManager)).GetComponent<LevelManager>();
		manager.tag = "LevelManager";
		manager.time = 60; manager.timeFor3Stars = 40; manager.timeFor2Stars = 20;
		manager.requireTrailerToWin = true;
		Go("SpawnPoint");
		Go("SpawnTrailer").transform.position = new Vector3(0, 0, -14);
		Go("GUITask", null, typeof(GUIText));
		Go("GUITaskShadow", null, typeof(GUIText));
		manager.TimerLabel = Go("TimerLabel", null, typeof(GUIText)).guiText;
		GameObject controls = manager.GUIGameControls = Go("GameControls", Go("GUIElements"));
		GameObject truckControl = Go("TruckControl", controls);
		GameObject volante = Go("Volante", truckControl, typeof(RotableGui), typeof(SteeringWheel));
		// The wheel's two scripts sit on one object and hold each other.
		volante.GetComponent<RotableGui>().steeringWheelScript = volante.GetComponent<SteeringWheel>();
		volante.GetComponent<SteeringWheel>().rotableGUIScript = volante.GetComponent<RotableGui>();
		Button("Acelerador", truckControl, 0.85f, 0.05f, typeof(PedalAcelerador));
		Button("Freno", truckControl, 0.7f, 0.05f, typeof(PedalFreno));
		Button("Palanca", truckControl, 0.55f, 0.05f);
		Button("BotonEnganche", Go("Acoplado", controls), 0.85f, 0.5f, typeof(BotonEngancharDesenganchar));
		GameObject results = manager.GUIResults = Go("GUIResults");
		manager.starsResult = Go("Stars", results, typeof(GUITexture)).guiTexture;
		manager.resultLabel = Go("ResultLabel", results, typeof(GUIText)).guiText;
		manager.GUIButtonNextLevel = Button("NextLevel", results, 0.6f, 0.3f, typeof(BotonesResultado));
		// While the panel is inactive, its scripts are left out of Host.Active, so they get no
		// Awake or updates until it is turned on.
		results.SetActive(false);
		Go("Main Camera", null, typeof(SmoothFollow));
		Go("SoundBack", null, typeof(AudioSource));
		Go("WinPoint", null, typeof(BoxCollider)).transform.position = new Vector3(0, 0, 40);
	}

	static void Truck() {
		var truck = Go("truck_1", null, typeof(CamionManejo), typeof(Rigidbody), typeof(AudioSource), typeof(PalancaCambios)).GetComponent<CamionManejo>();
		truck.tag = "Player";
		truck.palancaCambios = truck.GetComponent<PalancaCambios>();
		// The ratios run from 4.31 down to 0.93.
		truck.GearRatio = new float[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
		truck.CenterOfMass = Go("CenterOfMass", truck.gameObject).transform;
		Go("TargetCamera", truck.gameObject);
		GameObject wheels = Go("WheelColliders", truck.gameObject);
		truck.FrontLeftWheel = Go("FrontLeft", wheels, typeof(WheelCollider)).GetComponent<WheelCollider>();
		truck.FrontRightWheel = Go("FrontRight", wheels, typeof(WheelCollider)).GetComponent<WheelCollider>();
		truck.MiddleLeftWheel = Go("MiddleLeft", wheels, typeof(WheelCollider)).GetComponent<WheelCollider>();
		truck.MiddleRightWheel = Go("MiddleRight", wheels, typeof(WheelCollider)).GetComponent<WheelCollider>();
		GameObject hitch = Go("EngancheCamion", truck.gameObject, typeof(EngancheCamion), typeof(BoxCollider));
		hitch.tag = "EngancheCamion";
		// The hitch is 4 units behind the truck's origin and 1 unit above it.
		hitch.transform.localPosition = new Vector3(0, 1, -4);
		foreach (string light in new[] { "ReverseLight_1", "ReverseLight_2", "StopLight_1", "StopLight_2" })
			Go(light, truck.gameObject, typeof(Renderer));
		Host.Prefab("Prefabs/truck_1", truck.gameObject);
	}

	static void Trailer() {
		GameObject trailer = Go("trailer_1", null, typeof(ConfigurableJoint), typeof(Rigidbody), typeof(AudioSource), typeof(Trailer));
		trailer.tag = "Trailer";
		// The tag is set on the hitch child, not on the trailer root.
		Go("EngancheAcoplado", trailer, typeof(BoxCollider)).tag = "EngancheAcoplado";
		Go("TutorialObjects", trailer);
		Host.Prefab("Prefabs/trailer_1", trailer);
	}
}
