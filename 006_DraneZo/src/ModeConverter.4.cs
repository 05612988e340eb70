/*
 * Converts czq.czr values to table strings and back, using the same string for each of xswc, urhz
 * and twmd in both directions.
 */
using System;

internal static class ModeConverter
{
	public static string ToText(czq.czr type)
	{
		switch (type)
		{
		case czq.czr.xswc:
			return StringTable3.fnyf(-1479658386);
		case czq.czr.urhz:
			return StringTable3.fnyf(-1479765360);
		case czq.czr.twmd:
			return StringTable3.fnyf(-1479911559);
		// fzhg converts to null although both parse methods accept a string of its own, so it does
		// not round-trip; other values throw ArgumentException.
		case czq.czr.fzhg:
			return null;
		default:
			throw new ArgumentException(StringTable3.fnyf(-1479651319));
		}
	}

	public static bool TryParse(string str, out czq.czr result)
	{
		if (str == StringTable3.fnyf(-1479658386))
		{
			result = czq.czr.xswc;
			return true;
		}
		if (str == StringTable3.fnyf(-1479765360))
		{
			result = czq.czr.urhz;
			return true;
		}
		if (str == StringTable3.fnyf(-1479911559))
		{
			result = czq.czr.twmd;
			return true;
		}
		if (str == StringTable3.fnyf(-1479873725))
		{
			result = czq.czr.fzhg;
			return true;
		}
		// xswc is only a placeholder on failure; callers must check the false return.
		result = czq.czr.xswc;
		return false;
	}

	public static bool TryParseIgnoreCase(string str, out czq.czr result)
	{
		// A null str throws NullReferenceException here instead of returning false.
		string lower = str.ToLower();
		if (lower == StringTable3.fnyf(-1479658386))
		{
			result = czq.czr.xswc;
			return true;
		}
		if (lower == StringTable3.fnyf(-1479765360))
		{
			result = czq.czr.urhz;
			return true;
		}
		if (lower == StringTable3.fnyf(-1479911559))
		{
			result = czq.czr.twmd;
			return true;
		}
		if (lower == StringTable3.fnyf(-1479873725))
		{
			result = czq.czr.fzhg;
			return true;
		}
		result = czq.czr.xswc;
		return false;
	}
}
