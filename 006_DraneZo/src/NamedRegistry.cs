/*
 * Maps the first string of each registered pair to that pair and returns the pair's second string
 * by key.
 */
using System.Collections.Generic;

internal sealed class NamedRegistry
{
	private Dictionary<string, StringPair4> entries = new Dictionary<string, StringPair4>();

	public NamedRegistry()
	{
	}

	public int GetCount()
	{
		return this.entries.Count;
	}

	/// <summary>
	/// An unknown key returns null, so a missing key and a stored null second string look the same.
	/// </summary>
	public string TryGetValueText(string key)
	{
		if (!this.entries.ContainsKey(key))
		{
			return null;
		}
		return this.entries[key].GetSecond();
	}

	public void Register(StringPair4 pair)
	{
		// Dictionary.Add throws on a key that is already present, so each first string can be
		// registered only once.
		this.entries.Add(pair.GetFirst(), pair);
	}

	public string GetValueText(string key)
	{
		if (!this.entries.ContainsKey(key))
		{
			return null;
		}
		return this.entries[key].GetSecond();
	}

	public bool Contains(string key)
	{
		return this.entries.ContainsKey(key);
	}
}
