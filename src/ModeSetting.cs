/*
 * Controls the control scheme and sound settings, stored in the PlayerPrefs keys
 * "currentController" and "SoundActiveState", where 0 means sound on. Start restores both.
 * changeController highlights the chosen image in yellow and, under a GAME_MANAGER root, has
 * GamePlay switch controls during play. changeSoundActiveState flips the flag, saves it and asks
 * soundControll.manager to toggle the music.
 */
using UnityEngine;
using UnityEngine.UI;
public class ModeSetting : MonoBehaviour
{

    public Image[] controllerImage;
    public Button[] controllerButton;

    public Image soundImage;
    public Sprite[] soundSprite;
    public Button soundButton;

    public int currentActiveController;
    public bool SoundActiveState;
    int soundstate;
    /// <summary>
    /// Maps button indices to image indices in reverse: button 0 colors image 2, and button 2
    /// colors image 0. controllerButton may therefore hold at most three entries.
    /// </summary>
    int[] seq = new int[] { 2, 1, 0 };
    // Use this for initialization
    void Start()
    {
        setDefaultController();
        setDefaultSoundActiveState();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void changeController(int controller = 0)
    {

        currentActiveController = controller;

        for (int i = 0; i < controllerButton.Length; i++)
        {
            if (currentActiveController == i)
            {
                // The chosen control's image turns yellow and every other image turns white.
                controllerImage[seq[i]].GetComponent<Image>().color = Color.yellow;
            }
            else
            {
                controllerImage[seq[i]].GetComponent<Image>().color = Color.white;
            }
        }

        //change controller types on the fly in game 
        if (transform.root.gameObject.name == "GAME_MANAGER")
        {
            // Only inside the game scene, where the root is GAME_MANAGER, is the switch applied
            // live through GamePlay.manager.
            GamePlay.manager.ChangeControl();
        }

        PlayerPrefs.SetInt("currentController", controller);
        Debug.Log("currentActiveController " + currentActiveController);
    }

    public void changeSoundActiveState()
    {
        SoundActiveState = !SoundActiveState;
        soundstate = PlayerPrefs.GetInt("SoundActiveState");
        // Stores on as 0 and off as 1, the same encoding that setDefaultSoundActiveState and
        // soundControll.Awake read.
        if (SoundActiveState)
        {
            soundstate = 0;
            soundImage.sprite = soundSprite[0];
        }
        else
        {
            soundstate = 1;
            soundImage.sprite = soundSprite[1];
        }
        PlayerPrefs.SetInt("SoundActiveState", soundstate);

        // The BGSound lookup gates use of the static soundControll.manager, which is set in
        // soundControll.Start.
        if (GameObject.Find("BGSound") != null){
        soundControll.manager.muteSound();
        }
    }

    void setDefaultController()
    {
        // A missing key reads as 0, so the first button's image is highlighted by default.
        currentActiveController = PlayerPrefs.GetInt("currentController"); 
        for (int i = 0; i < controllerButton.Length; i++)
        {
            if (currentActiveController == i)
            {
         
                  controllerImage[seq[i]].GetComponent<Image>().color = Color.yellow;
                    Debug.Log(Color.yellow);
                }
            else
            {
               
                    controllerImage[seq[i]].GetComponent<Image>().color = Color.white;
                    Debug.Log(Color.white);
                }
            
        }
    }

    void setDefaultSoundActiveState()
    {
        soundstate = PlayerPrefs.GetInt("SoundActiveState");
        // A missing key also reads as 0, so sound starts on. mute and active only set the volume
        // and leave soundControll.isMute unchanged.
        if (soundstate == 0)
        {
            SoundActiveState = true;
            soundImage.sprite = soundSprite[0];
            if(GameObject.Find("BGSound") != null){
                soundControll.manager.active();
            }
        }
        else
        {
            SoundActiveState = false;
            soundImage.sprite = soundSprite[1];
            if(GameObject.Find("BGSound") != null){
                soundControll.manager.mute();
            }
        }
    }
}
