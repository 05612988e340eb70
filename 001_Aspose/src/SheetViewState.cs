/*
 * Holds one worksheet's view settings: option bits in OptionFlags, a zoom per view kind, the tab
 * color, the first visible cell, and the optional Panes and Selections collections. The pane state
 * is derived from the frozen bit, the frozen-panes bit and whether Panes exists. FreezePanes,
 * ApplySplit, ResetFrozenPanes and ClearPanes move between those states and keep selections
 * consistent. ClampToLimits trims panes, selections and the first visible cell to row index 65535
 * and column index 255. CopyFrom rebuilds panes and selections instead of sharing them.
 */
using Aspose.Cells;
using System;
using System.Collections.Generic;

internal sealed class SheetViewState
{
    internal int TopRow;

    /// <summary>
    /// Bits read by the accessors below: 1 gridlines, 2 headers, 4 zeros, 8 frozen, 0x10 outline,
    /// 0x40 breaks, 0x80 comments, 0x100 frozen panes, 0x200 right-to-left.
    /// </summary>
    internal ushort OptionFlags = 182;

    [FieldFlag]
    internal Worksheet Sheet;

    internal PaneCollection Panes;

    internal CellReferenceCollection Selections;

    internal int FirstVisibleRow;

    internal int FirstVisibleColumn;

    internal CellColor2 TabColor;

    internal bool IsTabSelected = true;

    internal ViewType ViewKind;

    /// <summary>
    /// One zoom per view: index 0 for normal, 1 for page break preview, 2 for page layout. GetZoom
    /// and SetZoom pick the slot by ViewKind.
    /// </summary>
    internal int[] ZoomScales = new int[3]
    {
        100,
        60,
        100
    };

    internal bool VisibleFlag = true;

    internal SheetViewState(Worksheet worksheet)
    {
        Sheet = worksheet;
        VisibleFlag = true;
        TabColor = new CellColor2(false, ColorType.AutomaticIndex, 64);
    }

    internal int GetTabColorIndex()
    {
        bool isAutomatic = false;
        // The automatic-color output is discarded; 64 is passed as the default index, matching the
        // automatic index the constructor stores.
        return TabColor.ResolveIndex(Sheet.cixw, 64, true, out isAutomatic);
    }

    internal void SetTabColorIndex(int value)
    {
        // Indexes of 64 and above are stored as automatic and lower ones as indexed colors. For
        // example, 10 becomes indexed color 10, while 64 or 70 becomes automatic.
        if (value >= 64)
        {
            TabColor.SetColor(ColorType.AutomaticIndex, value, true);
        }
        else
        {
            TabColor.SetColor(ColorType.IndexedColor, value, true);
        }
    }

    internal void CopyFrom(SheetViewState save2, CopyOptions options)
    {
        OptionFlags = save2.OptionFlags;
        FirstVisibleRow = save2.FirstVisibleRow;
        FirstVisibleColumn = save2.FirstVisibleColumn;
        TopRow = save2.TopRow;
        ViewKind = save2.ViewKind;
        // Copies as many entries as this array holds (3), so both arrays must be at least that
        // long.
        Array.Copy(save2.ZoomScales, 0, ZoomScales, 0, ZoomScales.Length);
        // Cleared first, so a source without panes leaves none here; otherwise a new collection
        // owned by this view is filled from the source.
        Panes = null;
        if (save2.Panes != null)
        {
            Panes = new PaneCollection(this);
            Panes.cgfj(save2.Panes);
        }
        CopySelections(save2);
        // Sheet, VisibleFlag and IsTabSelected are not copied and keep this view's values.
        TabColor.CopyFrom(save2.TabColor, options);
    }

    private void CopySelections(SheetViewState save)
    {
        // Stays null when the source has no selections. Each selection is recreated with the same
        // kind and then filled through CopyFrom, so no CellRangeSelection object is shared between
        // views.
        Selections = null;
        if (save.Selections != null && save.Selections.Count > 0)
        {
            Selections = new CellReferenceCollection(this);
            for (int i = 0; i < save.Selections.Count; i++)
            {
                CellRangeSelection source = save.Selections[i];
                CellRangeSelection copy = new CellRangeSelection(source.GetKind());
                copy.CopyFrom(source);
                Selections.Add(copy);
            }
        }
    }

    public bool IsVisible()
    {
        return VisibleFlag;
    }

    public void SetVisible(bool value)
    {
        VisibleFlag = value;
    }

    public bool GetShowGridlines()
    {
        return (OptionFlags & 1) != 0;
    }

