/*
 * Keeps object key/value pairs in a Dictionary for lookup and in a parallel List that records keys
 * in the order they were first added, so enumeration, CopyPairsTo, CopyKeysTo, CopyValuesTo and
 * the views' ToString follow insertion order. The indexer setter, Add, RemoveKey and Clear each
 * increment version. Enumerator2 snapshots version when it is created and throws from MoveNext or
 * Reset once the two differ. Enumerator2 walks the key list by position and fetches each value
 * from the map, yielding keys, values or pairs according to its mode. KeyCollection2 and
 * ValueCollection2 are views that forward to an owner map.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed class OrderedMap3 : IDictionary<object, object>, ICollection<KeyValuePair<object, object>>, IEnumerable<KeyValuePair<object, object>>, IEnumerable
{
	private sealed class KeyCollection2 : ICollection<object>, IEnumerable<object>, IEnumerable
	{
		private OrderedMap3 owner;

		public int Count => owner.Count;

		public bool IsReadOnly => owner.IsReadOnly;

		internal KeyCollection2(OrderedMap3 owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Lazily wraps a Keys-mode Enumerator2, so keys come out in insertion order, and changing
		/// the owner between steps makes the next step throw.
		/// </summary>
		public IEnumerator<object> GetKeyEnumerator()
		{
			Enumerator2 enumerator = new Enumerator2(owner, Enumerator2.IterationMode.Keys);
			while (enumerator.MoveNext())
			{
				yield return enumerator.Current;
			}
		}

		IEnumerator<object> IEnumerable<object>.GetEnumerator()
		{
			return GetKeyEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetKeyEnumerator();
		}

		public void Add(object item)
		{
			owner.Add((KeyValuePair<object, object>)item);
		}

		public void Clear()
		{
			owner.Clear();
		}

		public bool Contains(object item)
		{
			return owner.HasKey(item);
		}

		/// <summary>
		/// Both copy paths write keys one by one through Array.SetValue, starting at index.
		/// </summary>
		public void CopyKeysToArray(System.Array array, int index)
		{
			owner.CopyKeysTo(array, index);
		}

		public void CopyTo(object[] array, int index)
		{
			owner.CopyKeysTo(array, index);
		}

		public bool Remove(object item)
		{
			return owner.Remove(item);
		}

		/// <summary>
		/// Builds the text from orderedKeys, putting the decoded separator before every key after
		/// the first; an empty map gives "[]", and keys a and b give "[a", then the separator, then
		/// "b]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append('[');
			List<object> list = owner.orderedKeys;
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0)
				{
					stringBuilder.Append(StringDecoder2.GetString(1580704150));
				}
				stringBuilder.Append(list[i]);
			}
			stringBuilder.Append(']');
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Views are equal when their owners hold the same number of keys and the keys match
		/// position by position, by reference or by Equals, so the same keys in a different order
		/// compare unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			KeyCollection2 other = obj as KeyCollection2;
			if (other != null)
			{
				if (Count == 0 && other.Count == 0)
				{
					return true;
				}
				if (Count == other.Count)
				{
					for (int i = 0; i < Count; i++)
					{
						if (!(owner.orderedKeys[i] == other.owner.orderedKeys[i] || owner.orderedKeys[i].Equals(other.owner.orderedKeys[i])))
						{
							return false;
						}
					}
					return true;
				}
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Hashes the keys in order, so key views that compare equal hash alike.
			int hash = 0;
			// For keys hashing to 2 and 5 the result is (0*31+2)*31+5 = 67; unchecked lets large
			// sums wrap instead of throwing in a checked build.
			foreach (object key in owner.orderedKeys) hash = unchecked(hash * 31 + key.GetHashCode());
			return hash;
		}
	}

	/// <summary>
	/// A null currentKey marks the state before the first MoveNext and the state after the last
	/// one, and every accessor throws in either state.
	/// </summary>
	private sealed class Enumerator2 : IEnumerator<KeyValuePair<object, object>>, IEnumerator, System.IDisposable
	{
		internal enum IterationMode
		{
			Keys = 0,
			Values = 1,
			Pairs = 2
		}

		private OrderedMap3 map;

		private List<object> keys;

		private IterationMode mode;

		/// <summary>
		/// Index of the next key to read from keys.
		/// </summary>
		private int position;

		/// <summary>
		/// Snapshot of map.version, compared on each MoveNext and Reset.
		/// </summary>
		private int version;

		private object currentKey;

		private object currentValue;

		public object Current
		{
			get
			{
				if (currentKey == null)
				{
					throw new System.InvalidOperationException(StringDecoder2.GetString(1580709367));
				}
				if (mode == IterationMode.Keys)
				{
					return currentKey;
				}
				if (mode == IterationMode.Values)
				{
					return currentValue;
				}
				return new KeyValuePair<object, object>(currentKey, currentValue);
			}
		}

		/// <summary>
		/// In Keys mode the value slot is null, and in Values mode the key slot is null.
		/// </summary>
		KeyValuePair<object, object> IEnumerator<KeyValuePair<object, object>>.Current
		{
			get
			{
				if (currentKey == null)
				{
					throw new System.InvalidOperationException(StringDecoder2.GetString(1580709367));
				}
				if (mode == IterationMode.Keys)
				{
					return new KeyValuePair<object, object>(currentKey, null);
				}
				if (mode == IterationMode.Values)
				{
					return new KeyValuePair<object, object>(null, currentValue);
				}
				return new KeyValuePair<object, object>(currentKey, currentValue);
			}
		}

		internal Enumerator2()
		{
			position = 0;
			currentKey = null;
			currentValue = null;
		}

		internal Enumerator2(OrderedMap3 map, IterationMode mode)
		{
			this.map = map;
			this.mode = mode;
			version = map.version;
			// This holds a reference to the map's own list, so the enumerator sees later changes
			// to it; the version check is what guards against them.
			keys = map.orderedKeys;
			position = 0;
			currentKey = null;
			currentValue = null;
		}

		public object GetCurrentKey()
		{
			if (currentKey == null)
			{
				throw new System.InvalidOperationException(StringDecoder2.GetString(1580709367));
			}
			return currentKey;
		}

		public object GetCurrentValue()
		{
			if (currentKey == null)
			{
				throw new System.InvalidOperationException(StringDecoder2.GetString(1580709367));
			}
			return currentValue;
		}

		public KeyValuePair<object, object> GetCurrentPair()
		{
			if (currentKey == null)
			{
				throw new System.InvalidOperationException(StringDecoder2.GetString(1580709367));
			}
			return new KeyValuePair<object, object>(currentKey, currentValue);
		}

		public void Reset()
		{
			if (version != map.version)
			{
				throw new System.InvalidOperationException(StringDecoder2.GetString(1580709297));
			}
			position = 0;
			currentKey = null;
			currentValue = null;
		}

		/// <summary>
		/// With keys [a, b], the first call yields a and sets position to 1, the second yields b,
		/// and the third finds position 2 equal to Count, clears currentKey and returns false.
		/// </summary>
		public bool MoveNext()
		{
			if (version != map.version)
			{
				throw new System.InvalidOperationException(StringDecoder2.GetString(1580709297));
			}
			if (position < keys.Count)
			{
				currentKey = keys[position];
				// Each value is read through the map's indexer at the moment of the step.
				currentValue = map[currentKey];
				position++;
				return true;
			}
			currentKey = null;
			return false;
		}

		public void Dispose()
		{
			map.Clear();
			keys.Clear();
		}
	}

	/// <summary>
	/// Values are enumerated and printed by walking the owner's keys in insertion order.
	/// </summary>
	private sealed class ValueCollection2 : ICollection<object>, IEnumerable<object>, IEnumerable
	{
		private OrderedMap3 owner;

		public int Count => owner.Count;

		public bool IsReadOnly => owner.IsReadOnly;

		internal ValueCollection2(OrderedMap3 owner)
		{
			this.owner = owner;
		}

		public IEnumerator<object> GetValueEnumerator()
		{
			Enumerator2 enumerator = new Enumerator2(owner, Enumerator2.IterationMode.Values);
			while (enumerator.MoveNext())
			{
				yield return enumerator.Current;
			}
		}

		IEnumerator<object> IEnumerable<object>.GetEnumerator()
		{
			return GetValueEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetValueEnumerator();
		}

		public void CopyValuesToArray(System.Array array, int index)
		{
			owner.CopyValuesTo(array, index);
		}

		public void Add(object item)
		{
			owner.Add((KeyValuePair<object, object>)item);
		}

		public void Clear()
		{
			owner.Clear();
		}

		public bool Contains(object item)
		{
			return owner.HasKey(item);
		}

		public void CopyTo(object[] array, int index)
		{
			owner.CopyValuesTo(array, index);
		}

		public bool Remove(object item)
		{
			return owner.Remove(item);
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append('[');
			Enumerator2 enumerator = new Enumerator2(owner, Enumerator2.IterationMode.Values);
			if (enumerator.MoveNext())
			{
				// A null value is written as the decoded placeholder text, so the values 1 and
				// null print as "[1", then the separator, then the placeholder, then "]".
				stringBuilder.Append((enumerator.Current == null) ? StringDecoder2.GetString(1580709356) : enumerator.Current);
				while (enumerator.MoveNext())
				{
					stringBuilder.Append(StringDecoder2.GetString(1580704150));
					stringBuilder.Append((enumerator.Current == null) ? StringDecoder2.GetString(1580709356) : enumerator.Current);
				}
			}
			stringBuilder.Append(']');
			return stringBuilder.ToString();
		}
	}

	private IDictionary<object, object> dictionary = new Dictionary<object, object>();

	/// <summary>
	/// Holds each key once, in the order it was first added; it must hold exactly the dictionary's
	/// keys.
	/// </summary>
	private List<object> orderedKeys = new List<object>();

	/// <summary>
	/// Bumped on every change so that live enumerators can detect changes.
	/// </summary>
	private int version;

	public object this[object key]
	{
		get
		{
			return dictionary[key];
		}
		// Replacing the value of an existing key keeps that key's position. After a=1, b=2 and
		// then a=3, the order stays a, b. The version rises even on a replacement.
		set
		{
			bool flag = !dictionary.ContainsKey(key);
			if (dictionary.ContainsKey(key))
			{
				dictionary[key] = value;
			}
			else
			{
				dictionary.Add(key, value);
			}
			if (flag)
			{
				orderedKeys.Add(key);
			}
			version++;
		}
	}

	public ICollection<object> Keys => dictionary.Keys;

	public ICollection<object> Values => dictionary.Values;

	public int Count => dictionary.Count;

	public bool IsReadOnly => dictionary.IsReadOnly;

	/// <summary>
	/// A negative capacity falls back to default sizes, which avoids the
	/// ArgumentOutOfRangeException that Dictionary raises; both collections replace the ones made
	/// by the field initialisers.
	/// </summary>
	public OrderedMap3(int capacity)
	{
		if (capacity < 0)
		{
			dictionary = new Dictionary<object, object>();
			orderedKeys = new List<object>();
		}
		else
		{
			dictionary = new Dictionary<object, object>(capacity);
			orderedKeys = new List<object>(capacity);
		}
		version = 0;
	}

	public bool HasKey(object key)
	{
		return ((Dictionary<object, object>)dictionary).ContainsKey(key);
	}

	internal bool CheckReadOnly()
	{
		return dictionary.IsReadOnly;
	}

	/// <summary>
	/// List.Remove scans orderedKeys from the start, so removal costs time in proportion to the
	/// number of keys.
	/// </summary>
	private void RemoveKey(object key)
	{
		dictionary.Remove(key);
		orderedKeys.Remove(key);
		version++;
	}

	/// <summary>
	/// With two keys and index 3 the pairs land in slots 3 and 4. The target needs Count free slots
	/// from index onward, or SetValue throws.
	/// </summary>
	public void CopyPairsTo(System.Array array, int index)
	{
		int count = orderedKeys.Count;
		int num = 0;
		while (num < count)
		{
			KeyValuePair<object, object> value = new KeyValuePair<object, object>(orderedKeys[num], dictionary[orderedKeys[num]]);
			array.SetValue(value, index++);
			num++;
		}
	}

	private void CopyKeysTo(System.Array array, int index)
	{
		int count = orderedKeys.Count;
		int num = 0;
		while (num < count)
		{
			array.SetValue(orderedKeys[num], index++);
			num++;
		}
	}

	private void CopyValuesTo(System.Array array, int index)
	{
		int count = orderedKeys.Count;
		int num = 0;
		while (num < count)
		{
			array.SetValue(dictionary[orderedKeys[num]], index++);
			num++;
		}
	}

	private IEnumerator<KeyValuePair<object, object>> CreateEnumerator()
	{
		return new Enumerator2(this, Enumerator2.IterationMode.Pairs);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return new Enumerator2(this, Enumerator2.IterationMode.Pairs);
	}

	public IEnumerator<KeyValuePair<object, object>> GetEnumerator()
	{
		return CreateEnumerator();
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException on a duplicate key before orderedKeys is touched, so
	/// the two collections stay in step.
	/// </summary>
	public void Add(object key, object value)
	{
		dictionary.Add(key, value);
		orderedKeys.Add(key);
		version++;
	}

	public void Add(KeyValuePair<object, object> item)
	{
		Add(item.Key, item.Value);
	}

	public void Clear()
	{
		dictionary.Clear();
		orderedKeys.Clear();
		version++;
	}

	public bool Contains(KeyValuePair<object, object> item)
	{
		return HasKey((object)item);
	}

	public bool ContainsKey(object key)
	{
		return HasKey(key);
	}

	public void CopyTo(KeyValuePair<object, object>[] array, int index)
	{
		dictionary.CopyTo(array, index);
	}

	public bool Remove(KeyValuePair<object, object> item)
	{
		return Remove((object)item);
	}

	/// <summary>
	/// When the key is absent nothing changes, and the version is left alone.
	/// </summary>
	public bool Remove(object key)
	{
		if (ContainsKey(key))
		{
			RemoveKey(key);
			return true;
		}
		return false;
	}

	/// <summary>
	/// A missing key yields null and false, without any exception.
	/// </summary>
	public bool TryGetValue(object key, out object value)
	{
		if (ContainsKey(key))
		{
			value = dictionary[key];
			return true;
		}
		value = null;
		return false;
	}
}
