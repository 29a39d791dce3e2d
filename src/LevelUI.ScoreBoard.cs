/*
 * Writes gameplay values into the scoreboard Text fields of the partial LevelUI component and
 * keeps the best total time and lap in PlayerPrefs. Callers push values in; apart from the lap
 * counter shown by Lap, the class holds no game state of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public partial class LevelUI : MonoBehaviour
{

    public GameObject [] controller;


    public Sprite[] empty, full;

    // Score System
    public Text _mScoreText;
    public Text _resultScoreText;
    public Text _mLevelNameText;
    public Text _mTargetScoreText;

    // Player Health System
    public Text _mHealthText;

    // Car Booster System
    public Text _mnitrusText;

    public Text _mResultScore;
    public Text _mResultTime;

    public Text _mResultBestScore;
    public Text _mResultBestTime;

    public Text _levelFailedText;
    public GamePlay _mGameMngr;

    public Text _playerLap;

    public int lap;

    void Lap()
    {
        _playerLap.text = lap.ToString();
    }

  
    public void _UpdateScore(int _m_currentScore)
    {
        _mScoreText.text = _m_currentScore.ToString();
    }

    /// <summary>
    /// This coroutine ends the level through GamePlay once the current score reaches the target,
    /// but only when _gameAssets is set. It yields a single frame after the check.
    /// </summary>
    IEnumerator _UpdatePlayerScore(float _m_currentScore, float _m_targetScore)
    {
        if (_m_currentScore >= _m_targetScore)
        {
            if (_gameAssets != null)
            {

                _mGameMngr.LevelComplete();
            }
        }
        yield return 0;
    }

    public void _UpdateHealth(int _m_currentHealth, int _m_initialHealth)
    {
        // Shows health as "current / initial"; for example, 40 and 100 give "40 / 100".
        _mHealthText.text = _m_currentHealth.ToString() + " / " + _m_initialHealth.ToString();
    }

    public void _UpdateNitrus(int _m_currentNitrus, int _m_initialNitrus)
    {
        _mnitrusText.text = _m_currentNitrus.ToString() + " / " + _m_initialNitrus.ToString();
    }

    public void _SetResultScore(int _scorePercentage)
    {

        _resultScoreText.text = _scorePercentage.ToString();

    }

    public void _SetResultTime(float _time)
    {

        // Formats seconds as mm:ss; for example, 125.7 gives "02:05". Minutes above 99 print three
        // digits.
        _mResultTime.text = Mathf.Floor(_time / 60).ToString("00") + ":" + Mathf.Floor(_time % 60).ToString("00");
        
    }

    public void _SetBestScore(float _bestScore, int _resultBestScore)
    {
        _mResultBestScore.text = _bestScore.ToString() + " / " + _resultBestScore.ToString();
    }

    public void _SetBestTime(float _bestTime, int _bestLap)
    {
        _mResultBestTime.text = Mathf.Floor(_bestTime / 60).ToString("00") + ":" + Mathf.Floor(_bestTime % 60).ToString("00") + " / ";

       // save data for best lap and time
        if (!PlayerPrefs.HasKey("_TotalTime") || PlayerPrefs.GetFloat("_TotalTime")> _bestTime || PlayerPrefs.GetFloat("_TotalLap") < _bestLap){
            print("before Saving : " + PlayerPrefs.GetFloat("_TotalTime") + "-" + PlayerPrefs.GetFloat("_TotalLap"));
            PlayerPrefs.SetFloat("_TotalTime",_bestTime);
            PlayerPrefs.SetFloat("_TotalLap",_bestLap);
            
        }
        print("Best Total Time : " + _bestTime + "Best Total Lap : " + _bestLap);
    }

    
    public void _levelFailed()
    {
        // Only shows the failure label; it does not hide it again.
        _levelFailedText.gameObject.SetActive(true);
    }
    


}
