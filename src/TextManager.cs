using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The texts of the chosen language. The keys are the English texts themselves, so English has no
/// table. A language's table is Resources/Languages/NAME/Text.txt, one "key=value" a line, where
/// both may hold the two characters \n for a line break; its font and font material, where it has
/// them, are Languages/NAME/Font and Languages/NAME/FontMaterial.
/// </summary>
public static class TextManager {

	private static Dictionary<string, string> texts = new Dictionary<string, string>();
	private static Font font;
	private static Material fontMat;
	private static bool debug = false;

	/// <summary>
	/// When on, GetText logs the keys missing from the table.
	/// </summary>
	public static void setDebug(bool on) {
		debug = on;
	}

	/// <summary>
	/// A language without a table (English) leaves the table empty, so GetText gives the keys.
	/// </summary>
	public static void LoadLanguage(string language) {
		string folder = "Languages/" + language + "/";
		TextAsset table = Resources.Load(folder + "Text", typeof(TextAsset)) as TextAsset;
		font = Resources.Load(folder + "Font", typeof(Font)) as Font;
		fontMat = Resources.Load(folder + "FontMaterial", typeof(Material)) as Material;

		texts.Clear();
		if (table == null)
			return;
		foreach (string line in table.text.Split('\n')) {
			int separator = line.IndexOf('=');
			if (separator > 0)
				texts[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r');
		}
	}

	/// <summary>
	/// The key's entry, or the key itself where there is none; \n becomes a line break either way.
	/// </summary>
	public static string GetText(string key) {
		if (key == null)
			return null;
		string text;
		if (!texts.TryGetValue(key, out text)) {
			if (debug)
				Debug.Log("TextManager: no text for \"" + key + "\"");
			text = key;
		}
		return text.Replace("\\n", "\n");
	}

	public static Font GetDefaultFont(Font original) {
		return font != null ? font : original;
	}

	public static Material GetDefaultFontMat(Material original) {
		return fontMat != null ? fontMat : original;
	}
}
