/*
 * Returns the target Transform nearest a position.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainPassangersHolder : MonoBehaviour
{
	public int capacity;
	public int count;
	public List<Transform> targets;
	
	private void Start()
	{
	}
	
	public Transform GetTarget(Vector3 pos)
	{
		Utils.TransformPlayerDistanceCompararer compararer = new Utils.TransformPlayerDistanceCompararer(pos);
		// Sorts the shared list in place, so its order changes with each call; an empty list
		// throws.
		targets.Sort(compararer);
		return targets[0];
	}
}
