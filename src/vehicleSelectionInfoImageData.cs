using UnityEngine;

/// <summary>
/// The picture that vehicleSelection shows for a vehicle.
/// </summary>
public class vehicleSelectionInfoImageData : MonoBehaviour {
	public Sprite TargetImage;
}
