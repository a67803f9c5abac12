using UnityEngine;

/// <summary>
/// Counts collisions with objects carrying ObjectTag. Start records how many tagged objects exist,
/// and each hit spawns the optional Explosion at the object's pose, increments CurrentCount and
/// destroys the object.
/// </summary>
public class Collectioner : MonoBehaviour
{
    public GameObject Explosion;
    public string ObjectTag;
    public bool ShowInfo;

    public int TotalCount;
    public int CurrentCount;

    // Use this for initialization
    void Start()
    {

        TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == ObjectTag)
        {
            if (Explosion != null)
            {
                Instantiate(Explosion, other.transform.position, other.transform.rotation);
            }
            CurrentCount++;

            Destroy(other.gameObject);

        }
    }
}
