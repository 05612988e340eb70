/*
 * Base for row storage that is addressed by position and searched by row index, where GetPosition
 * returns -insertionPoint - 1 for an index that is not stored. The concrete methods are built from
 * abstract primitives. GetRowsBetweenId resolves both ends of a row-index range to stored
 * positions and then steps forward with GetAdjacentPosition to collect the rows. UpdateOrInsertRow
 * updates an existing row's properties or inserts at the insertion point. The row-copying
 * InsertRow inserts properties and then copies cells. By default, multithreaded reading is off, a
 * direct cells accessor is returned and caching is preferred.
 */
using System;

namespace Aspose.Cells.CellsSs
{
    abstract internal class AbstractRowCollection : AbstractCellsDataCollection
    {
        protected AbstractRowCollection()
        {

        }

        public abstract ICellsDataCollection GetCopy(Cells cells);

        /// <summary>
        /// Returns the stored rows whose index lies in startRow..endRow, or null when there are
        /// none. A missing start index is replaced by its insertion point; for example, GetPosition
        /// returning -2 makes the walk start at position 1.
        /// </summary>
        public AbstractRow[] GetRowsBetweenId(int startRow, int endRow)
        {
            int index = this.GetPosition(startRow);
            // A single-row range gives a one-element array, or null if that row is not stored.
            if (startRow == endRow)
            {
                if (index < 0)
                {
                    return null;
                }
                AbstractRow[] rowArray2 = new AbstractRow[1];
                rowArray2[0] = this.GetRowByPosition(index, true);
                return rowArray2;
            }
            int position = -1;
            if (index < 0)
            {
                index = -index - 1;
                // The search for endRow starts from the start position, so it never looks before
                // it.
                position = this.GetPosition(endRow, index, -1);
                if (position < 0)
                {
                    position = this.GetAdjacentPosition(-position - 1, true);
                    // An end position that falls before the start position means no stored row
                    // lies in the range.
                    if (position < index)
                    {
                        return null;
                    }
                }
            }
            else
            {
                position = this.GetAdjacentPosition(index, false);
                // If no adjacent position follows an existing start row, only the start row is
                // returned.
                if (position < 0)
                {
                    AbstractRow[] rowArray3 = new AbstractRow[1];
                    rowArray3[0] = this.GetRowByPosition(index, true);
                    return rowArray3;
                }
                position = this.GetPosition(endRow, position, -1);
                if (position < 0)
                {
                    position = this.GetAdjacentPosition(-position - 1, true);
                }
            }
            // The array is sized by the count between the two positions; the loop then fills it by
            // stepping forward one stored row at a time.
            AbstractRow[] rowArray = new AbstractRow[this.GetCountBetweenPosition(index, position)];
            for (int i = 0; i < rowArray.Length; i++)
            {
                rowArray[i] = this.GetRowByPosition(index, true);
                index = this.GetAdjacentPosition(index, false);
            }
            return rowArray;
        }

        abstract public int InitCellCount { get; set; }

        virtual public bool MultiThreadReading
        {
            get { return false; }
            set { }
        }

        abstract public int ExpandRowCount { get; set; }

        abstract public int InsertRow(int position, RowProperties rowProps, int initCellCapacity);

        abstract public int InsertRows(int position, RowProperties[] rowProps, int initCellCapacity);

        /// <summary>
        /// Returns the row's position. With fields 0, an existing row is left unchanged, but a
        /// missing row is still inserted with all of rowProps.
        /// </summary>
        internal int UpdateOrInsertRow(RowProperties rowProps, int fields)
        {
            int position = this.GetPosition(rowProps.RowIndex);
            if (position >= 0)
            {
                if (fields != 0)
                {
                    this.UpdateRowProperties(position, rowProps, fields);
                }
                return position;
            }
            return this.InsertRow(-position - 1, rowProps, -1);
        }

        abstract public AbstractRow GetRowByPosition(int position, bool withCellData);

        abstract public AbstractRow GetRowByCachedData(object cacheData);

        /// <summary>
        /// Copies a row from other storage: first its properties, with cell capacity sized to its
        /// cell count, then its cells appended to the new row if it has any. Returns the final
        /// position.
        /// </summary>
        virtual public int InsertRow(int position, AbstractRow rowData, int shareMode)
        {
            RowProperties rowProps = rowData.ToRowProperties(new RowProperties(), 15);
            position = this.InsertRow(position, rowProps, rowData.Count);
            AbstractRow row = this.GetRowByPosition(position, true);
            if (rowData.Count > 0)
            {
                row.InsertCells(-1, rowData, -1, rowData.Count, shareMode);
            }
            return position;
        }

        public virtual ICellsAccessor GetCellsAccessor(Cells cells, RowCollection rows, CellsAccessorType type)
        {
            return new CellsAccessorDirect(cells, rows);
        }

        virtual public bool CachePreferred
        {
            get
            {
                return true;
            }
        }

        abstract public void TrimAll(int rowLimit, int rowExpand, int cellLimit, int cellExpand);

        abstract public RowProperties ToRowProperties(int position, RowProperties rowProps, int fields);

        abstract public void UpdateRowProperties(int position, RowProperties rowProps, int fields);

        abstract public byte GetRowOption(int position, int optionIndex);

        abstract public void SetRowOption(int position, int optionIndex, byte value);

        abstract public int GetRowRawHeight(int position);

        abstract public void SetRowRawHeight(int position, int rawHeight);

        abstract public int GetRowXfIndex(int position);

        abstract public void SetRowXfIndex(int position, int xf);

        abstract public int InsertRows(int position, AbstractRowCollection rows, int srcPosition, int count, int shareMode);
    }
}
