/*
 * Reverse-looks up a dictionary by returning the first key whose value equals the given one, or
 * the key type's default when none does.
 */
using System.Collections.Generic;

internal sealed class KeyLookup : TypedSerializerBase<ImageFilter2>
{
	private static TKey getKeyAssociatedWithBestValue<TKey, TValue> (IDictionary<TKey, TValue> lib, TValue value)
	{
		foreach (KeyValuePair<TKey, TValue> dic in lib)
		{
			if (dic.Value.Equals (value))
				return dic.Key;
		}
		return default (TKey);
	}
}
