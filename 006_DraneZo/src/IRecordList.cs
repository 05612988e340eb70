/*
 * Read-only IDimensions2 list with an int indexer named Item, count, first, positional and
 * previous lookups, and a list of int indexes for a position.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IRecordList

{

	[IndexerName("Item")]
	public abstract IDimensions2 this[int index]
	{
		get;
	}

	public abstract int GetCount();

	public abstract IDimensions2 GetFirst();

	public abstract IDimensions2 GetAt(int index);

	public abstract IDimensions2 GetPrevious(int index);

	public abstract IList<int> GetIndexes(int index);
}
