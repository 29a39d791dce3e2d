/*
 * Ties the serializable menu helpers together. Start seeds first-run PlayerPrefs, and
 * StartLoadingData sets up the menu, difficulty and vehicle views. Buttons move between the home
 * (0), vehicle (1) and level (2) states recorded in PanelState and fire Animator "Fade" triggers
 * on entries of panels. Update glides the vehicle camera and slides the level panel every frame. A
 * level loads through bl_SceneLoader as "Level_" plus a zero-based index, taken either from the
 * saved current level or from the clicked level button's name.
 */
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    /// <summary>
    /// The index roles follow from the calls below: 0 and 4 swap when entering or leaving vehicle
    /// selection, 4 and 1 swap between vehicle and level selection, and 2 answers the Escape key.
    /// </summary>
    public GameObject[] panels;



    [Header("Game Selection")]
    public GameSelect gameSelect = new GameSelect();

    [Header("Menu Selection")]
    public MenuSelection menuSelect = new MenuSelection();

    [Header("Vehicle Selection")]
    public vehicleSelection vehicleSelect = new vehicleSelection();

    [Header("Level Selection")]
    public levelSelection levelSelect = new levelSelection();

    [Header("Difficulty Mode")]
    public DifficultMode _difficultMode = new DifficultMode();

    [Header("Panel Active State")]
    public ActivePanelState PanelState = new ActivePanelState();

    public MenuButtonAction menuaction = new MenuButtonAction();

    private bl_SceneLoader loader;

    /// <summary>
    /// This is a one-based level number; _loadLevel subtracts one to build the scene name.
    /// </summary>
    int currentlevel;
    // Use this for initialization
    void Start()
    {
        // Restores normal time so that menu animations and the scaled-time Invoke delays below run
        // even if the previous scene left the game paused.
        Time.timeScale = 1;
        string isLoginOnce = PlayerPrefs.GetString("_isLoginOnce");
        // Runs the first-run defaults once, until the flag is deleted; ResetGame wipes all keys
        // and reruns Start, which repeats this block.
        if (isLoginOnce != "True")
        {

            PlayerPrefs.SetString("_isLoginOnce", "True");
            PlayerPrefs.SetInt("CurrentLevel0", 0);
            PlayerPrefs.SetInt("LevelUnlocked0", 0);
            PlayerPrefs.SetInt("car", 0);
            PlayerPrefs.SetInt("GameMode", 2);
            PlayerPrefs.SetString("AD", "True");
        }

        if (isLoginOnce == "True")
        { print(" isLoginOnce " + isLoginOnce); }

        fadeAllPanel(false);
        StartLoadingData();
    }

    public void StartLoadingData()
    {



        // _loadLevel depends on the scene loader found here.
        loader = (bl_SceneLoader)FindObjectOfType(typeof(bl_SceneLoader));

        ActivateMenu();
        _difficultMode.SetDefficultData();

        // When GameList is All, the index passed is 0 and the whole vehicle list is counted.
        vehicleSelect.OnStart(gameSelect.GameListNumber(), gameSelect.GameList == GameSelect.gameList.All);
        vehicleSelect.getVehicleScene();

        ChangeCameraAngle();


        // Lets Update glide the camera target toward the current car's target position.
        vehicleSelect.moveTarget = true;

    }

    public void ActivateMenu()
    {
        menuSelect.ActiveSelectedMenu(gameSelect.GameListNumber());
    }

    public void SetPlayerActive(){

    }
    /// <summary>
    /// Panels that are still visible get an "alpha" trigger, and every panel stops taking input and
    /// raycasts.
    /// </summary>
    public void fadeAllPanel(bool fade = false)
    {
        for (int i = 0; i < panels.Length; i++)
        {

            if (panels[i].gameObject.GetComponent<CanvasGroup>().alpha != 0)
            {
                panels[i].gameObject.GetComponent<Animator>().SetTrigger("alpha");
            }

            panels[i].gameObject.GetComponent<CanvasGroup>().interactable = false;
            panels[i].gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Fires only when panel 2 is fully hidden or fully shown, so Escape presses during a
            // fade are ignored.
            if (panels[2].GetComponent<CanvasGroup>().alpha == 0 ||
                panels[2].GetComponent<CanvasGroup>().alpha == 1
                )
                panels[2].GetComponent<Animator>().SetTrigger("Fade");

        }

        if (vehicleSelect.moveTarget)
        {
            // Each frame Lerp covers a fixed fraction of the remaining gap; with CameraMoveSpeed
            // 0.1 the gap shrinks by 10% per frame, and the motion stops once it falls under 0.1
            // units.
            vehicleSelect.CameraTarget.transform.position = Vector3.Lerp(vehicleSelect.CameraTarget.transform.position,
            vehicleSelect.TargetPosition.transform.GetChild(vehicleSelect.currentPlayer).transform.position, vehicleSelect.CameraMoveSpeed);

            float distance = Vector3.Distance(vehicleSelect.CameraTarget.transform.position,
            vehicleSelect.TargetPosition.transform.GetChild(vehicleSelect.currentPlayer).transform.position);

            if (distance < 0.1f)
            {
                vehicleSelect.moveTarget = false;
            }

        }

        // Sliding runs only in the level state with layout 0. Directions 0 and 1 ease y, and
        // directions 2 and 3 ease x, toward anchoredPosition.
        if (PanelState.PanelState[2] && levelSelect.moveTarget)
        {
            if (levelSelect.panelData.LayoutType() == 0)
            {
                if (levelSelect.slideDirection == 0 || levelSelect.slideDirection == 1)
                     levelSelect.startingPosition.y = Mathf.SmoothStep(levelSelect.startingPosition.y, levelSelect.anchoredPosition.y, levelSelect.smooth);
                else if (levelSelect.slideDirection == 2 || levelSelect.slideDirection == 3)
                    levelSelect.startingPosition.x = Mathf.SmoothStep(levelSelect.startingPosition.x, levelSelect.anchoredPosition.x, levelSelect.smooth);

                levelSelect.rectObject.anchoredPosition = levelSelect.startingPosition;
            }
        }
    }

    public void HomeScreen()
    {
        panels[0].GetComponent<Animator>().SetTrigger("Fade");

    }
    public void LevelScreen()
    {
        panels[1].GetComponent<Animator>().SetTrigger("Fade");
    }

    public void StartGame()
    {
        // If the vehicle state is already active, the call returns so repeated clicks don't
        // retrigger the fades.
        if (PanelState.PanelState[1])
        {
            return;
        }
        levelStateUpdate(1);
        ChangeCameraAngle(1);

        // Shows the selected car once the fade has had a second to play.
        Invoke("delayCarVisibalShow", 1f);


        // AutoSelection loads the saved current level. Manual mode opens the level panels.
        if (levelSelect.LevelSelectionType == levelSelection.LevelSelectionMode.AutoSelection)
        {
            // The saved index is zero-based per car set, and the +1 makes it one-based; a stored 3
            // gives currentlevel 4 and loads "Level_3".
            currentlevel = PlayerPrefs.GetInt("CurrentLevel" + PlayerPrefs.GetInt("carS")) + 1;
            _loadLevel();
        }
        else
        {
            ChangeCameraAngle(1);

            panels[0].GetComponent<Animator>().SetTrigger("Fade");
            panels[4].GetComponent<Animator>().SetTrigger("Fade");

        }

    }

    public void levelLoad(BaseEventData eventData)
    {
        if (eventData.selectedObject == null)
        {
            return;
        }

        // Latches so that a second click during the 0.5 s delay cannot start another load; nothing
        // here clears the flag.
        if (levelSelect.LoadingSelectedLevel)
        {
            return;
        }
        levelSelect.LoadingSelectedLevel = true;
        // The parent follows the "N_Bttn" pattern from LevelTextUpdate; for example, "5_Bttn"
        // gives level 5, saved as index 4 and loaded as "Level_4".
        string selectedButtonName = eventData.selectedObject.transform.parent.gameObject.name;
        string[] selectedButtonNameParts = selectedButtonName.Split('_');
        currentlevel = int.Parse(selectedButtonNameParts[0]);
        PlayerPrefs.SetInt("CurrentLevel" + levelSelect.currentButtonSet, currentlevel - 1);
        Invoke("_loadLevel", 0.5f);

    }

    public void ResetGame(){
        PlayerPrefs.DeleteAll();
        // Reruns the first-run setup after all keys have been wiped.
        Invoke("Start",0.3f);
    }
    public void ChangeMode(int currentMode)
    {
        // Stores the mode without touching the difficulty slider or its labels.
        PlayerPrefs.SetInt("GameMode", currentMode);
    }

    public void changeDifficulty()
    {

        _difficultMode.changeDifficulty();

    }




    public void UnLockPlayer(){
        vehicleSelect.Buy_bttn();
    }
    /// <summary>
    /// Steps between minPlayerNum and maxPlayerNum; at either end the call does nothing.
    /// </summary>
    public void MoveCamera(int NextPrev = 1)
    {
        if (NextPrev > 0)
        {
            if (vehicleSelect.currentPlayer < vehicleSelect.maxPlayerNum)
            {
                updateCameraTarget(NextPrev);
                Invoke("delayCarVisibalShow", 0.1f);
            }
        }
        else
        {
            if (vehicleSelect.currentPlayer > vehicleSelect.minPlayerNum)
            {
                updateCameraTarget(NextPrev);

                Invoke("delayCarVisibalShow", 0.1f);

            }
        }
    }
    public void delayCarVisibalShow(){
        
        if (vehicleSelect._vehicleSelectionType == vehicleSelection.vehicleSelectionType.ModelOnOff)
        {
            vehicleSelect.UpdateVehicleSelectionScreen(true);

        }
    }
    public void delayCarHideShow(){

        vehicleSelect.UpdateVehicleSelectionScreen(false);
        levelSelect.moveTarget = true;
    }
    public void updateCameraTarget(int NextPrev = 1)
    {
       
        // Moves the index, starts the camera glide, shows only the new car and refreshes its
        // stats.
        vehicleSelect.currentPlayer += NextPrev;
        vehicleSelect.moveTarget = true;
        
        vehicleSelect.UpdateVehicleSelectionScreen(true);

        vehicleSelect.Activepack();
    }

    public void updateVehicleDistance()
    {
        for (int i = 0; i < vehicleSelect.TotalPlayer; i++)
        {
            // Lays the cars out along negative x at vehicleDistance spacing; for example, a
            // spacing of 5 puts car 2 at -10.
            vehicleSelect.TargetPosition.transform.GetChild(i).transform.localPosition = new Vector3(vehicleSelect.vehicleDistance * i * -1, 0, 0);

            vehicleSelect.vehicleList.transform.GetChild(i).transform.localPosition = vehicleSelect.TargetPosition.transform.GetChild(i).transform.localPosition;
        }
    }

    public void ReturnFromVehiclePanel()
    {

        if (PanelState.PanelState[0])
        {
            return;
        }
        levelStateUpdate(0);
        ChangeCameraAngle();
        panels[0].GetComponent<Animator>().SetTrigger("Fade");
        panels[4].GetComponent<Animator>().SetTrigger("Fade");

        // Hides the car after the fades and restarts the level-panel slide.
        Invoke("delayCarHideShow", 1f);

    }
    public void VehiclePanelToLevelSelection()
    {

        if (PanelState.PanelState[2])
        {
            return;
        }

        // A car counts as owned when its "_AlreadyBuyPlayer" key exists; otherwise the click tries
        // to buy it instead.
        if (vehicleSelect.checkLockIcon() == true)
        {
            levelStateUpdate(2);
            ChangeCameraAngle();

            panels[4].GetComponent<Animator>().SetTrigger("Fade");
            panels[1].GetComponent<Animator>().SetTrigger("Fade");

            // Saves the chosen car before the level buttons are built.
            vehicleSelect.Drive_bttn();
            LevelSelctionState();

            Invoke("delayCarHideShow", 0.5f);


        }
        else
        {
            vehicleSelect.Buy_bttn();
        }
    }

    public void LevelSelctionState()
    {

        levelSelect.LevelTextUpdate();
    }

    public void LevelSelectionToVehiclePanel()
    {

        if (PanelState.PanelState[1])
        {
            return;
        }


        levelStateUpdate(1);
        Invoke("delayCarVisibalShow", 1.2f);
        ChangeCameraAngle(1);

        panels[4].GetComponent<Animator>().SetTrigger("Fade");



        panels[1].GetComponent<Animator>().SetTrigger("Fade");

    }


    public void MoveLevelPanel(int NextPrev = 1)
    {

        if (NextPrev > 0)
        {
            // Pages stay within 0 to levelSelect.totalButton; a step past either end is dropped.
            // TouchControll swipes arrive here too.
            if (levelSelect.currentButton < levelSelect.totalButton )
            {
                updateLevelPanel(NextPrev);
            }
        }
        else
        {
            if (levelSelect.currentButton > 0)
            {
                updateLevelPanel(NextPrev);
            }
        }
    }

    public void updateLevelPanel(int NextPrev = 1)
    {
        levelSelect.currentButton += NextPrev;
        levelSelect.updateLevelPanel();
    }
    public void levelStateUpdate(int currentPanel = 0)
    {

        // Sets only the flag that matches currentPanel; an out-of-range value clears them all.
        for (int i = 0; i < PanelState.PanelState.Length; i++)
        {
            PanelState.PanelState[i] = i == currentPanel;
        }

    }

    public void ChangeCameraAngle(int panelNumber = 0)
    {

    }

    void _loadLevel()
    {
        // The scene name uses the zero-based index.
        loader.LoadLevel("Level_" + (currentlevel - 1));
    }
    public void Quit_app()
    {
        Application.Quit();
    }

	/// <summary>
	/// Forwards an action name; any name other than LikeUs or RateUs opens MoreGame.
	/// </summary>
	public void MenuActionButton(string actionButton = "LikeUs"){
		menuaction.LounchUrl(actionButton);
	}
}
