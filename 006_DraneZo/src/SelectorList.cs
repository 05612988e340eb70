/*
 * Keeps parallel lists of names and optional filters, aligned by index, and exposes them as
 * strings, as filters or as one joined text. Plain names get a null filter, and added filters
 * supply their label as the name.
 */
using System.Collections.Generic;

internal sealed class SelectorList : IStringList, System.Collections.Generic.IEnumerable<string>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<INamedFilter>
{
	[System.Runtime.CompilerServices.SpecialName]
	public string __ncd066e77e3dab6ebaf683f82()
	{
		// An empty list gives an empty string; otherwise each slot shows its filter's label, or
		// its plain name when it has no filter, with one separator between slots.
		if (GetLength() == 0L)
		{
			return string.Empty;
		}
		System.Text.StringBuilder a = new System.Text.StringBuilder();
		a.Append(filters[0] != null ? filters[0].GetLabel() : names[0]);
		for (int i = 1; i < GetLength(); i++)
		{
			a.Append(StringTable5.Lookup(-844758424));
			a.Append(filters[i] != null ? filters[i].GetLabel() : names[i]);
		}
		return a.ToString();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long GetLength()
	{
		return names.Count;
	}

	private System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();

	private System.Collections.Generic.List<INamedFilter> filters = new System.Collections.Generic.List<INamedFilter>();

	string IStringList.this[int index]
	{
		get
		{
			// Out-of-range indexes, including any index on an empty list, give null instead of
			// throwing.
			if (index < 0 || index > names.Count - 1)
			{
				return null;
			}
			return names[index];
		}
	}

	[System.Runtime.CompilerServices.IndexerName("Filter")]
	internal INamedFilter this[int index]
	{
		get
		{
			if (index < 0 || index > names.Count - 1)
			{
				return null;
			}
			return filters[index];
		}
	}

	/// <summary>
	/// Removes the first matching name and the filter at the same index, keeping both lists
	/// aligned; an absent name changes nothing.
	/// </summary>
	public void Add(string name)
	{
		int num = names.IndexOf(name);
		if (num != -1)
		{
			names.RemoveAt(num);
			filters.RemoveAt(num);
		}
	}

	public void __n0cb31d88f7eb72bbfe03fc56(string name)
	{
		// Duplicate names are ignored, and a new name gets a null filter slot so both lists keep
		// the same length.
		if (names.IndexOf(name) == -1)
		{
			names.Add(name);
			filters.Add(null);
		}
	}

	public void AddSelector(INamedFilter filter)
	{
		// Filters are appended without a duplicate check, so a label can appear twice.
		filters.Add(filter);
		names.Add(filter.GetLabel());
	}

	public bool MatchesAny(IDocumentOptions options)
	{
		// A list without filters matches every options set; names added alone have no filter.
		if (filters.TrueForAll(item => item == null))
		{
			return true;
		}
		foreach (INamedFilter filter in filters)
		{
			if (filter != null && filter.Matches(options))
			{
				return true;
			}
		}
		return false;
	}

	public System.Collections.Generic.IEnumerator<string> GetEnumerator()
	{
		return (System.Collections.Generic.IEnumerator<string>)names.GetEnumerator();
	}

	System.Collections.Generic.IEnumerator<INamedFilter> System.Collections.Generic.IEnumerable<INamedFilter>.GetEnumerator()
	{
		return (System.Collections.Generic.IEnumerator<INamedFilter>)filters.GetEnumerator();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
