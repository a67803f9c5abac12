/*
 * Spawns passenger prefabs at random spawn points and, each frame the train is stopped, re-aims
 * every passenger at GetNearestDoor.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Station : MonoBehaviour
{
	public PassangerController passangerPrefab;
	public Transform[] spawnPoints;
	public int maxPasssangersCount;
	public int currentPassangersCount;
	
	private List<PassangerController> passangers;
	
	private void Start()
	{
	}
	
	private void Update()
	{
		// The passenger list is created only by SpawnPassangers, so that must run before the train
		// stops.
		if (GameController.Instance.IsTrainStopped)
		{
			foreach (PassangerController p in passangers)
			{
				p.target = GetNearestDoor();
			}
		}
	}
	
	public void SpawnPassangers()
	{
		passangers = new List<PassangerController>();
		for (int i = 0; i < currentPassangersCount; i++)
		{
			PassangerController p = (PassangerController)Instantiate(
				passangerPrefab,
				spawnPoints[Random.Range(0, spawnPoints.Length)].position,
				Quaternion.identity
			);
			passangers.Add(p);
		}
	}
}
