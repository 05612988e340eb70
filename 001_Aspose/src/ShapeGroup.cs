/*
 * Typed list of PolygonBuilder items kept in the base collection's InnerList; indexing, adding and
 * inserting go straight to that list.
 */
using System.Diagnostics;

internal sealed class ShapeGroup : Aspose.Cells.CollectionBase<PolygonBuilder>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public PolygonBuilder this[int index] => InnerList[index];

	public ShapeGroup()
	{
	}

	public int Add(PolygonBuilder item)
	{
		InnerList.Add(item);
		// The new item's index is the count minus one after appending.
		return InnerList.Count - 1;
	}

	public void AddRange(ShapeGroup items)
	{
		InnerList.AddRange(items);
	}

	public int InsertAt(int index, PolygonBuilder item)
	{
		InnerList.Insert(index, item);
		return InnerList.Count - 1;
	}
}
