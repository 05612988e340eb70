/*
 * Reads workbook and worksheet view settings from an XML token stream and applies them to an
 * Aspose.Cells workbook. ReadRoot steps forward in the document and hands off to ReadBody, which
 * passes children named excelworkbook down a chain of readers. That chain runs through a settings
 * section gated by its xmlns attribute, its entries, window sections, window entries and sheet
 * views. All readers share the reader field, and unrecognised elements are skipped whole.
 * ReadSetting changes workbook-wide or all-sheet settings, while ReadSheetView finds one worksheet
 * and sets its gridlines, zoom, visible area, panes and active cell.
 */
using System;
using System.Drawing;
using Aspose.Cells;

internal sealed class WorkbookSettingsApplier
{
    /// <summary>
    /// Used only by the constructor to obtain the workbook.
    /// </summary>
    [FieldFlag]
    private WorkbookContext2 context;
    [FieldFlag]
    private Aspose.Cells.Workbook workbook;
    /// <summary>
    /// Set by ReadRoot and ReadBody and used by every private reader, so one of those two must run
    /// before any of them.
    /// </summary>
    [FieldFlag]
    private XmlTokenReader reader;

    /// <summary>
    /// Creates the applier for the workbook of the given context.
    /// </summary>
    /// <param name="context">The workbook context.</param>
    internal WorkbookSettingsApplier(WorkbookContext2 context)
    {
        this.context = context;
        this.workbook = this.context.Workbook;
    }

    /// <summary>
    /// Reads the workbook settings from the root of the document.
    /// </summary>
    /// <param name="xmlReader">Xml reader.</param>
    internal void ReadRoot(XmlTokenReader xmlReader)
    {
        // Stored first so the readers reached through ReadBody all work on this same reader.
        this.reader = xmlReader;

        // An empty root has no children, so its content is skipped and nothing is applied.
        if (xmlReader.IsEmptyElement())
        {
            xmlReader.SkipElementContent();
            return;
        }

        // Each of the two passes reads one node and then requires AdvanceToStart to succeed. If
        // either pass fails, the method returns without calling ReadBody, so a document that ends
        // early applies nothing.
        for (int i = 0; i < 2; i++)
        {
            xmlReader.Read();

            if (!DocumentHelpers.AdvanceToStart(xmlReader))
            {
                return;
            }
        }

        this.ReadBody(xmlReader);
    }

    /// <summary>
    /// Reads the workbook settings.
    /// </summary>
    /// <param name="xmlReader">Xml reader.</param>
    internal void ReadBody(XmlTokenReader xmlReader)
    {
        // Stored here as well because ReadBody can be called directly without ReadRoot.
        this.reader = xmlReader;
        if (xmlReader.IsEmptyElement())
        {
            xmlReader.SkipElementContent();
            return;
        }

        // Read runs once before the first AdvanceToStart, the same order every child loop here
        // follows.
        xmlReader.Read();

        while (DocumentHelpers.AdvanceToStart(xmlReader))
        {
            // The name is lowercased before comparing, so ExcelWorkbook is taken in any letter
            // case, and every other child is skipped whole.
            if (xmlReader.GetQualifiedName().ToLower() == "excelworkbook")
            {
                this.ReadSettingsSection();
                continue;
            }

            xmlReader.SkipElementContent();

        }
    }

