/*
 * Each frame, points MainCam along the direction from this object to target, combined with this
 * object's CameraShake rotation when that is set; nothing happens without a target.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform target;
    public Transform MainCam;

    void Update()
    {
        if (target == null)
            return;

        Vector3 relativePos = target.position - transform.position;

        // the second argument, upwards, defaults to Vector3.up
        Quaternion rotation = Quaternion.LookRotation(relativePos);

        if (GetComponent<CameraShake>().targetRotation.x != 0)
            rotation *= GetComponent<CameraShake>().targetRotation;

        MainCam.rotation = rotation;
    }
}
