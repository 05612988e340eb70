using System;




namespace Aspose.Cells
{
    /// <summary>
    ///  Represents the 1-dimension array table. Combine many 2-dimension arrays to this
    ///  1-dimension table to process them together.
    /// </summary>
    abstract class CellsArray1DTable : ICellsDataTable
    {

        private readonly String[] m_Columns;
        /// <summary>
        /// -1 means before the first row. The indexers must not be read until Next has returned
        /// true.
        /// </summary>
        private int mRow = -1;

        abstract internal int ArrayLength { get; }
        abstract internal Object getArrayItem(int index);

        internal CellsArray1DTable(String[] columnNames)
        {
            m_Columns = columnNames;
        }

        /// <summary>
        /// Default names run from Column1 to ColumnN, and the pre-decrement stores "Column" + (k +
        /// 1) at index k. Example: 3 gives Column1, Column2, Column3.
        /// </summary>
        internal CellsArray1DTable(int columnCount)
        {
            m_Columns = new String[columnCount];
            while (columnCount > 0)
            {
                m_Columns[--columnCount] = "Column"
                 + Cells.Internal.Porting.PalFormatter.IntToStr(columnCount + 1);
            }
        }


        /// <summary>
        /// Gets all column names.
        /// </summary>
        public String[] Columns
        {
            get { return m_Columns; }
        }

        /// <summary>
        /// Moves the cursor to front of the first row.
        /// </summary>
        public void BeforeFirst()
        {
            mRow = -1;
        }

        /// <summary>
        /// With one column, each array item is a row, so rows run from 0 to ArrayLength - 1. With
        /// more columns the whole array is a single row, and Next succeeds once.
        /// </summary>
        public Boolean Next()
        {
            mRow++;

            if ((m_Columns.Length == 1) ? (mRow >= ArrayLength) : (mRow >= 1))
            {
                return false;
            }

            return true;
        }

        public int Count
        {
            get
            {
                // Example: three columns over a five-item array give Count 1, and one column over
                // it gives 5.
                return (m_Columns.Length == 1) ? ArrayLength : 1;
            }
        }


        /// <summary>
        /// Gets a column's value in the current row based on the specific index.
        /// </summary>
        public Object this[int index]
        {
            get
            {
                // With several columns, column n reads array item n. Column 0 reads mRow, which is
                // 0 on the only row, so it also reads item 0.
                return getArrayItem((index == 0 || m_Columns.Length == 1) ? mRow : index);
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
                // m_Columns must not be empty.
                if (Cells.Internal.Porting.PalString.EqualsIgnoreCase(m_Columns[0], columnName))
                {
                    return getArrayItem(mRow);
                }
                else if (m_Columns.Length == 1)
                {
                    return null;
                }

                for (int n = m_Columns.Length; --n > 0; )
                {
                    if (Cells.Internal.Porting.PalString.EqualsIgnoreCase(m_Columns[n], columnName))
                    {
                        return getArrayItem(n);
                    }
                }
                return null;
            }
        }
    }

}
