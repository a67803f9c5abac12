using UnityEngine;

/// <summary>
/// Spins the object about RotateVector at Speed degrees per second, pivoting on its renderer's
/// bounds center when BoundsCenterMode is set, else on its own position.
/// </summary>
public class RotatorScript : MonoBehaviour
{
    public bool BoundsCenterMode;
    public float Speed = 1.0f;
    public Vector3 RotateVector = new Vector3(0.0f, 1.0f, 0.0f);
	
	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
        if ( BoundsCenterMode )
        {
            transform.RotateAround(renderer.bounds.center, RotateVector, Speed * Time.deltaTime);
        }
        else
        {
            transform.RotateAround(transform.position, RotateVector, Speed * Time.deltaTime);
        }
	}
}
