using UnityEngine;

/// <summary>
/// Flies the camera at 10 units per second toward the current pointsUp entry, advancing to the next
/// one, with wraparound, once within 5 units.
/// </summary>
public class MenuCamera : MonoBehaviour
{

    public Transform[] pointsUp;
    public Transform[] pointsDown;

    int curPoint = 0;

    void FixedUpdate()
    {
		transform.position = transform.position + (pointsUp[curPoint].position-transform.position).normalized*Time.deltaTime * 10;
    }

    void LateUpdate()
    {
        
        if ( Vector3.Distance(transform.position, pointsUp[curPoint].position) < 5 )
        { 
			curPoint = curPoint + 1 >= pointsUp.Length ? 0 : curPoint + 1;
        }
    }

}
