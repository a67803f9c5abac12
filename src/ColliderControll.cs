using UnityEngine;

/// <summary>
/// Disables the other collider while anything stays inside this trigger, and re-enables it on exit.
/// </summary>
public class ColliderControll : MonoBehaviour
{
    public Collider other;
    void OnTriggerEnter(Collider col)
    {
        other.enabled=false;
        
    }
    void OnTriggerExit(Collider col)
    {
        other.enabled = true;

    }
    void OnTriggerStay()
    {
        other.enabled = false;
    }
}
