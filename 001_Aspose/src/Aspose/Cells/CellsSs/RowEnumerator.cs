/*
 * Declares what a row enumerator must supply beyond AbstractEnumerator: the current row as Row and
 * as AbstractRow data, with its position and collections, whether the rows are immutable, and
 * operations to resync and to jump to a row index.
 */
namespace Aspose.Cells.CellsSs
{
	internal abstract class RowEnumerator : AbstractEnumerator
	{
		abstract public AbstractRowCollection CurrentRowsData
		{
			get;
		}

		abstract public RowCollection CurrentRows
		{
			get;
		}

		abstract public int CurrentRowPosition
		{
			get;
		}

		abstract public Row CurrentRow
		{
			get;
		}

		abstract public AbstractRow CurrentRowData
		{
			get;
		}

		abstract public void Sync();

		abstract public bool ImmutableRows
		{
			get;
		}

		abstract public void SyncRows(int prevId, int prevPosition);

		abstract public void MoveTo(int rowIndex);
	}
}
