/*
 * Maps the inspector-chosen entry to an index: All gives 0, and any other entry gives its enum
 * position (Bus01 gives 2).
 */
using UnityEngine;
using System;

[Serializable]

public class GameSelect {

	public gameList GameList ;
	int gameNumber;
	
 
	public enum gameList{
		Car01,Limousine01,Bus01,Bike01,All
	}

	public int GameListNumber(){  
		if (GameList == gameList.All) {
			gameNumber = 0;
		}else{
			gameNumber = (int)GameList;
		}
		return gameNumber;
	}
}
