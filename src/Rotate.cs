using UnityEngine;

/// <summary>
/// Draws a dial needle rotated between minAngle and maxAngle from currentValue, in edit mode too.
/// </summary>
[ExecuteInEditMode]
public class Rotate : MonoBehaviour
{
    // Value from 0 to 1 to set where the rotating object must be.
    public float currentValue = 0.0f;

    // Rotating object min and max angle values.
    public float minAngle;
    public float maxAngle;

    // Main rect for background and rotating object.
    public Rect mainRect;

    // Background image rect.
    public Rect backgroundRect;

    // Main texture rotate.
    public Texture rotatingObjectTexture;

    // Background texture.
    public Texture2D backgroundTexture;

    // Offset for rotate.
    public Vector2 rotateOffset;

    // Center rotate position.
    private Vector3 centerRotateOfGUI;

    #region MonoBehaviour Functions

    void OnGUI()
    {
        // Set center for rotation.
        centerRotateOfGUI.x = mainRect.x + mainRect.width / 2 + rotateOffset.x;
        // The pivot is the centre of mainRect shifted by rotateOffset.
        centerRotateOfGUI.y = mainRect.y + mainRect.height / 2 + rotateOffset.y;

        // Draw background image.
        GUI.DrawTexture(backgroundRect, backgroundTexture);

         // Check valuse.
        if (currentValue >= 0.0f && currentValue <= 1.0f)
        {
            // Savw rotation matrix.
            Matrix4x4 beginMatrix = GUI.matrix;

            // Calculate current angle.
            float finalAngle = (maxAngle - minAngle) * currentValue + minAngle;

            // Rotate matrix.
            GUIUtility.RotateAroundPivot(finalAngle, centerRotateOfGUI);

            // Draw rotating object.
            GUI.DrawTexture(mainRect, rotatingObjectTexture);

            // Return old matrix.
            GUI.matrix = beginMatrix;
        }
    }
    #endregion
}
