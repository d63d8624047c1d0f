using UnityEngine;
using Xunit;

// The engine stand-in is one per process: the tests run one at a time, each on a fresh engine
// with the example's scenes and prefabs handed in, and the game's statics as at a new start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest {
	/// <summary>
	/// The game's statics live for the whole process, so each test sets these back to a new start.
	/// </summary>
	protected GameTest() {
		Host.Reset();
		Scenes.Install();
		d.pause = false;
		LevelManager.gameEnded = false;
		GameManager.repairments = 0;
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static void Click(string name) { Scenes.Click(Find(name).guiTexture); }

	// level_1 as the game reaches it: through the main menu, which sets up the stored progress.
	protected static CamionManejo PlayLevel(string level = "level_1") {
		Host.Load("main_menu");
		Host.Load(level);
		// One frame runs the level's scripts before the truck is looked up as Truck.
		Host.Frame();
		return Find("Truck").GetComponent<CamionManejo>();
	}
}
