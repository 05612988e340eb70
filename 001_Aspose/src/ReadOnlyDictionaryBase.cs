/*
 * Base for read-only dictionaries. Derived classes supply lookup, membership, copying,
 * enumeration, Count and the key and value views. The indexer setter, both Add overloads, Clear
 * and both Remove overloads throw NotSupportedException, and IsReadOnly is true.
 */
using System.Collections;
using System.Collections.Generic;

internal abstract class ReadOnlyDictionaryBase<TKey, TValue> : IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable {
	public TValue this[TKey key] {
		get {
			// What a missing key does depends on the derived LookupValue.
			return LookupValue(key);
		}
		set {
			throw new System.NotSupportedException();
		}
	}

	/// <summary>
	/// Non-generic enumeration forwards to the abstract generic enumerator.
	/// </summary>
	IEnumerator IEnumerable.GetEnumerator() {
		return GetEnumerator();
	}

	public bool IsReadOnly {
		get {
			return true;
		}
	}

	public abstract bool Contains(KeyValuePair<TKey, TValue> item);

	public abstract bool ContainsKey(TKey key);

	public abstract void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex);

	public abstract int Count {
		get;
	}

	public abstract IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator();

	public abstract ICollection<TKey> Keys {
		get;
	}

	public abstract bool TryGetValue(TKey key, out TValue value);

	public abstract ICollection<TValue> Values {
		get;
	}

	public void Add(TKey key, TValue value) {
		throw new System.NotSupportedException();
	}

	public void Add(KeyValuePair<TKey, TValue> item) {
		throw new System.NotSupportedException();
	}

	public void Clear() {
		throw new System.NotSupportedException();
	}

	public bool Remove(TKey key) {
		throw new System.NotSupportedException();
	}

	public bool Remove(KeyValuePair<TKey, TValue> item) {
		throw new System.NotSupportedException();
	}

	/// <summary>
	/// Backs the indexer getter.
	/// </summary>
	protected abstract TValue LookupValue(TKey key);
}
