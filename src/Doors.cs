using UnityEngine;

/// <summary>
/// Slides two door panels apart along axis. Start records the closed local positions, and Update
/// places each panel by state, where 0 is shut and 1 is fully open.
/// </summary>
public class Doors : MonoBehaviour
{
    public Vector3 axis;
    public Transform left, right;
    Vector3 leftClosedPos, leftOpenPos;
    Vector3 rightClosedPos, rightOpenPos;

    [Range(0, 1)]
    public float state;

    void Start()
    {
        leftClosedPos = left.localPosition;
        leftOpenPos = leftClosedPos - axis;

        rightClosedPos = right.localPosition;
        rightOpenPos = rightClosedPos + axis;
    }

    void Update()
    {
        left.localPosition = Vector3.Lerp(leftClosedPos, leftOpenPos, state);
        right.localPosition = Vector3.Lerp(rightClosedPos, rightOpenPos, state);
    }
}
