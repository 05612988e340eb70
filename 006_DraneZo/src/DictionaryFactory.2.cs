/*
 * Creates string-keyed dictionaries that compare keys with ordinal, case-insensitive matching.
 */
using System;
using System.Collections.Generic;

internal static class DictionaryFactory
{
	public static Dictionary<string, TValue> CreateCaseInsensitiveDictionary<TValue>()
	{
		return new Dictionary<string, TValue>(StringComparer.OrdinalIgnoreCase);
	}
}
