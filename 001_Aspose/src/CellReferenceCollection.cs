/*
 * Holds per-pane selections, each CellRangeSelection tagged with the kind that GetKind returns,
 * and finds the active one by matching that kind against the selected id read from the sheet
 * view's Panes. Lookups scan from the end, so when several entries share a kind the one at the
 * highest index wins for reads, while UpdateSelectedRange and SetSelectedCell act on every match.
 */
using Aspose.Cells;
using System;
using System.Collections;
using System.Diagnostics;

internal sealed class CellReferenceCollection : CollectionBase<CellRangeSelection>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private SheetViewState viewState;

    public CellReferenceCollection(SheetViewState dt)
    {
        viewState = dt;
    }

	internal CellRangeSelection FindById (int fieldIndex)
	{
		for (int i = this.Count - 1; i > -1; i--) 
		{
			CellRangeSelection pfi = (CellRangeSelection)InnerList[i];
			if (pfi.GetKind() == fieldIndex)
			{
				return pfi;
			}
		}

		return null;
	}

    internal byte GetSelectedId()
    {
		// 3 is the id used whenever the view state has no Panes object; the result is narrowed to
		// byte, so only values 0 to 255 come through unchanged.
		int i = 3;
        if (this.viewState.Panes != null)
        {
            i = this.viewState.Panes.cgfi();
        }

        return (byte)i;
    }

    internal void SetSelectedId(byte value)
    {
        // Without Panes the new id is dropped, and GetSelectedId keeps returning 3.
        if (this.viewState.Panes != null)
        {
            this.viewState.Panes.cgfj(value);
        }
    }
	/// <summary>
	/// Gets an item from speicified position.
	/// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CellRangeSelection this[int index]
    {
        get
        {
            return (CellRangeSelection)this.InnerList[index];
        }
        set
        {
            this.InnerList[index] = value;
        }
    }

    public int Add(CellRangeSelection field)
    {
        this.InnerList.Add(field);
        // Returns the new item's index, which is Count - 1 right after appending; adding to a
        // two-item list returns 2.
        return (this.Count - 1);
    }

    /// <summary>
    /// Gives the area list of the active pane's selection, or null when no entry has the active
    /// kind.
    /// </summary>
    public ArrayList GetSelectedItems()
    {
        int index = this.GetSelectedId();
        for (int i = this.Count - 1; i > -1; i--)
        {
            CellRangeSelection field = (CellRangeSelection)this.InnerList[i];
            if (field.GetKind() == index)
            {
                return field.GetAreas();
            }
        }
        return null;
    }

    internal void UpdateSelectedRange(int upperLeftRow, int upperLeftCol, int offsetX, int offsetY, bool isKeepDataFlowEnabled)
    {
        int index = this.GetSelectedId();
        for (int i = this.Count - 1; i > -1; i--)
        {
            CellRangeSelection field = (CellRangeSelection)this.InnerList[i];
            if (field.GetKind() == index)
            {
                field.AddArea(upperLeftRow, upperLeftCol, offsetX, offsetY, isKeepDataFlowEnabled);
            }
        }
    }

    internal long GetSelectedCellIndex()
    {
        // An empty collection returns -1 without reading the selected id; -1 is also the result
        // when no entry matches.
        if (this.Count < 1)
        {
            return -1;
        }
        int fieldIndex = this.GetSelectedId();
        for (int i = this.Count - 1; i > -1; i--)
        {
            CellRangeSelection field = (CellRangeSelection)this.InnerList[i];
            if (field.GetKind() == fieldIndex)
            {
				return Cell.cbjx (field.GetRow (), field.GetColumn (), 0);
            }
        }

        return -1;
    }

    internal string GetSelectedCellName()
    {
        if (this.Count < 1)
        {
            // The empty case and the no-match case return the same string-table value.
            return StringTable.xjd(-301352294);
        }
        int fieldIndex = this.GetSelectedId();
        for (int i = this.Count - 1; i > -1; i--)
        {
            CellRangeSelection field = (CellRangeSelection)this.InnerList[i];
            if (field.GetKind() == fieldIndex)
            {
                return CellsHelper.CellIndexToName(field.GetRow(), field.GetColumn());
            }
        }
        return StringTable.xjd(-301352294);
    }

    internal void SetSelectedCell(string cellname)
    {
        int i;
        CellRangeSelection field;
        int fieldIndex;
		CellRangeSelection fi;
        int row;
        int column;
        CellsHelper.CellNameToIndex(cellname, out row, out column);
        fieldIndex = this.GetSelectedId();
        // With no entries, a new selection for the active id is appended; if entries exist but
        // none has the active id, nothing is added and the call changes nothing.
        if (this.Count == 0)
        {
            fi = new CellRangeSelection(fieldIndex);
            fi.SelectCell(row, column);
            this.InnerList.Add(fi);
        }
        else
        {
            for (i = this.Count - 1; i > -1; i--)
            {
                field = (CellRangeSelection)this.InnerList[i];
                if (field.GetKind() == fieldIndex)
                {
                    // Each matching entry is replaced by a fresh selection holding only this cell,
                    // so its earlier areas are dropped.
                    fi = new CellRangeSelection(fieldIndex);
                    fi.SelectCell(row, column);
                    this.InnerList[i] = fi;
                }
            }
        }
        return;
    }
}
