using System.IO;
using UnityEngine;
using Xunit;

// The engine is one shared state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine, fresh settings and the start's levels.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		Engine.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "train-tests.prefs");
		File.Delete(PlayerPrefs.path);
		PlayerPrefs.Reload();
		NMenu.LockedLevels = NMenu.AutoUnlock = true;
		AMConfigsParser.AMBuildParamsInside.hasBanner = true;
		Localizator.defaultLanguage = SystemLanguage.English;
		Engine.Levels = new[] { "menu", "level1", "level2" };
		Engine.LayOut = Levels.LayOut;
	}

	protected static void Frames(int n, float dt = 0.02f)
	{
		for (int i = 0; i < n; i++)
		{
			Engine.Frame(dt);
		}
	}

	protected static T Add<T>(float x = 0, float y = 0, float z = 0, string tag = "Untagged") where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.position = new Vector3(x, y, z);
		go.tag = tag;
		return go.AddComponent<T>();
	}

	protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	protected static void Tap(float x, float y)
	{
		Input.AddTouch(x, y);
		Engine.Frame(0.02f);
	}
}
