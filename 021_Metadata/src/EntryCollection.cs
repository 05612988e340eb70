/*
 * Holds a root FileVersionInfo, a list of named entries and an offset that starts at -1. FindEntry
 * scans the list in insertion order and returns the first match, or null when nothing matches.
 */
using System.Collections.Generic;
internal sealed class EntryCollection
{
	private FileVersionInfo root;
	private List<NamedEntry> entries;
	private long offset;
	internal FileVersionInfo GetRoot()
	{
		return root;
	}

	internal void SetRoot(FileVersionInfo value)
	{
		root = value;
	}

	internal List<NamedEntry> GetEntries()
	{
		return entries;
	}

	private void SetEntries(List<NamedEntry> value)
	{
		entries = value;
	}

	internal long GetOffset()
	{
		return offset;
	}

	internal void SetOffset(long value)
	{
		offset = value;
	}

	internal EntryCollection()
	{
		SetOffset(-1L);
		SetEntries(new List<NamedEntry>());
	}

	internal NamedEntry FindEntry(string name)
	{
		foreach (NamedEntry item in GetEntries())
		{
			// This is ordinal string equality, so the match is case-sensitive, and a duplicate
			// name resolves to the entry added earliest.
			if (item.GetName() == name)
			{
				NamedEntry result = item;
				return result;
			}
		}
		return null;
	}
}
