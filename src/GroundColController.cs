using UnityEngine;

/// <summary>
/// When a Player-tagged collider enters, enables GroundCol unless this trigger is a disabler.
/// </summary>
public class GroundColController : MonoBehaviour
{
    public Collider GroundCol;
    public bool isDisabler;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GroundCol.enabled = !isDisabler;
        }
    }
}
