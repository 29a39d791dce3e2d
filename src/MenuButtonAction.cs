/*
 * Opens one of three inspector-set URLs by action name. LounchUrl matches exact case, so any other
 * string, including the default "likeUs", opens MoreGame.
 */
using UnityEngine;
using System;
[Serializable]
public class MenuButtonAction {

	public string LikeUs;
	public string RateUs;
	public string MoreGame;

	public void LikeUsAction(){
		Application.OpenURL(LikeUs);
	}
     public void RateUsAction(){
		Application.OpenURL(RateUs);
	}

     public void MoreGameAction(){
		Application.OpenURL(MoreGame);
	}

	public void LounchUrl(string linkName = "likeUs"){
		if (linkName == "LikeUs") {
			LikeUsAction ();
		} else if(linkName == "RateUs") {
			RateUsAction ();
		} else {
			MoreGameAction();
		}
	}
}
