/*
 * Holds a header and a list of SizedList entries for an indexed item at a given offset and length,
 * exposing the entries by count, by position through the Entry indexer, and as a copied array.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ChildNodeB : IndexedItem2
{
	private IndexNodeBase header;

	private List<SizedList> items = new List<SizedList>();

	internal ChildNodeB(long offset, int length) : base(offset, length)
	{
	}

	public IndexNodeBase GetHeader()
	{
		return this.header;
	}

	public int ItemCount()
	{
		return this.items.Count;
	}

	[IndexerName("Entry")]
	public SizedList this[int index]
	{
		get
		{
			return this.items[index];
		}
	}

	public SizedList[] ToArray()
	{
		return this.items.ToArray();
	}

	[SpecialName]
	internal override string GetDisplayName()
	{
		return StringTable5.Lookup(-844788999);
	}
}
