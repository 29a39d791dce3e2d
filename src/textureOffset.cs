using UnityEngine;

public class textureOffset : MonoBehaviour
{
    public Renderer rend;
    public float scrollSpeed = 0.01f;
    // Use this for initialization
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        float offset = Time.time * scrollSpeed;
        // Negative x scrolls the main texture at scrollSpeed units per second.
        rend.material.SetTextureOffset("_MainTex", new Vector2(-offset, 0));
    }
}
