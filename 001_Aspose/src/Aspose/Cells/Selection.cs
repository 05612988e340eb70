/*
 * Records the selection of one pane: its pane id, a list of selected cell ranges, the active cell
 * and the index of the range that contains it. SelectRange adds ranges, optionally replacing the
 * existing ones. SetActiveCell moves the active cell and finds, or appends, a range that contains
 * it. Copy makes an independent duplicate of another selection.
 */
using System;
using System.Collections;

namespace Aspose.Cells
{
    /// <summary>
    /// Summary description for Selection.
    /// </summary>
    /// 

    internal class Selection
    {
        private byte m_paneId;
        private int m_activeRow;
        /// <summary>
        /// Columns are stored as Int16, so every column value passed in is narrowed on store.
        /// </summary>
        private Int16 m_activeColumn;
        private Int16 m_activeIndex;
        /// <summary>
        /// Holds boxed CellArea values. Entries are cast back to CellArea when read.
        /// </summary>
        private ArrayList m_ranges;

        internal Selection(int paneId)
        {
            m_paneId = (byte)paneId;
            m_ranges = new ArrayList();
        }

        internal void SelectRange(int startRow, int startColumn, int totalRows, int totalColumns, bool removeOthers)
        {
            if (removeOthers)
            {
                m_ranges.Clear();
            }
            // Ranges are inclusive. Start row 2 with 3 rows gives rows 2 to 4, because EndRow = 2
            // + 3 - 1 = 4.
            m_ranges.Add(CellArea.CreateCellArea(startRow, startColumn, startRow + totalRows - 1, startColumn + totalColumns - 1));
            // The active cell moves to the new range's top-left corner only when the range
            // replaces the others. When a range is appended, the active cell stays where it was.
            if (removeOthers)
            {
                m_activeRow = startRow;
                m_activeColumn = (Int16)startColumn;
            }
        }

        internal void SetActiveCell(int row, int column)
        {
            m_activeRow = row;
            m_activeColumn = (Int16)column;
            m_activeIndex = -1;
            // The first range in list order that contains the cell wins.
            for (int i = 0; i < m_ranges.Count; i++)
            {
                CellArea ar = (CellArea)m_ranges[i];
                if (row >= ar.StartRow && row <= ar.EndRow && column >= ar.StartColumn && column <= ar.EndColumn)
                {
                    m_activeIndex = (Int16)i;
                    break;
                }
            }
            // When no range contains the cell, a one-cell range is appended and becomes active.
            // For example, with two ranges and the cell outside both, the active index becomes 2.
            if (m_activeIndex == -1)
            {
                CellArea area = default(CellArea);
                area.StartRow = row;
                area.EndRow = row;
                area.StartColumn = column;
                area.EndColumn = column;
                m_activeIndex = (Int16)m_ranges.Count;
                m_ranges.Add(area);
            }
        }

        internal byte PaneId
        {
            get
            {
                return m_paneId;
            }
            set
            {
                m_paneId = value;
            }
        }

        /// <summary>
        /// Returns the live list, so changes made through it alter this selection directly.
        /// </summary>
        public ArrayList Areas
        {
            get
            {
                return m_ranges;
            }
            set
            {
                m_ranges = value;
            }
        }

        internal int ActiveRow
        {
            get
            {
                return m_activeRow;
            }
            set
            {
                m_activeRow = value;
            }
        }

        internal int ActiveColumn
        {
            get
            {
                return m_activeColumn;
            }
            set
            {
                m_activeColumn = (Int16)value;
            }
        }

        internal string ActiveCell
        {
            get
            {
                return CellsHelper.CellIndexToName(m_activeRow, m_activeColumn);
            }
        }

        internal int ActiveIndex
        {
            get
            {
                return m_activeIndex;
            }
            set
            {
                m_activeIndex = (Int16)value;
            }
        }

        internal void Copy(Selection source)
        {
            m_activeColumn = source.m_activeColumn;
            m_activeIndex = source.m_activeIndex;
            m_activeRow = source.m_activeRow;
            m_paneId = source.m_paneId;

            // A new list is built, so the copy's ranges are independent of the source's. Unboxing
            // each CellArea struct copies it by value.
            m_ranges = new ArrayList();
            for (int i = 0; i < source.m_ranges.Count; i++)
                m_ranges.Add((CellArea)source.m_ranges[i]);
        }
    }
}