    private void ReadSettingsSection()
    {
        // Stays null unless an attribute named exactly xmlns is present; if there are several, the
        // last one wins.
        string namespaceValue = null;

        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                if (this.reader.GetQualifiedName() == "xmlns")
                {
                    namespaceValue = this.reader.ReadValueString();
                }
            }
            // ResetToRoot runs after the attribute scan and before the reader is used again for
            // SkipElementContent or the entry reader; the other readers here keep this order.
            this.reader.ResetToRoot();
        }

        // A section without an xmlns attribute is skipped whole.
        if (namespaceValue == null)
        {
            this.reader.SkipElementContent();
            return;
        }
        
        // A value starting with xmlns loses its first four characters before the comparison below.
        // Only a value equal to the expected string goes on to ReadSettingsEntries, and anything
        // else is skipped.
        if (namespaceValue.StartsWith("xmlns"))
            namespaceValue = namespaceValue.Substring(4);
            
        if (namespaceValue != "xmlns:o:schemas-microsoft-com:office:excel")
        {
            this.reader.SkipElementContent();
            return;
        }

        this.ReadSettingsEntries();
    }

    private void ReadSettingsEntries()
    {
        // An empty section carries no entries, so it is skipped whole.
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }

        this.reader.Read();

        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            // Matching here is exact and case-sensitive, unlike ReadBody. WindowHeight children go
            // to ReadSetting, WindowWidth children go to ReadWindowSection, and all others are
            // skipped.
            switch (this.reader.GetQualifiedName())
            {
                case "WindowHeight":
                    this.ReadSetting();
                    break;

                case "WindowWidth":
                    this.ReadWindowSection();
                    break;

                default:
                    this.reader.SkipElementContent();
                    break;
            }
        }
    }

    private void ReadWindowSection()
    {
        // True only when the last xmlns attribute equals the excel namespace string exactly; a
        // missing attribute leaves it false.
        bool isExcelNamespace = false;

        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                if (this.reader.GetQualifiedName() == "xmlns")
                {
                    isExcelNamespace = this.reader.ValueEquals("urn:schemas-microsoft-com:office:excel");
                }
                
            }

            this.reader.ResetToRoot();

        }

        // A section in another namespace, or an empty one, is skipped before Read is called, so
        // the loop below never starts on it.
        if (!isExcelNamespace || this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }

        this.reader.Read();

        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            if (this.reader.GetQualifiedName() == "ExcelWindow")
            {
                this.ReadWindowEntries();
                continue;
            }

            this.reader.SkipElementContent();
        }
    }

    private void ReadWindowEntries()
    {
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }

        this.reader.Read();

        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            // WindowHeight children are applied as workbook settings through ReadSetting,
            // WindowTopY children go to ReadSheetViews, and others are skipped.
            switch (this.reader.GetQualifiedName())
            {
                case "WindowHeight":
                    this.ReadSetting();
                    break;

                case "WindowTopY":
                    this.ReadSheetViews();
                    break;

                default:
                    this.reader.SkipElementContent();
                    break;
            }


        }
    }

    private void ReadSheetViews()
    {
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }

        this.reader.Read();

        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            // Each ExcelWindow child goes to ReadSheetView, and the loop then continues, so one
            // list can set several sheets.
            if (this.reader.GetQualifiedName() == "ExcelWindow")
            {
                this.ReadSheetView();

                continue;
            }

            this.reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Reads the view settings of one worksheet and applies them.
    /// </summary>
    [BoolFlag(true)]
    private void ReadSheetView()
    {
        // The sheet is found by using the value of the xmlns attribute, matched by name in any
        // letter case, as a worksheet name. A later xmlns attribute replaces an earlier lookup.
        Aspose.Cells.Worksheet sheet = null;

        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                if (this.reader.GetQualifiedName().ToLower() == "xmlns")
                {
                    sheet = this.workbook.Worksheets[this.reader.ReadValueString()];
                }
            }
            this.reader.ResetToRoot();
        }

        // Without a found sheet, or with no children, the whole element is skipped and the sheet
        // is not changed.
        if (sheet == null || this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }


        // name and value are declared outside the loop, so a WindowHeight child without an xmlns
        // attribute reuses the previous child's name with its own text.
        string name = null;
        string value = null;
        int rowSplit = 0;
        int columnSplit = 0;
        int splitRow = 0;
        int splitColumn = 0;
        // Defaults apply when no entry sets a value: active pane 2, zoom 100 and page break zoom
        // 60. A gridlines value of -1 marks that setting as not given.
        int activePane = 2;
        int pageBreakPreview = 0;
        int zoom = 100;
        int pageBreakZoom = 60;
        int leftColumn = 0;
        int rightPaneColumn = 0;
        int columnOffset = 0;
        int topRow = 0;
        int gridlines = -1;
        int activeColumn = 0;
        int activeRow = 0;

        this.reader.Read();

        while (DocumentHelpers.AdvanceToStart(this.reader))
        {
            // An empty child carries no value, so it is skipped and reading goes on with the next
            // child.
            if (this.reader.IsEmptyElement())
            {
                this.reader.SkipElementContent();
                continue;
            }

            // Only WindowHeight children are read. The xmlns attribute names the setting, index is
            // read and discarded, and the element text holds the value.
            if (this.reader.GetQualifiedName() == "WindowHeight")
            {

                if (this.reader.HasAttributes())
                {
                    while (this.reader.MoveToNextAttribute())
                    {
                        switch (this.reader.GetQualifiedName().ToLower())
                        {
                            case "xmlns":
                                name = this.reader.ReadValueString();
                                break;

                            case "index":
                                this.reader.ReadValueString();
                                break;
                        }
                    }

                    this.reader.ResetToRoot();
                }

                // The text is read after ResetToRoot, and this branch then continues without
                // calling SkipElementContent, unlike the other children.
                value = this.reader.ReadElementText();

                // The name is first bucketed by its length, and for some lengths by one character,
                // then compared in full; a variable changes only on an exact match.
                if (name != null)
                {
                    switch (name.Length)
                    {
                        case 17:
                            switch (name[0])
                            {
                                case 'V':
                                    if (name == "urn:schemas-microsoft-com:vml")
                                    {
                                        rowSplit = NumberFormatter.ParseInt(value);
                                    }

                                    break;

                                case 'P':
                                    if (name == "Pane/xmlns:Number")
                                    {
                                        // Takes the page break zoom from the element text.
                                        pageBreakZoom = NumberFormatter.ParseInt(value);
                                    }
                                    break;


                            }
                            break;

                        case 15:
                            switch (name[14])
                            {
                                case 'X':
                                    if (name == "Pane/xmlns:ActiveCol")
                                    {
                                        activeColumn = NumberFormatter.ParseInt(value);
                                    }
                                    break;

                                case 'Y':
                                    if (name == "Pane/xmlns:ActiveRow")
                                    {
                                        activeRow = NumberFormatter.ParseInt(value);
                                    }
                                    break;
                            }
                            break;

                        case 8:
                            switch (name[0])
                            {
                                case 'Z':
                                    if (name == "xmlns:Zoom")
                                    {
                                        pageBreakPreview = NumberFormatter.ParseInt(value);
                                    }

                                    break;

                                case 'S':
                                    if (name == "Selected")
                                    {
                                        // Any text other than 1 gives 0, so gridlines are turned
                                        // off rather than left as not given.
                                        gridlines = value == "1" ? 1 : 0;
                                    }

                                    break;
                            }
                            break;

                        case 19:
                            if (name == "Pane/xmlns:ColSplit")
                            {
                                // Used after the loop: 0 on both axes means no panes, and 1 on
                                // either axis means split rather than frozen panes.
                                columnSplit = NumberFormatter.ParseInt(value);
                            }
                            break;

                        case 16:
                            if (name == "Pane/xmlns:Active")
                            {
                                activePane = NumberFormatter.ParseInt(value);
                            }
                            break;

                        case 23:
                            if (name == "Pane/xmlns:LeftColumnVisible")
                            {
                                splitColumn = NumberFormatter.ParseInt(value);
                            }
                            break;

                        case 21:
                            if (name == "Pane/xmlns:RowSplit")
                            {
                                splitRow = NumberFormatter.ParseInt(value);
                            }
                            break;

                        case 12:
                            if (name == "TopRowVisible")
                            {
                                leftColumn = NumberFormatter.ParseInt(value);
                            }
                            break;

                        case 13:
                            if (name == "LeftColVisible")
                            {
                                columnOffset = rightPaneColumn = NumberFormatter.ParseInt(value);
                            }
                            break;

                        case 11:
                            if (name == "Pane/xmlns:Pane")
                            {
                                rightPaneColumn = NumberFormatter.ParseInt(value);
                            }
                            break;

                        case 14:
                            if (name == "Pane/xmlns:ColSplit")
                            {
                                topRow = NumberFormatter.ParseInt(value);
                            }
                            break;

                        case 9:
                            if (name == "TabRatio")
                            {
                                zoom = NumberFormatter.ParseInt(value);
                            }
                            break;
                    }
                }
                continue;
            }

            this.reader.SkipElementContent();
        }

        // Gridlines change only when a Selected entry was seen; -1 leaves the sheet's current
        // setting.
        if (gridlines != -1)
        {
            sheet.IsGridlinesVisible = gridlines == 1;
        }

        // A nonzero page break flag turns on page break preview and uses pageBreakZoom instead of
        // zoom. With the defaults, that gives 60 rather than 100.
        if (pageBreakPreview != 0)
        {
            sheet.IsPageBreakPreview = true;
            sheet.Zoom = pageBreakZoom;
        }
        else
        {
            sheet.Zoom = zoom;
        }

        // With no row or column split, the sheet only gets its active cell and first visible row
        // and column, and the method returns before any pane work. For example, row 0 and column 0
        // give the active cell A1.
        if (rowSplit == 0 && columnSplit == 0)
        {
            sheet.ActiveCell = CellsHelper.CellIndexToName(activeRow, activeColumn);
            sheet.FirstVisibleRow = topRow;
            sheet.FirstVisibleColumn = leftColumn;
            return;
        }

        // A split value of exactly 1 on either axis makes split panes, and otherwise the panes are
        // frozen. For example, columnSplit 2 with rowSplit 0 freezes them.
        bool isSplit = columnSplit == 1 || rowSplit == 1;

        sheet.SetPanesFrozen(!isSplit);

        PaneCollection panes = sheet.GetView().GetPanes();

        // Rows only: the split passes splitRow scaled by 15 together with topRow, and freezing
        // passes splitRow and the count of frozen rows.
        if (columnSplit == 0)
        {
            if (isSplit)
            {
                panes.SetSplit(splitRow * 15, 0, topRow, 0);
            }
            else
            {
                // Frozen rows are splitRow minus leftColumn, falling back to splitRow when that is
                // zero or less. For example, 5 and 2 give 3, while 5 and 5 give 5.
                int frozenRows = splitRow - leftColumn;

                if (frozenRows <= 0)
                {
                    frozenRows = splitRow;
                }

                panes.SetFreeze(splitRow, 0, frozenRows, 0);
            }

            // Panes are created after SetSplit or SetFreeze and before SetActivePane, and every
            // branch below keeps this order.
            panes.CreatePanes();

            // Active pane 2, the default, becomes pane 3, and 3 becomes 1; any other value makes
            // no SetActivePane call.
            switch (activePane)
            {
                case 2:
                    panes.SetActivePane(3);
                    break;

                case 3:
                    panes.SetActivePane(1);
                    break;
            }
        }
        else if (rowSplit == 0)
        {
            // Columns only: the same pattern, using splitColumn, rightPaneColumn and columnOffset.
            if (isSplit)
            {
                panes.SetSplit(0, splitColumn * 15, 0, rightPaneColumn);
            }
            else
            {
                // Frozen columns fall back to the split column itself when the difference is zero
                // or negative.
                int frozenColumns = splitColumn - columnOffset;

                if (frozenColumns <= 0)
                {
                    frozenColumns = splitColumn;
                }

                panes.SetFreeze(0, splitColumn, 0, frozenColumns);
            }

            panes.CreatePanes();

            // Here 0 becomes pane 3 and 2 stays 2, so the default selects pane 2; any other value
            // makes no call.
            switch (activePane)
            {
                case 0:
                    panes.SetActivePane(3);
                    break;

                case 2:
                    panes.SetActivePane(2);
                    break;
            }
        }
        else
        {
            if (isSplit)
            {
                // Both axes: the split uses both scaled positions, and freezing passes the two
                // differences as computed, without the single-axis fallback.
                panes.SetSplit(splitRow * 15, splitColumn * 15, topRow, rightPaneColumn);
            }
            else
            {
                int rows = splitRow - leftColumn;
                int columns = splitColumn - columnOffset;
                panes.SetFreeze(splitRow, splitColumn, rows, columns);
            }

            panes.CreatePanes();

            // Pane numbers map 3 to 0, 1 to 1, 2 to 2 and 0 to 3; any other value makes no call.
            switch (activePane) 
            {
                case 3:
                    panes.SetActivePane(0);
                    break;

                case 1:
                    panes.SetActivePane(1);
                    break;

                case 2:
                    panes.SetActivePane(2);
                    break;

                case 0:
                    panes.SetActivePane(3);
                    break;
            }
        }

        // Reached only for split or frozen sheets. The active cell is set through the view's
        // selection after the panes exist.
        sheet.GetView().Selection.SetActiveCell(CellsHelper.CellIndexToName(activeRow, activeColumn));
    }

    /// <summary>
    /// Reads one workbook setting and applies it.
    /// </summary>
    [BoolFlag(true)]
    private void ReadSetting()
    {
        // An empty setting element has no text value, so it is skipped.
        if (this.reader.IsEmptyElement())
        {
            this.reader.SkipElementContent();
            return;
        }

        string name = null;

        // Same attribute scan as in ReadSheetView: the last xmlns value names the setting, and
        // index is read and ignored.
        if (this.reader.HasAttributes())
        {
            while (this.reader.MoveToNextAttribute())
            {
                switch (this.reader.GetQualifiedName().ToLower())
                {
                    case "xmlns":
                        name = this.reader.ReadValueString();
                        break;

                    case "index":
                        this.reader.ReadValueString();
                        break;
                }

            }

            this.reader.ResetToRoot();
        }

        string value = this.reader.ReadElementText();

        // Settings are dispatched by name length and then by an exact name compare, so a setting
        // without an xmlns attribute is read and ignored.
        if (name != null)
        {
            switch (name.Length)
            {
                case 11:
                    if (name == "BoundSheet")
                    {
                        Worksheet sheet = this.workbook.Worksheets[value];

                        if (sheet != null)
                        {
                            this.workbook.Worksheets.ActiveSheetIndex = sheet.Index;
                        }
                    }

                    break;

                case 24:
                    if (name == "ShowHorizontalScrollBar")
                    {
                        if (value == "0")
                        {
                            this.workbook.Settings.IsHScrollBarVisible = false;
                        }
                        else
                        {
                            int width;

                            width = NumberFormatter.ParseInt(value);

                            width = width > 1000 ? 1000 : width;

                            this.workbook.Settings.SheetTabBarWidth = width;
                        }
                    }

                    break;

                //Hides gridlines
                case 8:
                    if (name == "Selected")
                    {
                        // Any value other than 1, including empty text, hides gridlines on every
                        // worksheet. A value of 1 leaves each sheet unchanged, so this branch
                        // never turns gridlines on.
                        if (value != "1")
                        {
                            for (int i = 0; i < this.workbook.Worksheets.Count; i++)
                            {
                                this.workbook.Worksheets[i].IsGridlinesVisible = false;
                            }
                        }
                    }

                    break;

                //Sets the color of the gridlines
                case 9:
                    if (name == "GridlineColor")
                    {

                        int colorValue;

                        colorValue = NumberFormatter.ParseInt(value);

                        switch (colorValue)
                        {
                            // 0 and 12632256 leave the gridline color unchanged; any other value
                            // is read as a packed RGB integer and made fully opaque.
                            case 0:
                            case 12632256:
                                break;
                            default:
                                Color color = Color.FromArgb(255, Color.FromArgb(colorValue));

                                for (int i = 0; i < this.workbook.Worksheets.Count; i++)
                                {
                                    this.workbook.Worksheets[i].GridlineColor = color;
                                }

                                break;
                        }
                    }

                    break;

                case 19:
                    if (name == "DisplayRowCol")
                    {
                        if (value != "1")
                        {
                            for (int i = 0; i < this.workbook.Worksheets.Count; i++)
                            {
                                this.workbook.Worksheets[i].IsRowColumnHeadersVisible = false;
                            }
                        }
                    }
                    //Hides outline symbols
                    else if (name == "DisplayOutline")
                    {
                        if (value != "1")
                        {
                            for (int i = 0; i < this.workbook.Worksheets.Count; i++)
                            {
                                this.workbook.Worksheets[i].IsOutlineShown = false;
                            }
                        }
                    }

                    break;

                //Hides the vertical scroll bar.
                case 22:
                    if (name == "ShowVerticalScrollBar")
                    {
                        if (value == "0")
                        {
                            this.workbook.Settings.IsVScrollBarVisible = false;
                        }
                    }
                    break;

                //Hides the sheet tabs.
                case 12:
                    if (name == "ShowTabs")
                    {
                        if (value != "1")
                        {
                            this.workbook.Settings.ShowTabs = false;
                        }
                    }
                    break;

                case 13:
                    if (name == "CalculationMode")
                    {
                        this.workbook.Settings.CalculationSettings.CalculationMode = (value == "1" ? CalcModeType.Automatic : CalcModeType.Manual);
                    }
                    break;

                case 14:
                    if (name == "ShowFormulaResults")
                    {
                        if (value != "1")
                        {
                            for (int i = 0; i < this.workbook.Worksheets.Count; i++)
                            {
                                this.workbook.Worksheets[i].DisplayZeros = false;
                            }

                        }
                    }
                    break;

                case 20:
                    if (name == "DefaultWindowViewMode")
                    {

                        if (value == "1")
                        {
                            for (int i = 0; i < this.workbook.Worksheets.Count; i++)
                            {
                                this.workbook.Worksheets[i].ViewType = ViewType.PageBreakPreview;
                            }
                        }
                    }

                    break;

                default:
                    break;
            }
        }
    }
}
