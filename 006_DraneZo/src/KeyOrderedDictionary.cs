/*
 * Dictionary that also remembers the order in which keys were first added, keeping a parallel key
 * list in step through its indexer, add, remove and reset members and saving that list with the
 * entries when serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
internal sealed class KeyOrderedDictionary<T0, T1> : Dictionary<T0, T1>
{
	/// <summary>
	/// Holds each key once, in first-insertion order; only the members declared here keep it
	/// matched to the entries.
	/// </summary>
	private List<T0> orderedKeys = new List<T0>();

	public KeyOrderedDictionary()
	{
	}

	public KeyOrderedDictionary(int capacity)
		: base(capacity)
	{
	}

	public KeyOrderedDictionary(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		// Reads the list back under the same string-table name GetObjectData writes, so both
		// lookups must stay identical.
		orderedKeys = (List<T0>)info.GetValue(StringTable3.fnyf(-1479693579), typeof(List<T0>));
	}

	public new T1 this[T0 key]
	{
		get
		{
			return base[key];
		}
		set
		{
			// Only a new key is appended, so overwriting keeps its first position: setting a, b,
			// then a again leaves the order a, b.
			if (!ContainsKey(key))
			{
				orderedKeys.Add(key);
			}
			base[key] = value;
		}
	}

	/// <summary>
	/// Hands out the stored list itself, so changes made through it alter the recorded order.
	/// </summary>
	public ICollection<T0> OrderedKeys()
	{
		return orderedKeys;
	}

	public void SetEntry(T0 key, T1 value)
	{
		this[key] = value;
	}

	public void Add(KeyValuePair<T0, T1> entry)
	{
		this[entry.Key] = entry.Value;
	}

	public void ResetAll()
	{
		orderedKeys.Clear();
		Clear();
	}

	public bool RemoveKey(T0 key)
	{
		if (!base.Remove(key))
		{
			return false;
		}
		// The list is touched only after the dictionary removal succeeded, so an absent key
		// changes nothing and returns false.
		orderedKeys.Remove(key);
		return true;
	}

	public bool Remove(KeyValuePair<T0, T1> entry)
	{
		return RemoveKey(entry.Key);
	}

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		info.AddValue(StringTable3.fnyf(-1479693579), orderedKeys, typeof(List<T0>));
	}

	public void NoteKey(T0 key)
	{
	}
}
