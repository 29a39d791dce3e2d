/*
 * Holds one flag per menu panel; MainMenu.levelStateUpdate leaves only the current panel's entry
 * true.
 */
using UnityEngine;
using System;

[Serializable]

public class ActivePanelState{
	public bool[] PanelState;
}
