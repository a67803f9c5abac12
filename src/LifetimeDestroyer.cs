using UnityEngine;

/// <summary>
/// Destroys its game object once accumulated frame time exceeds LifeTime seconds.
/// </summary>
public class LifetimeDestroyer : MonoBehaviour
{
    public float LifeTime;
    private float timer = 0;

    void Update()
    {
        if (timer > LifeTime)
        {
            Destroy(gameObject);
        }
        else
        {
            timer += Time.deltaTime;
        }
    }
}
