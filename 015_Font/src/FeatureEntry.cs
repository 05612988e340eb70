/*
 * Holds, for a tag at a file offset, UshortListTable entries keyed by name; callers fill the live
 * dictionary that GetEntries returns, and the indexer gives null for an unknown name instead of
 * throwing.
 */
using System.Collections.Generic;

internal sealed class FeatureEntry : NamedElement
{
	private UshortListTable _privateData;
	private Dictionary<string, UshortListTable> _entries;

	internal FeatureEntry(long offset, string tag) : base(offset, tag)
	{
		_entries = new Dictionary<string, UshortListTable>();
	}

	public UshortListTable GetCurrentEntry()
	{
		return _privateData;
	}

	public Dictionary<string, UshortListTable> GetEntries()
	{
		return _entries;
	}

	public UshortListTable this[string entName]
	{
		get
		{
			if (_entries.ContainsKey(entName))
				return _entries[entName];
			else
				return null;
		}
	}
}
