/*
 * A dictionary whose indexer returns default(TValue) for a missing key instead of throwing.
 */
using System.Collections.Generic;

internal sealed class DefaultDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
	public new TValue this[TKey key]
	{
		get
		{
			TValue value;
			base.TryGetValue(key, out value);
			return value;
		}
		set
		{
			base[key] = value;
		}
	}
}