    public void SetShowGridlines(bool value)
    {
        if (value)
        {
            OptionFlags |= 1;
        }
        else
        {
            OptionFlags &= 0xFFFE;
        }
    }

    public bool GetShowRowColumnHeaders()
    {
        return (OptionFlags & 2) != 0;
    }

    public void SetShowRowColumnHeaders(bool value)
    {
        if (value)
        {
            OptionFlags |= 2;
        }
        else
        {
            OptionFlags &= 0xFFFD;
        }
    }

    public bool GetShowZeros()
    {
        return (OptionFlags & 4) != 0;
    }

    public void SetShowZeros(bool value)
    {
        if (value)
        {
            OptionFlags |= 4;
        }
        else
        {
            OptionFlags &= 0xFFFB;
        }
    }

    internal bool IsFrozen()
    {
        return (OptionFlags & 8) != 0;
    }

    internal void SetFrozen(bool value)
    {
        if (value)
        {
            OptionFlags |= 8;
        }
        else
        {
            OptionFlags &= 0xFFF7;
        }
    }

    internal bool HasFrozenPanes()
    {
        return (OptionFlags & 0x100) != 0;
    }

    internal void SetHasFrozenPanes(bool value)
    {
        if (value)
        {
            OptionFlags |= 256;
        }
        else
        {
            OptionFlags &= 0xFEFF;
        }
    }

    public PaneStateType PaneState()
    {
        // Frozen with bit 0x100 gives Frozen; frozen without it gives FrozenSplit; not frozen but
        // with Panes gives Split; otherwise Normal.
        if (IsFrozen())
        {
            if (HasFrozenPanes())
            {
                return PaneStateType.Frozen;
            }
            return PaneStateType.FrozenSplit;
        }
        if (Panes != null)
        {
            return PaneStateType.Split;
        }
        return PaneStateType.Normal;
    }

    public bool ShowOutline()
    {
        return (OptionFlags & 0x10) != 0;
    }

    public void SetShowOutline(bool value)
    {
        if (value)
        {
            OptionFlags |= 16;
        }
        else
        {
            OptionFlags &= 0xFFEF;
        }
    }

    public bool ShowBreaks()
    {
        return (OptionFlags & 0x40) != 0;
    }

    public void SetShowBreaks(bool value)
    {
        if (value)
        {
            OptionFlags |= 64;
        }
        else
        {
            OptionFlags &= 0xFFBF;
        }
    }

    public bool ShowComments()
    {
        return (OptionFlags & 0x80) != 0;
    }

    public void SetShowComments(bool value)
    {
        if (value)
        {
            OptionFlags |= 128;
        }
        else
        {
            OptionFlags &= 0xFF7F;
        }
    }

    public bool IsRightToLeft()
    {
        return (OptionFlags & 0x200) != 0;
    }

    public void SetRightToLeft(bool value)
    {
        if (value)
        {
            OptionFlags |= 1536;
        }
        else
        {
            OptionFlags &= 0xFDFF;
        }
    }

    public int GetZoom()
    {
        switch (ViewKind)
        {
            case ViewType.NormalView:
                return ZoomScales[0];
            case ViewType.PageBreakPreview:
                return ZoomScales[1];
            case ViewType.PageLayoutView:
                return ZoomScales[2];
            // View kinds other than the three with a slot report 100.
            default:
                return 100;
        }
    }

    public void SetZoom(int value)
    {
        // Values outside 10–400 are ignored, and so is any view kind without a slot.
        if (value < 10 || value > 400)
        {
            return;
        }

        switch (ViewKind)
        {
            case ViewType.NormalView:
                ZoomScales[0] = value;
                break;
            case ViewType.PageBreakPreview:
                ZoomScales[1] = value;
                break;
            case ViewType.PageLayoutView:
                ZoomScales[2] = value;
                break;
        }
    }

    public ViewType GetViewKind()
    {
        return ViewKind;
    }

    public void SetViewKind(ViewType value)
    {
        ViewKind = value;
    }

    public bool IsPageBreakPreview()
    {
        return ViewKind == ViewType.PageBreakPreview;
    }

    public void SetPageBreakPreview(bool value)
    {
        // Passing false always selects NormalView, even if the previous kind was page layout.
        SetViewKind((value ? ViewType.PageBreakPreview : ViewType.NormalView));
    }

    internal PaneCollection EnsurePanes()
    {
        if (Panes == null)
        {
            Panes = new PaneCollection(this);
        }
        return Panes;
    }

    internal void SetSplitPosition(int row, int col)
    {
        // Both positioning methods do nothing unless the frozen bit is set; when it is, the pane
        // collection is created on demand.
        if (IsFrozen())
        {
            EnsurePanes().cgfk(row, col);
        }
    }

