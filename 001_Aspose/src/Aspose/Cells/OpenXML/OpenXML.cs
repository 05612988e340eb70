/*
 * Converts sheet-view data between a string-based form (pane state, split sizes, top-left cell,
 * pane names and selection references) and the worksheet and custom-view objects. It also copies
 * chart shape formatting onto chart elements and holds theme data built around a twelve-slot color
 * scheme. DataSheetView carries the pane and selection data as strings. SetDataToWorksheet and
 * SetDataToView push that data into a WorksheetView or a CustomSheetView, and the two
 * GetDataFromWorksheet overloads build it back from those objects, using ToPaneId and ToPaneName
 * to map pane names to the byte ids 0 to 3. DataSpPr copies its Area, optional Line and shadow
 * flag onto frames, series, points, floors, markers and drop bars. DataTheme caches a default
 * theme in a static field the first time FillDefault has to build one, and later themes copy from
 * that cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Holds one sheet view's pane and selection settings as strings so they can be moved between
    /// the markup-level form and the view objects in either direction.
    /// </summary>
    internal class DataSheetView
    {
        /// <summary>
        /// Null means the view has no pane. SetDataToWorksheet also sets it to null itself when the
        /// pane it describes has no effect, such as a split of zero by zero.
        /// </summary>
        internal DataSheetViewPane PaneInfo = null;
        /// <summary>
        /// Holds DataSheetViewSelection items; the casts below fail on anything else. The
        /// GetDataFromWorksheet overloads replace this list only when the source view has at least
        /// one selection, so otherwise it stays empty.
        /// </summary>
        internal ArrayList SelectionList = new ArrayList();

        /// <summary>
        /// Pane ids: bottomRight 0, topRight 1, bottomLeft 2, topLeft 3. A null or unknown name
        /// falls to the default case and gives 3, the same id as topLeft.
        /// </summary>
        internal static byte ToPaneId(string paneName)
        {
            switch (paneName)
            {
                case "bottomLeft":
                    return 2;
                case "bottomRight":
                    return 0;
                case "topLeft":
                    return 3;
                case "topRight":
                    return 1;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Inverse of ToPaneId for ids 0 to 3, so "bottomLeft" gives 2 and 2 gives "bottomLeft"
        /// again. Any id above 3 gives "topLeft".
        /// </summary>
        internal static string ToPaneName(byte paneId)
        {
            switch (paneId)
            {
                case 0:
                    return "bottomRight";
                case 1:
                    return "topRight";
                case 2:
                    return "bottomLeft";
                case 3:
                    return "topLeft";
                default:
                    return "topLeft";
            }
        }

        /// <summary>
        /// Works in three steps: it drops a pane that has no effect, then configures
        /// sheetView.InnerPanes from PaneInfo, and finally applies the selections to the matching
        /// panes. If no pane is applied, it instead rebuilds the selection collection with only
        /// top-left selections.
        /// </summary>
        internal void SetDataToWorksheet(WorksheetView sheetView)
        {
            // A split with both sizes zero, or a frozen pane whose top-left cell is A1, is treated
            // as having no pane. Because the state goes through ToLower, "Frozen" matches here,
            // but "frozenSplit" is never dropped by this step.
            if (PaneInfo != null && PaneInfo.State != null)
            {
                switch (PaneInfo.State.ToLower())
                {
                    case "split":
                        if (PaneInfo.xSplit == 0 && PaneInfo.ySplit == 0)
                        {
                            PaneInfo = null;
                        }
                        break;
                    case "frozen":
                        if (PaneInfo.TopLeftCell == "A1")
                        {
                            PaneInfo = null;
                            // When a frozen pane is dropped, only the topLeft selections are kept,
                            // and only if there are two or more selections; a single selection
                            // stays whatever its pane name is.
                            if (this.SelectionList != null && this.SelectionList.Count > 1)
                            {
                                // Walks backward so that RemoveAt never shifts an item the loop
                                // has not yet visited.
                                for (int k = this.SelectionList.Count - 1; k >= 0; k--)
                                {
                                    DataSheetViewSelection dataSelection = (DataSheetViewSelection)this.SelectionList[k];
                                    if (dataSelection.Pane != "topLeft")
                                    {
                                        this.SelectionList.RemoveAt(k);
                                    }
                                }
                            }
                        }
                        break;
                }
            }


            // Stays null unless a pane is applied below, and that decides which selection branch
            // runs afterward.
            PaneCollection innerPanes = null;

            if (this.PaneInfo != null)
            {
                // Both "frozen" and "frozenSplit" freeze the pane, but only plain "frozen" sets
                // FrozenNoSplit. Any other state, such as "split", leaves both flags false.
                bool isFrozen = false;
                bool isFrozenNoSplit = false;
                switch (this.PaneInfo.State.ToLower())
                {
                    case "frozen":
                        isFrozen = true;
                        isFrozenNoSplit = true;
                        break;
                    case "frozensplit":
                        isFrozen = true;
                        break;
                    default:
                        break;
                }

                // The pane position comes from the top-left cell, but a zero split size cancels
                // that axis. For example, TopLeftCell C5 with xSplit 0 keeps only the row index
                // from C5 and sets the column to 0.
                if (this.PaneInfo.TopLeftCell != null)
                {
                    innerPanes = sheetView.InnerPanes;
                    sheetView.IsPaneFrozen = isFrozen;
                    sheetView.FrozenNoSplit = isFrozenNoSplit;
                    int row, col;
                    CellsHelper.CellNameToIndex(this.PaneInfo.TopLeftCell, out row, out col);
                    innerPanes.Row = row;
                    innerPanes.Column = col;
                    if (this.PaneInfo.xSplit == 0)
                    {
                        innerPanes.Column = 0;
                    }
                    if (this.PaneInfo.ySplit == 0)
                    {
                        innerPanes.Row = 0;
                    }
                }
                else if (!isFrozen)
                {
                    if (this.PaneInfo.xSplit > 0 || this.PaneInfo.ySplit > 0)
                    {
                        innerPanes = sheetView.InnerPanes;
                        if (this.PaneInfo.xSplit > 0)
                        {
                            innerPanes.Column = 8;
                        }
                        if (this.PaneInfo.ySplit > 0)
                        {
                            innerPanes.Row = 15;
                        }
                        innerPanes.NoLeftCell = true;
                    }
                }
            }

            if (innerPanes != null)
            {
                // The split sizes are doubles, and the int cast truncates them, so 2.9 becomes 2.
                innerPanes.FreezedColumns = (int)PaneInfo.xSplit;
                innerPanes.FreezeRows = (int)PaneInfo.ySplit;
                // InitSelection runs before the lookups below, which find each selection in
                // sheetView._Selections by pane id; a selection whose pane is not found there is
                // skipped without error.
                innerPanes.InitSelection();
                // A null ActivePane maps to 3 here. The loop below then replaces it with the pane
                // of the first selection, but only if that selection's pane was found.
                innerPanes.ActivePane = ToPaneId(PaneInfo.ActivePane);
                if (SelectionList != null)
                {
                    for (int i = 0; i < SelectionList.Count; i++)
                    {
                        DataSheetViewSelection dataSelection = (DataSheetViewSelection)SelectionList[i];
                        Selection selection = sheetView._Selections.GetPaneById(ToPaneId(dataSelection.Pane));
                        if (selection == null)
                        {
                            continue;
                        }

                        if (i == 0 && innerPanes != null && this.PaneInfo != null && this.PaneInfo.ActivePane == null)
                        {
                            innerPanes.ActivePane = selection.PaneId;
                        }

                        SetSelection(dataSelection, selection);
                    }
                }
            }
            else if (this.SelectionList != null)
            {
                SelectionCollection list = new SelectionCollection(sheetView);
                sheetView._Selections = list;
                bool found = false;

                for (int i = 0; i < this.SelectionList.Count; i++)
                {
                    DataSheetViewSelection dataSelection = (DataSheetViewSelection)this.SelectionList[i];
                    if (dataSelection.Pane == "topLeft" || dataSelection.Pane == null && SelectionList.Count == 1)
                    {
                        Selection selection = new Selection(ToPaneId("topLeft"));
                        found = true;
                        list.Add(selection);
                        SetSelection(dataSelection, selection);
                    }
                }
                if (!found)
                {
                    Selection selection = new Selection(ToPaneId("topLeft"));
                    selection.SetActiveCell(0, 0);
                    list.Add(selection);
                }
            }
        }

        /// <summary>
        /// Rebuilds the selection's areas from the data. When the sqref is empty, it falls back to
        /// active cell (0, 0), index 0 and one default CellArea, so Areas is never left empty.
        /// </summary>
        private void SetSelection(DataSheetViewSelection dataSelection, Selection selection)
        {
            selection.Areas.Clear();
            int activeRow = 0, activeColumn = 0;
            // Appending "" turns a null Sqref into an empty string, so a missing sqref takes the
            // else branch below instead of throwing.
            string sqref = dataSelection.Sqref + "";
            if (sqref != null && sqref.Length > 0)
            {
                activeRow = activeColumn = 0;
                if (dataSelection.ActiveCell != null)
                {
                    // Strips "$" so that an absolute name such as "$B$3" parses as "B3". This
                    // overwrites the stored ActiveCell on dataSelection.
                    dataSelection.ActiveCell = dataSelection.ActiveCell.Replace("$", "");
                    CellsHelper.CellNameToIndex(dataSelection.ActiveCell, out activeRow, out activeColumn);
                }
                selection.ActiveRow = activeRow;
                selection.ActiveColumn = activeColumn;
                selection.ActiveIndex = dataSelection.ActiveCellId;

                // The sqref is a space-separated list of references. For example, "A1:B2  D4"
                // yields two areas, because the empty piece between the double spaces is skipped.
                string[] refs = sqref.Split(' ');
                for (int i = 0; i < refs.Length; i++)
                {
                    string refStr = refs[i].Trim();
                    if (refStr.Length > 0)
                    {
                        CellArea cellArea = CellArea.GetCellAreaByName(refStr, true);
                        selection.Areas.Add(cellArea);
                    }
                }
            }
            else
            {
                selection.ActiveRow = 0;
                selection.ActiveColumn = 0;
                selection.ActiveIndex = 0;
                selection.Areas.Add(new CellArea());
            }
        }

        /// <summary>
        /// Does for a custom view what SetDataToWorksheet does for a worksheet, with differences.
        /// No pane is dropped as having no effect, the top-left cell is applied without zeroing
        /// either axis, and "$" is not stripped. It also creates a new selection for every stored
        /// pane name instead of filtering them.
        /// </summary>
        internal void SetDataToView(CustomSheetView cView)
        {
            // These variables hold the top-left cell first and are then reset for each selection.
            int activeRow = 0, activeColumn = 0;
            if (this.PaneInfo != null)
            {
                PaneCollection panes = cView.Panes;
                // Only the frozen states set IsPaneFrozen. Any other state leaves the flag as it
                // was and does not clear it.
                switch (this.PaneInfo.State.ToLower())
                {
                    case "frozen":
                    case "frozensplit":
                        cView.IsPaneFrozen = true;
                        break;
                }
                panes.ActivePane = ToPaneId(this.PaneInfo.ActivePane);
                if (this.PaneInfo.TopLeftCell != null)
                {
                    CellsHelper.CellNameToIndex(this.PaneInfo.TopLeftCell, out activeRow, out activeColumn);
                    panes.Row = activeRow;
                    panes.Column = activeColumn;
                }
                panes.FreezedColumns = (int)PaneInfo.xSplit;
                panes.FreezeRows = (int)PaneInfo.ySplit;
            }

            if (this.SelectionList != null)
            {
                SelectionCollection list = new SelectionCollection(cView.WorksheetView);
                cView.WorksheetView._Selections = list;
                for (int i = 0; i < this.SelectionList.Count; i++)
                {
                    DataSheetViewSelection dataSelection = (DataSheetViewSelection)this.SelectionList[i];
                    // Each selection gets its own new Selection. A pane name repeated in the data
                    // therefore produces duplicate pane ids in the list.
                    Selection selection = new Selection(ToPaneId(dataSelection.Pane));
                    list.Add(selection);

                    string sqref = dataSelection.Sqref + "";
                    if (sqref != null && sqref.Length > 0)
                    {
                        activeRow = activeColumn = 0;
                        if (dataSelection.ActiveCell != null)
                        {
                            CellsHelper.CellNameToIndex(dataSelection.ActiveCell, out activeRow, out activeColumn);
                        }
                        selection.ActiveRow = activeRow;
                        selection.ActiveColumn = activeColumn;
                        selection.ActiveIndex = dataSelection.ActiveCellId;

                        string[] refs = sqref.Split(' ');
                        for (int j = 0; j < refs.Length; j++)
                        {
                            string refStr = refs[j].Trim();
                            if (refStr.Length > 0)
                            {
                                CellArea cellArea = CellArea.GetCellAreaByName(refStr, true);
                                selection.Areas.Add(cellArea);
                            }
                        }
                    }
                    else
                    {
                        selection.ActiveRow = 0;
                        selection.ActiveColumn = 0;
                        selection.ActiveIndex = 0;
                        selection.Areas.Add(new CellArea());
                    }
                    // The first area of the topLeft selection (id 3) becomes the visible area.
                    // Both branches above add at least one area, so Areas[0] exists; when several
                    // topLeft selections exist, the last one wins.
                    if (selection.PaneId == 3)
                    {
                        cView.VisibleArea = (CellArea)selection.Areas[0];
                    }
                }
            }
        }

        /// <summary>
        /// Builds a DataSheetView from the worksheet's InnerPanes and selections, and is the
        /// reverse of SetDataToWorksheet. PaneInfo is set only when _Panes exists, and
        /// SelectionList is replaced only when there is at least one selection.
        /// </summary>
        internal static DataSheetView GetDataFromWorksheet(WorksheetView v)
        {
            DataSheetView result = new DataSheetView();

            if (v._Panes != null)
            {
                PaneCollection panes = v.InnerPanes;
                DataSheetViewPane pane = new DataSheetViewPane();
                result.PaneInfo = pane;
                pane.ActivePane = ToPaneName(panes.ActivePane);
                // Any PaneStateType other than the three handled below keeps the default "frozen".
                string state = "frozen";
                switch (v.PaneState)
                {
                    case PaneStateType.Frozen:
                        state = "frozen";
                        break;
                    case PaneStateType.FrozenSplit:
                        state = "frozenSplit";
                        break;
                    case PaneStateType.Split:
                        state = "split";
                        break;
                }
                pane.State = state;
                // A pane position set by the split-only path in SetDataToWorksheet (NoLeftCell) is
                // written back without a TopLeftCell, so reading the result again takes the same
                // branch.
                if (!panes.NoLeftCell)
                {
                    pane.TopLeftCell = CellsHelper.CellIndexToName(panes.Row, panes.Column);
                }
                pane.xSplit = panes.FreezedColumns;
                pane.ySplit = panes.FreezeRows;
            }
            if (v._Selections != null && v._Selections.Count > 0)
            {
                result.SelectionList = new ArrayList();
                for (int i = 0; i < v._Selections.Count; i++)
                {
                    Selection selection = v._Selections[i];
                    DataSheetViewSelection dataSelection = new DataSheetViewSelection();
                    result.SelectionList.Add(dataSelection);
                    dataSelection.ActiveCell = CellsHelper.CellIndexToName(selection.ActiveRow, selection.ActiveColumn);
                    dataSelection.ActiveCellId = selection.ActiveIndex;
                    // Joins every area of the selection into one sqref string, starting at index 0
                    // and covering Areas.Count areas.
                    dataSelection.Sqref = OpenXMLUtil.GetAreasSqrefStr(selection.Areas, 0, selection.Areas.Count);
                    dataSelection.Pane = ToPaneName(selection.PaneId);
                }
            }

            return result;
        }

        /// <summary>
        /// Does the same for a custom view. Here a pane is written only when its freeze row or
        /// column count is nonzero, its state comes only from IsPaneFrozen as "frozen" or "split"
        /// (never "frozenSplit"), and its top-left cell is always written.
        /// </summary>
        internal static DataSheetView GetDataFromWorksheet(CustomSheetView customSheetView)
        {
            DataSheetView result = new DataSheetView();
            if (customSheetView.WorksheetView._Panes != null)
            {
                PaneCollection panes = customSheetView.WorksheetView._Panes;
                if (panes.FreezeRows != 0 || panes.FreezedColumns != 0)
                {
                    DataSheetViewPane pane = new DataSheetViewPane();
                    result.PaneInfo = pane;
                    pane.ActivePane = ToPaneName(panes.ActivePane);
                    pane.State = customSheetView.IsPaneFrozen ? "frozen" : "split";
                    pane.TopLeftCell = CellsHelper.CellIndexToName(panes.Row, panes.Column);
                    pane.xSplit = panes.FreezedColumns;
                    pane.ySplit = panes.FreezeRows;
                }
            }
            if (customSheetView.WorksheetView._Selections != null && customSheetView.WorksheetView._Selections.Count > 0)
            {
                result.SelectionList = new ArrayList();
                for (int i = 0; i < customSheetView.WorksheetView._Selections.Count; i++)
                {
                    Selection selection = customSheetView.WorksheetView._Selections[i];
                    DataSheetViewSelection dataSelection = new DataSheetViewSelection();
                    result.SelectionList.Add(dataSelection);
                    dataSelection.ActiveCell = CellsHelper.CellIndexToName(selection.ActiveRow, selection.ActiveColumn);
                    dataSelection.ActiveCellId = selection.ActiveIndex;
                    dataSelection.Sqref = OpenXMLUtil.GetAreasSqrefStr(selection.Areas, 0, selection.Areas.Count);
                    dataSelection.Pane = ToPaneName(selection.PaneId);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Describes one pane: its state, split sizes, top-left cell and active pane name. The defaults
    /// mean a split of zero by zero with topLeft active.
    /// </summary>
    internal class DataSheetViewPane
    {
        internal string State = "split"; //split|frozen|frozenSplit
        /// <summary>
        /// The split sizes are stored as doubles and truncated to int when they are applied to a
        /// PaneCollection.
        /// </summary>
        internal double xSplit = 0;
        internal double ySplit = 0;
        internal string TopLeftCell = null;
        internal string ActivePane = "topLeft"; //bottomLeft|bottomRight|topLeft|topRight
    }

    /// <summary>
    /// Describes one pane's selection: the pane name, the active cell name and its index, and a
    /// space-separated list of references.
    /// </summary>
    internal class DataSheetViewSelection
    {
        internal string Pane = "topLeft"; //bottomLeft|bottomRight|topLeft|topRight
        internal string ActiveCell = null;
        internal int ActiveCellId = 0;
        internal string Sqref = null;
    }

    /// <summary>
    /// Holds a chart element's fill (as an Area), an optional border Line and a shadow flag, and
    /// copies them onto chart elements through the SetDataTo methods.
    /// </summary>
    internal class DataSpPr
    {
        private Area _area = null;
        internal Line Line = null;
        internal bool IsShadow = false;

        /// <summary>
        /// The Area is bound to the given chart and parent from the start, and Formatting and
        /// FillFormat are read through it.
        /// </summary>
        internal DataSpPr(Chart chart, object parent)
        {
            this._area = new Area(chart, parent);
        }

        internal Area Area
        {
            get { return _area; }
            set { _area = value; }
        }

        internal FormattingType FmtType
        {
            get { return this._area.Formatting; }
            set { this._area.Formatting = value; }
        }

        /// <summary>
        /// Formatting is always copied. Fill details are copied only for Custom formatting, by the
        /// source fill type: gradient, pattern and texture are each copied as they are, and every
        /// other fill type is written as a solid fill.
        /// </summary>
        private void SetDataToArea(Area area)
        {
            CopyOptions ops = null;
            area.Formatting = this._area.Formatting;
            if (this._area.Formatting == FormattingType.Custom)
            {
                if (this._area.FillFormat.FillType == FillType.Gradient)
                {
                    area.FillFormat.FillType = FillType.Gradient;
                    area.FillFormat.GradientFill.Copy(_area.FillFormat.GradientFill, ops);
                }
                else if (this._area.FillFormat.FillType == FillType.Pattern)
                {
                    area.FillFormat.FillType = FillType.Pattern;
                    area.FillFormat.PatternFill.Copy(_area.FillFormat.PatternFill, ops);
                }
                else if (this._area.FillFormat.FillType == FillType.Texture)
                {
                    area.FillFormat.FillType = FillType.Texture;
                    area.FillFormat.TextureFill.Copy(_area.FillFormat.TextureFill, ops);
                }
                else
                {
                    area.FillFormat.FillType = FillType.Solid;
                    area.FillFormat.SolidFill.Copy(_area.FillFormat.SolidFill, ops);
                }
            }
        }

        /// <summary>
        /// Frames are the only target whose shadow is set through InternalShadow; series and points
        /// use Shadow, and floors, markers and drop bars get no shadow at all.
        /// </summary>
        internal void SetDataToChartFrame(ChartFrame frame)
        {
            SetDataToArea(frame.Area);
            SetDataToLine(frame.Border);
            frame.InternalShadow = this.IsShadow;
        }

        internal void SetDataToSer(Series ser)
        {
            SetDataToArea(ser.Area);
            SetDataToLine(ser.Border);
            ser.Shadow = this.IsShadow;
        }

        internal void SetDataToChartPoint(ChartPoint point)
        {
            SetDataToArea(point.Area);
            SetDataToLine(point.Border);
            point.Shadow = this.IsShadow;
        }

        internal void SetDataToFloor(Floor floor)
        {
            // The floor itself is passed as the Area, because Floor must convert to Area for this
            // call to compile.
            SetDataToArea(floor);
            SetDataToLine(floor.Border);
        }

        internal void SetDataToMarker(Marker mk, Workbook book)
        {
            SetDataToArea(mk.Area);
            SetDataToLine(mk.Border);
        }

        /// <summary>
        /// When Line is null, the target border keeps its existing settings.
        /// </summary>
        internal void SetDataToLine(Line l)
        {
            if (this.Line != null) l.Copy(this.Line, null);
        }

        internal void SetDataToDropBars(DropBars bar)
        {
            SetDataToArea(bar.Area);
            SetDataToLine(bar.Border);
        }
    }

    /// <summary>
    /// Theme data: its name, the twelve scheme colors, line and fill style lists, a theme font,
    /// kept raw XML and relationship data. New instances can be filled from a static default that
    /// is built once and then copied.
    /// </summary>
    internal class DataTheme
    {
        /// <summary>
        /// Shared by every DataTheme instance. It is set by the first FillDefault call that finds
        /// it empty, and after that FillDefault only copies from it.
        /// </summary>
        private static DataTheme DefaultDataTheme = null;

        internal bool ThemeIsOldVersion = false;
        internal string Name = "Office";
        /// <summary>
        /// In the order used by FillDefaultColorScheme, the slots are lt1, dk1, lt2, dk2, accent1
        /// to accent6, hlink and folHlink.
        /// </summary>
        internal DataColorScheme[] SchemeClrArr = new DataColorScheme[12];
        internal byte[] KeptXml = null;
        internal int ThemeVersion = -1;
        internal bool ByAspose = false;
        internal Hashtable _Rels = null;
        internal DataThemeFont _themeFont = new DataThemeFont();
        internal List<LineFormat> _LnStyleLst = null;
        internal List<FillFormat> _FillStyeLst = null;

        /// <summary>
        /// Leaves every field at its initializer, so FillDefault can build the cached copy without
        /// reading the theme resource again.
        /// </summary>
        private DataTheme()
        {

        }

        /// <summary>
        /// With flag true, the theme gets the full default theme. With flag false, it gets only
        /// copies of the default scheme colors, taken from the cache if it exists and from the
        /// built-in values otherwise.
        /// </summary>
        internal DataTheme(bool flag)
        {
            if (flag)
            {
                FillDefault();
            }
            else
            {
                if (DefaultDataTheme != null)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        DataColorScheme sc = new DataColorScheme();
                        sc.Copy(DefaultDataTheme.SchemeClrArr[i]);
                        this.SchemeClrArr[i] = sc;
                    }
                }
                else
                {
                    FillDefaultColorScheme();
                }
            }
        }

        /// <summary>
        /// On a cache miss, this reads the embedded theme into this instance and ignores any
        /// exception. It then fills every scheme slot still null, so even a failed read leaves a
        /// complete color scheme. Finally it stores a copy in the cache; the scheme colors and
        /// style lists in that copy are separate objects, but KeptXml and _Rels are shared
        /// references.
        /// </summary>
        [JavaThrows(false)]
        internal void FillDefault()
        {
            if (DefaultDataTheme != null)
            {
                this.Copy(DefaultDataTheme);
            }
            else
            {
                try
                {
                    byte[] data = PalResourceUtil.GetTheme();

                    ImpTheme theme = new ImpTheme(this);
                    theme.Read(data, false);
                }
                catch (Exception) { }

                this.FillDefaultColorScheme();

                DataTheme dt = new DataTheme();
                dt.Copy(this);
                DefaultDataTheme = dt;
            }
        }

        /// <summary>
        /// Nulls all twelve scheme slots and drops the kept XML, relationships and style lists.
        /// Name, ThemeVersion and the flags are left as they are; FillDefaultColorScheme would
        /// refill all twelve slots afterward.
        /// </summary>
        internal void Clear()
        {
            this.KeptXml = null;
            this._Rels = null;
            PalArrayUtil.Fill(this.SchemeClrArr, 0, this.SchemeClrArr.Length, null);
            this._themeFont = new DataThemeFont();
            _LnStyleLst = null;
            _FillStyeLst = null;
        }

        /// <summary>
        /// Scheme colors and style entries are copied into new objects. KeptXml and _Rels are
        /// assigned by reference, and ThemeVersion and ByAspose are not copied. The loop runs over
        /// the source's slots, and each slot goes through DataColorScheme.Copy.
        /// </summary>
        internal void Copy(DataTheme source)
        {
            this.ThemeIsOldVersion = source.ThemeIsOldVersion;
            this.Name = source.Name;
            for (int i = 0; i < source.SchemeClrArr.Length; i++)
            {
                DataColorScheme sc = new DataColorScheme();
                sc.Copy(source.SchemeClrArr[i]);
                this.SchemeClrArr[i] = sc;
            }
            this.KeptXml = source.KeptXml;
            this._Rels = source._Rels;
            this._themeFont.Copy(source._themeFont);
            if (source._LnStyleLst == null)
            {
                _LnStyleLst = null;
            }
            else
            {
                int count = source._LnStyleLst.Count;
                _LnStyleLst = new List<LineFormat>(count);
                for (int i = 0; i < count; i++)
                {
                    LineFormat line = new LineFormat(null);
                    line.Copy(source._LnStyleLst[i], null);
                    _LnStyleLst.Add(line);
                }
            }
            if (source._FillStyeLst == null)
            {
                _FillStyeLst = null;
            }
            else
            {
                int count = source._FillStyeLst.Count;
                _FillStyeLst = new List<FillFormat>(count);
                for (int i = 0; i < count; i++)
                {
                    FillFormat fmt = new FillFormat(null);
                    fmt.Copy(source._FillStyeLst[i], null);
                    _FillStyeLst.Add(fmt);
                }
            }
        }

        /// <summary>
        /// Replaces the scheme array with a new twelve-slot one. Slots past colors.Length stay
        /// null, and each filled slot is named after its index.
        /// </summary>
        internal void Custom(string name, Color[] colors)
        {
            this.Name = name;
            this.SchemeClrArr = new DataColorScheme[12];

            for (int i = 0; i < colors.Length; i++)
            {
                DataColorScheme clr = new DataColorScheme();
                clr.Color = colors[i];
                this.SchemeClrArr[i] = clr;
                clr.Name = OpenXMLUtil.SchemeColorNameFromIndex(i);
            }
        }

        /// <summary>
        /// True when the name differs from "Office" ignoring case, or when raw theme XML was kept.
        /// For example, "office" with no KeptXml gives false.
        /// </summary>
        internal bool ExportTo2003()
        {
            if ((string.Compare(this.Name, "Office", true) != 0) || KeptXml != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the list on first access, so unlike _LnStyleLst this accessor never returns
        /// null.
        /// </summary>
        internal List<LineFormat> LineStyleList
        {
            get
            {
                if (_LnStyleLst == null)
                {
                    _LnStyleLst = new List<LineFormat>();
                }
                return _LnStyleLst;
            }
        }

        internal List<FillFormat> FillStyeList
        {
            get
            {
                if (_FillStyeLst == null)
                {
                    _FillStyeLst = new List<FillFormat>();
                }
                return _FillStyeLst;
            }
        }

        /// <summary>
        /// Returns line style 0; ModerateLine and IntenseLine return styles 1 and 2. Each returns
        /// null when the list is missing or too short, and none of them creates the list.
        /// </summary>
        internal LineFormat SubtleLine
        {
            get
            {
                if (_LnStyleLst == null)
                {
                    return null;
                }
                else if (_LnStyleLst.Count > 0)
                {
                    return _LnStyleLst[0];
                }
                return null;
            }
        }

        internal LineFormat ModerateLine
        {
            get
            {
                if (_LnStyleLst == null)
                {
                    return null;
                }
                else if (_LnStyleLst.Count > 1)
                {
                    return _LnStyleLst[1];
                }
                return null;
            }
        }

        internal LineFormat IntenseLine
        {
            get
            {
                if (_LnStyleLst == null)
                {
                    return null;
                }
                else if (_LnStyleLst.Count > 2)
                {
                    return _LnStyleLst[2];
                }
                return null;
            }
        }

        /// <summary>
        /// An index outside the array's bounds gives Color.Empty instead of throwing.
        /// </summary>
        internal Color GetThemeColor(int idx)
        {
            if (idx < 0 || idx > (this.SchemeClrArr.Length - 1)) return Color.Empty;
            else return this.SchemeClrArr[idx].Color;
        }

        /// <summary>
        /// A null name gives Color.Empty. Otherwise the name is mapped to an index through
        /// OpenXMLUtil and then passed through GetThemeColor's range check.
        /// </summary>
        internal Color GetSchemeColor(string name)
        {
            if (name == null) return Color.Empty;
            int idx = OpenXMLUtil.SchemeColorNameToIndex(name);
            return this.GetThemeColor(idx);
        }

        /// <summary>
        /// Compares packed ARGB values, so two colors with the same channels are equal even if one
        /// is a named color. The loop runs over the source's length and stops at the first
        /// difference.
        /// </summary>
        internal bool IsSameSchemeColor(DataTheme source)
        {
            for (int i = 0; i < source.SchemeClrArr.Length; i++)
            {
                if (this.SchemeClrArr[i].Color.ToArgb() != source.SchemeClrArr[i].Color.ToArgb())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares only slot i and does no bounds check on it.
        /// </summary>
        internal bool IsSameSchemeColor(DataTheme source, int i)
        {
            if (this.SchemeClrArr[i].Color.ToArgb() != source.SchemeClrArr[i].Color.ToArgb())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills only the slots that are still null, so colors already read from a theme are kept.
        /// lt1 and dk1 are system colors (window and windowText) with white and black as their
        /// values, and the other ten are built from RGB values.
        /// </summary>
        internal void FillDefaultColorScheme()
        {
            if (this.SchemeClrArr[0] == null)
            {
                DataColorScheme sc0 = new DataColorScheme();
                sc0.Name = "lt1";
                sc0.Color = Color.White;
                sc0.IsSysColor = true;
                sc0.SysClrVal = "window";
                this.SchemeClrArr[0] = sc0;
            }

            if (this.SchemeClrArr[1] == null)
            {
                DataColorScheme sc1 = new DataColorScheme();
                sc1.Name = "dk1";
                sc1.Color = Color.Black;
                sc1.IsSysColor = true;
                sc1.SysClrVal = "windowText";
                this.SchemeClrArr[1] = sc1;
            }

            if (this.SchemeClrArr[2] == null)
            {
                this.SchemeClrArr[2] = this.BuildDataSchemeClr("lt2", 0xeeece1);
            }

            if (this.SchemeClrArr[3] == null)
            {
                this.SchemeClrArr[3] = this.BuildDataSchemeClr("dk2", 0x1f497d);
            }

            if (this.SchemeClrArr[4] == null)
            {
                this.SchemeClrArr[4] = this.BuildDataSchemeClr("accent1", 0x4F81BD);
            }
            if (this.SchemeClrArr[5] == null)
            {
                this.SchemeClrArr[5] = this.BuildDataSchemeClr("accent2", 0xC0504D);
            }
            if (this.SchemeClrArr[6] == null)
            {
                this.SchemeClrArr[6] = this.BuildDataSchemeClr("accent3", 0x9bbb59);
            }
            if (this.SchemeClrArr[7] == null)
            {
                this.SchemeClrArr[7] = this.BuildDataSchemeClr("accent4", 0x8064A2);
            }
            if (this.SchemeClrArr[8] == null)
            {
                this.SchemeClrArr[8] = this.BuildDataSchemeClr("accent5", 0x4BACC6);
            }
            if (this.SchemeClrArr[9] == null)
            {
                this.SchemeClrArr[9] = this.BuildDataSchemeClr("accent6", 0xF79646);
            }
            if (this.SchemeClrArr[10] == null)
            {
                this.SchemeClrArr[10] = this.BuildDataSchemeClr("hlink", 0x0000FF);
            }
            if (this.SchemeClrArr[11] == null)
            {
                this.SchemeClrArr[11] = this.BuildDataSchemeClr("folHlink", 0x800080);
            }
        }


        /// <summary>
        /// The six-digit value is read as RRGGBB and given full alpha:
        /// 0x4F81BD gives A 255, R 0x4F, G 0x81, B 0xBD.
        /// </summary>
        private DataColorScheme BuildDataSchemeClr(string name, int hexColor)
        {
            DataColorScheme clr = new DataColorScheme();
            clr.Name = name;
            clr.Color = Color.FromArgb(255, Color.FromArgb(hexColor));
            return clr;
        }
    }

}
