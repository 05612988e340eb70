/*
 * Typed list of UShortTriplet over CollectionBase; Add and the indexer use InnerList directly, so
 * CollectionBase's OnInsert and OnValidate hooks do not run.
 */
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class ReportItemList : CollectionBase
{
	public ReportItemList()
	{
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[IndexerName("Item")]
	public UShortTriplet this[int index] => (UShortTriplet)base.InnerList[index];

	internal void Add(UShortTriplet item)
	{
		base.InnerList.Add(item);
	}
}
