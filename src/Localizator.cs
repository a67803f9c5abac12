using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Strings of one language, read from Resources/Localization/&lt;language&gt;.txt as key=value lines
/// the first time the class is used.
/// </summary>
public static class Localizator
{
	public static bool isInited;
	public static SystemLanguage defaultLanguage;

	private static Dictionary<string, string> strings = new Dictionary<string, string>();

	static Localizator()
	{
		TextAsset data = Resources.Load("Localization/" + Application.systemLanguage) as TextAsset;
		defaultLanguage = data != null ? Application.systemLanguage : SystemLanguage.English;
		if (data == null)
		{
			data = Resources.Load("Localization/English") as TextAsset;
		}
		foreach (string line in data.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq > 0)
			{
				strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}
		isInited = true;
	}

	/// <summary>
	/// The key itself when it has no text.
	/// </summary>
	public static string GetString(string key)
	{
		string value;
		return strings.TryGetValue(key, out value) ? value : key;
	}
}
