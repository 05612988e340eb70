/*
 * Converts RangeFlag values to and from text keys, which are fetched through StringDecoder2 on
 * every call. Six flags use the same key in both directions, while Unset is handled differently in
 * each direction.
 */
using System;

internal static class KindConverter11
{
	public static string ToKindString(RangeFlag kind)
	{
		switch (kind)
		{
			case RangeFlag.Default:
				return StringDecoder2.GetString(1580698015);
			case RangeFlag.Any:
				return StringDecoder2.GetString(1580697898);
			case RangeFlag.Inside:
				return StringDecoder2.GetString(1580718322);
			case RangeFlag.Outside:
				return StringDecoder2.GetString(1580719880);
			case RangeFlag.Start:
				return StringDecoder2.GetString(1580692577);
			case RangeFlag.Current:
				return StringDecoder2.GetString(1580692508);
			case RangeFlag.Unset:
				// Unset has no text form here; any value outside the listed flags, such as a cast
				// integer, throws instead.
				return null;
			default:
				throw new ArgumentException(StringDecoder2.GetString(1580446610));
		}
	}

	public static bool TryParseKind(string value, out RangeFlag kind)
	{
		if (value == StringDecoder2.GetString(1580698015))
		{
			kind = RangeFlag.Default;
			return true;
		}
		if (value == StringDecoder2.GetString(1580697898))
		{
			kind = RangeFlag.Any;
			return true;
		}
		if (value == StringDecoder2.GetString(1580718322))
		{
			kind = RangeFlag.Inside;
			return true;
		}
		if (value == StringDecoder2.GetString(1580719880))
		{
			kind = RangeFlag.Outside;
			return true;
		}
		if (value == StringDecoder2.GetString(1580692577))
		{
			kind = RangeFlag.Start;
			return true;
		}
		if (value == StringDecoder2.GetString(1580692508))
		{
			kind = RangeFlag.Current;
			return true;
		}
		// Parsing accepts a separate key for Unset, even though ToKindString returns null for it.
		if (value == StringDecoder2.GetString(1580666726))
		{
			kind = RangeFlag.Unset;
			return true;
		}
		// On failure kind is set to Default, which is also a valid result, so callers must check
		// the return value.
		kind = RangeFlag.Default;
		return false;
	}

	public static bool TryParseKindIgnoreCase(string value, out RangeFlag kind)
	{
		// Lowercases with the current culture before exact matching; a null value throws
		// NullReferenceException here.
		return TryParseKind(value.ToLower(), out kind);
	}
}
