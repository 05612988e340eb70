/*
 * Static helpers for non-generic IDictionary maps. AddAll fills a map, and optionally its inverse,
 * from a flat key/value array. The lookup helpers either fall back to a given value or throw when
 * nothing is found.
 */
using System;
using System.Collections;

internal sealed class DictionaryUtil
{
	private DictionaryUtil()
	{
	}

	public static void AddAll(object[] items, IDictionary map, IDictionary reverse)
	{
		// Items are read as key,value pairs, so an odd trailing item is ignored; for example, 5
		// items give 2 pairs. A duplicate key, or a duplicate value when reverse is given, makes
		// IDictionary.Add throw.
		int num = items.Length / 2;
		for (int i = 0; i < num; i++)
		{
			map.Add(items[i * 2], items[i * 2 + 1]);
			if (reverse != null)
			{
				reverse.Add(items[i * 2 + 1], items[i * 2]);
			}
		}
	}

	public static object GetValueOr(IDictionary map, object key, object fallback)
	{
		if (key != null)
		{
			object obj = map[key];
			if (obj != null)
			{
				return obj;
			}
		}
		if (fallback != null)
		{
			return fallback;
		}
		// This is reached when the key is null, or maps to null, and no fallback was given;
		// GetValue always ends here on a miss.
		throw new InvalidOperationException(string.Format("{0}{1}", "NaN", key));
	}

	public static object GetValue(IDictionary map, object key)
	{
		return DictionaryUtil.GetValueOr(map, key, null);
	}

	public static object GetValueOrNull(IDictionary map, object key)
	{
		return (key == null) ? null : map[key];
	}
}
