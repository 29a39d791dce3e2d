/*
 * Switches the level's UI panels: updatePanel is a coroutine that LevelUI starts for pause, fail,
 * time-up and completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelStateManager {
    public GameObject PausePanel;
	public GameObject LevelCompletePanel;
	public GameObject LevelFailedPanel;
	public GameObject TimeUpPanel;
	public GameObject GameCompletedPanel;
	public GameObject OnSreenPanel;
	public GameObject OnScreenUI;
	public GameObject TutPanel;
	public void setAllDisable()
	{
		PausePanel.SetActive(false);
		LevelCompletePanel.SetActive(false);
		GameCompletedPanel.SetActive(false);
		LevelFailedPanel.SetActive(false);
		OnSreenPanel.SetActive(false);
		OnScreenUI.SetActive(false);
	}

	public void ShowTut(bool show = false){
		TutPanel.SetActive(show);
	}

	/// <summary>
	/// Hides the panels at once, waits delay, then shows the named one; "timeUp" reuses
	/// LevelFailedPanel, and an unknown name leaves everything hidden. setAllDisable leaves
	/// TimeUpPanel and TutPanel untouched.
	/// </summary>
	public IEnumerator updatePanel(string stateName = "pause",bool state = false,float delay = 0.0f)
	{
		setAllDisable();
		yield return new WaitForSeconds(delay);
		if(stateName == "pause")
		{
			PausePanel.SetActive(state);
			OnSreenPanel.SetActive(!state);			
			OnScreenUI.SetActive(!state);
		}else if(stateName == "levelFailed"){		
			LevelFailedPanel.SetActive(state);
		}else if(stateName == "GameCompleted"){		
			GameCompletedPanel.SetActive(state);
		}else if(stateName == "levelCompleted"){		
			LevelCompletePanel.SetActive(state);
		}else if(stateName == "timeUp"){		
			LevelFailedPanel.SetActive(state);
		} 
	}
}
