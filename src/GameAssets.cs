/*
 * Spawns a level's player vehicle, enemy, props, cargo and parking spot from LevelProps prefabs
 * when the scene starts, storing the instances in the shared LevelData (cargo in LevelProps). Each
 * lookup first maps the saved current level through levelSwap, then through a per-category index
 * table, to pick a spawn-point child and a prefab. After spawning it attaches the rope chain ends
 * to player and enemy and, outside the tutorial level, enables the enemy AI after a delay. While
 * GamePlay.manager.GameStart holds, LateUpdate measures the chain length every frame, shows it in
 * LevelUI and sets the rope's joint break limits. The getters wrap LevelData and PlayerPrefs for
 * LevelUI, including best-time and controller storage.
 */
using UnityEngine;
using RVP;
using MyNamespace;
public class GameAssets : MonoBehaviour {	
	public LevelData levelData;
	public LevelProps _levelProps;
	public CameraManager CamM;
	public UltimateRope rope;	
	public GameObject[] chainStartEnd;
	private LevelUI _levelUi;
	private PlayerFlow _playerFlow;

	/// <summary>
	/// Maps the saved current level to the index used by every table below; it is serialized, so
	/// the inspector can reorder levels without touching the other tables.
	/// </summary>
	[SerializeField] private int[] levelSwap = new int[] {0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19};
	private int[] PlayerPostionNumber = new int[] {0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19};
	private int[] EnemyPositionNumber = new int[] {0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19};
	/// <summary>
	/// Left at default zeros, so every level spawns its props at child 0 of _LevelAssetsPosition.
	/// </summary>
	private int[] LevelAssetsPostionNumber = new int[21];
	private int[] LevelAssetsPrefNum = new int[] {0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19};
	private int[] ParkingPostionNumber = new int[] {0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19};
	/// <summary>
	/// Neither array is written in this class, so each entry stays 0 and every level picks prefab 0
	/// for parking and enemy.
	/// </summary>
	private int[] parkingPrefNum = new int[20];
	private int[] parkingEnemyNum = new int[20];
	public bool[] levelProps;
	private Vector3 tempPosition;
	private Quaternion tempRotation; 



	// Use this for initialization
	void Start () {		
		_levelUi = GetComponent<LevelUI>();
		_playerFlow = GetComponent<PlayerFlow>();

		loadLevelAssets();			
		
	}

	void LateUpdate(){
		if(GamePlay.manager.GameStart){
			PLayerDistance();
		}
	}
	/// <summary>
	/// Order matters: LoadCargo reads levelData.playerVehicle, so the player must be spawned before
	/// it, and the UI title needs LoadSaveData to have run first.
	/// </summary>
	public void loadLevelAssets(){

		levelData.LoadSaveData();

		//load Player vehicle
		if(levelData.loadAssetsPermission.Player){
			LoadPlayer();
		}
		
		//load Enemy
		if(levelData.loadAssetsPermission.Enemy){
			LoadEnemy();
		}
		
		//load level asset
		if(levelData.loadAssetsPermission.LevelAsset){
			LoadLevelProps();
		}
		
		//load cargo
		if(levelData.loadAssetsPermission.Cargo){
			LoadCargo();
		}

		//load parking spot asset
		if(levelData.loadAssetsPermission.ParkingAsset){
			LoadParkingSpot();
		}

		_levelUi.updateLevelNumberTittle();	
		_levelUi.setDefaultController(true);
		// Delayed so the chain ends are parented only after the spawned vehicles exist.
		Invoke("SetChain",0.2f);

		// Tutorial levels show the tutorial panel and skip DelayAiStart, so the enemy AI is not
		// enabled from here on those levels.
		if(levelSwap[getCurrentLevel()] == levelSwap[0]){
			_levelUi.showTut();
			Debug.Log(levelSwap[getCurrentLevel()]+" "+levelSwap[0]);
		}else{
			DelayAiStart();
		}

	}


	public void LoadPlayer(){
		
		// Falls back to the last spawn child when the index is past the end; for example, with 5
		// children (0 to 4) and an index of 7, 4 < 7 so child 4 is used.
		if (_levelProps._PlayersPosition.transform.childCount-1 < PlayerPostionNumber[levelSwap[getCurrentLevel()]])
		{
			tempPosition = _levelProps._PlayersPosition.transform.GetChild(_levelProps._PlayersPosition.transform.childCount-1).transform.position;
			tempRotation = _levelProps._PlayersPosition.transform.GetChild(_levelProps._PlayersPosition.transform.childCount-1).transform.rotation;			
		}else{
			tempPosition = _levelProps._PlayersPosition.transform.GetChild(PlayerPostionNumber[levelSwap[getCurrentLevel()]]).transform.position;
			tempRotation = _levelProps._PlayersPosition.transform.GetChild(PlayerPostionNumber[levelSwap[getCurrentLevel()]]).transform.rotation;
		}
		
		levelData.playerVehicle = Instantiate(_levelProps._Players[getPlayerNumber()],tempPosition,tempRotation);
		CamM.SetCamTarget(getPlayer());
	
    }

