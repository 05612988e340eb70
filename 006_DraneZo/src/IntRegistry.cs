using System;
using System.Collections.Generic;

/// <summary>
/// Maps string keys to integers over a Dictionary; reads are public, while writes go through
/// internal members.
/// </summary>
internal sealed class IntRegistry
{
	/// <summary>
	/// Named Entry for other .NET languages; reading a missing key throws KeyNotFoundException.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Entry")]
	public int this[string key]
	{
		get { return map[key]; }
		internal set { map[key] = value; }
	}

	private Dictionary<string, int> map;
	internal IntRegistry()
	{
		this.map = new Dictionary<string, int>();
	}
	public int Count()
	{
		return this.map.Count;
	}
	public Dictionary<String, int>.KeyCollection Keys()
	{
		return this.map.Keys;
	}
	internal void Add(String key, int value)
	{
		// Throws ArgumentException on an existing key; Set overwrites instead.
		map.Add(key, value);
	}
	internal void Set(String key, int value)
	{
		if (map.ContainsKey(key))
		{
			this.map[key] = value;
		}
		else
		{
			map.Add(key, value);
		}
	}

	public bool ContainsKey(String key)
	{
		return this.map.ContainsKey(key);
	}
}
