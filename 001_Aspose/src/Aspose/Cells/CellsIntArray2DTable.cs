/*
 * Exposes a rectangular int array as a table. The row and column counts are each upper bound plus
 * one, or the caller supplies the column names and only the row count is derived.
 */
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells 
{
	class CellsIntArray2DTable : CellsArray2DTable 
	{
		readonly int[,] _data;
		internal CellsIntArray2DTable(int[,] data) 
			: base(PalArrayUtil.GetUpperBound(data, 0) + 1, PalArrayUtil.GetUpperBound(data, 1) + 1)
		{
			this._data = data;
		}

		internal CellsIntArray2DTable(int[,] data, string[] columns)
			: base(PalArrayUtil.GetUpperBound(data, 0) + 1, columns)
		{
			this._data = data;
		}

		internal override object getItem(int row, int col)
		{
			return this._data[row, col];
		}
	}
}
