using UnityEngine;

public class AnimationComplete : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Public so an animation event can call it by name. It only logs.
    /// </summary>
    public void animComplete()
    {
        Debug.Log("Animation complete do ur event");
    }
}
