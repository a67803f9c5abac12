/*
 * Plays a one-shot wobble around the local z axis. Rotate enables it, resets the mode to 1 and
 * vibrates the handheld device. Update then tilts the object one way past Angle, back the other
 * way past Angle, settles it toward zero and switches itself off.
 */
using UnityEngine;

/// <summary>
/// Camera rotator.
/// </summary>
public class CameraRotator : MonoBehaviour
{
    private bool enable;
    private int mode;

    public float Speed = 0.5f;
    public float Angle = 2f;
    public float Treshold = 1f;

    #region MonoBehaviour Functions

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!enable)
        {
            return;
        }

        Vector3 axis = new Vector3(0, 0, 1);
        // Euler z wraps to just under 360 for negative tilts. With Angle 2, mode 1 ends once z
        // falls under 358, and mode 2 ends once z rises above 2 while staying below 180.
        switch(mode)
        {
            case 1:
                transform.Rotate(axis, -this.Speed * Time.deltaTime);
                if(transform.rotation.eulerAngles.z < (360f - Angle))
                {
                    mode = 2;
                }
                break;
            case 2:
                transform.Rotate(axis, this.Speed * Time.deltaTime);
                if (transform.rotation.eulerAngles.z < 180f)
                {
                    if (transform.rotation.eulerAngles.z > Angle)
                    {
                        mode = 3;
                    }
                }
                break;
            case 3:
                if (transform.rotation.eulerAngles.z > 0 && transform.rotation.eulerAngles.z < 180f)
                {
                    transform.Rotate(axis, -this.Speed * Time.deltaTime);
                } else
                {
                    // Settling stops once z leaves the range above 0 and below 180.
                    mode = 4;
                }
                break;
            case 4:
                enable = false;
                break;
        }
    }

    #endregion

    #region Other Functions

    /// <summary>
    /// Calling this mid-wobble restarts from mode 1 at the current tilt.
    /// </summary>
    public void Rotate()
    {
        enable = true;
        mode = 1;

        Handheld.Vibrate();
    }
    #endregion
    
}
