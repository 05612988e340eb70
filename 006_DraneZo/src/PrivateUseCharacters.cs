/*
 * Detects marker substrings, maps a few font names to replacements, and converts characters
 * between the range U+F020–U+F0FF and the same values without the 0xF000 offset.
 */
using System;
using System.Text;

internal static class PrivateUseCharacters
{
	public static bool HasSpecialMarker(string value)
	{
		if (value.IndexOf(StringTable5.Lookup(-844727656)) >= 0)
		{
			return true;
		}
		if (value.IndexOf(StringTable5.Lookup(-844769609)) >= 0)
		{
			return true;
		}
		if (value.IndexOf(StringTable5.Lookup(-844769608)) >= 0)
		{
			return true;
		}
		return value.IndexOf(StringTable5.Lookup(-844769464)) >= 0;
	}

	/// <summary>
	/// Compares the name against five fixed names, two of which map to the same replacement; any
	/// other name, including null, comes back unchanged.
	/// </summary>
	public static string NormalizeName(string fontName)
	{
		if (fontName == StringTable5.Lookup(-844769447))
		{
			return StringTable5.Lookup(-844734844);
		}
		if (fontName == StringTable5.Lookup(-844769426))
		{
			return StringTable5.Lookup(-844735122);
		}
		if (fontName == StringTable5.Lookup(-844769424))
		{
			return StringTable5.Lookup(-844735122);
		}
		if (fontName != StringTable5.Lookup(-844769535))
		{
			if (fontName == StringTable5.Lookup(-844769507))
			{
				return StringTable5.Lookup(-844734803);
			}
			return fontName;
		}
		return StringTable5.Lookup(-844734840);
	}

	public static char StripPrivateOffset(char c)
	{
		if (!PrivateUseCharacters.IsPrivateUseChar(c))
		{
			return c;
		}
		// Subtracting 61440 (0xF000) turns, for example, U+F041 into U+0041.
		return (char)(c - 61440);
	}

	public static string StripPrivateOffset(string fontName)
	{
		StringBuilder stringBuilder = new StringBuilder(fontName.Length);
		for (int i = 0; i < fontName.Length; i++)
		{
			stringBuilder.Append(PrivateUseCharacters.StripPrivateOffset(fontName[i]));
		}
		return stringBuilder.ToString();
	}

	public static bool IsPrivateUseChar(char c)
	{
		if (c >= '\uf020' && c <= '\uf0ff')
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds the offset with no range check, so only characters 0x20–0xFF round-trip through
	/// StripPrivateOffset; for example, 'A' becomes U+F041.
	/// </summary>
	public static char AddPrivateOffset(char c)
	{
		return (char)(c + 61440);
	}
}
