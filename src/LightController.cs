using UnityEngine;

public class LightController : MonoBehaviour
{
    Color baseColor;

    public bool toWhite;

    bool toBase;

    // Use this for initialization
    void Start()
    {
        // The light's starting colour is the colour it eases back to whenever toWhite is off.
        baseColor = light.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (toWhite)
        {
            // Lerping by deltaTime from the current colour gives an easing that slows as it nears
            // the target, never a fixed-length fade.
            light.color = Color.Lerp(light.color, Color.white, Time.deltaTime);
        }
        else
        {
            light.color = Color.Lerp(light.color, baseColor, Time.deltaTime);
        }
    }
}
