/*
 * Converts Brush2 values to and from spacing keywords. ToText and TryParse use the same three
 * strings exactly, so each reverses the other. TryParseIgnoreCase lowercases its input and takes
 * different words, "single", "1.5lines" and "double", mapped in that order to the same three
 * values. A failed parse sets Dou and returns false.
 */
using System;

/// <summary>Represents extensions for the Spacing enumeration.</summary>
internal static class TextDirectionConverter
{
	public static string ToText(Brush2 value)
	{
		switch (value)
		{
		case Brush2.Dou:
			return "dbl";
		case Brush2.One_and_half:
			return "oneAndHalf";
		case Brush2.Exactly:
			return "atLeast";
		default:
			throw new ArgumentException("Invalid value of the Spacing.");
		}
	}

	public static bool TryParse(string text, out Brush2 value)
	{
		if (text == "dbl")
		{
			value = Brush2.Dou;
			return true;
		}
		if (text == "oneAndHalf")
		{
			value = Brush2.One_and_half;
			return true;
		}
		if (text == "atLeast")
		{
			value = Brush2.Exactly;
			return true;
		}
		value = Brush2.Dou;
		return false;
	}

	public static bool TryParseIgnoreCase(string text, out Brush2 value)
	{
		// A null text throws here, whereas TryParse just returns false.
		string a = text.ToLower();
		if (a == "single")
		{
			value = Brush2.Dou;
			return true;
		}
		if (a == "1.5lines")
		{
			value = Brush2.One_and_half;
			return true;
		}
		if (a == "double")
		{
			value = Brush2.Exactly;
			return true;
		}
		value = Brush2.Dou;
		return false;
	}
}
