using UnityEngine;

public partial class Station
{
	/// <summary>
	/// The train's door nearest to this station, over all of its passenger holders.
	/// </summary>
	public Transform GetNearestDoor()
	{
		Utils.TransformPlayerDistanceCompararer compararer = new Utils.TransformPlayerDistanceCompararer(transform.position);
		Transform nearest = null;
		foreach (TrainPassangersHolder holder in FindObjectsOfType<TrainPassangersHolder>())
		{
			Transform door = holder.GetTarget(transform.position);
			if (nearest == null || compararer.Compare(door, nearest) < 0)
			{
				nearest = door;
			}
		}
		return nearest;
	}
}
