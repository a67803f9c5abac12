/*
 * Shows a score label that floats upward and destroys itself after Lifetime seconds. A plus sign
 * is added only for positive values. Start passes Scores to the first child's ScoresTextScript.
 * Only an object with children moves and expires, so a child rides along with its parent.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class ScoresTextScript : MonoBehaviour
{
    public float Speed;
    public float Lifetime;
    public int Scores;
    private float currentLifetime;

    // Use this for initialization
    void Start()
    {


        if (transform.childCount > 0)
        {
            ScoresTextScript str = transform.GetChild(0).GetComponent<ScoresTextScript>();
            str.Scores = Scores;
        }


        currentLifetime = 0;

        string ScoresString = string.Empty;

        if (Scores > 0)
        {
            ScoresString += "+";
        }

        ScoresString += Scores.ToString();

        GetComponent<GUIText>().text = ScoresString;

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.childCount > 0)
        {
            if (currentLifetime > Lifetime)
            {
                Destroy(this);
                Destroy(this.gameObject);
            }
            else
            {
                currentLifetime += Time.deltaTime;

                transform.position += new Vector3(0, Speed * Time.deltaTime, 0.0f);
            }
        }    
    }
}
