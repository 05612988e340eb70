/*
 * Holds optional attributes keyed by gmj and a list of entries, each created only on first add.
 * Getters return the live collection when it exists, otherwise a fresh empty one that is not
 * stored.
 */
using System.Collections.Generic;

internal class PropertyBag3
{
	protected Dictionary<gmj, string> attributes;

	protected List<INameProvider> entries;

	/// <summary>
	/// Gives the target shallow copies of the collections; where this bag has none, the target
	/// keeps its own.
	/// </summary>
	public virtual object Clone(PropertyBag3 target)
	{
		if (attributes != null)
		{
			target.attributes = new Dictionary<gmj, string>(attributes);
		}
		if (entries != null)
		{
			target.entries = new List<INameProvider>(entries);
		}
		return target;
	}

	public void AddAttribute(gmj key, string value)
	{
		if (attributes == null)
		{
			attributes = new Dictionary<gmj, string>();
		}
		// Dictionary.Add throws on a duplicate key instead of overwriting.
		attributes.Add(key, value);
	}

	public void AddAttributes(Dictionary<gmj, string> source)
	{
		if (source == null || source.Count == 0)
		{
			return;
		}
		foreach (KeyValuePair<gmj, string> item in source)
		{
			AddAttribute(item.Key, item.Value);
		}
	}

	public string GetAttribute(gmj key)
	{
		if (attributes != null)
		{
			// A missing key throws from the indexer; null comes back only when no attribute was
			// ever added.
			return attributes[key];
		}
		return null;
	}

	public Dictionary<gmj, string> GetAttributes()
	{
		if (attributes != null)
		{
			return attributes;
		}
		// The empty dictionary is not kept, so adding to it does not change this bag.
		return new Dictionary<gmj, string>();
	}

	private void EnsureEntries()
	{
		if (entries == null)
		{
			entries = new List<INameProvider>();
		}
	}

	public void AddEntry(INameProvider entry)
	{
		EnsureEntries();
		entries.Add(entry);
	}

	public void AddEntries(List<INameProvider> source)
	{
		EnsureEntries();
		foreach (INameProvider item in source)
		{
			entries.Add(item);
		}
	}

	public List<INameProvider> GetEntries()
	{
		if (entries != null)
		{
			return entries;
		}
		return new List<INameProvider>();
	}

	public bool HasEntries()
	{
		if (entries != null)
		{
			return entries.Count > 0;
		}
		return false;
	}
}
