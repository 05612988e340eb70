/*
 * Wraps a DefaultValueDictionary keyed by name and exposes lookup, insert-or-replace, removal and
 * enumeration of its entries as KeyValuePairs. Both interface enumerators delegate to the
 * dictionary's own struct enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class NamedValueMap2 : IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
	private readonly DefaultValueDictionary<string, IStreamObject> entries = new DefaultValueDictionary<string, IStreamObject>();

	[IndexerName("Entry")]
	public IStreamObject this[string name]
	{
		get
		{
			// Lookup of an absent name behaves as DefaultValueDictionary's indexer does.
			return entries[name];
		}
		set
		{
			// An existing key is overwritten directly. A new key goes through SetEntry, which
			// throws ArgumentNullException for a null name.
			if (entries.ContainsKey(name))
			{
				entries[name] = value;
			}
			else
			{
				SetEntry(name, value);
			}
		}
	}

	public Dictionary<string, IStreamObject>.KeyCollection Keys()
	{
		return entries.Keys;
	}

	public Dictionary<string, IStreamObject>.ValueCollection Values()
	{
		return entries.Values;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		IEnumerator result = GetEnumerator();
		return result;
	}

	public bool ContainsKey(string name)
	{
		return entries.ContainsKey(name);
	}

	public void SetEntry(string name, IStreamObject value)
	{
		if (name == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581150260));
		}
		if (ContainsKey(name))
		{
			entries[name] = value;
		}
		else
		{
			entries.Add(name, value);
		}
	}

	public void SetEntry(INamedValue name, IStreamObject value)
	{
		// The key is the name object's ToString text, so two names with the same text share one
		// entry.
		SetEntry(name.ToString(), value);
	}

	public void Clear()
	{
		entries.Clear();
	}

	IEnumerator<KeyValuePair<string, IStreamObject>> IEnumerable<KeyValuePair<string, IStreamObject>>.GetEnumerator()
	{
		IEnumerator<KeyValuePair<string, IStreamObject>> result = GetEnumerator();
		return result;
	}

	public Dictionary<string, IStreamObject>.Enumerator GetEnumerator()
	{
		return entries.GetEnumerator();
	}

	public void RemoveEntry(string name)
	{
		entries.Remove(name);
	}

	public int GetCount()
	{
		return entries.Count;
	}
}
