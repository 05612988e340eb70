/*
 * Converts the five JoinStyle blend modes to and from fixed lowercase names; parsing comes in an
 * exact and a case-insensitive variant with the same mapping.
 */
using System;

internal static class ModeConverter12
{
	public static string ToModeString(JoinStyle mode)
	{
		switch (mode)
		{
			case JoinStyle.Compatible:
				return "compatible";
			case JoinStyle.Normal:
				return "normal";
			case JoinStyle.Multiply:
				return "multiply";
			case JoinStyle.Screen:
				return "screen";
			case JoinStyle.Overlay:
				return "overlay";
			default:
				// Thrown for any value outside the five named members, for example an integer cast
				// to JoinStyle.
				throw new ArgumentException("Invalid blend mode");
		}
	}

	public static bool TryParseMode(string value, out JoinStyle mode)
	{
		switch (value)
		{
			case "compatible":
				mode = JoinStyle.Compatible;
				return true;
			case "normal":
				mode = JoinStyle.Normal;
				return true;
			case "multiply":
				mode = JoinStyle.Multiply;
				return true;
			case "screen":
				mode = JoinStyle.Screen;
				return true;
			case "overlay":
				mode = JoinStyle.Overlay;
				return true;
			default:
				// Failure also yields Compatible, so only the return value tells an unknown name
				// apart from "compatible".
				mode = JoinStyle.Compatible;
				return false;
		}
	}

	public static bool TryParseModeIgnoreCase(string value, out JoinStyle mode)
	{
		// Lowercases with the current culture, so "Multiply" maps to Multiply; a null value throws
		// NullReferenceException before the switch.
		switch (value.ToLower())
		{
			case "compatible":
				mode = JoinStyle.Compatible;
				return true;
			case "normal":
				mode = JoinStyle.Normal;
				return true;
			case "multiply":
				mode = JoinStyle.Multiply;
				return true;
			case "screen":
				mode = JoinStyle.Screen;
				return true;
			case "overlay":
				mode = JoinStyle.Overlay;
				return true;
			default:
				mode = JoinStyle.Compatible;
				return false;
		}
	}
}
