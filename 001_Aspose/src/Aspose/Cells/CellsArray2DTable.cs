using System;




namespace Aspose.Cells
{
    /// <summary>
    ///  Represents the 2-dimension array table.
    /// </summary>
    abstract class CellsArray2DTable : ICellsDataTable
    {

        internal String[] m_Columns;
        private readonly int m_RowCount;
        /// <summary>
        /// Read only by BeforeFirst, so setting it has no effect until BeforeFirst runs.
        /// </summary>
        internal bool HasHeader;
        /// <summary>
        /// -1 is before the first row. A new table starts here even with HasHeader set, so row 0 is
        /// skipped only after BeforeFirst.
        /// </summary>
        private int mRow = -1;


        internal CellsArray2DTable(int rowCount, String[] columnNames)
        {
            m_Columns = columnNames;
            m_RowCount = rowCount;
        }

        /// <summary>
        /// Default names run from Column1 to ColumnN, and index k receives "Column" + (k + 1).
        /// </summary>
        internal CellsArray2DTable(int rowCount, int columnCount)
        {
            m_RowCount = rowCount;
            m_Columns = new String[columnCount];
            while (columnCount > 0)
            {
                m_Columns[--columnCount] = "Column"
                        + Cells.Internal.Porting.PalFormatter.IntToStr(columnCount + 1);
            }
        }

        abstract internal Object getItem(int row, int col);


        /// <summary>
        /// Gets all column names.
        /// </summary>
        public String[] Columns
        {
            get { return m_Columns; }
        }

        /// <summary>
        /// Moves the cursor to front of the first row in the <see cref="CellsArray2DTable"/>.
        /// If HasHeader property was set, the first row will be ported off.
        /// </summary>
        public void BeforeFirst()
        {
            // With a header, the cursor starts at 0, so the first Next lands on row 1 and the
            // header row 0 is skipped.
            mRow = -1;
            if(HasHeader)
            {
                mRow++;
            }
        }

        public Boolean Next()
        {
            mRow++;
            // Rows run from 0 to m_RowCount - 1, and m_RowCount includes any header row.
            if (mRow >= m_RowCount)
            {
                return false;
            }

            return true;
        }

        public int Count
        {
            get
            {
                // Counts cells, not rows, and includes a header row. Example: 3 columns by 4 rows
                // gives 12.
                return m_Columns.Length * m_RowCount;
            }
        }


        /// <summary>
        /// Gets a column's value in the current row based on the specific index.
        /// </summary>
        public Object this[int index]
        {
            get
            {
                // mRow and index go straight to getItem with no bounds check here.
                return getItem(mRow, index);
            }
        }

        /// <summary>
        /// Gets a column's value in the current row based on the specific name(Case Insensitive).
        /// </summary>
        public Object this[String columnName]
        {
            get
            {
                // Column 0 is tested first, then the rest from last down to second. With duplicate
                // names, column 0 wins, then the highest index. An unknown name returns null.
                if (Cells.Internal.Porting.PalString.EqualsIgnoreCase(m_Columns[0], columnName))
                {
                    return getItem(mRow, 0);
                }
                else if (m_Columns.Length == 1)
                {
                    return null;
                }

                for (int n = m_Columns.Length; --n > 0; )
                {
                    if (Cells.Internal.Porting.PalString.EqualsIgnoreCase(m_Columns[n], columnName))
                    {
                        return getItem(mRow, n);
                    }
                }
                return null;
            }
        }
    }

}
