/*
 * Scales the object to pressedScale while pressed, then back to the scale captured in Awake on
 * release.
 */
using UnityEngine;

public class ButtonEventControl : MonoBehaviour
{
    public Vector3 pressedScale;

    private Vector3 startScale;

    void Awake()
    {
        startScale = transform.localScale;
    }

    public void OnPress()
    {
        transform.localScale = pressedScale;
    }

    public void OnRelease()
    {
        transform.localScale = startScale;
    }

}
