/*
 * Adds up numeric cells and counts them. The running total and count persist across Visit calls
 * until Reset is called. Visit returns true only for a cell it counted.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
        /// <summary>
    /// Sums numeric cells
    /// </summary>
    internal class CellVisitorSum : ICellVisitor
    {
        private readonly CellData mBuffer = new CellData();

        private double mValue;

        private int mCount;

        public bool Visit(AbstractRow rowData, int position)
        {
            // The shared buffer is filled for each cell, and its plain form is checked for the two
            // numeric types.
            CellData cellData = rowData.ValueToCellData(position, mBuffer).ToPlainData();
            if (cellData.RawType == RawCellValueType.Double)
            {
                mValue += (double)cellData.Value;
                mCount++;
                return true;
            }
            else if (cellData.RawType == RawCellValueType.RK)
            {
                // An RK value is held here as an int. For example, 5 adds 5.0 to the total and 1
                // to the count.
                mValue += (double)((int)cellData.Value);
                mCount++;
                return true;
            }
            // Strings, booleans, nulls and other types add nothing.
            return false;
        }

        /// <summary>
        /// Call this before reusing the visitor for a new range, or the old totals carry over.
        /// </summary>
        public void Reset()
        {
            mValue = 0d;
            mCount = 0;
        }

        public double Value
        {
            get
            {
                return mValue;
            }
        }

        public int Count
        {
            get
            {
                return mCount;
            }
        }
    }
}
