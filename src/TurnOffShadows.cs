/*
 * Disables shadows of the Light on this object when running on Android.
 */
using UnityEngine;

public class TurnOffShadows : MonoBehaviour
{
	void Awake()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			gameObject.GetComponent<Light>().shadows = LightShadows.None;
		}
	}
	
	void Update()
	{
	}
}
