using System;

/// <summary>
/// One vehicle's speed, power and price as vehicleSelection.Activepack shows them.
/// </summary>
[Serializable]
public class vehicleList {
	public string speed;
	public string power;
	public string price;
}
