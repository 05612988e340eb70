/*
 * Finds and builds Row objects over a RowCollection's row storage. It remembers the last storage
 * position in CachedRawPosition, which subclasses implement and which is passed back to the
 * storage lookup as a starting hint. GetRowPosition and CreateItem look up a row index, and
 * RefreshItem re-syncs an existing Row. All three update the cached position whether or not the
 * row exists. When a row is missing and isNull is false, a default RowProperties is filled and
 * inserted at the insertion point, and the cells' array-access cache is reset when asked.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
    abstract internal class AbstractRowCache
    {
        [CXXRawPointerMember] protected readonly Cells m_Cells;
        [CXXRawPointerMember] protected readonly RowCollection m_Rows;

        /// <summary>
        /// Scratch properties reused for each inserted row; ToDefault refills them before every
        /// insert, so no values carry over between calls.
        /// </summary>
        private readonly RowProperties m_Props;

        internal AbstractRowCache(Cells cells, RowCollection rows)
        {
            this.m_Cells = cells;
            this.m_Rows = rows;
            this.m_Props = new RowProperties();
        }

        abstract public void Clear();

        /// <summary>
        /// A negative result means the row is absent, and -position - 1 is where it would go; for
        /// example, -4 gives insertion point 3, which becomes the cached hint.
        /// </summary>
        public int GetRowPosition(int rowIndex)
        {
            int position = this.m_Rows.RowsData.GetPosition(rowIndex, CachedRawPosition);
            if (position < 0)
            {
                this.CachedRawPosition = -position - 1;
            }
            else
            {
                this.CachedRawPosition = position;
            }
            return position;
        }

        virtual internal void SetStringPool(IStringPool pool)
        {
        }

        abstract public Row GetCachedRow(int rowIndex);

        abstract public Row GetRow(int dataPos, bool cacheCell);

        abstract public Row GetRow(int rowIndex, bool isNull, bool updateGlobalIndex, bool cacheCell);

        /// <summary>
        /// Returns false only when the row's data is no longer in storage and isNull says not to
        /// create it; otherwise the Row ends up pointing at stored data and true is returned.
        /// </summary>
        public bool RefreshItem(Row row, bool isNull, bool updateGlobalIndex)
        {
            int position = row.RowData.Sync();
            if (position < 0)
            {
                position = -position - 1;
                if (isNull)
                {
                    this.CachedRawPosition = position;
                    return false;
                }
                this.m_Props.ToDefault(row.RowData.RowIndex, this.m_Cells);
                // InsertRow returns the final position, which is used from here on instead of the
                // requested one.
                position = this.m_Rows.RowsData.InsertRow(position, this.m_Props, -1);
                this.CachedRawPosition = position;
                AbstractRow data = this.m_Rows.RowsData.GetRowByPosition(position, true);
                // The array-access cache is reset only on request, after the insert has changed
                // the storage.
                if (updateGlobalIndex)
                {
                    this.m_Cells.ResetCacheOfArrayAccess();
                }
                row.RowData = data;
            }
            else
            {
                this.CachedRawPosition = position;
            }
            return true;
        }

        /// <summary>
        /// Same lookup-or-insert steps as RefreshItem but keyed by row index: returns null for a
        /// missing row when isNull is true, otherwise a new Row wrapper over existing or freshly
        /// inserted data.
        /// </summary>
        public Row CreateItem(int rowIndex, bool isNull, bool updateGlobalIndex, bool cacheCell)
        {
            int position = this.m_Rows.RowsData.GetPosition(rowIndex, this.CachedRawPosition);
            AbstractRow rowData;
            if (position < 0)
            {
                position = -position - 1;
                if (isNull)
                {
                    this.CachedRawPosition = position;
                    return null;
                }
                this.m_Props.ToDefault(rowIndex, this.m_Cells);
                position = this.m_Rows.RowsData.InsertRow(position, this.m_Props, -1);
                this.CachedRawPosition = position;
                rowData = this.m_Rows.RowsData.GetRowByPosition(position, true);
                if (updateGlobalIndex)
                {
                    this.m_Cells.ResetCacheOfArrayAccess();
                }
            }
            else
            {
                this.CachedRawPosition = position;
                rowData = this.m_Rows.RowsData.GetRowByPosition(position, true);
            }
            return new Row(this.m_Cells, this.m_Rows, rowData, cacheCell);
        }
        abstract public int CachedRawPosition { get; set; }
    }
}
