/*
 * Runs one level: spawns the chosen truck and trailer, sets the skybox, counts down a per-second
 * clock, keeps the task text current, and on Win or GameOver swaps the game controls for the
 * results panel. Win turns the seconds left into a 1 to 3 star rating, unlocks the next level and
 * merges the rating into the semicolon-separated levelStars preference. The static gameEnded and
 * nextLevel hold the outcome outside this component and survive scene loads. Scene names must look
 * like level_N, since LevelId and Win parse N from them.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LevelManager : MonoBehaviour
{
  public LevelManager()
  {
    // Default countdown in seconds; a value set in the inspector replaces it.
    this.time = 30;
  }
  
  public int time;

  public int timeFor3Stars;

  public int timeFor2Stars;

  public bool requireTrailerToWin;

  public bool parkInReverseToWin;

  public GameObject GUIGameControls;

  public GameObject GUIResults;

  public GameObject GUIButtonNextLevel;

  public CamionManejo camionManejo;

  public GUIText TimerLabel;

  public GUIText GUITask;

  public GUIText GUITaskShadow;

  public GUITexture starsResult;

  public GUIText resultLabel;

  Transform spawnPoint;

  Transform spawnTrailer;

  int stars;

  [NonSerialized]
  public static bool gameEnded;

  [NonSerialized]
  public static int nextLevel;

  public string taskText;

  public Terrain terrain;

  public bool night;

  public bool montanias;

  public virtual void Awake()
  {
    // Default selections so the Resources lookups below have a prefab name even on a first run.
    if(!PlayerPrefs.HasKey("pickedTruck"))
    {
      PlayerPrefs.SetString("pickedTruck", "truck_1");
    }
    if(!PlayerPrefs.HasKey("pickedTrailer"))
    {
      PlayerPrefs.SetString("pickedTrailer", "trailer_1");
    }
    if(GameObject.Find("SpawnPoint"))
    {
      this.spawnPoint = GameObject.Find("SpawnPoint").transform;
      // Loads Prefabs/<pickedTruck> from Resources at the SpawnPoint's pose; a scene without a
      // SpawnPoint gets no truck and no camionManejo from here.
      GameObject myTruck = Instantiate(Resources.Load("Prefabs/" + PlayerPrefs.GetString("pickedTruck")), this.spawnPoint.position, this.spawnPoint.rotation) as GameObject;
      this.camionManejo = myTruck.GetComponent("CamionManejo") as CamionManejo;
      myTruck.name = "Truck";
    }
    if(GameObject.Find("SpawnTrailer"))
    {
      this.spawnTrailer = GameObject.Find("SpawnTrailer").transform;
      GameObject myTrailer = Instantiate(Resources.Load("Prefabs/" + PlayerPrefs.GetString("pickedTrailer")), this.spawnTrailer.position, this.spawnTrailer.rotation) as GameObject;
      myTrailer.name = "Trailer";
    }
    this.GUITask = (GUIText) GameObject.Find("GUITask").GetComponent(typeof(GUIText));
    this.GUITaskShadow = (GUIText) GameObject.Find("GUITaskShadow").GetComponent(typeof(GUIText));
  }

  public virtual void Start()
  {
    RenderSettings.fog = false;
    if(this.night)
    {
      RenderSettings.skybox = Resources.Load("SkyBoxNoche") as Material;
    }
    else
    {
      if(this.montanias)
      {
        RenderSettings.skybox = Resources.Load("SkyBoxMontanias") as Material;
      }
      else
      {
        RenderSettings.skybox = Resources.Load("SkyBoxCiudad") as Material;
      }
    }
    this.InvokeRepeating("Clock", 1, 1);
    gameEnded = false;
    // Scales the font with screen width against a 480-pixel base in integer math: 960 wide gives
    // 20, 800 wide gives 16.
    this.GUITask.fontSize = Screen.width * 10 / 480;
    this.GUITaskShadow.fontSize = this.GUITask.fontSize;
  }
  
  public virtual void Win()
  {
    this.StopClock();
    this.GUIGameControls.SetActive(false);
    this.GUIResults.SetActive(true);
    // For a scene named level_5, currentLevel is 5, nextLevel becomes 6 and the star slot used is
    // index 4.
    int currentLevel = int.Parse(this.LevelId(Application.loadedLevelName));
    LevelManager.nextLevel = currentLevel + 1;
    LevelManager.gameEnded = true;
    // time holds the seconds left, so finishing faster earns more stars: with timeFor3Stars 20 and
    // timeFor2Stars 10, finishing with 15 left gives 2 stars.
    if(this.time >= this.timeFor3Stars)
    {
      GameManager.levelStars[currentLevel - 1] = "3";
      this.starsResult.texture = Resources.Load("Stars_3") as Texture;
      this.resultLabel.text = "Excellent!";
      this.stars = 3;
    }
    else
    {
      if(this.time >= this.timeFor2Stars)
      {
        GameManager.levelStars[currentLevel - 1] = "2";
        this.starsResult.texture = Resources.Load("Stars_2") as Texture;
        this.resultLabel.text = "Good job!";
        this.stars = 2;
      }
      else
      {
        GameManager.levelStars[currentLevel - 1] = "1";
        this.starsResult.texture = Resources.Load("Stars_1") as Texture;
        this.resultLabel.text = "Could be better...";
        this.stars = 1;
      }
    }
    if(LevelManager.nextLevel - 1 == GameManager.totalLevels)
    {
      this.resultLabel.text = "You've unlocked all levels!";
      this.GUIButtonNextLevel.SetActive(false);
    }
    // the stars are stored after the last level too
    {
      // Only ever raises unlockedLevels, so replaying an earlier level never lowers it.
      if(LevelManager.nextLevel <= GameManager.totalLevels && PlayerPrefs.GetInt("unlockedLevels") < LevelManager.nextLevel)
      {
        GameManager.levels[LevelManager.nextLevel - 1] = "unlocked";
        PlayerPrefs.SetInt("unlockedLevels", LevelManager.nextLevel);
      }
      // The stored string ends with a semicolon, so Split yields an empty last entry that the loop
      // skips while re-adding each semicolon: 3;1;0; gives 3, 1, 0 and an empty entry, and 2 stars
      // on level 2 writes back 3;2;0;.
      string[] arraystars = PlayerPrefs.GetString("levelStars").Split(';');
      // Keeps the best rating: a lower score never overwrites a stored higher one.
      if(UnityBuiltins.parseInt(arraystars[currentLevel - 1]) < this.stars)
      {
        arraystars[currentLevel - 1] = this.stars.ToString();
      }
      string newstars = string.Empty;
      for(int i = 0; i < arraystars.Length - 1; ++i)
      {
        newstars = newstars + arraystars[i] + ";";
      }
      PlayerPrefs.SetString("levelStars", newstars);
      PlayerPrefs.Save();
    }
  }
  
  public virtual void Update()
  {
    if(this.taskText != string.Empty)
    {
      this.GUITask.text = this.taskText;
    }
    else
    {
      if((this.requireTrailerToWin && !this.camionManejo.AttachedTrailer))
      {
        this.GUITask.text = "Task: Attach the trailer.\nTip: Use reverse and move the camera!";
      }
      else
      {
        if(this.parkInReverseToWin)
        {
          this.GUITask.text = "Task: Park in REVERSE in the parking zone";
        }
        else
        {
          this.GUITask.text = "Task: Park in the parking zone";
        }
      }
    }
    Vector3 taskPosition = this.GUITask.gameObject.transform.position;
    // Forces the task text to depth 10 every frame; GUIText elements are layered by their z value.
    taskPosition.z = 10;
    this.GUITask.gameObject.transform.position = taskPosition;
    // The shadow is a black rich-text copy of the task text, rebuilt each frame so it matches
    // whatever text was chosen above.
    this.GUITaskShadow.text = "<color=black>" + this.GUITask.text + "</color>";
  }
  
  public virtual void GameOver(string reason)
  {
    this.StopClock();
    resultLabel.text = reason;
    this.GUIGameControls.SetActive(false);
    this.GUIResults.SetActive(true);
    this.GUIButtonNextLevel.SetActive(false);
    LevelManager.gameEnded = true;
  }
  
  public virtual void Clock()
  {
    // Runs once a second through InvokeRepeating from Start or StartClock; at 0 it stops itself
    // and ends the level as timed out.
    this.time--;
    this.TimerLabel.text = this.time.ToString();
    if(this.time <= 0)
    {
      this.StopClock();
      this.GameOver("Time Out!");
    }
  }
  
  public virtual void StartClock()
  {
    // Each call adds another repeating Clock invoke; CancelInvoke in StopClock removes all of them
    // by name at once.
    this.InvokeRepeating("Clock", 1, 1);
  }
  
  public virtual void StopClock()
  {
    this.CancelInvoke("Clock");
  }
  
  public virtual string LevelId(string name)
  {
    // Returns the text after the first underscore, so level_12 gives 12; a name with no underscore
    // throws.
    string[] nameLevel = name.Split('_');
    return nameLevel[1];
  }
}