	/// <summary>
	/// Uses the same last-child fallback as LoadPlayer for the spawn point.
	/// </summary>
	public void LoadEnemy(){
		
		if(_levelProps._EnemyPostion.transform.childCount-1 < EnemyPositionNumber[levelSwap[getCurrentLevel()]])
		{	
			tempPosition = _levelProps._EnemyPostion.transform.GetChild(_levelProps._EnemyPostion.transform.childCount-1).transform.position;
			tempRotation = _levelProps._EnemyPostion.transform.GetChild(_levelProps._EnemyPostion.transform.childCount-1).transform.rotation;
						
		}else{
			tempPosition = _levelProps._EnemyPostion.transform.GetChild(EnemyPositionNumber[levelSwap[getCurrentLevel()]]).transform.position;
			tempRotation = _levelProps._EnemyPostion.transform.GetChild(EnemyPositionNumber[levelSwap[getCurrentLevel()]]).transform.rotation;
		}
		
		levelData.enemy = Instantiate(_levelProps._Enemy[parkingEnemyNum[levelSwap[getCurrentLevel()]]],tempPosition,tempRotation);		
				
	}

	public void LoadLevelProps(){		
		
			// Position is read before the levelProps check, but props are only instantiated when
			// that level's flag is set.
			tempPosition = _levelProps._LevelAssetsPosition.transform.GetChild(LevelAssetsPostionNumber[levelSwap[getCurrentLevel()]]).transform.position;
			tempRotation = _levelProps._LevelAssetsPosition.transform.GetChild(LevelAssetsPostionNumber[levelSwap[getCurrentLevel()]]).transform.rotation;
			if(levelProps[levelSwap[getCurrentLevel()]]){
			levelData.levelAssets = Instantiate(_levelProps._LevelAssets[LevelAssetsPrefNum[levelSwap[getCurrentLevel()]]],tempPosition,tempRotation);
			levelData.levelAssets.SetActive(true);
			}
	}

	/// <summary>
	/// Spawns cargo at the player vehicle's last child and parents it to the second-to-last child,
	/// so the vehicle's child order must keep those two at the end.
	/// </summary>
	public void LoadCargo()
	{
		tempPosition = levelData.playerVehicle.transform.GetChild(levelData.playerVehicle.transform.childCount-1).transform.position;
		tempRotation = levelData.playerVehicle.transform.GetChild(levelData.playerVehicle.transform.childCount-1).transform.rotation;
		_levelProps.cargo = Instantiate(_levelProps._Cargo[levelSwap[getCurrentLevel()]],tempPosition,tempRotation);		
		_levelProps.cargo.transform.parent = levelData.playerVehicle.transform.GetChild(levelData.playerVehicle.transform.childCount-2).transform;
	}

	public void LoadParkingSpot(){
		
		if(_levelProps._ParkingAssetsPosition.transform.childCount-1 < ParkingPostionNumber[levelSwap[getCurrentLevel()]])
		{
			tempPosition = _levelProps._ParkingAssetsPosition.transform.GetChild(_levelProps._ParkingAssetsPosition.transform.childCount-1).transform.position;
			tempRotation = _levelProps._ParkingAssetsPosition.transform.GetChild(_levelProps._ParkingAssetsPosition.transform.childCount-1).transform.rotation;			
		}else{
			tempPosition = _levelProps._ParkingAssetsPosition.transform.GetChild(ParkingPostionNumber[levelSwap[getCurrentLevel()]]).transform.position;
			tempRotation = _levelProps._ParkingAssetsPosition.transform.GetChild(ParkingPostionNumber[levelSwap[getCurrentLevel()]]).transform.rotation;
		}

		levelData.parkingAssets = Instantiate(_levelProps._ParkingAssets[parkingPrefNum[levelSwap[getCurrentLevel()]]],tempPosition,tempRotation);
		levelData.parkingAssets.SetActive(true);
			
	}

	/// <summary>
	/// Stops both engines and refreshes the distance readout once more; with explosion set, it also
	/// disables the player controller and points the camera at the first explosive object after
	/// addExlosiveComponent runs.
	/// </summary>
	public void DisablePlayerCarAndAI(bool explosion = false){
		getPlayer().GetComponent<RCC_CarControllerV3>().KillEngine();
		getEnemy().GetComponent<RCC_CarControllerV3>().KillEngine();
		PLayerDistance();

		if(explosion){
			getPlayer().GetComponent<RCC_CarControllerV3>().enabled = false;
			getPlayer().GetComponent<Explosion>().addExlosiveComponent();
			GameObject _target = getPlayer().GetComponent<Explosion>().ExplosiveObject[0].gameObject;
			CamM.SetCamTarget(_target);
			CamM.SetCamNum();
		}
	}

