using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class TextBlinker : MonoBehaviour
{
    /// <summary>
    /// Text to draw.
    /// </summary>
    public string Text;

    /// <summary>
    /// Text position.
    /// </summary>
    public Rect TextRect;

    /// <summary>
    /// Text style.
    /// </summary>
    public GUIStyle Style;

    /// <summary>
    /// Text disapear speed.
    /// </summary>
    public float Speed;
    #region MonoBehaviour Functions

    // Use this for initialization
    void Start()
    {



    }

    // Update is called once per frame
    void Update()
    {
        if(Style != null){
            // Fades alpha by Speed per second, then destroys the object once it is fully
            // transparent.
            if (Style.normal.textColor.a > 0)
            {
                Style.normal.textColor = new Color(
                    Style.normal.textColor.r,
                    Style.normal.textColor.g,
                    Style.normal.textColor.b,
                    Style.normal.textColor.a - Speed * Time.deltaTime);
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }

    void OnGUI()
    {
        // Check if blinker is correct.
        if(Style != null){

            // Draw text.
            GUI.Label(TextRect, Text, Style);
        }
    }

    #endregion
}
