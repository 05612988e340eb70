/*
 * Holds a private list of AlternateSubstitution items for a table at the given offset and length.
 * Callers can count the items, index them (a bad index throws) or copy them out as an array.
 */
using Aspose.Font;
using System.Collections.Generic;

internal sealed class ItemCollection : GlyphTableBase
{
	private List<AlternateSubstitution> items = new List<AlternateSubstitution>();

	internal ItemCollection(long offset, long length) : base (offset, length)
	{
	}

	public int GetItemCount()
	{
		return this.items.Count;
	}

	public AlternateSubstitution this[int index]
	{
		get
		{
			return this.items[index];
		}
	}

	public AlternateSubstitution[] ToItemArray()
	{
		return this.items.ToArray();
	}
}
