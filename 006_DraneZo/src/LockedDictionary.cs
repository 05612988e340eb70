/*
 * Guards a Dictionary with a recursion-allowing ReaderWriterLockSlim (dlks). Reads take the read
 * lock, writes take the write lock, and every lock is released in a finally block. store is the
 * base collection dlkr cast to Dictionary, so both names refer to the same map. The key and value
 * views share the same lock.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;

internal sealed class LockedDictionary<K, V> : mwo<KeyValuePair<K, V>>, IEnumerable<KeyValuePair<K, V>>, IEnumerable
{
	protected Dictionary<K, V> store;

	public LockedDictionary()
		: base((ICollection<KeyValuePair<K, V>>)new Dictionary<K, V>(), new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion))
	{
		store = (Dictionary<K, V>)dlkr;
	}

	public LockedDictionary(int capacity)
		: base((ICollection<KeyValuePair<K, V>>)new Dictionary<K, V>(capacity), new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion))
	{
		store = (Dictionary<K, V>)dlkr;
	}

	public LockedDictionary(DefaultDictionary<K, V> collection)
		: base(collection, new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion))
	{
		store = (Dictionary<K, V>)dlkr;
	}

	[System.Runtime.CompilerServices.IndexerName("DictItem")]
	public V this[K key]
	{
		// A missing key returns default(V) instead of throwing, unlike Dictionary's own indexer.
		get
		{
			dlks.EnterReadLock();
			try
			{
				V value;
				store.TryGetValue(key, out value);
				return value;
			}
			finally
			{
				dlks.ExitReadLock();
			}
		}
		// Adds the key or overwrites its existing value.
		set
		{
			dlks.EnterWriteLock();
			try
			{
				store[key] = value;
			}
			finally
			{
				dlks.ExitWriteLock();
			}
		}
	}

	/// <summary>
	/// A duplicate key throws ArgumentException from Dictionary.Add, and the finally block still
	/// releases the write lock.
	/// </summary>
	public void AddItem(K key, V value)
	{
		dlks.EnterWriteLock();
		try
		{
			store.Add(key, value);
		}
		finally
		{
			dlks.ExitWriteLock();
		}
	}

	public bool HasKey(K key)
	{
		bool result = default(bool);
		dlks.EnterReadLock();
		try
		{
			result = store.ContainsKey(key);
		}
		finally
		{
			dlks.ExitReadLock();
		}

		return result;
	}

	/// <summary>
	/// ContainsValue scans every entry, so the read lock is held for a time linear in the count.
	/// </summary>
	public bool HasValue(V value)
	{
		bool result = default(bool);
		dlks.EnterReadLock();
		try
		{
			result = store.ContainsValue(value);
		}
		finally
		{
			dlks.ExitReadLock();
		}

		return result;
	}

	public bool RemoveKey(K key)
	{
		bool result = default(bool);
		dlks.EnterWriteLock();
		try
		{
			result = store.Remove(key);
		}
		finally
		{
			dlks.ExitWriteLock();
		}

		return result;
	}

	/// <summary>
	/// Wraps the live Keys collection with the same lock rather than taking a snapshot.
	/// </summary>
	public ICollection<K> GetKeys()
	{
		return new mwo<K>(store.Keys, dlks);
	}

	public ICollection<V> GetValues()
	{
		return new mwo<V>(store.Values, dlks);
	}

	public bool TryGet(K key, out V value)
	{
		bool result = default(bool);
		dlks.EnterReadLock();
		try
		{
			result = store.TryGetValue(key, out value);
		}
		finally
		{
			dlks.ExitReadLock();
		}

		return result;
	}
}
