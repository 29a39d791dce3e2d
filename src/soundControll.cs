/*
 * Sets the background-music volume, keeps its object across scene loads and exposes itself through
 * the static manager once Start runs. Awake reads "SoundActiveState", where 0 means on, and sets
 * the volume to 0.4 or 0 before any other script can call it. muteSound flips isMute and applies
 * either mute or active.
 */
using UnityEngine;

public class soundControll : MonoBehaviour {

	// Use this for initialization
	void Awake(){
		 _m_bgSound= PlayerPrefs.GetInt("SoundActiveState");

                if (_m_bgSound == 0 ) // enable
                {
                    isMute = false;
                    GetComponent<AudioSource>().volume = 0.4f;
                } else {
                    GetComponent<AudioSource>().volume = 0f;
                    isMute = true;
                }

        DontDestroyOnLoad(gameObject);
	}




	[HideInInspector]
	public static soundControll manager;
	public int _m_bgSound;
	public bool isMute;
	void Start () {
		manager = this;
		
	}
	
	public void mute(){
		GetComponent<AudioSource>().volume = 0;
	}

	public void active(){
		GetComponent<AudioSource>().volume = 0.4F;
	}

	public void muteSound(){
		isMute = !isMute;
        _m_bgSound= PlayerPrefs.GetInt("SoundActiveState");
		if(isMute){
			mute();
		} else {
			active();
		}

          PlayerPrefs.SetInt("SoundActiveState" , _m_bgSound);
	}
}
