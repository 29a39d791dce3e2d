/*
 * Shows only child i of menu after hiding all of its siblings; MainMenu passes GameSelect's index.
 */
using UnityEngine;
using System;
[Serializable]
public class MenuSelection {
	public GameObject menu;


	public void ActiveSelectedMenu(int i = 0){
		foreach (Transform T in menu.transform) {
			T.gameObject.SetActive (false);
		}
		menu.transform.GetChild(i).gameObject.SetActive (true);
	}
}
