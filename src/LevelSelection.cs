/*
 * Drives the level-selection panel. setCurrentButtonSet picks the panel for the saved "carS" index
 * and reads its layout settings. LevelTextUpdate labels and unlocks that panel's buttons.
 * updateLevelPanel then either sets a slide target (layout 0) or shows one page of buttons (layout
 * 1). MainMenu changes currentButton before calling updateLevelPanel, and MainMenu.Update reads
 * moveTarget, anchoredPosition, startingPosition and smooth to animate layout 0.
 * setCurrentButtonSet must run first, because it fills targetLayout, panelData and rectObject.
 */
using UnityEngine;
using System;
[Serializable]
public class levelSelection  {

public enum LevelSelectionMode{
ManualSelection,AutoSelection
}
public LevelSelectionMode LevelSelectionType;
public LevelSelectionPanelData panelData;

public int slideDirection;

public RectTransform rectObject;

//State
public GameObject LevelSelectionPanelContainer;
public GameObject targetLayout;


public bool moveTarget=false;
public bool LoadingSelectedLevel=false;


public Vector2 anchoredPosition;
public Vector2 startingPosition;

public float smooth;
public float rectDistance;

public int currentButtonSet;
public int currentButton;
public int totalButton;
public int currentButtonGroup;

	int LevelUnlocked;
	public void LevelTextUpdate(){

		setCurrentButtonSet();

		// The unlock key is per set; for example, set 1 reads "LevelUnlocked1".
		LevelUnlocked = PlayerPrefs.GetInt("LevelUnlocked" + currentButtonSet);
		for (int i = 0; i < targetLayout.transform.childCount; i++) {
		 	// MainMenu.levelLoad splits this parent name on '_' to get the level number, so the
		 	// "N_Bttn" pattern must be kept.
		 	targetLayout.transform.GetChild(i).name = (i+1) +"_Bttn"; // Chnage level name 
		  	// The best-time key joins the set and the zero-based index; for example, set 1 and
		  	// level index 2 read "LevelBestTime12".
		  	targetLayout.transform.GetChild(i).transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = (i+1).ToString(); // btn name 
		 // Insert level best time from playerPrefs
		 	targetLayout.transform.GetChild(i).transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text  = "BEST TIME : " + PlayerPrefs.GetInt("LevelBestTime"+currentButtonSet+i);
			// Button i is enabled when i is at most the stored unlock index, so a stored 0 still
			// leaves the first level playable and a stored 2 enables levels 1 to 3.
			if (LevelUnlocked >= i) {
				targetLayout.transform.GetChild (i).transform.GetChild (0).GetComponent<UnityEngine.UI.Button> ().interactable = true;
			} else {
				targetLayout.transform.GetChild (i).transform.GetChild (0).GetComponent<UnityEngine.UI.Button> ().interactable = false;
			}
		}
		updateLevelPanel ();
	}

	public void setCurrentButtonSet(){
		// off previuos select objects
		foreach (Transform T in LevelSelectionPanelContainer.transform) {
			T.gameObject.SetActive (false);
		}
		foreach (Transform T2 in LevelSelectionPanelContainer.transform.parent.transform.GetChild(0).transform) {
			T2.gameObject.SetActive(false);
		}

		 currentButtonSet = PlayerPrefs.GetInt("carS");

		targetLayout = LevelSelectionPanelContainer.transform.GetChild(currentButtonSet).gameObject;
		  LevelSelectionPanelContainer.transform.parent.transform.GetChild(0).transform.GetChild(currentButtonSet).gameObject.SetActive(true);
		Debug.Log(" currentButtonSet " + currentButtonSet);
		currentButton = 0;
		targetLayout.SetActive(true);

		rectObject =  targetLayout.GetComponent<RectTransform>();

		panelData = targetLayout.GetComponent<LevelSelectionPanelData>();

		rectDistance = panelData.rectDistance;

		slideDirection = panelData.slideDirection();

		if (panelData.LayoutType() == 1 ) {
			// This is the last page index: 12 buttons with 4 on screen gives 2, so currentButton
			// runs from 0 to 2. It is only set for layout 1.
			totalButton = (targetLayout.transform.childCount/panelData.onScreenButton )-1;
		}

	}

	public void setButtonLayout(){
		// Page p shows the children from onScreenButton*p up to onScreenButton*(p+1)-1; with 4 per
		// screen, page 1 shows children 4 to 7.
		currentButtonGroup = currentButton+1;
		for (int i = 0; i < targetLayout.transform.childCount; i++) {
			targetLayout.transform.GetChild(i).gameObject.SetActive(
			(i < panelData.onScreenButton * currentButtonGroup    && i >= panelData.onScreenButton * (currentButtonGroup-1)));
		}
	}


	public void updateLevelPanel(){

		if (panelData.LayoutType() == 0 ) {

			// Slides one rectDistance left per page; with rectDistance 800, page 2 gives x =
			// -1600.
			anchoredPosition.x = (rectDistance * (-currentButton));
			moveTarget = true;
		} else if (panelData.LayoutType() == 1 ) {
			setButtonLayout();
			
		} else {
			Debug.Log("Level Selection Panel layout not found");
		}

	}
}
