/*
 * Converts between LineIntent values and their string names, with Undefined standing for no name.
 */
using DraneZo.Annotations;
using System;

internal sealed class LineIntentConverter
{
	public static string GetLineIntentName(LineIntent intent)
	{
		switch (intent)
		{
		case LineIntent.Undefined:
			return null;
		case LineIntent.LineArrow:
			return StringDecoder2.GetString(1581206468);
		case LineIntent.LineDimension:
			return StringDecoder2.GetString(1581206484);
		// Any other LineIntent value throws instead of returning a name.
		default:
			throw new NotSupportedException(StringDecoder2.GetString(1581219492));
		}
	}

	public static string GetLineIntentText(LineIntent intent)
	{
		return GetLineIntentName(intent);
	}

	public static LineIntent ParseLineIntent(string name)
	{
		// Any unrecognised name, null included, parses to Undefined, so Undefined round-trips
		// through null.
		if (name != StringDecoder2.GetString(1581206468))
		{
			if (name != StringDecoder2.GetString(1581206484))
			{
				return LineIntent.Undefined;
			}
			return LineIntent.LineDimension;
		}
		return LineIntent.LineArrow;
	}
}
