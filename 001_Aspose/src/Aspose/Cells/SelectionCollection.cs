/*
 * Keeps the per-pane Selection objects of one WorksheetView and answers questions about the active
 * pane. The active pane id comes from the view's PaneCollection, or is 3 when the view has no
 * panes. Most lookups scan from the end and use the last Selection whose pane id matches.
 * SelectRange applies to every matching selection, and setting ActiveCell replaces them.
 */
using System.Collections;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells
{
    /// <summary>
    /// Summary description for SelectionCollection.
    /// </summary>
    internal class SelectionCollection : CollectionBase<Selection>
    {
        [CXXRawPointerMember]
        private WorksheetView m_sheetView;

        public SelectionCollection(WorksheetView sheetView)
            : base()
        {
            m_sheetView = sheetView;
        }

        internal Selection GetPaneById(int paneId)
        {
            // Scans backwards, so when several selections share a pane id, the one added last is
            // returned. It returns null when none match.
            for (int i = Count - 1; i > -1; i--)
            {
                Selection pa = InnerList[i];
                if (pa.PaneId == paneId)
                {
                    return pa;
                }
            }
            return null;
        }

        internal byte ActivePanId
        {
            get
            {
                // Pane 3 is used when the view has no pane collection.
                int activeId = 0x03;
                if (m_sheetView._Panes != null)
                {
                    activeId = m_sheetView._Panes.ActivePane;
                }
                return (byte)activeId;
            }
            set
            {
                // Without a pane collection the assignment is dropped, and the getter keeps
                // returning 3.
                if (m_sheetView._Panes != null)
                {
                    m_sheetView._Panes.ActivePane = value;
                }

            }
        }

        public new Selection this[int index]
        {
            get
            {
                return InnerList[index];
            }
            set
            {
                InnerList[index] = value;
            }
        }

        public int Add(Selection item)
        {
            InnerList.Add(item);
            return Count - 1;
        }

        /// <summary>
        /// Returns the live Areas list of the active pane's last selection, or null when that pane
        /// has no selection.
        /// </summary>
        public ArrayList ActiveSelectedRange
        {
            get
            {
                byte paneId = ActivePanId;
                for (int i = Count - 1; i > -1; i--)
                {
                    Selection pa = InnerList[i];
                    if (pa.PaneId == paneId)
                    {
                        return pa.Areas;
                    }
                }
                return null;
            }
        }

        internal void SelectRange(int startRow, int startColumn, int totalRows, int totalColumns, bool removeOthers)
        {
            byte paneId = ActivePanId;
            // Unlike the getters, this does not stop at the first match. Every selection carrying
            // the active pane id receives the range, and with no match nothing changes.
            for (int i = Count - 1; i > -1; i--)
            {
                Selection pa = InnerList[i];
                if (pa.PaneId == paneId)
                {
                    pa.SelectRange(startRow, startColumn, totalRows, totalColumns, removeOthers);
                }
            }
        }

        internal long ActiveCellAddress
        {
            get
            {
                // -1 signals either an empty collection or no selection for the active pane.
                if (Count < 1)
                {
                    return -1;
                }
                int paneId = ActivePanId;
                for (int i = Count - 1; i > -1; i--)
                {
                    Selection pa = InnerList[i];
                    if (pa.PaneId == paneId)
                    {
                        return Cell.ToAddress(pa.ActiveRow, pa.ActiveColumn, (short)0);
                    }
                }
                return -1;
            }
        }

        internal string ActiveCell
        {
            get
            {
                if (Count < 1)
                {
                    // "A1" is returned both for an empty collection and when the active pane has
                    // no selection.
                    return "A1";
                }
                else
                {
                    int paneId = ActivePanId;
                    for (int i = Count - 1; i > -1; i--)
                    {
                        Selection pa = InnerList[i];
                        if (pa.PaneId == paneId)
                        {
                            return CellsHelper.CellIndexToName(pa.ActiveRow, pa.ActiveColumn);
                        }
                    }
                    return "A1";
                }
            }
            set
            {
                int row;
                int column;
                // The name is parsed into row and column indices before any selection is touched.
                CellsHelper.CellNameToIndex(value, out row, out  column);
                int paneId = ActivePanId;
                // In an empty collection, a selection is created for the active pane, holding the
                // single-cell range of the new active cell.
                if (this.Count == 0)
                {
                    Selection pa = new Selection(paneId);
                    pa.SetActiveCell(row, column);
                    InnerList.Add(pa);
                }
                else
                {
                    // Each selection with the active pane id is replaced by a fresh one containing
                    // only the new active cell, so its earlier ranges are discarded. If no
                    // selection carries that id, nothing is added.
                    for (int i = Count - 1; i > -1; i--)
                    {
                        Selection pa = InnerList[i];
                        if (pa.PaneId == paneId)
                        {
                            pa = new Selection(paneId);
                            pa.SetActiveCell(row, column);
                            InnerList[i] = pa;
                        }
                    }
                }
            }
        }
    }
}
