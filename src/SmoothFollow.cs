using UnityEngine;

// Place the script in the Camera-Control group in the component menu
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{

	// The target we are following
	public Transform Target;
	// The distance in the x-z plane to the target
	public float Distance = 10.0f;
	// the height we want the camera to be above the target
	public float Height = 5.0f;
	// How much we damp the height and the rotation
	public float HeightDamping = 2f;
	public float RotationDamping = 3f;

    #region MonoBehaviour Functions

    void Start()
    {
    }

	// Update is called once per frame
	void LateUpdate()
	{

		// Early out if we don't have a target
		if (Target == null)
			return;

		// Calculate the current rotation angles
		float wantedRotationAngle = Target.eulerAngles.y;
		// Height and yaw are damped separately, while horizontal position follows the target
		// exactly with no lag.
		float wantedHeight = Target.position.y + Height;

		float currentRotationAngle = transform.eulerAngles.y;
		// Current yaw and height come from the camera itself, so the damping carries over from
		// frame to frame.
		float currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, RotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, HeightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position += Target.position - transform.position;
		// First snaps onto the target, then steps Distance back along the damped yaw.
		transform.position -= currentRotation * Vector3.forward * Distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		// Always look at the target
        transform.LookAt(Target);
    }

    #endregion
    
}
