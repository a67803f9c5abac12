using UnityEngine;

/// <summary>
/// Main menu of the level "menu"; also holds the level unlock settings.
/// </summary>
public class NMenu : MonoBehaviour
{
	public static NMenu Instance;

	public static bool LockedLevels = true;
	public static bool AutoUnlock = true;

	/// <summary>
	/// Kept in PlayerPrefs, so an unlocked level stays unlocked in later runs.
	/// </summary>
	public static void UnlockLevel(int level)
	{
		PlayerPrefs.SetInt("Level" + level + "Unlocked", 1);
		PlayerPrefs.Save();
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// A level's menu leaves the time scale at 0 when it loads this level.
		Time.timeScale = 1;
	}
}
