using UnityEngine;

// Place the script in the Camera-Control group in the component menu
[AddComponentMenu("Camera-Control/Smooth Follow2D")]

public class SmoothFollow2D : MonoBehaviour
{

	public Transform target;

	public float damperX, damperY;

	float  curVelX;
	float  curVelY;


	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void FixedUpdate()
	{

		// x and y follow with separate damping times while z is left unchanged; velocity state
		// lives in curVelX and curVelY.
		transform.position =
			new Vector3(Mathf.SmoothDamp(transform.position.x, target.position.x, ref curVelX, damperX),
					    Mathf.SmoothDamp(transform.position.y, target.position.y, ref curVelY, damperY),
						transform.position.z);


	}
}
