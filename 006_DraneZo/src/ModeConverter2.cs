/*
 * Maps PageMode2 values to and from text. ModeToString gives null for System and throws for values
 * it does not list. Both parse methods instead accept a separate string for System, and on failure
 * they return false with IBeam as the out value.
 */
using System;

internal static class ModeConverter2
{
	public static string ModeToString(DocumentSettings.PageMode2 mode)
	{
		switch (mode)
		{
		default:
			throw new ArgumentException(StringDecoder2.GetString(1580446610));
		case DocumentSettings.PageMode2.IBeam:
			return StringDecoder2.GetString(1580697409);
		case DocumentSettings.PageMode2.Pointy:
			return StringDecoder2.GetString(1580296674);
		case DocumentSettings.PageMode2.System:
			return null;
		}
	}

	public static bool TryParseMode(string text, out DocumentSettings.PageMode2 mode)
	{
		if (text == StringDecoder2.GetString(1580697409))
		{
			mode = DocumentSettings.PageMode2.IBeam;
			return true;
		}
		if (text == StringDecoder2.GetString(1580296674))
		{
			mode = DocumentSettings.PageMode2.Pointy;
			return true;
		}
		if (text == StringDecoder2.GetString(1580666726))
		{
			mode = DocumentSettings.PageMode2.System;
			return true;
		}
		mode = DocumentSettings.PageMode2.IBeam;
		return false;
	}

	public static bool TryParseModeIgnoreCase(string text, out DocumentSettings.PageMode2 mode)
	{
		// ToLower uses the current culture, and a null text throws before any comparison; only
		// decoded strings that are already lowercase can ever match.
		string lower = text.ToLower();
		if (lower == StringDecoder2.GetString(1580697409))
		{
			mode = DocumentSettings.PageMode2.IBeam;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580296674))
		{
			mode = DocumentSettings.PageMode2.Pointy;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580666726))
		{
			mode = DocumentSettings.PageMode2.System;
			return true;
		}
		mode = DocumentSettings.PageMode2.IBeam;
		return false;
	}
}
