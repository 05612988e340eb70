/*
 * Applies a space-separated font description to a Font. Each word is tested in turn as a marker, a
 * known keyword, a word with a known suffix or style word, and otherwise as a font name. Only the
 * first test that matches handles a word. Style words also map, by position, to size scale factors
 * through GetStyleScale.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class FontHelper
{
	private static readonly int[] FontKeywordIds =
	{
		-231471159, -231471140, -231471151, -231411236, -231471193, -231471175,
		-231471181, -231471227, -231471201, -231471215, -231471509, -231471491
	};

	private static readonly int[] StyleWordIds =
	{
		-231471497, -231471546, -231471532, -231471576, -231471555,
		-231471567, -231471609, -231471594, -231471381
	};

	/// <summary>
	/// Parallel to StyleWordIds: both arrays have nine entries, and the scale at index i belongs to
	/// the style word at index i.
	/// </summary>
	private static readonly double[] StyleScales =
	{
		0.8, 1.0, 1.2, 1.4, 1.8, 2.4, 3.6, 1.2, 0.75
	};

	public FontHelper()
	{
	}

	public static void ApplyFontSpec(Aspose.Diagram.Font font, string spec)
	{
		// A description with no space is not applied at all, even if it is a single font name.
		// Splitting on one space means repeated spaces produce empty words, which run through the
		// same checks.
		if (spec.IndexOf(' ') != -1)
		{
			foreach (string part in spec.Split(' '))
			{
				if (IsFontMarker(part))
					ApplyFontMarker(font, part);
				else if (IsKnownFontKeyword(part))
					ApplyKnownKeyword(font, part);
				else if (HasFontSuffix(part))
					ApplyFontTag(font, part);
				else
					SetFontName(part, font);
			}
		}
	}

	public static bool HasFontSuffix(string value)
	{
		// Uses a case-sensitive EndsWith test against five table strings, then falls back to the
		// case-insensitive style-word list.
		return value.EndsWith(StringTable.GetString2(-231470051))
			|| value.EndsWith(StringTable.GetString2(-231431488))
			|| value.EndsWith(StringTable.GetString2(-231470058))
			|| value.EndsWith(StringTable.GetString2(-231431463))
			|| value.EndsWith(StringTable.GetString2(-231469837))
			|| IsKnownStyleWord(value);
	}

	public static bool IsFontMarker(string value)
	{
		return StringTable.GetString2(-231471130).Equals(value) || StringTable.GetString2(-231471109).Equals(value);
	}

	public static bool IsKnownFontKeyword(string value)
	{
		if (value == null)
			return false;
		foreach (int id in FontKeywordIds)
		{
			if (value == StringTable.GetString2(id))
				return true;
		}
		return false;
	}

	public static void ApplyFontMarker(Aspose.Diagram.Font font, string value)
	{
	}

	public static void ApplyKnownKeyword(Aspose.Diagram.Font font, string value)
	{
	}

	public static void ApplyFontTag(Aspose.Diagram.Font font, string value)
	{
	}

	public static bool IsKnownStyleWord(string value)
	{
		// ToLower uses the current culture, so matching is case-insensitive for the table words.
		string lower = value.ToLower();
		foreach (int id in StyleWordIds)
		{
			if (lower == StringTable.GetString2(id))
				return true;
		}
		return false;
	}

	public static double GetStyleScale(string value)
	{
		string lower = value.ToLower();
		for (int i = 0; i < StyleWordIds.Length; i++)
		{
			if (lower == StringTable.GetString2(StyleWordIds[i]))
				return StyleScales[i];
		}
		// A word that is not a style word scales by 1, which leaves the size unchanged.
		return 1d;
	}

	public static void SetFontName(string name, Aspose.Diagram.Font font)
	{
		// Rejects empty names, names over 30 characters, and names containing a parenthesis or a
		// further table string; the font keeps its current name in these cases.
		if (string.IsNullOrEmpty(name) || name.Length > 30 || name.IndexOf('(') >= 0 || name.IndexOf(')') >= 0
			|| name.IndexOf(StringTable.GetString2(-231470867)) >= 0)
		{
			return;
		}
		name = name.Replace(StringTable.GetString2(-231433990), string.Empty).Replace(StringTable.GetString2(-231416130), string.Empty);
		// The regex replacement runs only when the name contains a line feed.
		if (name.IndexOf('\n') != -1)
		{
			Regex regex = new Regex(StringTable.GetString2(-231471367));
			name = regex.Replace(name, StringTable.GetString2(-231421870));
		}
		// Only the text before the first comma becomes the font name, so "Arial,Bold" gives
		// "Arial". Two table names are never assigned.
		string[] parts = name.Split(',');
		string fontName = name;
		if (parts.Length > 1)
			fontName = parts[0];
		if (fontName != StringTable.GetString2(-231470651) && fontName != StringTable.GetString2(-231471411))
			font.Name = fontName;
	}
}
