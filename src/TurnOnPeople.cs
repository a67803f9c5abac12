/*
 * Adds a component whose only method, Start, is empty.
 */
using UnityEngine;

public class TurnOnPeople : MonoBehaviour
{
	void Start()
	{
	}
}
