/*
 * Adds row-level context (storage, row collection, row position, row data, and Row and Cell
 * wrappers) to a cell data enumerator, so callers can reach the current cell's row.
 */
namespace Aspose.Cells.CellsSs
{
    abstract internal class CellEnumerator : CellDataEnumerator
    {
        protected CellEnumerator()
        {

        }

        abstract public AbstractRowCollection CurrentRowsData { get; }

        abstract public RowCollection CurrentRows { get; }

        abstract public int CurrentRowPosition { get; }

        abstract public AbstractRow CurrentRowData { get; }

        abstract public Row CurrentRow { get; }
        abstract public Cell CurrentCell { get; }
    }
}
