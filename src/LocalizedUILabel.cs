/*
 * NGUI label that, once Localizator is ready, replaces each bracketed key in its text with the
 * localized string.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class LocalizedUILabel : UILabel {

	private string keyString;
	
	protected override void OnStart () {
		base.OnStart();
		StartCoroutine(LocalizeLabel());
	}

	IEnumerator LocalizeLabel() {
		while (!Localizator.isInited) {
			yield return new WaitForEndOfFrame();
		}
		keyString = text;
		if (Application.isPlaying) {
			text = Localize(keyString);
		}
	}

	string Localize(string source) {
		string pattern = @"(?<=\[)(\w*\s*\d*)*(?=\])";

		string localizedString = source;

		MatchCollection matches = Regex.Matches (source, pattern);
		int shift = 0;
		
		foreach(Match m in matches) {
			// With Korean as the default language, the label's font is swapped for the Fonts/font
			// resource.
			string str = Localizator.GetString(m.Value);
			if (Localizator.defaultLanguage == SystemLanguage.Korean) {
				Font font = Resources.Load("Fonts/font") as Font;
				trueTypeFont = font;
			}
			// A match covers only the key, so cutting from Index-1 to past Index+Length drops both
			// brackets; shift carries the length change so far, e.g. "Hi [k]!" with k as "Hello"
			// yields "Hi Hello!" and shift 2.
			localizedString = localizedString.Substring(0, m.Index - 1 + shift) + str + localizedString.Substring(m.Index + m.Length + 1 + shift);
			shift += str.Length - m.Length - 2;
		}
		
		return localizedString;
	}
}
