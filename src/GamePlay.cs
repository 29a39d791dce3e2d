/*
 * Runs the level's end states and pause buttons, handing panels to LevelUI and showing
 * interstitials through AD. GameStart begins true and acts as a one-shot guard: the first of
 * LevelFailed, LevelComplete, TimeOver or ShowTheEnd clears it and later calls return at once. The
 * static manager, set in Awake, lets GameAssets read GameStart each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RVP;
using MyNamespace;

public class GamePlay : MonoBehaviour {
	private int ParkingAreaLeft;
	public bool GameStart;	
	public static GamePlay manager;
	private LevelUI _levelUI;
	[HideInInspector]
	public GameObject PlayerVehicle;
	[HideInInspector]
    public int CarNumber;
    [HideInInspector]
	public int currentlevel;
	AD Ad;

	void Awake()
	{
		manager = this;
	}

	// Use this for initialization
	void Start () {		
		Ad =(AD)GetComponent(typeof(AD));
		GameStart = true;
		_levelUI = GetComponent<LevelUI>();
		Ad.RequestInterstitial();
	}	

	public void LevelFailed(){
		if(!GameStart){
			return;
		}
		
		_levelUI._GameOver();
		GameStart = false;
		Ad.ShowInterstitial();
	}
	public void LevelComplete(){
		if(!GameStart){
			return ;
		}

		_levelUI._LevelComplete();
		GameStart = false;
		Ad.ShowInterstitial();
	}

	public void TimeOver(){
		if(!GameStart){
			return;
		}
		
		_levelUI._TimeOver();
		GameStart = false;
		Ad.ShowInterstitial();
	}

	public void ShowTheEnd(){
		if(!GameStart){
			return;
		}
		
		_levelUI._GameOver();
		GameStart = false;
	}

	///button Call from outside
	public void Pause()
	{
		// An interstitial is shown on pause, and Resume requests the next one.
		Ad.ShowInterstitial();
		_levelUI._PausePanel();
	}

	public void Resume()
	{
		_levelUI._resume();
		Ad.RequestInterstitial();
	}

	public void Menu()
	{
		_levelUI._menu();
	}

	public void Level()
	{
		_levelUI._level();
	}
	public void Restart()
	{
		_levelUI._retry();
	}
	public void Next()
	{
		_levelUI._next();
	}

	public void ChangeControl(){
		_levelUI.setDefaultController();
	}

	public void SetAudioSetting(){
	}

}
