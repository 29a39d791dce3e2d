using UnityEngine;

/// <summary>
/// The shake that LookAt composes after its look rotation while targetRotation.x is nonzero.
/// </summary>
public class CameraShake : MonoBehaviour {
	public Quaternion targetRotation;
}
