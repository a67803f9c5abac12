using UnityEngine;

public class WaterSimpleScript : MonoBehaviour
{
    private Renderer rend;
    public Vector2 offestValue;

    // Use this for initialization
    void Start()
    {
        rend = renderer;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Texture scroll runs at offestValue per physics step, so its speed depends on the fixed
        // timestep.
        rend.material.mainTextureOffset += offestValue;
    }
}
