/*
 * Starts a looping crowd cheer, or with trigger set ends the loop so playback finishes.
 */
using UnityEngine;
public class SoundManager : MonoBehaviour {
	public AudioSource CrowdCheer;

	public void _CrowdCheer(bool trigger = false){
		CrowdCheer.loop = !trigger;
		if(CrowdCheer.isPlaying)
			return;
		if(!trigger)
			CrowdCheer.Play();
	}
}
