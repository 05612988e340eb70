/*
 * Keeps a parent IntTriplet and an ArrayList of IntPair2 entries, with a merge that copies another
 * scope's entries and parent into this one.
 */
using System.Collections;

internal sealed class CompositeScope
{
	private IntTriplet ParentScope;

	private ArrayList Entries;

	internal CompositeScope()
	{
		Entries = new ArrayList();
	}

	internal IntTriplet GetParentScope()
	{
		return ParentScope;
	}

	internal void SetParentScope(IntTriplet parentScope)
	{
		ParentScope = parentScope;
	}

	internal ArrayList GetEntries()
	{
		return Entries;
	}

	/// <summary>
	/// Appends rather than replaces, so existing entries stay; each incoming item is cast to
	/// IntPair2, so any other type throws.
	/// </summary>
	internal void CopyFrom(CompositeScope other)
	{
		if (other.Entries != null && other.Entries.Count > 0)
		{
			for (int i = 0; i < other.Entries.Count; i++)
			{
				IntPair2 value = (IntPair2)other.Entries[i];
				Entries.Add(value);
			}
		}
		ParentScope = other.ParentScope;
	}
}
