/*
 * String tests: two-character strings are checked with CharFilter predicates, others compare
 * against fixed strings from StringTable2, and one checks case-insensitive membership in an array.
 */
using System;

internal static class ValueMatcher
{
	public static bool IsValidPair(string value)
	{
		// A null value throws; any length other than 2 returns false.
		if (value.Length != 2)
		{
			return false;
		}

		return CharFilter.dznt(value[0], value[1]);
	}

	public static bool IsAlternatePair(string value)
	{
		if (value.Length != 2)
		{
			return false;
		}

		return CharFilter.dznv(value[0], value[1]);
	}

	public static bool IsNullLike(string value)
	{
		// Exact, case-sensitive match against any of three table strings.
		if (!value.Equals(StringTable2.ezih(936669754)) && !value.Equals(StringTable2.ezih(936497788)))
		{
			return value.Equals(StringTable2.ezih(936497674));
		}

		return true;
	}

	public static bool IsFalseLike(string value)
	{
		// True if the value exactly equals any of seven table strings.
		if (!value.Equals(StringTable2.ezih(936665893)) && !value.Equals(StringTable2.ezih(936497664)) && !value.Equals(StringTable2.ezih(936497693)) && !value.Equals(StringTable2.ezih(936497706)) && !value.Equals(StringTable2.ezih(936497703)) && !value.Equals(StringTable2.ezih(936497724)))
		{
			return value.Equals(StringTable2.ezih(936498127));
		}

		return true;
	}

	/// <summary>
	/// Compares ordinally, ignoring case. An empty array returns false, and a null column throws
	/// once values has an element.
	/// </summary>
	public static bool ContainsIgnoreCase(string column, string[] values)
	{
		foreach (string value in values)
		{
			if (column.Equals(value, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
		}

		return false;
	}
}
