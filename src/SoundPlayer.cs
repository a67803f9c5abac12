using System.Collections.Generic;
using UnityEngine;

public static class SoundPlayer
{
	private static List<AudioSource> paused = new List<AudioSource>();

	/// <summary>
	/// Off pauses every playing looping source; on plays again the ones it paused.
	/// </summary>
	public static void TurnLoopSoundsOn(bool on)
	{
		if (on)
		{
			foreach (AudioSource source in paused)
			{
				if (source)
				{
					source.Play();
				}
			}
			paused.Clear();
			return;
		}
		foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
		{
			if (source.loop && source.isPlaying)
			{
				source.Pause();
				paused.Add(source);
			}
		}
	}
}