    internal void SetFrozenPosition(int row, int col)
    {
        if (IsFrozen())
        {
            EnsurePanes().cgfj(row, col);
        }
    }

    internal void AddSelection(int tileRow, int tileCol, int activetype, int activerow, bool manual)
    {
        // The first call creates the collection with a kind-3 selection holding the given area;
        // later calls update the selected range instead.
        if (Selections == null)
        {
            Selections = new CellReferenceCollection(this);
            CellRangeSelection node = new CellRangeSelection(3);
            node.AddArea(tileRow, tileCol, activetype, activerow, manual);
            Selections.Add(node);
        }
        else
        {
            Selections.UpdateSelectedRange(tileRow, tileCol, activetype, activerow, manual);
        }
    }

    internal void ClampToLimits()
    {
        // If the pane position exceeds the limits, a frozen view is reset through ResetFrozenPanes
        // and any other view loses its panes. Either way this runs before selections are clamped,
        // so the Panes checks below see the result.
        if (Panes != null && (Panes.cgfj() > 65535 || Panes.cgfk() > 255))
        {
            if (IsFrozen())
            {
                ResetFrozenPanes();
            }
            else
            {
                ClearPanes();
            }
        }
        if (Selections != null && Selections.Count > 0)
        {
            for (int i = 0; i < Selections.Count; i++)
            {
                CellRangeSelection value = Selections[i];
                // Iterates backward so that RemoveAt does not skip the next area.
                for (int num = value.GetAreas().Count - 1; num >= 0; num--)
                {
                    CellArea area = (CellArea)value.GetAreas()[num];
                    if (area.StartRow > 65535 || area.StartColumn > 255)
                    {
                        // When the removed area was the active one, the active cell moves by kind:
                        // kind 3 goes to (0,0), kind 2 to (cgfj,0), kind 1 to (0,cgfk) and kind 0
                        // to both pane values. Without panes it always goes to (0,0).
                        if (value.GetAreaIndex() == num)
                        {
                            if (Panes != null)
                            {
                                switch (value.GetKind())
                                {
                                    case 3:
                                        value.SelectCell(0, 0);
                                        break;
                                    case 2:
                                        value.SelectCell(Panes.cgfj(), 0);
                                        break;
                                    case 1:
                                        value.SelectCell(0, Panes.cgfk());
                                        break;
                                    case 0:
                                        value.SelectCell(Panes.cgfj(), Panes.cgfk());
                                        break;
                                }
                            }
                            else
                            {
                                value.SelectCell(0, 0);
                            }
                        }
                        // Keeps the active index pointing at the same area. If areas 0–2 are
                        // active at 2 and area 1 is removed, the index becomes 1.
                        if (value.GetAreaIndex() > num)
                        {
                            value.SetAreaIndex(value.GetAreaIndex() - 1);
                        }
                        value.GetAreas().RemoveAt(num);
                    }
                    else
                    {
                        // An area that starts inside the limits but extends past them is truncated
                        // rather than removed.
                        if (area.EndRow > 65535)
                        {
                            area.EndRow = 65535;
                        }
                        if (area.EndColumn > 255)
                        {
                            area.EndColumn = 255;
                        }
                        // The cast yields a copy of the area value, so the edits only take effect
                        // once they are stored back.
                        value.GetAreas()[num] = area;
                    }
                }
                if (value.GetRow() > 65535)
                {
                    value.SetRow(65535);
                }
                if (value.GetColumn() > 255)
                {
                    value.SetColumn(255);
                }
            }
        }
        // A first visible cell beyond the limits is reset to 0 rather than clamped.
        if (FirstVisibleRow > 65535)
        {
            FirstVisibleRow = 0;
        }
        if (FirstVisibleColumn > 255)
        {
            FirstVisibleColumn = 0;
        }
    }

    internal Range[] GetSelectedRanges()
    {
        if (Selections == null || Selections.Count == 0)
        {
            // Returns null, not an empty array, when nothing is selected.
            return null;
        }
        List<Range> list = new List<Range>();
        for (int i = 0; i < Selections.Count; i++)
        {
            CellRangeSelection selection = Selections[i];
            for (int j = 0; j < selection.GetAreas().Count; j++)
            {
                CellArea cellArea = (CellArea)selection.GetAreas()[j];
                // Sizes come from inclusive bounds: rows 2–4 give a height of 3.
                Range item = Sheet.Cells.CreateRange(cellArea.StartRow, cellArea.StartColumn, cellArea.EndRow - cellArea.StartRow + 1, cellArea.EndColumn - cellArea.StartColumn + 1);
                list.Add(item);
            }
        }
        Range[] array = new Range[list.Count];
        for (int k = 0; k < array.Length; k++)
        {
            array[k] = list[k];
        }
        return array;
    }

