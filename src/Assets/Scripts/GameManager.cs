using UnityEngine;
using System;

[Serializable]
public class GameManager : MonoBehaviour {
	
	public static string levelToLoad;
	public static int totalLevels = 25;
	public static string[] levels = new string[totalLevels]; //"unlocked" o "locked", indice = nivel - 1
	public static string[] levelStars = new string[totalLevels]; //Mejores estrellas "0" a "3" de cada nivel
	public static int repairments;
	public static int maxRepairments = 3;
	
	public GameObject stageChoice; //Los botones SelectStage_N
	public GameObject[] stages; //Stage_1, Stage_2, Stage_3 con los botones de sus niveles
	
	 void Awake () {
		
		//Sin nada guardado: "0;" por nivel, la forma que LevelManager.Win separa y vuelve a guardar
		if(!PlayerPrefs.HasKey("levelStars")){
			string stars = string.Empty;
			for(int i = 0; i < totalLevels; i++)
				stars += "0;";
			PlayerPrefs.SetString("levelStars", stars);
			PlayerPrefs.Save();
		}
		
		string[] arraystars = PlayerPrefs.GetString("levelStars").Split(';');
		for(int i = 0; i < totalLevels; i++){
			levels[i] = (i == 0 || i < PlayerPrefs.GetInt("unlockedLevels")) ? "unlocked" : "locked";
			levelStars[i] = arraystars[i];
		}
	}
	
	public string EstadoNivel (int nivel) {
		return levels[nivel - 1];
	}
	
	public string EstrellasNivel (int nivel) {
		return levelStars[nivel - 1];
	}
	
	public void ShowStage (string stageName) {
		stageChoice.SetActive(false);
		foreach(GameObject stage in stages)
			stage.SetActive(stage.name == stageName);
	}
	
	public void Back () {
		foreach(GameObject stage in stages)
			stage.SetActive(false);
		stageChoice.SetActive(true);
	}
}
