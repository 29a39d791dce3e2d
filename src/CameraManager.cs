/*
 * Passes a player target and camera switch requests to an RCC_Camera.
 */
using UnityEngine;

[System.Serializable]
public class CameraManager
{
    public RCC_Camera rrcCam;

    public void SetCamTarget(GameObject Player)
    {
        rrcCam.SetPlayerCar(Player);
    }

    public void SetCamNum()
    {
        rrcCam.ChangeCamera();
    }
}
