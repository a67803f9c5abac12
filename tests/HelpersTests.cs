/*
 * Checks a set of small game helpers on a fresh engine: station spawning and door lookup, the game
 * controller created on demand, stats kept in settings, analytics that need a tracker, geometry
 * and random utilities, and path lookups through XML nodes. Each fact builds its own objects with
 * Add and reads the results straight back, so none of them needs a loaded level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HelpersTests : EngineTest
{
	[Fact]
	public void StationSpawnsPassengersAndFindsTheNearestDoor()
	{
		Station station = Add<Station>(0, 0, 0);
		// The prefab sits at y 50, away from every spawn point, and is filtered out by reference
		// below, so only its copies are counted.
		station.passangerPrefab = Add<PassangerController>(0, 50, 0);
		station.spawnPoints = new[] { Add<Rigidbody>(1, 0, 0).transform, Add<Rigidbody>(2, 0, 0).transform };
		// Three passengers over two spawn points means at least one point is used twice; each copy
		// must sit exactly on one of them.
		station.currentPassangersCount = 3;
		TrainPassangersHolder holder = Add<TrainPassangersHolder>();
		holder.targets = new List<Transform> { Add<Rigidbody>(9, 0, 0).transform, Add<Rigidbody>(3, 0, 0).transform };
		station.SpawnPassangers();
		PassangerController[] spawned = Object.FindObjectsOfType<PassangerController>().Where(p => p != station.passangerPrefab).ToArray();
		Assert.Equal(3, spawned.Length);
		Assert.All(spawned, p => Assert.Contains(p.transform.position, station.spawnPoints.Select(s => s.position)));
		// Targets at x 9 and x 3 around a station at the origin: the one at distance 3 is picked.
		Assert.Equal(3, station.GetNearestDoor().position.x);
		Add<TrainPassangersHolder>().targets = new List<Transform> { Add<Rigidbody>(100, 0, 0).transform, Add<Rigidbody>(-1, 0, 0).transform };
		// Once a second holder exists, its target at x -1, at distance 1, beats the earlier 3.
		Assert.Equal(-1, station.GetNearestDoor().position.x);
		GameController controller = GameController.Instance;
		Assert.Equal("_GameController", controller.name);
		// The controller is created on demand under that name, and the same object is still
		// returned after a frame.
		Frames(1);
		Assert.Same(controller, GameController.Instance);
	}

	[Fact]
	public void TotalPassengersAreKeptAcrossRuns()
	{
		Stats.TotalPassangers = 12;
		// Reload rereads the prefs file, so the total must already have been written to it.
		PlayerPrefs.Reload();
		Assert.Equal(12, Stats.TotalPassangers);
	}

	[Fact]
	public void AnalyticsReachTheTrackerOnlyWhenOneExists()
	{
		SafeAnalytics.LevelWin("level1", "Standard");
		Assert.Empty(Debug.Lines);
		Add<AMAnalytics.EventManager>();
		SafeAnalytics.LevelWin("level1", "Standard");
		Assert.Equal(new[] { "analytics: LevelWin level1 Standard" }, Debug.Lines);
	}

	[Fact]
	public void HelpersMakeEmptiesCurvesOrdersAndRandomPicks()
	{
		Transform parent = Add<Rigidbody>(4, 0, 0).transform;
		GameObject empty = Utils.CreateEmpty(parent);
		// The empty takes its parent's name plus "_t": the parent made by Add<Rigidbody> is named
		// "Rigidbody".
		Assert.Equal("Rigidbody_t", empty.name);
		Assert.Equal(parent, empty.transform.parent);
		Assert.Equal(parent.position, empty.transform.position);
		Assert.Null(empty.renderer ?? (Component)empty.GetComponent<Collider>() ?? empty.GetComponent<MeshFilter>());
		Vector3 p1 = new Vector3(1, 0, 0), p2 = new Vector3(2, 1, 0);
		Assert.Equal(p1, Utils.CatmullRom(Vector3.zero, p1, p2, Vector3.one, 0));
		Assert.Equal(p2, Utils.CatmullRom(Vector3.zero, p1, p2, Vector3.one, 1));
		List<Transform> list = new List<Transform> { empty.transform, Add<Rigidbody>(0, 0, 0).transform };
		list.Sort(new Utils.TransformPlayerDistanceCompararer(Vector3.zero));
		Assert.Equal(0, list[0].position.x);
		// Fifty draws from two entries should hit both, for the array overload and the list
		// overload.
		Assert.Equal(2, Enumerable.Range(0, 50).Select(i => list.ToArray().Rnd()).Distinct().Count());
		Assert.Equal(2, Enumerable.Range(0, 50).Select(i => list.Rnd()).Distinct().Count());
		RandomFactory factory = new RandomFactory { Objects = new[] { empty } };
		// An index of -1 gives null rather than an exception, and an empty array also gives null
		// from GetRandom.
		Assert.Null(factory.Get(-1));
		Assert.Same(empty, factory.GetRandom());
		factory.Objects = new GameObject[0];
		Assert.Null(factory.GetRandom());
	}

	[Fact]
	public void PathsWalkKeysAndListEntries()
	{
		XMLNode root = new XMLNode(), first = new XMLNode(), second = new XMLNode();
		XMLNodeList list = new XMLNodeList();
		list.Push(first);
		// Push returns the new count of the list.
		Assert.Equal(2, list.Push(second));
		root["a"] = list;
		first["b"] = "x";
		second["c"] = first;
		// Paths split on '>', and a numeric segment indexes into a node list: "a>0>b" is key b of
		// entry 0 of list a.
		Assert.Equal("x", root.GetValue("a>0>b"));
		Assert.Same(first, root.GetNode("a>1>c"));
		Assert.Same(list, root.GetNodeList("a"));
		Assert.Same(second, list.Pop());
		Assert.Single(list);
	}
}
