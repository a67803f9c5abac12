/*
 * Keeps a quadratic Bezier arc from startPos to targetPos, with its control point raised above the
 * midpoint, and can show the arc as a row of preview spheres. Start resolves the endpoints from
 * the optional start and target transforms, builds the curve and may spawn the spheres. Update
 * rebuilds the curve when either endpoint moves and, while the preview is on, lays the spheres
 * along it. HidePreview uses the sphere array, which exists only after ShowPreview or a Start with
 * displayPreview set.
 */
using UnityEngine;


public class SplineMove : MonoBehaviour
{
    public Transform start;
    public Vector3 startPos;
    public Transform target;
    public Vector3 targetPos;
    public int SpheresCount;
    private Vector3 targetLastPosition;
    Vector3 center;
    public Bezier3 curve;
    float timer;
    bool isPreviewEnabled;
    public GameObject spherePrefab;
    GameObject[] spheres;
    public bool displayPreview;



    void Start()
    {
        // Scenes from build index 5 onward use 40 spheres, overriding the inspector value.
        if (Application.loadedLevel >= 5)
        {
            SpheresCount = 40;
        }

        if (start != null)
        {
            startPos = start.position;
        }
        else
        {
            // Without a start transform, a zero startPos counts as unset and falls back to this
            // object's position.
            if (startPos == Vector3.zero)
            {
                startPos = transform.position;
            }
        }

        if(target != null)
        {
            targetPos = target.position;
        }
        
        changeBezier();

        if (displayPreview == false)
        {
            isPreviewEnabled = false;
        }
        else
        {
            spheres = new GameObject[SpheresCount];

            for (int i = 0; i < SpheresCount; i++)
            {
                // Spheres are parked far off until a preview places them.
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
            }
        }

        if (target != null)
        {
            targetLastPosition = target.position;
        }
        else
        {
            targetLastPosition = targetPos;
        }
    }


    void Update()
    {
        if (target != null)
        {
            targetPos = target.position;
        }

        if (start != null)
        {
            if (start.position != startPos)
            {
                startPos = start.position;
                changeBezier();
            }
        }

        // targetLastPosition is refreshed only while the preview is on. With the preview off, a
        // moved target rebuilds the curve every frame.
        if (targetPos != targetLastPosition)
        {
            changeBezier();

        }

        if (isPreviewEnabled)
        {
            // Spheres follow the curve every frame while the preview is shown.
            for (int i = 0; i < spheres.Length; i++)
            {
                // With 40 spheres t = i*0.1/4, running from 0 to 0.975.
                spheres[i].transform.position = curve.GetPoint(i*0.1f/(spheres.Length/10f));
            }
            if (target != null)
            {
                targetLastPosition = target.position;
            }
            else
            {
                targetLastPosition = targetPos;
            }
        }
    }

    void changeBezier()
    {
        // The control point lies halfway along the line from this object to the target, raised by
        // half that distance. From (0,0,0) to (10,0,0) it is (5,5,0).
        Vector3 baseLine = targetPos - transform.position;
        Vector3 midpoint = Vector3.MoveTowards(transform.position, targetPos, baseLine.magnitude / 2);
        center = midpoint + Vector3.up * baseLine.magnitude / 2;

        curve = new Bezier3(startPos, center, targetPos);
    }

    public void ShowPreview()
    {
        if (spheres == null)
        {
            spheres = new GameObject[SpheresCount];

            for (int i = 0; i < SpheresCount; i++)
            {
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
            }
        }
        isPreviewEnabled = true;
    }

    /// <summary>
    /// Parks the spheres instead of destroying them, so ShowPreview can reuse them.
    /// </summary>
    public void HidePreview()
    {
        isPreviewEnabled = false;
        for (int i = 0; i < spheres.Length; i++)
        {
            spheres[i].transform.position = new Vector3(-9999, -9999, -9999);
        }
    }
}


/// <summary>
/// Quadratic Bezier curve through a and c, with b as its control point.
/// </summary>
public class Bezier3
{
    public Vector3 a;
    public Vector3 b;
    public Vector3 c;

    public Bezier3(Vector3 a, Vector3 b, Vector3 c)
    {
        this.a = a;
        this.b = b;
        this.c = c;
    }

    public virtual Vector3 GetPoint(float t)
    {
        // The weights (1-t)^2, 2t(1-t) and t^2 sum to 1. At t 0 the point is a, at t 1 it is c,
        // and at t 0.5 it is a/4 + b/2 + c/4.
        float r = 1f - t;
        float fr2 = r * r;
        float fr2t = 2f * t * r;
        float t2 = t * t;

        // Sum while avoiding any more allocations/memory churn.
        return new Vector3(
            a.x * fr2 + b.x * fr2t + c.x * t2,
            a.y * fr2 + b.y * fr2t + c.y * t2,
            a.z * fr2 + b.z * fr2t + c.z * t2);
    }
}
