using UnityEngine;

/// <summary>
/// Music and sound switches, kept in PlayerPrefs and saved on every write; both are on until
/// turned off.
/// </summary>
public static class UserSettings
{
	public static event CustomCode.EmptyEventHandler SoundChanged;

	public static bool MusicEnabled
	{
		get { return PlayerPrefs.GetInt("MusicEnabled", 1) == 1; }
		set { PlayerPrefs.SetInt("MusicEnabled", value ? 1 : 0); PlayerPrefs.Save(); }
	}

	public static bool SoundEnabled
	{
		get { return PlayerPrefs.GetInt("SoundEnabled", 1) == 1; }
		set
		{
			bool changed = value != SoundEnabled;
			PlayerPrefs.SetInt("SoundEnabled", value ? 1 : 0);
			PlayerPrefs.Save();
			if (changed && SoundChanged != null)
			{
				SoundChanged();
			}
		}
	}
}
