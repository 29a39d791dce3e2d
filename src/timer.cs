/*
 * Runs the level clock on the Text attached to the same object. Start zeroes the counters and,
 * after a 2 s Invoke, StartDelay loads the level time from GameAssets. From then on, while
 * GamePlay.GameStart holds, Update moves timeLeft up or down according to LevelUI.timeType, adds
 * to _timer, and calls GamePlay.TimeOver once timeLeft is at or below zero.
 */
using UnityEngine;
using TimeSpan = System.TimeSpan;
using UnityEngine.UI;
public class timer : MonoBehaviour {

    float sec;
    private int min;
    private int hou;
    /// <summary>
    /// These are static, so other scripts read the clock without a reference; Start resets them for
    /// each scene.
    /// </summary>
    public static float _timer;
    public static float timeLeft;
    public bool startime = false;
    private LevelUI _levelUi;
    private GamePlay _gamePlay;
    private GameAssets _gameAssets;

    Text timerText;

    void Start()
    {
       _timer = 0.0f;
       timeLeft = 0.0f;
       sec = 0.0f;
       min = 0;
       hou = 0;
         _levelUi = (LevelUI) FindObjectOfType(typeof(LevelUI));
        _gamePlay = (GamePlay) FindObjectOfType(typeof(GamePlay));
        _gameAssets = (GameAssets) FindObjectOfType(typeof(GameAssets));
        timerText = gameObject.GetComponent<Text>();
        Invoke("StartDelay",2f);
    }

    void Update()
    {
        // Until StartDelay has set startime, neither the clock nor the label changes.
        if (_gamePlay.GameStart && startime){

            if (_levelUi.timeType == LevelUI.TimeType.timeIncrease) {
                timeLeft += Time.deltaTime;
            } else{
                timeLeft -= Time.deltaTime;
            }

            _timer += Time.deltaTime;
            if (timeLeft <= 0){
                 _gamePlay.TimeOver();
            }


        }
        if (startime){
            sec -= Time.deltaTime; 
    
        
        if (Mathf.Floor(sec) >= 60){
            sec = 0;
            min += 1;
        }
        if (min >= 60){
            min = 0;
            hou += 1;
        }
             
        // Shows whole seconds rounded down; for example, 12.8 shows "TIME : 12".
        timerText.text = "TIME : " + Mathf.Floor(timeLeft);
        timerText.horizontalOverflow = HorizontalWrapMode.Overflow;

        }
    }

    void StartDelay(){
        timeLeft = _gameAssets.getLevelTime();
        startime = true;
    }
}
