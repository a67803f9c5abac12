using UnityEngine;

/// <summary>
/// Marks the locomotive's game as finished when this trigger touches a Ground-tagged collider.
/// </summary>
public class GroundControl : MonoBehaviour
{
    public Transform CenterOfMass;
    public Locomotive loc;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Ground")
        {
            loc.gameIsFinish = true;
        }
    }
}
