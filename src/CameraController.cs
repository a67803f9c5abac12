/*
 * Drives the train camera and the on-screen controls. In third person, LateUpdate orbits the
 * camera around tp from mouse or first-touch drags that start away from the sliders and the camera
 * button. In first person, the camera snaps to fp and the cabin mesh is shown instead of the
 * locomotive. OnGUI draws the camera toggle, two sliders that write maxSpeedMult and brake into
 * the Locomotive, and boost and reverse toggles. The fpOnly flag, set from Locomotive triggers,
 * forces first person every frame and hides the toggle.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    Rect switchCameraButtonRect;
    Rect sliderAccelRect;
    Rect sliderBrakeRect;
    Rect reversButtonRect;
    Rect boostButtonRect;
    public Texture2D switchCameraButtonTexture;
    GUIStyle style;

    public Transform tp;
    public Transform fp;
    public MeshRenderer loco;
    public MeshRenderer kabina;
    /// <summary>
    /// While this is true, LateUpdate skips the orbit, so the camera keeps the pose that
    /// ToFirstPerson copied from fp.
    /// </summary>
    bool isFirstPerson = false;

    public float distance = 10.0f;

    public GUIStyle sliderAccel;
    public GUIStyle thumbAccel;
    public GUIStyle sliderBrake;
    public GUIStyle thumbBrake;
    public GUIStyle textStyle;
    public GUIStyle boostEnabled;
    public GUIStyle boostDisabled;
    public GUIStyle reversEnabled;
    public GUIStyle reversDisabled;
	public Locomotive locomotive;

    public bool fpOnly = false;

    private float xSpeed = 250.0f;
    private float ySpeed = 120.0f;

    private float yMinLimit = 10f;
    private float yMaxLimit = 80f;

    private float x = 0.0f;
    private float y = 0.0f;

    private Transform tform;

    void Start()
    {
        tform = transform;

		x = tform.eulerAngles.y;
		y = tform.eulerAngles.x;

        float w = Screen.width * 0.05f;
        float h = Screen.height * 0.4f;
        // The button side is an eighth of the smaller screen side. Sliders are 5% of the screen
        // wide and 40% tall, with thumbs a tenth of the slider height.
        float d = Mathf.Min(Screen.width, Screen.height) / 8f;
        switchCameraButtonRect = new Rect(Screen.width - d, d * 2, d, d);
        style = new GUIStyle();
        sliderAccelRect = new Rect(Screen.width * 0.1f, Screen.height * 0.35f, w, h);
        sliderBrakeRect = new Rect(Screen.width * 0.85f, Screen.height * 0.35f, w, h);
        reversButtonRect = new Rect(Screen.width * 0.1f, Screen.height * 0.1f, d, d);
        boostButtonRect = new Rect(Screen.width * 0.2f, Screen.height * 0.1f, d, d);

        thumbAccel.fixedWidth = w;
        thumbAccel.fixedHeight = h / 10;
        thumbBrake.fixedWidth = w;
        thumbBrake.fixedHeight = h / 10;
    }

    void LateUpdate()
    {
        if (!isFirstPerson) {
            // In the editor the mouse always drives the orbit; on a device only the first touch
            // does.
            if (Input.touchCount > 0 || Application.isEditor)
            {
                if (Application.isEditor)
                {
                    if (CheckGUIRects(new Vector2(Input.mousePosition.x, Input.mousePosition.y)))
                    {
                        x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                        y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                    }
                }
                else
                {
                    if (CheckGUIRects(Input.GetTouch(0).position))
                    {
                        x += Input.GetTouch(0).deltaPosition.x * xSpeed * 0.01f;
                        y -= Input.GetTouch(0).deltaPosition.y * ySpeed * 0.02f;
                    }
                }
                
                y = ClampAngle(y, yMinLimit, yMaxLimit);

            }
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // With pitch 30, yaw 0 and distance 10, the camera sits 5 units above tp and about 8.7
            // behind it.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + tp.position;

            tform.rotation = rotation;
            tform.position = position;
        }

        // This runs after the orbit code, so inside fpOnly zones the fp pose wins every frame.
        if (fpOnly) {
            ToFirstPerson();
        }
    }

    bool CheckGUIRects(Vector2 touchPosition)
    {
        // Input positions start at the bottom-left and GUI rects at the top-left, so y is flipped
        // before the tests.
        Vector2 p = new Vector2(touchPosition.x, Screen.height - touchPosition.y);
        return
            !sliderAccelRect.Contains(p) &&
            !sliderBrakeRect.Contains(p) &&
            !switchCameraButtonRect.Contains(p);
    }

    float ClampAngle(float angle, float min, float max)
    {
        // Unwraps at most one turn, then clamps. With limits 10 and 80, -5 becomes 10 and 95
        // becomes 80.
        if (angle < -360)
        {
            angle += 360;
        }

        if (angle > 360)
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }   

    void ToFirstPerson()
    {
        isFirstPerson = true;
        tform.position = fp.position;
        tform.rotation = fp.rotation;
        loco.enabled = false;
        kabina.enabled = true;
    }

    void ToThirdPerson()
    {
        isFirstPerson = false;
        // The next LateUpdate moves the camera back onto the orbit.
        loco.enabled = true;
        kabina.enabled = false;
    }

    void OnGUI()
    {
        if (!fpOnly)
        {
            if (GUI.Button(switchCameraButtonRect, switchCameraButtonTexture, style))
            {
                if (isFirstPerson)
                {
                    ToThirdPerson();
                }
                else
                {
                    ToFirstPerson();
                }
            }
        }
        // Sliders run from 1 at the top to 0 at the bottom. Locomotive applies drive force only
        // while brake is exactly 1.
        locomotive.maxSpeedMult = GUI.VerticalSlider(sliderAccelRect, locomotive.maxSpeedMult, 1, 0, sliderAccel, thumbAccel);
        locomotive.brake = GUI.VerticalSlider(sliderBrakeRect, locomotive.brake, 1, 0, sliderBrake, thumbBrake);

        if (locomotive.boost)
        {
            if ( GUI.Button(boostButtonRect, string.Empty, boostEnabled) )
            { 
                locomotive.boost = false;
            }
        }
        else
        {
            if ( GUI.Button(boostButtonRect, string.Empty, boostDisabled) )
            { 
                locomotive.boost = true;
            }
        }

        if (locomotive.revers)
        {
            if ( GUI.Button(reversButtonRect, string.Empty, reversEnabled) )
            { 
                locomotive.revers = false;
            }
        }
        else
        {
            if ( GUI.Button(reversButtonRect, string.Empty, reversDisabled) )
            { 
                locomotive.revers = true;
            }
        }
    }
}
