// Stand-in for the ad service: no ads are shown; it logs what it is asked.
using UnityEngine;

namespace MyNamespace
{
	public class AD : MonoBehaviour
	{
		public void RequestInterstitial() { Debug.Log("AD: interstitial requested"); }
		public void ShowInterstitial() { Debug.Log("AD: interstitial asked for, none shown"); }
	}
}
