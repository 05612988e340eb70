/*
 * Untyped list read as NamedItem entries, with linear first-match lookups by index or name that
 * return null when nothing matches, plus checks and counts of entries that have a name.
 */
using System.Collections;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class EntryList4 : ArrayList
{
	public EntryList4()
	{
	}

	[IndexerName("Entry")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public NamedItem this[int index]
	{
		get
		{
			// Elements that are not NamedItem read back as null through this indexer.
			return base[index] as NamedItem;
		}
		set
		{
			base[index] = value;
		}
	}

	internal NamedItem FindByIndex(int index)
	{
		for (int i = 0; i < Count; i++)
		{
			if (this[i].Index == index)
			{
				return this[i];
			}
		}
		return null;
	}

	internal NamedItem FindByName(string name)
	{
		for (int i = 0; i < Count; i++)
		{
			if (this[i].Name == name)
			{
				return this[i];
			}
		}
		return null;
	}

	internal bool AnyVisible()
	{
		for (int i = 0; i < Count; i++)
		{
			if (this[i].HasName())
			{
				return true;
			}
		}
		return false;
	}

	internal int CountVisible()
	{
		int count = 0;
		for (int i = 0; i < Count; i++)
		{
			if (this[i].HasName())
			{
				count++;
			}
		}
		return count;
	}
}
