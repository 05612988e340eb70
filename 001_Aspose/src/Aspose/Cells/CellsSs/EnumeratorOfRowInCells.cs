/*
 * Enumerates the Row objects of a Cells instance by walking positions from an IPositionEnumerator
 * over the row data, either over every position or between two row ids. MoveNext only advances the
 * position. Current fetches the Row from the RowCollection by that position on first access and
 * caches it until the next MoveNext, so reading Current twice returns the same object.
 */
namespace Aspose.Cells.CellsSs
{
    internal class EnumeratorOfRowInCells : AbstractEnumerator
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Cells cells;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private RowCollection rows;
        private IPositionEnumerator posEN;
        private int currentPos;
        private Row currentRow;

        public EnumeratorOfRowInCells(Cells cells, AbstractRowCollection rowsData)
        {
            this.cells = cells;
            this.rows = cells.Rows;
            this.posEN = rowsData.GetPositionEnumeratorBetweenPosition(-1, -1, false);
        }

        public EnumeratorOfRowInCells(Cells cells, AbstractRowCollection rowsData, int startRow, int endRow)
        {
            this.cells = cells;
            this.rows = cells.Rows;
            this.posEN = rowsData.GetPositionEnumeratorBetweenId(startRow, endRow, false);
        }

        public override bool MoveNext()
        {
            // With no position enumerator, the sequence is empty.
            if (this.posEN == null)
            {
                return false;
            }
            // Clears the cached row so that Current reads the row at the new position.
            this.currentRow = null;
            this.currentPos = this.posEN.MoveNext();
            // A negative position ends the enumeration.
            return this.currentPos > -1;
        }

        public override object Current
        {
            get
            {
                if (this.currentRow != null)
                {
                    return this.currentRow;
                }
                this.currentRow = this.rows.GetRowByPosition(this.currentPos, true);
                return this.currentRow;
            }
        }

        public override void Reset()
        {
            if (this.posEN != null)
            {
                this.posEN.Reset();
            }
        }
    }
}
