/// <summary>
/// Attribute map kept as two parallel lists, names and values, that share indexes and keep
/// insertion order. Lookups use IndexOf, a linear, case-sensitive ordinal search that finds the
/// first match.
/// </summary>
internal sealed class OrderedMap2 : IAttributeMap2, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, NamedEntity>>, System.Collections.IEnumerable
{
	private System.Collections.Generic.IList<string> names;

	private System.Collections.Generic.IList<NamedEntity> values;

	public OrderedMap2()
	{
		names = new System.Collections.Generic.List<string>(5);
		values = new System.Collections.Generic.List<NamedEntity>(5);
	}

	public NamedEntity Set(string name, NamedEntity value)
	{
		lock (names)
		{
			// Always appends, so setting an existing name adds a second entry that Get and
			// TryGetValue never reach while the first one remains.
			names.Add(name);
			values.Add(value);
		}
		return value;
	}

	public void Remove(string name)
	{
		int index = names.IndexOf(name);
		names.RemoveAt(index);
		values.RemoveAt(index);
	}

	public NamedEntity Get(string name)
	{
		// A missing name gives index -1, so Get and Remove throw ArgumentOutOfRangeException;
		// TryGetValue is the lookup that checks first.
		int index = names.IndexOf(name);
		return values[index];
	}

	public bool TryGetValue(string name, out NamedEntity value)
	{
		int num = names.IndexOf(name);
		if (num < 0)
		{
			value = null;
			return false;
		}
		value = values[num];
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int Count()
	{
		return names.Count;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Collections.Generic.IEnumerable<NamedEntity> GetValues()
	{
		return values;
	}

	public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, NamedEntity>> GetEnumerator()
	{
		// Pairs are copied into a new list first, so the returned enumerator does not see later
		// changes to the map.
		System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, NamedEntity>> list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, NamedEntity>>();
		for (int i = 0; i < names.Count; i++)
		{
			list.Add(new System.Collections.Generic.KeyValuePair<string, NamedEntity>(names[i], values[i]));
		}
		return list.GetEnumerator();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
