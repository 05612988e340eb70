/*
 * Untyped list of RecordOptions2 items; the indexer casts each element back on read.
 */
using System.Collections;
using System.Diagnostics;



internal sealed class ItemCollection7 : CollectionBase
{
	internal ItemCollection7()
	{
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public RecordOptions2 this[int index]
	{
		get
		{
			return (RecordOptions2)base.InnerList[index];
		}
	}

	internal void AddItem(RecordOptions2 item)
	{
		base.InnerList.Add(item);
	}
}
