/*
 * Named table of ArrayRecord entries keyed by string, plus a default entry. The indexer returns
 * null for an unknown name, and GetEntries returns the dictionary itself, so changes made through
 * it are visible to the indexer.
 */
using System.Collections.Generic;

internal sealed class ResourceTable : NamedObject2
{
	
	private ArrayRecord defaultEntry;
	
	private Dictionary<string, ArrayRecord> entries;
	
	internal ResourceTable(long id, string name) : base(id, name)
	{
		entries = new Dictionary<string, ArrayRecord>();
	}
	
	public ArrayRecord GetDefaultEntry()
	{
		return defaultEntry;
	}
	
	public ArrayRecord this[string name]
	{
		get
		{
			if (!entries.ContainsKey(name))
			{
				return null;
			}
			return entries[name];
		}
	}
	
	public Dictionary<string, ArrayRecord> GetEntries()
	{
		return entries;
	}
}
