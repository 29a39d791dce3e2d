using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parking-accuracy display. ParkingTrigger shows it while the car is in the spot and sets
/// parkAccuracy, which reads 1 when the car is as near as parking needs.
/// </summary>
public class ParkingAcurate : MonoBehaviour {
	public static ParkingAcurate manager;
	public Text accuracyText;
	public float parkAccuracy;

	void Awake(){
		manager = this;
	}

	public void toggleVisible(bool visible){
		accuracyText.gameObject.SetActive(visible);
	}

	public void showAccuracy(){
		accuracyText.text = "ACCURACY : " + (int)(Mathf.Clamp(parkAccuracy,0f,1f)*100) + "%";
	}
}