	public void DelayAiStart(){
		// Invoke runs on scaled time, so a pause with timeScale 0 holds back the AI start.
		Invoke("DelayAiEingneStart", 4f);
	}

	private void DelayAiEingneStart(){
		getEnemy().GetComponent<RCC_AICarController>().enabled = true;
	}

	//Get Function
	public GameObject getPlayer(){
		return levelData.PlayerVehicle;
	}

	public GameObject getEnemy(){
		return levelData.Enemy;
	}

	public GameObject getParkingAsset(){
		return levelData.parkingAssets;
	}

	public GameObject getLevelAsset(){
		return levelData.levelAssets;
	}

	public int getLevelNumber(){
		return levelData.LevelNumber;
	}
	public int getCurrentLevel(){
		return levelData.Currentlevel;
	}
	public int getPlayerNumber(){
		return levelData.CarNumber;
	}

	/// <summary>
	/// Reads PlayerPrefs on each call, so a value saved by SetDefaultController is seen right away.
	/// </summary>
	public int getCurrentController(){
	    levelData.currentController =  PlayerPrefs.GetInt("currentController");		
		return levelData.CurrentController;
	}

	public void SetDefaultController(int controllerNumnber){
		PlayerPrefs.SetInt("currentController",controllerNumnber);
	}

	/// <summary>
	/// Mode 0 counts up from 0; other modes count down from the table time plus a bonus. For
	/// example, carS 0, mapped level 1 and mode 2 give 75 + 20 = 95.
	/// </summary>
	public int getLevelTime(){
		if(getLevelMode() == 0){
			_levelUi.timeType = LevelUI.TimeType.timeIncrease;
			levelData.levelTime = 0;
		}else {
			_levelUi.timeType =  LevelUI.TimeType.timeDecrease;
			if(getLevelMode() == 1){
				levelData.levelTime = levelData.LevelTimeData[PlayerPrefs.GetInt("carS"),levelSwap[getCurrentLevel()]]+30;
			}else if(getLevelMode() == 2){
				levelData.levelTime = levelData.LevelTimeData[PlayerPrefs.GetInt("carS"),levelSwap[getCurrentLevel()]]+20;
			}else{
				levelData.levelTime = levelData.LevelTimeData[PlayerPrefs.GetInt("carS"),levelSwap[getCurrentLevel()]]+10;
			}
		}	
		return levelData.LevelTimer;
	}
	public int getLevelMode(){
		return levelData.GameMode;
	}

	public string getLevelModeText(){
		levelData.levelMode = levelData.levelMods[getLevelMode()];
		return levelData.levelMode;
	}

	/// <summary>
	/// The key joins the car set and mapped level, for example carS 1 and level 2 give
	/// "LevelBestTime12"; a missing key reads as 0.
	/// </summary>
	public int getLevelBestTime(){
		levelData.levelBestTime = PlayerPrefs.GetInt("LevelBestTime"+PlayerPrefs.GetInt("carS")+levelSwap[getCurrentLevel()]);
		return levelData.LevelBestTime;
	}

	/// <summary>
	/// A stored 0 means no record yet, so the first finish always saves; afterwards only a strictly
	/// lower time replaces it, and the return value reports whether it did.
	/// </summary>
	public bool SetLevelBestTime(int currentTime){
		bool changeStatus = false;
		if(getLevelBestTime() == 0){
			PlayerPrefs.SetInt("LevelBestTime"+PlayerPrefs.GetInt("carS")+levelSwap[getCurrentLevel()],currentTime);
			changeStatus = true;
		}else if(currentTime < getLevelBestTime()){

			PlayerPrefs.SetInt("LevelBestTime"+PlayerPrefs.GetInt("carS")+levelSwap[getCurrentLevel()],currentTime);
			changeStatus = true; 
		}else{
			changeStatus = false;
			Debug.Log("Keep it Up");
		}

		return changeStatus;
	}

	public void SetChain(){
		chainStartEnd[0].transform.parent = getPlayer().transform;
		chainStartEnd[1].transform.parent = getEnemy().transform;
	}

	/// <summary>
	/// Shows the distance with two decimals (11.456 becomes "11.46"); beyond 11 units the rope gets
	/// finite break limits so it can snap, otherwise it cannot break.
	/// </summary>
	public void PLayerDistance(){
		float dis = Vector3.Distance(chainStartEnd[0].transform.position,chainStartEnd[1].transform.position);		
		_levelUi.DisatanceInPlayer(dis.ToString("F2"));
		if(dis > 11){
			rope.LinkJointBreakForce = 1000000f;
			rope.LinkJointBreakTorque = 5000f;
		}else{
			rope.LinkJointBreakForce = Mathf.Infinity;
			rope.LinkJointBreakTorque = Mathf.Infinity;
		}
	}
}
