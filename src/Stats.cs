/*
 * Persists the total passenger count in PlayerPrefs, saving on each set, default 0.
 */
using UnityEngine;

public static class Stats
{
	public static int TotalPassangers
	{
		get { return PlayerPrefs.GetInt("TotalPassangers", 0); }
		set { PlayerPrefs.SetInt("TotalPassangers", value); PlayerPrefs.Save(); }
	}
}
