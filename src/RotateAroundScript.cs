using UnityEngine;

public class RotateAroundScript : MonoBehaviour
{
    public Transform RotatePoint;
    public float Speed = 1.0f;
    public Vector3 RotateVector = new Vector3(0.0f, 1.0f, 0.0f);
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Speed is in degrees per second around RotatePoint.
        transform.RotateAround(RotatePoint.position,RotateVector,Speed * Time.deltaTime);
    }
}
