/*
 * Wraps a Dictionary so that each read or write holds one private lock, which lets threads share
 * it without corrupting it.
 */
using System.Collections.Generic;

internal sealed class SyncDictionary<TKey, TValue>
{
	private Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

	private readonly object syncRoot = new object();

	public void Add(TKey key, TValue value)
	{
		lock (syncRoot)
		{
			dictionary.Add(key, value);
		}
	}

	public bool TryGet(TKey key, out TValue value)
	{
		lock (syncRoot)
		{
			return dictionary.TryGetValue(key, out value);
		}
	}

	public bool TryRemove(TKey key, out TValue value)
	{
		lock (syncRoot)
		{
			// The lookup and the removal share one lock, so no other thread can remove the key
			// between them. On a miss, value is the default.
			if (dictionary.TryGetValue(key, out value))
			{
				dictionary.Remove(key);
				return true;
			}
		}
		return false;
	}

	public TValue this[TKey key]
	{
		get
		{
			lock (syncRoot)
			{
				return dictionary[key];
			}
		}
		set
		{
			lock (syncRoot)
			{
				// Unlike Add, which throws on a duplicate key, the setter overwrites an existing
				// entry.
				dictionary[key] = value;
			}
		}
	}

	public int GetCount()
	{
		lock (syncRoot)
		{
			return dictionary.Count;
		}
	}
}
