/// <summary>
/// Two-way map between names and integer indexes, filled through AddMapping: each name maps to an
/// index array, and each index collects the names added for it in insertion order. Lookups of
/// unknown keys fall back to index 0, a one-element array holding 0, or a looked-up default name.
/// </summary>
internal abstract class NameIndexMap
{
	private System.Collections.Generic.Dictionary<string, int[]> indexesByName;
	private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>> namesByIndex;

	public NameIndexMap()
	{
		indexesByName = new System.Collections.Generic.Dictionary<string, int[]>();
		namesByIndex = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>>();
	}

	public virtual int GetFirstIndex(string name)
	{
		if (indexesByName.ContainsKey(name))
		{
			return indexesByName[name][0];
		}
		return 0;
	}

	public virtual int[] GetIndexes(string name)
	{
		if (indexesByName.ContainsKey(name))
		{
			return indexesByName[name];
		}
		return new int[1];
	}

	public virtual string GetFirstName(int index)
	{
		if (namesByIndex.ContainsKey(index))
		{
			return namesByIndex[index][0];
		}
		return StringTable5.Lookup(-844715107);
	}

	public virtual string[] GetNames(int index)
	{
		if (namesByIndex.ContainsKey(index))
		{
			return namesByIndex[index].ToArray();
		}
		return new string[] { StringTable5.Lookup(-844715107) };
	}

	internal void AddMapping(string name, int[] indexes)
	{
		// Re-adding a name replaces its array here, but its old indexes keep listing it in
		// namesByIndex, and an index repeated within the array records the name twice.
		indexesByName[name] = indexes;
		foreach (int index in indexes)
		{
			if (!namesByIndex.ContainsKey(index))
			{
				namesByIndex.Add(index, new System.Collections.Generic.List<string>());
			}
			namesByIndex[index].Add(name);
		}
	}

	internal int[] GetAllIndexes()
	{
		// Result order is whatever order the dictionary enumerates its keys in; it is not sorted.
		int[] result = new int[namesByIndex.Keys.Count];
		int position = 0;
		foreach (int index in namesByIndex.Keys)
		{
			result[position++] = index;
		}
		return result;
	}
}
