/*
 * Typed SegmentItem list over CollectionBase; AddItem returns the new item's index.
 */
using System.Diagnostics;
using Aspose.Cells;



internal sealed class ElementCollection2 : CollectionBase<SegmentItem>
{
	public ElementCollection2()
	{
	}

	public int AddItem(SegmentItem item)
	{
		base.InnerList.Add(item);
		return base.InnerList.Count - 1;
	}

	/// <summary>
	/// Returns Count - 1, which is the inserted index only when inserting at the end.
	/// </summary>
	public int InsertItem(int index, SegmentItem item)
	{
		base.InnerList.Insert(index, item);
		return base.InnerList.Count - 1;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public SegmentItem this[int index]
	{
		get
		{
			return base.InnerList[index];
		}
	}
}
