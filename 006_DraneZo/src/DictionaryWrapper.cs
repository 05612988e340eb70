/*
 * Adapts a generic IDictionary to the non-generic IDictionary interface. Only two operations work:
 * enumeration and setting a value through the indexer. Every other member throws
 * NotSupportedException. Enumeration wraps the generic enumerator so that each step yields a
 * DictionaryEntry built from the current pair, and indexer writes go straight into the wrapped
 * dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class DictionaryWrapper<TKey, TValue> : IDictionary, ICollection, IEnumerable
{
	/// <summary>
	/// Key and Value are read live from the underlying enumerator's Current, so they are meaningful
	/// only after MoveNext has returned true.
	/// </summary>
	private sealed class EnumeratorAdapter : IDictionaryEnumerator, IEnumerator
	{
		private readonly IEnumerator<KeyValuePair<TKey, TValue>> enumerator;

		public DictionaryEntry Entry => new DictionaryEntry(Key, Value);

		public object Key => enumerator.Current.Key;

		public object Value => enumerator.Current.Value;

		public object Current => Entry;

		public EnumeratorAdapter(IEnumerator<KeyValuePair<TKey, TValue>> enumerator)
		{
			this.enumerator = enumerator;
		}

		public bool MoveNext()
		{
			return enumerator.MoveNext();
		}

		public void Reset()
		{
			// Reset is passed straight through; generic enumerators, including those from iterator
			// methods, may throw NotSupportedException here.
			enumerator.Reset();
		}
	}

	private readonly IDictionary<TKey, TValue> dictionary;

	public bool IsFixedSize => throw new NotSupportedException();

	public bool IsReadOnly => throw new NotSupportedException();

	public ICollection Keys => throw new NotSupportedException();

	public ICollection Values => throw new NotSupportedException();

	public object this[object key]
	{
		get
		{
			throw new NotSupportedException();
		}
		set
		{
			// The casts throw InvalidCastException when the key or value is not of the type
			// parameter. A null value cast to a non-nullable value-type TValue throws
			// NullReferenceException.
			dictionary[(TKey)key] = (TValue)value;
		}
	}

	public int Count => throw new NotSupportedException();

	public bool IsSynchronized => throw new NotSupportedException();

	public object SyncRoot => throw new NotSupportedException();

	public DictionaryWrapper(IDictionary<TKey, TValue> dictionary)
	{
		// A null dictionary is rejected here, so the enumerator and the indexer can rely on the
		// field being set.
		if (dictionary == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843747638));
		}
		this.dictionary = dictionary;
	}

	public void Add(object key, object value)
	{
		throw new NotSupportedException();
	}

	public void Clear()
	{
		throw new NotSupportedException();
	}

	public bool Contains(object key)
	{
		throw new NotSupportedException();
	}

	public IDictionaryEnumerator GetEnumerator()
	{
		return new EnumeratorAdapter(dictionary.GetEnumerator());
	}

	public void Remove(object key)
	{
		throw new NotSupportedException();
	}

	public void CopyTo(Array array, int index)
	{
		throw new NotSupportedException();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
