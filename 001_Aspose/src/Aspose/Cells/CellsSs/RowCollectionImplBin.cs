/*
 * Abstract row collection whose rows live in byte buffers. It declares how subclasses locate a
 * row's data start and end, grow or trim a row's region, and size rows and cells by cell count.
 * Several position queries have an overload that takes a byte array. LazyLoadCellData defaults to
 * false unless a subclass overrides it.
 */
using Aspose.Cells;
namespace Aspose.Cells.CellsSs
{
	internal abstract class RowCollectionImplBin : AbstractRowCollection
	{
		internal virtual bool LazyLoadCellData => false;

		internal abstract byte[] GetRowData(int pos, bool withCellData);

		internal abstract int GetRowDataStartPosition(int pos);

		internal abstract int GetRowDataStartPosition(int pos, byte[] data);

		internal abstract int GetRowDataEndPosition(int pos);

		internal abstract int GetRowDataEndPosition(int pos, byte[] data);

		internal abstract int GetRowIndexBase(byte[] data);

		internal abstract int ExpandRowData(int pos, int rowStartPos, int dataEndPos, int rowEndPos, int expandSize, int expandCapacity);

		internal abstract int TrimRowData(int pos, int rowStartPos, int dataEndPos, int rowEndPos, int freeSize, bool sequential);

		internal abstract int CellExpandSize { get; }

		internal abstract int GetRowDataSize(byte[] rowData, int startPos, int endPos);

		internal abstract int GetRowDataCapacity(int cellCount);

		internal abstract int GetCellCapacity(int cellCount);
	}
}
