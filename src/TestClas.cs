using UnityEngine;

/// <summary>
/// Only holds inspector references. It has no behaviour.
/// </summary>
public class TestClas : MonoBehaviour {

	public vehicleSelection _vehicleSelection;
    public levelSelection _levelSelection;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
