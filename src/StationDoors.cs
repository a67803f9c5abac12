using UnityEngine;

public partial class Station
{
	/// <summary>
	/// The train's door nearest to this station.
	/// </summary>
	public Transform GetNearestDoor()
	{
		return FindObjectOfType<TrainPassangersHolder>().GetTarget(transform.position);
	}
}
