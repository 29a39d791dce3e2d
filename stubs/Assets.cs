// Stand-ins for the assets that the game's scripts call: the vehicle physics kit's camera, car controller,
// AI controller and on-screen buttons, the rope, and the loading screen. They keep what they are told;
// no car is driven and no rope is simulated.
using UnityEngine;
using UnityEngine.SceneManagement;

public class RCC_Camera : MonoBehaviour
{
	public GameObject playerCar;
	public int cameraMode;
	public void SetPlayerCar(GameObject player) { playerCar = player; }
	public void ChangeCamera() { cameraMode++; }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool engineRunning = true;
	public void KillEngine() { engineRunning = false; }
}

public class RCC_AICarController : MonoBehaviour { }

public class RCC_MobileButtons : MonoBehaviour
{
	public int controller;
	public void ChangeController(int index) { controller = index; }
}

public class UltimateRope : MonoBehaviour
{
	public float LinkJointBreakForce = Mathf.Infinity, LinkJointBreakTorque = Mathf.Infinity;
}

/// <summary>Stand-in for the loading screen: it loads the scene of that name.</summary>
public class bl_SceneLoader : MonoBehaviour
{
	public void LoadLevel(string sceneName)
	{
		Debug.Log("Loading scene " + sceneName);
		SceneManager.LoadScene(sceneName);
	}
}
