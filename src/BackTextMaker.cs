using UnityEngine;

public class BackTextMaker : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        // The first child is a copy of this text in black, used as a backing behind it.
        transform.GetChild(0).guiText.text = guiText.text;
        transform.GetChild(0).guiText.fontSize = guiText.fontSize;
        transform.GetChild(0).guiText.color = Color.black;
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
