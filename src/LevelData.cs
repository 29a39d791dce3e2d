/*
 * Holds per-level state shared by GameAssets and LevelUI: LoadSaveData fills the numbers from
 * PlayerPrefs, while GameAssets stores the spawned objects here. Level unlock and current level
 * keys end in the "carS" value, so each car set keeps its own progress, and PlayerPrefs.GetInt
 * returns 0 for missing keys, so a first run starts at level 0, car 0 and mode 0.
 */
using UnityEngine;
using RVP;
using UnityEngine.SceneManagement;

[System.Serializable]
public class LoadAssets {
	public bool Player;
	public bool Enemy;
	public bool LevelAsset;
	public bool ParkingAsset;
	public bool Cargo;
}

[System.Serializable]
public class SceneData {
}

[System.Serializable]
public class LevelData {	
	public int levelNumber;
	public int currentlevel;
	public int carNumber;
	public int levelTime;
	public string levelMode;
	public int gameMode;
	public int levelBestTime;
	public int currentController;
	public GameObject playerVehicle;
	public GameObject enemy;
	//Level Assets
	public GameObject levelAssets;
	public LoadAssets loadAssetsPermission = new LoadAssets();
	/// <summary>
	/// Indexed by gameMode, so modes 0 to 3 map to these four labels.
	/// </summary>
	public string[] levelMods = new string[4]{"FREE TIME","EASY","MEDIUM","HARD"};
	/// <summary>
	/// Rows are indexed by the "carS" value (0 to 3) and columns by the mapped level (0 to 19);
	/// entries are base seconds before the mode bonus in GameAssets.getLevelTime.
	/// </summary>
	public int[,] LevelTimeData = new int[,] {{60, 75, 55, 65,90,75,55,60,90,75,60,80,90,75,60,80,90,75,55,80},
											{60, 75, 55, 65,90,75,55,60,90,75,60,80,90,75,60,80,90,75,55,80},
											{60, 75, 55, 65,90,75,55,60,90,75,60,80,90,75,60,80,90,75,55,80},
											{60, 75, 55, 65,90,75,55,60,90,75,60,80,90,75,60,80,90,75,55,80}};
	public GameObject parkingAssets;

	/// <summary>
	/// Must run before any getter that reads these fields; GameAssets.loadLevelAssets calls it
	/// first.
	/// </summary>
	public void LoadSaveData(){
		carNumber = PlayerPrefs.GetInt("car");
		levelNumber = PlayerPrefs.GetInt("LevelUnlocked"+PlayerPrefs.GetInt("carS"));
		currentlevel = PlayerPrefs.GetInt("CurrentLevel"+PlayerPrefs.GetInt("carS"));
		gameMode = PlayerPrefs.GetInt("GameMode");
		currentController = PlayerPrefs.GetInt("currentController");
		Debug.Log("carNumber : "+carNumber+"\nlevelNumber : "+levelNumber);
		Debug.Log("currentlevel : "+currentlevel+"\ngameMode : "+gameMode);
		Debug.Log("currentController : "+currentController);
	}

	[HideInInspector]
	public int LevelNumber{
		get{ return levelNumber;} 
		set{ levelNumber = value;}
	}
	[HideInInspector]
	public int Currentlevel{
		get { return  currentlevel;}
		set{ currentlevel = value;} 
	}	
	[HideInInspector]
	public int CarNumber{
		get{ return carNumber;}
		set{ carNumber = value;}
	}
	[HideInInspector]
	public int LevelTimer{
		get { return levelTime;}
		set { levelTime = value;}
	}
	[HideInInspector]
	public string LevelMode{
		get { return levelMode;}
		set { levelMode = value;}
	}
	[HideInInspector]
	public int GameMode{
		get {return gameMode;}
		set {gameMode = value;}
	}
	[HideInInspector]
	public int LevelBestTime{
		get {return levelBestTime;}
		set {levelBestTime = value;}
	}
	[HideInInspector]
	public int CurrentController{
		get{return currentController;}
		set{currentController = value;}
	}
	[HideInInspector]
	public GameObject PlayerVehicle{
		get { return  playerVehicle;}
		set { playerVehicle = value;}
	}
	[HideInInspector]
	public GameObject Enemy{
		get { return  enemy;}
		set { enemy = value;}
	}
	
	[HideInInspector]
	public GameObject LevelAssets{
		get { return  levelAssets;}
		set { levelAssets = value;}
	}
	[HideInInspector]
	public GameObject ParkingAssets{
		get { return  parkingAssets;}
		set { parkingAssets = value;}
	}
}
