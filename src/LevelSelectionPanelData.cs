/*
 * Holds per-panel settings read by levelSelection. The two methods return enum positions as ints,
 * so layout 0 means sliding and layout 1 means paged on-screen buttons.
 */
using UnityEngine;
public class LevelSelectionPanelData : MonoBehaviour {

public enum SlideType{
FromBottom,FromTop,FromLeft,FromRight
}
public enum buttonLayout{
SliderButton,onScreen
}

public SlideType slideType;
public buttonLayout currenButtonLayout = buttonLayout.onScreen;

public float rectDistance;
public int onScreenButton;


/// <summary>
/// levelSelection compares this result against 0 and 1 to choose between sliding and paging.
/// </summary>
public int LayoutType(){
return (int)currenButtonLayout;
}

public int slideDirection(){
return (int)slideType;
}



}