    internal long GetSelectionKey()
    {
        if (Selections != null)
        {
            return Selections.GetSelectedCellIndex();
        }
        // -1 signals that no selection collection exists.
        return -1L;
    }

    internal string GetSelectionText()
    {
        if (Selections != null)
        {
            return Selections.GetSelectedCellName();
        }
        return StringTable.xjd(-301352294);
    }

    internal void AddSelectionName(string value)
    {
        if (Selections == null)
        {
            Selections = new CellReferenceCollection(this);
        }
        Selections.SetSelectedCell(value);
    }

    public void FreezePanes(int row, int col, int right, int bottom)
    {
        SheetHelpers.ValidateRowAndColumn(row, col);
        // Negative right or bottom values, or a row and column both 0, fail with one message;
        // right and bottom both 0 fail with another.
        if (right < 0 || bottom < 0)
        {
            throw new ArgumentException(StringTable.xjd(-301925076));
        }
        if (row == 0 && col == 0)
        {
            throw new ArgumentException(StringTable.xjd(-301925076));
        }
        if (right == 0 && bottom == 0)
        {
            throw new ArgumentException(StringTable.xjd(-301925001));
        }
        // The state is captured before the flags change. The frozen-panes bit is then set only if
        // the view was previously Normal or Frozen, not Split or FrozenSplit.
        PaneStateType paneStateType = PaneState();
        if (Panes == null)
        {
            Panes = new PaneCollection(this);
        }
        Panes.cgfl(row, col, right, bottom);
        SetFrozen(value: true);
        SetHasFrozenPanes(paneStateType != PaneStateType.Split && paneStateType != PaneStateType.FrozenSplit);
    }

    internal int[] GetFrozenRegion()
    {
        int frozenRow = 0;
        int frozenColumn = 0;
        int rowCount = 0;
        int columnCount = 0;
        if (!IsFrozen() || Panes == null)
        {
            return null;
        }
        // The frozen edge is the first visible cell plus the pane count, or 0 when the count is 0.
        // With FirstVisibleRow 10 and cgfl() returning 3, the row is 13 and the row count is 3.
        frozenRow = ((Panes.cgfl() == 0) ? 0 : (FirstVisibleRow + Panes.cgfl()));
        frozenColumn = ((Panes.cgfm() == 0) ? 0 : (FirstVisibleColumn + Panes.cgfm()));
        rowCount = Panes.cgfl();
        columnCount = Panes.cgfm();
        return new int[4]
        {
            frozenRow,
            frozenColumn,
            rowCount,
            columnCount
        };
    }

    internal void RestoreSplitFromText()
    {
        ApplySplit(GetSelectionText());
    }

    private void ApplySplit(string value)
    {
        // Replaces any existing panes and clears both frozen bits before cgfj parses the position
        // text.
        Panes = new PaneCollection(this);
        SetFrozen(value: false);
        SetHasFrozenPanes(value: false);
        Panes.cgfj(value);
    }

    internal void FreezeAtCell(string cell, int right, int bottom)
    {
        int row;
        int column;
        CellsHelper.CellNameToIndex(cell, out row, out column);
        FreezePanes(row, column, right, bottom);
    }

    internal void ResetFrozenPanes()
    {
        // Nothing happens unless the view is frozen.
        if (IsFrozen())
        {
            // A Frozen view drops its panes and every selection except kind 3. A FrozenSplit view
            // becomes a plain split at the cell named by the pane position.
            if (HasFrozenPanes())
            {
                Panes = null;
                SetFrozen(value: false);
                SetHasFrozenPanes(value: false);
                if (Selections != null)
                {
                    for (int num = Selections.Count - 1; num >= 0; num--)
                    {
                        if (Selections[num].GetKind() != 3)
                        {
                            Selections.RemoveAt(num);
                        }
                    }
                }
            }
            else
            {
                ApplySplit(CellsHelper.CellIndexToName(Panes.cgfj(), Panes.cgfk()));
            }
        }
    }

    public void ClearPanes()
    {
        // Runs regardless of the current state, and keeps only kind-3 selections, removing from
        // the end so indexes stay valid.
        SetFrozen(value: false);
        SetHasFrozenPanes(value: false);
        Panes = null;
        if (Selections != null)
        {
            for (int num = Selections.Count - 1; num >= 0; num--)
            {
                if (Selections[num].GetKind() != 3)
                {
                    Selections.RemoveAt(num);
                }
            }
        }
    }
}
