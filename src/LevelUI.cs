/*
 * Drives the level's HUD text, result panels, pause state, controller choice and scene changes for
 * GamePlay and GameAssets. Scene loads go through the canLoadScene guard, so repeated taps start
 * only one load, and each resets the time scale to 1 first because pausing sets it to 0. Level
 * results reward coins and unlock progress in PlayerPrefs keyed by the "carS" value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using MyNamespace;

public partial class LevelUI : MonoBehaviour {
	public LevelStateManager levelStateManager;
	public RCC_MobileButtons rcc_MobileButtons;
	[SerializeField]
	private Text LevelNumberField;
	[SerializeField]
	private Text LevelBestTime;
	[SerializeField]
	private Text LevelDifficltyMode;
	[SerializeField]
	private Text MaxDistance;
	private string LoadingSceneName;
	private bool canLoadScene = true;
	private int currentControl ;
	private GameAssets _gameAssets;
	private bl_SceneLoader loader;

	public TimeType timeType = TimeType.timeDecrease;
	public enum TimeType { timeIncrease,timeDecrease};
	private GamePlay _gamePlay;
	public bool _pause = false;

	public static LevelUI manager;
	
	void Awake(){
		manager = this;	
	}
	
	// Use this for initialization
	void Start () {
		canLoadScene = true;
		_gamePlay = GetComponent<GamePlay>();
		_gameAssets = GetComponent<GameAssets>();
		loader = (bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));

		_mGameMngr = _gamePlay;
		_levelFailedText.gameObject.SetActive(false);

		_mLevelNameText.text = _gameAssets.getCurrentLevel().ToString();
		_mTargetScoreText.text = GetComponent<PlayerFlow>().checkTargetAchived.TotalCollectionTarget.ToString();


		InvokeRepeating("Lap",0.2f,0.3f);
	}

	public void updateLevelNumberTittle()
	{	
		// GameAssets.Start can call this before this component's Start sets the field, so it is
		// fetched here when missing.
		if(_gameAssets == null)
		{
			_gameAssets = GetComponent<GameAssets>();
		}
		LevelNumberField.text = "LEVEL : "+ (_gameAssets.getCurrentLevel()+1);	
		LevelBestTime.text = "BEST TIME : "+_gameAssets.getLevelBestTime();		
		LevelDifficltyMode.text = "MODE : "+_gameAssets.getLevelModeText();
	}

	public void DisatanceInPlayer(string distance = "0"){
		MaxDistance.text = distance;
	}
	
	public void _menu(){	
		if(!canLoadScene){
			return;
		}
		canLoadScene = false;
		TimeS(1);
		LoadingSceneName = "MainMenu";
		StartCoroutine(LoadScene());
	}

	public void _level(){
		if(!canLoadScene){
			return;
		}
		canLoadScene = false;
		TimeS(1);
		LoadingSceneName = "MainMenu";
		StartCoroutine(LoadScene());
		
	}

	public void _resume()
	{
		_pause = false;
		TimeS(1);
		StartCoroutine(levelStateManager.updatePanel("pause",false,0.0f));
	}

	public void _retry()
	{	
		if(!canLoadScene){
			return;
		}
		canLoadScene = false;
		TimeS(1);
		Scene scene = SceneManager.GetActiveScene();
		LoadingSceneName = scene.name;
		StartCoroutine(LoadScene());
	}

	public void _next(){		
		if(!canLoadScene){
			return;
		}
		canLoadScene = false;
		TimeS(1);
		PlayerPrefs.SetInt("CurrentLevel"+PlayerPrefs.GetInt("carS"),_gameAssets.getCurrentLevel()+1);
		// The saved level is 0-based and the scene name adds 1, so from level 3 it saves 4 and
		// loads "Level_4".
		LoadingSceneName = "Level_"+(_gameAssets.getCurrentLevel()+1);
		StartCoroutine(LoadScene());
		
	}

    public void _GameOver(){
		// The failed panel appears 3 seconds later, leaving time for the explosion
		// DisablePlayerCarAndAI starts.
		StartCoroutine(levelStateManager.updatePanel("levelFailed",true,3.0f));
		_gameAssets.DisablePlayerCarAndAI(true);
    }
	
	public void _LevelComplete()
	{	
		_gameAssets.DisablePlayerCarAndAI(false);
		_gameAssets.SetLevelBestTime((int)timer._timer);
		
		// Level 19 is the last; only finishing the highest unlocked level (LevelNumber equals
		// Currentlevel) unlocks the next and pays 500 coins, a replay pays 100, and the final
		// level pays 5000.
		if(_gameAssets.levelData.Currentlevel < 19){
			StartCoroutine(levelStateManager.updatePanel("levelCompleted",true,1.0f));
			if(_gameAssets.levelData.LevelNumber == _gameAssets.levelData.Currentlevel){					
				//upadte current level in player pref
				PlayerPrefs.SetInt("LevelUnlocked"+PlayerPrefs.GetInt("carS"),_gameAssets.getCurrentLevel()+1);
				PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin")+500);
			}else{
				PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin")+100);
			}
		}else{
			StartCoroutine(levelStateManager.updatePanel("GameCompleted",true,1.0f));
			PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin")+5000);
		}
	}

	public void _TimeOver(){
		StartCoroutine(levelStateManager.updatePanel("timeUp",true,1.0f));
		_gameAssets.DisablePlayerCarAndAI(false);
	}

	public void _PausePanel(){
		// Works only when not already paused and the game is still running, so it does nothing
		// after an end state.
		if(!_pause && _gamePlay.GameStart)
		{					
			_pause = true;
			StartCoroutine(levelStateManager.updatePanel("pause",true,0.0f));
			TimeS(0);
		}
	}

	private IEnumerator LoadScene()
	{
		yield return new WaitForSeconds(0.5f);
		loader.LoadLevel(LoadingSceneName);
	}

	/// <summary>
	/// True loads the saved controller; false cycles 0, 1, 2 and saves the result, for example 2
	/// becomes (2 + 1) % 3 = 0.
	/// </summary>
	public void setDefaultController(bool setDefaultCont = false)
	{	
		if(setDefaultCont){
			currentControl = _gameAssets.getCurrentController();
		}else{
			currentControl = (currentControl+1)%3;
			_gameAssets.SetDefaultController(currentControl);
		}
		rcc_MobileButtons.ChangeController(currentControl);
	}

	public void TimeS(int scale){
		Time.timeScale = scale;
	}

	public void showTut(){
		levelStateManager.ShowTut(true);
	}
}

public class targetCollection {
	public int TotalCollectionTarget;
	public int CurrentCollection;
	public int RemainingTargets;
	public bool TargetAchived;
	public GameObject TriggerFX;

	public virtual void checkTargetAchived(){
		
	}

}

[System.Serializable]
public class CurrentTotalCollection : targetCollection{
	/// <summary>
	/// Stops counting once RemainingTargets is 0. For example, with a target of 3 and 2 collected,
	/// this gives 3 collected, 0 remaining and TargetAchived true.
	/// </summary>
	public override void checkTargetAchived()
	{
		if(RemainingTargets == 0){
			return;
		}

		CurrentCollection +=1;
		RemainingTargets = Mathf.Clamp(TotalCollectionTarget-CurrentCollection,0,TotalCollectionTarget);
		if(CurrentCollection >= TotalCollectionTarget){
			TargetAchived = true;
		}else{
			TargetAchived = false;
		}
		
	}
}
