using UnityEngine;

/// <summary>
/// A vehicle's details as vehicleSelection shows them, and its price in balance.
/// </summary>
public class vehicleSelectionInfoDetailsData : MonoBehaviour {
	public string Carname;
	public string GearType;
	public string DriveMode;
	public string Desription;
	public string carBalance;
	public float balance;
}
