/*
 * Toggles a track switch between two positions when a Player-tagged collider enters its trigger or
 * when the on-screen button is pressed. Each toggle turns the arrow and this object about the
 * world up axis and swaps which of the two colliders is active.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public Transform arrow;

    public Collider collider1;
    public Collider collider2;

    public bool switched = false;

    public Texture2D switchArrowButtonTexture1;
    public Texture2D switchArrowButtonTexture2;
    Rect switchArrowButtonRect;
    GUIStyle style;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player")) {
            SwitchArrow();
        }
    }

    void Start()
    {
        // The button side is an eighth of the smaller screen side. On 1920x1080, d is 135, so the
        // button sits at the right edge, 405 pixels down.
        float d = Mathf.Min(Screen.width, Screen.height) / 8f;
        switchArrowButtonRect = new Rect(Screen.width - d, d * 3, d, d);

        style = new GUIStyle();
        collider1.enabled = true;
    }

    void SwitchArrow()
    {
        if (!switched) {
            // The angles are passed in radians: 7 degrees for the arrow and 45 for the switch. The
            // else branch applies the same amounts reversed, so two toggles restore the starting
            // pose.
            arrow.RotateAround(Vector3.up, -7 * Mathf.Deg2Rad);
            transform.RotateAround(Vector3.up, -45 * Mathf.Deg2Rad);
            collider1.enabled = false;
            collider2.enabled = true;
        } else {
            arrow.RotateAround(Vector3.up, 7 * Mathf.Deg2Rad);
            transform.RotateAround(Vector3.up, 45 * Mathf.Deg2Rad);
            collider1.enabled = true;
            collider2.enabled = false;
        }
        switched = !switched;
    }

    void OnGUI()
    {
        if (!switched) {
            if (GUI.Button(switchArrowButtonRect, switchArrowButtonTexture1, style)) {
                SwitchArrow();
            }
        } else {
            if (GUI.Button(switchArrowButtonRect, switchArrowButtonTexture2, style)) {
                SwitchArrow();
            }
        }
    }
}
