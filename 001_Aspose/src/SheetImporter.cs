/*
 * Reads a spreadsheet document from an XML token stream into an Aspose.Cells workbook: named
 * styles, number and date formats, border runs, columns, rows, cells with values, rich text,
 * formulas and list validations, plus pictures and charts. ReadWorksheetBlock is the recursive
 * dispatcher that walks container elements and hands each recognised element to a reader method.
 * Those readers register reusable definitions (styles, formats, pivot states, series) in the
 * shared WorkbookContext so later cells can look them up by key. State carried between calls
 * includes the current sheet, row and column, pending border runs and collected drawing objects.
 * ApplyPictures has to be called after reading, because picture bytes are attached in a second
 * pass from the zip archive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Aspose.Cells;

internal sealed class SheetImporter
{
    #region Fields
    [FieldFlag]
    private WorkbookContext context;

    /// <summary>
    /// Pending border runs for the grid being read; filled by ReadBorderRuns, applied and reset to
    /// null by ApplyBorderRuns at the end of ReadCellGrid.
    /// </summary>
    private List<PatchEntry> topBorderRuns, leftBorderRuns;

    /// <summary>
    /// Rich-text font runs for the cell being read; cleared at the start of each ReadCell and
    /// filled through ReadCellText.
    /// </summary>
    private ArrayList fontSettings;
    /// <summary>
    /// Pictures and charts found while reading, kept so ApplyPictures can load picture bytes once
    /// the archive is available.
    /// </summary>
    private List<DrawingObjectInfo> drawingObjects;

    /// <summary>
    /// Created lazily on the first formula and reused for every later formula cell.
    /// </summary>
    private FormulaParser3 formulaParser;
    /// <summary>
    /// propertyValue and propertyType are outputs of ReadProperty, which callers read right after
    /// calling it; sheetNamePrefix comes from the enclosing workbook section and is used to build
    /// sheet names.
    /// </summary>
    private string propertyValue, propertyType, sheetNamePrefix;
    [FieldFlag]
    private Worksheet currentSheet;
    [FieldFlag]
    private Row currentRow;
    /// <summary>
    /// Column of the last placed cell; each new cell advances from here, wrapping into the next row
    /// after 256 columns.
    /// </summary>
    private int currentColumn;
    /// <summary>
    /// Index of the last sheet opened by ReadSheet; -1 makes GetCurrentSheet fall back to worksheet
    /// 0 before any sheet is read.
    /// </summary>
    private int currentSheetIndex = -1;
    #endregion

    #region Constructors

    /// <summary>
    /// Both collections are created here, while the border-run lists are left null until a border
    /// section appears.
    /// </summary>
    internal SheetImporter(WorkbookContext workbookContext)
    {
        this.context = workbookContext;
        fontSettings = new ArrayList();
        drawingObjects = new List<DrawingObjectInfo>();
    }
    #endregion

    #region Methods

    /// <summary>
    /// Second pass over the collected drawings: for each picture with a source path, the bytes are
    /// read from the archive and put into the placeholder picture created during reading. Must run
    /// after ReadWorksheetBlock, since drawingObjects is filled there.
    /// </summary>
    internal void ApplyPictures(ZipArchive archive)
    {
        foreach (DrawingObjectInfo info in drawingObjects)
        {
            // Only entries that ReadImageData marked as pictures and that carry a source path are
            // loaded.
            if (info.DrawingType != Aspose.Cells.Drawing.MsoDrawingType.Picture || info.Text == null) continue;

            byte[] dataBytes = PackageEntryHelper.ReadEntryBytesByName(archive, info.Text, false);

            Aspose.Cells.Drawing.Picture picture = (Aspose.Cells.Drawing.Picture)info.Shape;
            // When the archive has no entry with that name, the picture keeps the path as its
            // source instead of embedded data.
            if (dataBytes == null)
            {
                picture.SourceFullName = info.Text;
                continue;
            }
            picture.Data = dataBytes;
        }
    }

    /// <summary>
    /// Recursive dispatcher: it reads the children of the current element and routes each by
    /// qualified name to a section reader. Container elements in the last group recurse back into
    /// this method, so nesting depth follows the document.
    /// </summary>
    internal void ReadWorksheetBlock(XmlTokenReader reader)
    {
        // An empty element has no children, so it is skipped whole rather than read into.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.Read())
        {
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                // Nodes without a qualified name are skipped so none of the comparisons below run
                // on null.
                if (name == null)
                {
                    reader.SkipElementContent();
                    continue;
                }

                if (name == StringTable.Get(-301318626))
                {
                    // Workbook sections set the sheet-name prefix and reset the current sheet
                    // before their contents are read.
                    ReadWorkbookSection(reader);
                }
                else if (name == StringTable.Get(-301318546))
                {
                    ReadRowsSection(reader);
                }
                else if (name == StringTable.Get(-301318576))
                {
                    ReadSheet(reader);
                }
                else if (name == StringTable.Get(-301253437))
                {
                    // The drawing object is bound to the current sheet before reading, so a
                    // picture after a workbook section with no sheet goes to the sheet
                    // GetCurrentSheet picks.
                    DrawingObjectInfo info = new DrawingObjectInfo(GetCurrentSheet());
                    drawingObjects.Add(info);
                    ReadDrawingObject(reader, info);
                    // A placeholder picture with no stream is added first; its bytes are supplied
                    // later by ApplyPictures.
                    int index = info.Sheet.GetPictures().Add(0, 0, (Stream)null);
                    Aspose.Cells.Drawing.Picture picture = info.Sheet.PictureItems[index];
                    // The anchor values read in points are converted to pixels at the current DPI
                    // and the picture is placed free-floating at that position and size.
                    picture.SetPlacement(Aspose.Cells.Drawing.PlacementType.FreeFloating, false,
                        UnitConverter3.PointsScaleToInt(info.Left, UnitConverter3.GetDpi()),
                        UnitConverter3.PointsScaleToInt(info.Top, UnitConverter3.GetDpi()),
                        UnitConverter3.PointsScaleToInt(info.Width, UnitConverter3.GetDpi()),
                        UnitConverter3.PointsScaleToInt(info.Height, UnitConverter3.GetDpi()));
                    // Storing the shape on the info is what lets ApplyPictures find the picture to
                    // fill.
                    info.Shape = picture;
                }
                else if (name == StringTable.Get(-301318588))
                {
                    DrawingObjectInfo chartInfo = new DrawingObjectInfo(GetCurrentSheet());
                    drawingObjects.Add(chartInfo);
                    // Charts are also recorded in drawingObjects, but ChartBuilder5 reads them and
                    // builds them on the current sheet.
                    ChartBuilder5 builder = new ChartBuilder5(context, GetCurrentSheet(), chartInfo);
                    builder.ReadChart(reader);
                }
                else if (name == StringTable.Get(-301318263))
                {
                    ReadColumns(reader);
                }
                else if (name == StringTable.Get(-301318229))
                {
                    ReadCellGrid(reader);
                }
                else if (name == StringTable.Get(-301318246) || name == StringTable.Get(-301318149)
                    || name == StringTable.Get(-301318206) || name == StringTable.Get(-301318177))
                {
                    // Style definitions are read with no existing info, so ReadCellStyle creates a
                    // fresh style for each.
                    ReadCellStyle(reader, null);
                }
                else if (name == StringTable.Get(-301318347))
                {
                    ReadPivotContext(reader, null);
                }
                else if (name == StringTable.Get(-301318385))
                {
                    // The flag picks which pending list the runs go to: true fills leftBorderRuns,
                    // false fills topBorderRuns.
                    ReadBorderRuns(reader, true);
                }
                else if (name == StringTable.Get(-301318296))
                {
                    ReadBorderRuns(reader, false);
                }
                else if (name == StringTable.Get(-301318530) || name == StringTable.Get(-301318642)
                    || name == StringTable.Get(-301318565) || name == StringTable.Get(-301253608)
                    || name == StringTable.Get(-301266710) || name == StringTable.Get(-301318167)
                    || name == StringTable.Get(-301318374) || name == StringTable.Get(-301318991)
                    || name == StringTable.Get(-301318996) || name == StringTable.Get(-301400918)
                    || name == StringTable.Get(-301318321))
                {
                    ReadWorksheetBlock(reader);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Walks a drawing element, recursing through the nested container names so that anchor and
    /// image data are found at any depth; all of them fill the same info.
    /// </summary>
    private void ReadDrawingObject(XmlTokenReader reader, DrawingObjectInfo info)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.Get(-301319699))
            {
                ReadPictureAnchor(reader, info);
            }
            else if (name == StringTable.Get(-301426237) || name == StringTable.Get(-301319009) || name == StringTable.Get(-301319027))
            {
                ReadDrawingObject(reader, info);
            }
            else if (name == StringTable.Get(-301318928))
            {
                ReadImageData(reader, info);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Marks the drawing as a picture only when a child element has a non-empty source attribute;
    /// without one the type is left as is and ApplyPictures ignores the entry.
    /// </summary>
    private void ReadImageData(XmlTokenReader reader, DrawingObjectInfo info)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301356396))
            {
                string source = reader.GetAttributeValue(StringTable.Get(-301288942), null);
                if (!string.IsNullOrEmpty(source))
                {
                    info.Text = source;
                    info.DrawingType = Aspose.Cells.Drawing.MsoDrawingType.Picture;
                }
            }
            // Each child is skipped after its attribute is read, so the loop goes on to the next
            // sibling.
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Fills the drawing's position from one child element and its size from another; a missing
    /// attribute gives 0. Values are in points and are converted by the caller.
    /// </summary>
    internal static void ReadPictureAnchor(XmlTokenReader reader, DrawingObjectInfo info)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.Get(-301261223))
            {
                info.Left = reader.GetAttributeDouble(StringTable.Get(-301208323), null, 0d);
                info.Top = reader.GetAttributeDouble(StringTable.Get(-301255337), null, 0d);
            }
            else if (name == StringTable.Get(-301266055))
            {
                info.Width = reader.GetAttributeDouble(StringTable.Get(-301377936), null, 0d);
                info.Height = reader.GetAttributeDouble(StringTable.Get(-301377944), null, 0d);
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Looks up the id attribute before reading children and registers the pivot context under it,
    /// so later references can find it even while its children are still unread.
    /// </summary>
    private PivotContext ReadPivotContext(XmlTokenReader reader, PivotContext pivot)
    {
        string id = reader.GetAttributeValue(StringTable.Get(-301405704), null);
        if (pivot == null)
        {
            pivot = new PivotContext();
        }
        if (id != null)
        {
            context.Register(id, pivot);
        }
        ReadPivotChildren(reader, pivot);
        return pivot;
    }

    /// <summary>
    /// Builds a PivotWriterState from the element's attributes (fill type, width, stroke type,
    /// pattern) and then from its children (a color and series data), and attaches it to the pivot.
    /// </summary>
    private void ReadPivotState(XmlTokenReader reader, PivotContext pivot)
    {
        PivotWriterState state = new PivotWriterState();
        string id = null;
        string name;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                name = reader.GetQualifiedName();
                if (name == StringTable.Get(-301405704))
                {
                    id = reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301318937))
                {
                    state.FillType = reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301208695))
                {
                    state.Width = reader.ReadValueDouble(0d);
                }
                else if (name == StringTable.Get(-301318955))
                {
                    state.StrokeType = reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301318973))
                {
                    state.Pattern = reader.ReadValueString();
                }
            }
            // Attribute iteration moves the reader off the element; ResetToRoot returns it there
            // so the empty-element check and Read below work on the element itself.
            reader.ResetToRoot();
        }
        if (id != null)
        {
            // The state is registered by id before its children are read; the same object is
            // filled afterwards, so anything that looks it up sees the finished values.
            context.PivotStates.Add(id, state);
        }
        pivot.State = state;
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            name = reader.GetQualifiedName();
            if (name == StringTable.Get(-301351487))
            {
                state.SetColor(ReadColor(reader, false));
            }
            else if (name == StringTable.Get(-301286054))
            {
                state.SeriesData = ReadSeriesData(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads the id, type and name attributes of a series, registers it in SeriesTable by id, then
    /// collects numeric values from nested children.
    /// </summary>
    private ChartSeriesData ReadSeriesData(XmlTokenReader reader)
    {
        ChartSeriesData series = new ChartSeriesData();
        string id = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.Get(-301405704))
                {
                    id = reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301357884))
                {
                    // Unlike the name, the type is taken with GetValue rather than
                    // ReadValueString.
                    series.Type = reader.GetValue();
                }
                else if (name == StringTable.Get(-301319112))
                {
                    series.Name = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
        }
        if (id != null)
        {
            context.SeriesTable.Add(id, series);
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return series;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301286054))
            {
                ReadSeriesValues(reader, series);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return series;
    }

    /// <summary>
    /// Each matching child contributes one number parsed from its value attribute, in document
    /// order; the list stays null when no child carries a value, so callers must allow Values to be
    /// null.
    /// </summary>
    private void ReadSeriesValues(XmlTokenReader reader, ChartSeriesData series)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301282235))
            {
                string value = reader.GetAttributeValue(StringTable.Get(-301377566), null);
                if (value != null)
                {
                    if (series.Values == null)
                    {
                        series.Values = new List<double>();
                    }
                    series.Values.Add(NumberFormatter.ParseDouble(value));
                }
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Reaches pivot-state elements through either of two wrapper names, recursing into wrappers so
    /// every state found is applied to the same pivot.
    /// </summary>
    private void ReadPivotChildren(XmlTokenReader reader, PivotContext pivot)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.Get(-301319116) || name == StringTable.Get(-301319143))
            {
                ReadPivotChildren(reader, pivot);
            }
            else if (name == StringTable.Get(-301286145))
            {
                ReadPivotState(reader, pivot);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Collects border runs into the pending list chosen by isLeft; the list is created on first
    /// use and kept until ApplyBorderRuns, so several sections before one grid add to the same
    /// list.
    /// </summary>
    private void ReadBorderRuns(XmlTokenReader reader, bool isLeft)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        List<PatchEntry> runs = null;
        if (isLeft)
        {
            if (leftBorderRuns == null)
            {
                leftBorderRuns = new List<PatchEntry>();
            }
            runs = leftBorderRuns;
        }
        else
        {
            if (topBorderRuns == null)
            {
                topBorderRuns = new List<PatchEntry>();
            }
            runs = topBorderRuns;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301319167))
            {
                ReadBorderRunGroup(reader, runs);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Each group carries an index that every run inside it shares as its Kind; groups without the
    /// index attribute are skipped whole. int.Parse throws on non-numeric index text.
    /// </summary>
    private void ReadBorderRunGroup(XmlTokenReader reader, List<PatchEntry> runs)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        string indexText = reader.GetAttributeValue(StringTable.Get(-301319055), null);
        if (indexText == null)
        {
            reader.SkipElementContent();
            return;
        }
        // The group index becomes the fixed row for top runs or the fixed column for left runs
        // when the runs are applied.
        int index = int.Parse(indexText);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301319068) && reader.HasAttributes())
            {
                PatchEntry run = new PatchEntry();
                run.Kind = index;
                // The run is added before its attributes are read; a run without a name stays in
                // the list and is skipped by ApplyBorderRuns.
                runs.Add(run);
                while (reader.MoveToNextAttribute())
                {
                    string name = reader.GetQualifiedName();
                    if (name == StringTable.Get(-301405705))
                    {
                        run.Name = reader.ReadValueString();
                    }
                    else if (name == StringTable.Get(-301319091))
                    {
                        // Size and Offset become the start and exclusive end of the range the
                        // border covers; a missing attribute gives 0.
                        run.Size = reader.ReadValueInt(0);
                    }
                    else if (name == StringTable.Get(-301318733))
                    {
                        run.Offset = reader.ReadValueInt(0);
                    }
                }
                reader.ResetToRoot();
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// With a null info a new style is created from the workbook; with an existing info, as for
    /// nested style elements, the same style is filled further. The id is registered before the
    /// properties are read.
    /// </summary>
    private CellStyleInfo ReadCellStyle(XmlTokenReader reader, CellStyleInfo info)
    {
        string id = reader.GetAttributeValue(StringTable.Get(-301405704), null);
        if (info == null)
        {
            info = new CellStyleInfo();
            info.Style = context.Workbook.Worksheets.GetWorkbook().CreateStyle();
        }
        if (id != null)
        {
            context.Register(id, info);
        }
        ReadCellStyleProperties(reader, info);
        return info;
    }

    /// <summary>
    /// Applies property elements to info.Style; container elements recurse with the same info, so
    /// properties at any nesting level land on one style.
    /// </summary>
    private void ReadCellStyleProperties(XmlTokenReader reader, CellStyleInfo info)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == null)
            {
                reader.SkipElementContent();
                continue;
            }

            if (name == StringTable.Get(-301318750) || name == StringTable.Get(-301318663)
                || name == StringTable.Get(-301318704) || name == StringTable.Get(-301319116)
                || name == StringTable.Get(-301318865) || name == StringTable.Get(-301318912)
                || name == StringTable.Get(-301318822))
            {
                ReadCellStyleProperties(reader, info);
            }
            else if (name == StringTable.Get(-301318149) || name == StringTable.Get(-301318177))
            {
                ReadCellStyle(reader, info);
            }
            else if (name == StringTable.Get(-301321547))
            {
                // ReadProperty leaves its result in propertyValue, so the check must come right
                // after it.
                ReadProperty(reader);
                if (propertyValue != null && propertyValue == StringTable.Get(-301362082))
                {
                    info.Style.IsTextWrapped = true;
                }
            }
            else if (name == StringTable.Get(-301252996))
            {
                ReadFill(reader, info);
            }
            else if (name == StringTable.Get(-301265937))
            {
                ReadProperty(reader);
                // A missing value leaves propertyValue null and ParseBoolFlag gets false as the
                // fallback.
                info.Style.Font.IsBold = EnumStringConverter.ParseBoolFlag(propertyValue, false);
            }
            else if (name == StringTable.Get(-301255798))
            {
                ReadProperty(reader);
                info.Style.Font.IsItalic = EnumStringConverter.ParseBoolFlag(propertyValue, false);
            }
            else if (name == StringTable.Get(-301261589))
            {
                ReadProperty(reader);
                // Underline is a plain on/off flag here: true maps to a single underline, anything
                // else to none.
                info.Style.Font.Underline = EnumStringConverter.ParseBoolFlag(propertyValue, false) ? FontUnderlineType.Single : FontUnderlineType.None;
            }
            else if (name == StringTable.Get(-301321481))
            {
                ReadProperty(reader);
                info.Style.Font.IsStrikeout = EnumStringConverter.ParseBoolFlag(propertyValue, false);
            }
            else if (name == StringTable.Get(-301321515))
            {
                string fontName = ReadFontName(reader);
                if (fontName != null)
                {
                    // The raw name is split into words by ToFontName before being applied.
                    info.Style.Font.Name = ToFontName(fontName);
                }
            }
            else if (name == StringTable.Get(-301321577))
            {
                info.Style.Font.Color = ReadColorElement(reader, false);
            }
            else if (name == StringTable.Get(-301321530))
            {
                ReadProperty(reader);
                if (propertyValue != null)
                {
                    // The size is set only when a value is present, so a missing size keeps the
                    // style's current size.
                    info.Style.Font.DoubleSize = EnumStringConverter.ParseDouble(propertyValue);
                }
            }
            else if (name == StringTable.Get(-301321593))
            {
                ReadProperty(reader);
                // With no value at all, horizontal alignment defaults to Left; a value matching
                // none of the four keys below leaves alignment unchanged.
                if (propertyValue != null)
                {
                    string value = propertyValue;
                    if (value == StringTable.Get(-301362082))
                    {
                        info.Style.HorizontalAlignment = TextAlignmentType.Right;
                    }
                    else if (value == StringTable.Get(-301377800))
                    {
                        info.Style.HorizontalAlignment = TextAlignmentType.Center;
                    }
                    else if (value == StringTable.Get(-301262335))
                    {
                        info.Style.HorizontalAlignment = TextAlignmentType.Justify;
                    }
                    else if (value == StringTable.Get(-301293011))
                    {
                        // This value in the horizontal-alignment property sets vertical alignment
                        // to Top and leaves horizontal alignment unchanged.
                        info.Style.VerticalAlignment = TextAlignmentType.Top;
                    }
                }
                else
                {
                    info.Style.HorizontalAlignment = TextAlignmentType.Left;
                }
            }
            else if (name == StringTable.Get(-301321673))
            {
                ReadProperty(reader);
                if (propertyValue != null)
                {
                    string value = propertyValue;
                    if (value == StringTable.Get(-301377800))
                    {
                        info.Style.VerticalAlignment = TextAlignmentType.Bottom;
                    }
                    else if (value == StringTable.Get(-301362082))
                    {
                        info.Style.VerticalAlignment = TextAlignmentType.Center;
                    }
                }
                else
                {
                    // With no value, vertical alignment defaults to Top.
                    info.Style.VerticalAlignment = TextAlignmentType.Top;
                }
            }
            else if (name == StringTable.Get(-301318841))
            {
                // One branch defines and registers a new date format; the next one reuses a format
                // already registered under a name.
                info.DateFormat = ReadDateFormat(reader);
            }
            else if (name == StringTable.Get(-301321697))
            {
                info.DateFormat = GetDateFormatReference(reader);
            }
            else if (name == StringTable.Get(-301321621))
            {
                info.NumberFormat = ReadNumberFormat(reader);
            }
            else if (name == StringTable.Get(-301321727))
            {
                info.BorderStyle = ReadBorderStyle(reader);
            }
            else if (name == StringTable.Get(-301321633))
            {
                // Inherits from a named parent style only the font, alignments and wrap that this
                // style has not set yet, so values already set in this element are kept and the
                // parent fills the rest.
                string parentName = reader.GetAttributeValue(StringTable.Get(-301405705), null);
                Style parent = context.FindStyle(parentName, null);
                if (parent != null)
                {
                    if (!info.Style.IsModified(StyleModifyFlag.Font))
                    {
                        info.Style.Font.CopyFrom(parent.Font, context.CopyOptions);
                    }
                    if (!info.Style.IsModified(StyleModifyFlag.HorizontalAlignment))
                    {
                        info.Style.HorizontalAlignment = parent.HorizontalAlignment;
                    }
                    if (!info.Style.IsModified(StyleModifyFlag.VerticalAlignment))
                    {
                        info.Style.VerticalAlignment = parent.VerticalAlignment;
                    }
                    if (!info.Style.IsModified(StyleModifyFlag.WrapText))
                    {
                        info.Style.IsTextWrapped = parent.IsTextWrapped;
                    }
                }
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Maps the style attribute to one of two stored values: one specific input gives the first,
    /// and anything else, including a missing attribute, gives the second. The result is registered
    /// under the id.
    /// </summary>
    private string ReadBorderStyle(XmlTokenReader reader)
    {
        string id = null;
        string style = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.Get(-301405704))
                {
                    id = reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301321296))
                {
                    style = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        if (style == StringTable.Get(-301321298))
        {
            style = StringTable.Get(-301321327);
        }
        else
        {
            style = StringTable.Get(-301321233);
        }
        context.BorderStyles.Add(id, style);
        return style;
    }

    /// <summary>
    /// Turns a compact font name into words: a space goes before each uppercase ASCII letter, and
    /// reading stops at the first '-'. For example "TimesNewRoman-Bold" becomes " Times New Roman",
    /// leading space included because the first letter is uppercase.
    /// </summary>
    private static string ToFontName(string fontName)
    {
        StringBuilder result = new StringBuilder();
        char[] chars = fontName.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            if (chars[i] == '-')
            {
                return result.ToString();
            }
            if (chars[i] >= 'A' && chars[i] <= 'Z')
            {
                result.Append(' ');
            }
            result.Append(chars[i]);
        }

        return result.ToString();
    }

    /// <summary>
    /// Returns the name attribute of the last matching child, or null when there is none, so the
    /// caller keeps the existing font name.
    /// </summary>
    private string ReadFontName(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return null;
        }
        reader.Read();
        string fontName = null;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301353596))
            {
                fontName = reader.GetAttributeValue(StringTable.Get(-301353596), null);
            }
            reader.SkipElementContent();
        }
        return fontName;
    }

    /// <summary>
    /// Builds an Excel number-format code from the format's attributes and registers it under its
    /// id. Plain, currency and percent types get a digit pattern with an optional sign section; the
    /// fraction type gets a '#'-based fraction pattern; any other type falls back to the custom
    /// format string.
    /// </summary>
    private string ReadNumberFormat(XmlTokenReader reader)
    {
        string formatId = null;
        string formatType = null;
        int decimalPlaces = 0;
        string customFormat = null;
        bool showThousands = false;
        string currencyCode = null;
        string negativeStyle = null;
        bool currencySpacing = false;
        int fractionAccuracy = 0;

        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == null)
                {
                    continue;
                }
                if (name == StringTable.Get(-301321255))
                {
                    formatType = reader.GetValue();
                }
                else if (name == StringTable.Get(-301405704))
                {
                    formatId = reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301321265))
                {
                    decimalPlaces = reader.ReadValueInt(0);
                }
                else if (name == StringTable.Get(-301321449))
                {
                    customFormat = reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301321349))
                {
                    showThousands = reader.ReadValueBool(true);
                }
                else if (name == StringTable.Get(-301321379))
                {
                    currencyCode = reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301321429))
                {
                    negativeStyle = reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301322054))
                {
                    // This attribute is read only to move past it; its value is not used.
                    reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301322079))
                {
                    currencySpacing = reader.ReadValueBool(true);
                }
                else if (name == StringTable.Get(-301322105))
                {
                    fractionAccuracy = reader.ReadValueInt(0);
                }
            }
            reader.ResetToRoot();
        }

        // Starts from the custom format, which is the result for types that none of the branches
        // below handle.
        string format = customFormat;
        if (formatType == StringTable.Get(-301355666) || formatType == StringTable.Get(-301362082) || formatType == StringTable.Get(-301377800))
        {
            StringBuilder sb = new StringBuilder();
            if (formatType == StringTable.Get(-301362082))
            {
                // Currency formats start with the normalized currency code, optionally followed by
                // a separator string.
                sb.Append(CellFormatHelper2.NormalizeCode(currencyCode));
                if (currencySpacing)
                {
                    sb.Append(StringTable.Get(-301319321));
                }
            }
            if (showThousands)
            {
                sb.Append(StringTable.Get(-301416238));
            }
            // Digit pattern: one '0', then '.' and one '0' per decimal place; the percent type
            // adds '%'. For example 2 decimal places as a percent gives "0.00%".
            sb.Append('0');
            if (decimalPlaces != 0)
            {
                sb.Append('.');
                for (int t = 0; t < decimalPlaces; t++)
                {
                    sb.Append('0');
                }
            }
            if (formatType == StringTable.Get(-301377800))
            {
                sb.Append('%');
            }
            // format holds the positive section while sb still holds it too, so each negative
            // style below appends a separator and then the same pattern, with a closing
            // parenthesis for two of the styles.
            format = sb.ToString();
            if (negativeStyle == StringTable.Get(-301362082))
            {
                sb.Append(StringTable.Get(-301319340));
                sb.Append(format);
            }
            else if (negativeStyle == StringTable.Get(-301377800))
            {
                sb.Append(StringTable.Get(-301319353));
                sb.Append(format);
                sb.Append(')');
            }
            else if (negativeStyle == StringTable.Get(-301262335))
            {
                sb.Append(StringTable.Get(-301320004));
                sb.Append(format);
                sb.Append(')');
            }
            // With no matching negative style, sb is unchanged and format stays the positive
            // pattern alone.
            format = sb.ToString();
        }
        else if (formatType == StringTable.Get(-301293011))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('#');
            if (fractionAccuracy != 0)
            {
                sb.Append(' ');
                // A positive accuracy is a fixed denominator: the numerator gets ceil(log10) '#'
                // signs, so 16 gives ceil(1.20) = 2 and the code "# ##/16". An exact power of ten
                // gets one digit fewer, so 10 gives "# #/10".
                if (fractionAccuracy > 0)
                {
                    int digits = (int)Math.Ceiling(Math.Log10(fractionAccuracy));
                    for (int t = 0; t < digits; t++)
                    {
                        sb.Append('#');
                    }
                    sb.Append('/');
                    sb.Append(NumberFormatter.ToText(fractionAccuracy));
                }
                else
                {
                    // A negative accuracy is a digit count for both parts: -3 gives "# ###/###".
                    fractionAccuracy = -fractionAccuracy;
                    for (int t = 0; t < fractionAccuracy; t++)
                    {
                        sb.Append('#');
                    }
                    sb.Append('/');
                    for (int t = 0; t < fractionAccuracy; t++)
                    {
                        sb.Append('#');
                    }
                }
            }
            format = sb.ToString();
        }
        context.NumberFormats.Add(formatId, format);
        reader.SkipElementContent();
        return format;
    }

    /// <summary>
    /// Looks up a date format registered earlier by ReadDateFormat under the name attribute; no new
    /// format is created here.
    /// </summary>
    private string GetDateFormatReference(XmlTokenReader reader)
    {
        string key = reader.GetAttributeValue(StringTable.Get(-301405705), null);
        string format = (string)context.DateFormats[key];
        reader.SkipElementContent();
        return format;
    }

    /// <summary>
    /// Reads the id and pattern attributes, converts the pattern to Excel form and registers it
    /// under the id before returning it.
    /// </summary>
    private string ReadDateFormat(XmlTokenReader reader)
    {
        string id = null;
        string format = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.Get(-301405704))
                {
                    id = reader.ReadValueString();
                }
                else if (name == StringTable.Get(-301321296))
                {
                    format = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
        }
        format = ConvertDateFormat(format);
        context.DateFormats.Add(id, format);
        reader.SkipElementContent();
        return format;
    }

    /// <summary>
    /// Copies a date pattern character by character: quoted text is kept verbatim, the last 'y' of
    /// each run of 'y' is replaced by a stored string, and 'a' is dropped except at the end of the
    /// text after a non-'a', where a stored string takes its place.
    /// </summary>
    private static string ConvertDateFormat(string text)
    {
        char[] charArray = text.ToCharArray();
        var sb = new StringBuilder();

        for (int i = 0; i < charArray.Length; i++)
        {
            char item = charArray[i];
            switch (item)
            {
                case '\'':
                case '\"':
                    {
                        // Finds the matching closing quote so the whole literal, quotes included,
                        // is copied without its letters being converted.
                        int quotEndPos = NameFormatter2.FindQuoteEnd(charArray, charArray[i], charArray[i], i);

                        // An unmatched quote is copied as a single character and scanning goes on
                        // right after it.
                        if (quotEndPos == -1)
                        {
                            sb.Append(charArray[i]);
                            continue;
                        }

                        while (i <= quotEndPos)
                        {
                            sb.Append(charArray[i]);
                            i++;
                        }

                        // Steps back one because the for loop increments i again; without this the
                        // character after the closing quote would be skipped.
                        i--;
                        continue;
                    }
                case 'y':
                    {
                        // In "yyyy" the first three 'y' are copied and the fourth, with no 'y'
                        // after it, is replaced, so each run keeps its length minus one plus the
                        // stored string.
                        if (i + 1 == charArray.Length || charArray[i + 1] != 'y')
                        {
                            sb.Append(StringTable.Get(-301416444));
                            continue;
                        }
                        sb.Append(charArray[i]);
                        continue;
                    }
                case 'a':
                    {
                        if (i + 1 == charArray.Length && i > 0 && charArray[i - 1] != 'a')
                        {
                            sb.Append(StringTable.Get(-301322016));
                        }
                        continue;
                    }
            }
            sb.Append(charArray[i]);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Reads a property's value and type from the attributes of a matching child into the shared
    /// fields. Both are reset to null first, so a missing value shows up as null to the caller
    /// instead of a value left over from the previous property.
    /// </summary>
    private void ReadProperty(XmlTokenReader reader)
    {
        propertyType = null;
        propertyValue = null;

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301353526) && reader.HasAttributes())
            {
                while (reader.MoveToNextAttribute())
                {
                    string name = reader.GetQualifiedName();
                    if (name == StringTable.Get(-301353526))
                    {
                        propertyValue = reader.ReadValueString();
                    }
                    else if (name == StringTable.Get(-301357884))
                    {
                        propertyType = reader.GetValue();
                    }
                }
                reader.ResetToRoot();
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// A fill that contains a color sets a solid pattern with that color as foreground; children
    /// other than the color element are skipped.
    /// </summary>
    private void ReadFill(XmlTokenReader reader, CellStyleInfo info)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        if (reader.Read())
        {
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.Get(-301351487))
                {
                    info.Style.Pattern = BackgroundType.Solid;
                    info.Style.ForegroundColor = ReadColor(reader, false);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Returns the color of the last color child found, or Color.Empty when the element is empty or
    /// has no color child.
    /// </summary>
    private System.Drawing.Color ReadColorElement(XmlTokenReader reader, bool applyMod)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return System.Drawing.Color.Empty;
        }
        System.Drawing.Color colorValue = System.Drawing.Color.Empty;
        if (reader.Read())
        {
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.Get(-301351487))
                {
                    colorValue = ReadColor(reader, applyMod);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
        return colorValue;
    }

    /// <summary>
    /// Only one entry type is read as RGBA. Each channel is a fraction scaled to 0–255 with
    /// rounding, e.g. 0.5 → (int)(127.5 + 0.5) = 128, and a missing channel stays 255. Other types,
    /// or an element without attributes, give Color.Empty.
    /// </summary>
    private System.Drawing.Color ReadColor(XmlTokenReader reader, bool applyMod)
    {
        string entryType = reader.GetAttributeValue(StringTable.Get(-301357884), null);
        System.Drawing.Color colorValue = System.Drawing.Color.Empty;

        if (entryType == StringTable.Get(-301322020))
        {
            int red = 255;
            int green = 255;
            int blue = 255;
            int alpha = 255;

            if (reader.HasAttributes())
            {
                while (reader.MoveToNextAttribute())
                {
                    string name = reader.GetQualifiedName();
                    if (name == StringTable.Get(-301432573))
                    {
                        red = (int)(reader.ReadValueDouble(0d) * 255d + 0.5);
                    }
                    else if (name == StringTable.Get(-301453139))
                    {
                        green = (int)(reader.ReadValueDouble(0d) * 255d + 0.5);
                    }
                    else if (name == StringTable.Get(-301371544))
                    {
                        blue = (int)(reader.ReadValueDouble(0d) * 255d + 0.5);
                    }
                    else if (name == StringTable.Get(-301288514))
                    {
                        alpha = (int)(reader.ReadValueDouble(0d) * 255d + 0.5);
                    }
                }
                reader.ResetToRoot();
                colorValue = System.Drawing.Color.FromArgb(alpha, red, green, blue);
            }
        }
        reader.SkipElementContent();
        return colorValue;
    }

    /// <summary>
    /// Resets the row and column cursor so the grid starts at the top of the current sheet, reads
    /// each child as one cell, then applies the border runs collected for this grid.
    /// </summary>
    private void ReadCellGrid(XmlTokenReader reader)
    {
        currentRow = null;
        currentColumn = 0;
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            ReadCell(reader);
        }
        this.ApplyBorderRuns();
    }

    /// <summary>
    /// Applies the pending runs to the current sheet. A top run sets the top border on row Kind for
    /// columns Size up to Offset-1; a left run sets the left border on column Kind for rows Size up
    /// to Offset-1. Runs whose name has no border, or whose border has no line style, are skipped.
    /// </summary>
    private void ApplyBorderRuns()
    {
        Aspose.Cells.Cells cells = currentSheet.Cells;
        if (topBorderRuns != null)
        {
            foreach (PatchEntry run in topBorderRuns)
            {
                if (run.Name != null)
                {
                    // A fresh style cache per run lets cells in the run that share a style index
                    // share the new style too.
                    Hashtable styleMap = new Hashtable();
                    Border borderSetting = context.GetBorder(run.Name);
                    if (borderSetting != null && borderSetting.LineStyle != CellBorderType.None)
                    {
                        int row = run.Kind;
                        for (int col = run.Size; col < run.Offset; col++)
                        {
                            Cell cell = cells[row, col];
                            ApplyBorder(styleMap, borderSetting, cell, BorderType.TopBorder);
                        }
                    }
                }
            }
        }

        if (leftBorderRuns != null)
        {
            foreach (PatchEntry run in leftBorderRuns)
            {
                if (run.Name != null)
                {
                    Hashtable styleMap = new Hashtable();
                    Border borderSetting = context.GetBorder(run.Name);
                    if (borderSetting != null && borderSetting.LineStyle != CellBorderType.None)
                    {
                        int col = run.Kind;
                        for (int row = run.Size; row < run.Offset; row++)
                        {
                            Cell cell = cells[row, col];
                            ApplyBorder(styleMap, borderSetting, cell, BorderType.LeftBorder);
                        }
                    }
                }
            }
        }

        // Clearing the lists keeps runs from this grid from being applied again to a later grid.
        topBorderRuns = null;
        leftBorderRuns = null;
    }

    /// <summary>
    /// Gives a cell the border from a copy of its style. The original style index is mapped to the
    /// resulting one, so each later cell with the same original index reuses that result instead of
    /// building another style.
    /// </summary>
    private void ApplyBorder(Hashtable styleMap, Border borderSetting, Cell cell, BorderType borderType)
    {
        int pointer = cell.GetStyleIndex();
        object stylePointer = styleMap[pointer];
        if (stylePointer != null)
        {
            cell.SetStyleIndex((int)stylePointer);
            return;
        }

        Style style = cell.GetStyleCopy();
        Border orgBorderSetting = style.Borders[borderType];
        orgBorderSetting.LineStyle = borderSetting.LineStyle;
        if (!borderSetting.ColorInfo.IsEmpty())
        {
            orgBorderSetting.ColorInfo.Set(borderSetting.ColorInfo.GetKind(), borderSetting.ColorInfo.GetArgb());
        }

        // The rich-text runs are captured before SetStyle and put back afterwards when the cell
        // still has runs and the new font color is Black, so the per-character formatting read
        // earlier is kept.
        ArrayList runs = null;
        if (cell.DataHolder.Value is CellData2)
        {
            runs = ((CellData2)cell.DataHolder.Value).Runs;
        }
        cell.SetStyle(style);
        if (cell.DataHolder.Value is CellData2 && style.Font.Color == System.Drawing.Color.Black)
        {
            CellData2 data = (CellData2)cell.DataHolder.Value;
            if (data.Runs != null && data.Runs.Count != 0)
            {
                data.Runs = runs;
            }
        }

        styleMap[pointer] = cell.GetStyleIndex();
    }

    /// <summary>
    /// Places one cell after the previous one, applies its style, merge and value, then reads
    /// children for text, formats, formulas and list items. The value is written once from
    /// attributes and again after the children unless a formula was set.
    /// </summary>
    private void ReadCell(XmlTokenReader reader)
    {
        // The shared run list is cleared so font runs from the previous cell do not carry over.
        fontSettings.Clear();

        string styleKey = null;
        string value = null;
        string columnSpan = null;
        string mergeCount = null;
        string name;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                name = reader.GetQualifiedName();
                if (name == StringTable.Get(-301457276))
                {
                    styleKey = reader.GetValue();
                }
                else if (name == StringTable.Get(-301452720) || name == StringTable.Get(-301322192) || name == StringTable.Get(-301322208))
                {
                    value = reader.GetValue();
                }
                else if (name == StringTable.Get(-301322209))
                {
                    columnSpan = reader.GetValue();
                }
                else if (name == StringTable.Get(-301322218))
                {
                    mergeCount = reader.GetValue();
                }
            }
            reader.ResetToRoot();
        }

        // The cursor moves by the column-span attribute, or by 1 without it, so the first cell of
        // a grid with no span lands in column 1.
        int extraCol = 1;
        if (columnSpan != null)
        {
            extraCol = NumberFormatter.ParseInt(columnSpan);
        }

        int newIndex = currentColumn + extraCol;

        // Overflow past 256 columns moves down by whole rows: column 255 plus a span of 1 gives
        // 256, so the row goes up by 1 and the column becomes 0.
        int extraRow = newIndex / 256;

        if (extraRow > 0)
        {
            currentRow = currentSheet.Cells.Rows[(currentRow == null ? 0 : currentRow.Index) + extraRow];
            currentColumn = newIndex % 256;
        }
        else
        {
            currentColumn = newIndex;
            if (currentRow == null)
            {
                currentRow = currentSheet.Cells.Rows[0];
            }
        }
        // Merges one row across the given number of columns starting at this cell, unless the
        // count equals the stored value that means no merge.
        if (mergeCount != null && mergeCount != StringTable.Get(-301355666))
        {
            currentSheet.Cells.Merge(currentRow.Index, currentColumn, 1, NumberFormatter.ParseInt(mergeCount));
        }
        Cell cell = currentRow[currentColumn];

        string typeName = reader.GetQualifiedName();
        // The style comes from the style key together with the element name; -1 means no match and
        // the cell keeps its current style.
        int key = context.GetStyleIndex(styleKey, typeName);
        if (key != -1)
        {
            cell.SetStyleIndex(key);
        }
        CellValueType valueType = CellValueType.IsUnknown;
        if (typeName != null)
        {
            switch (typeName)
            {
                case "b":
                    valueType = CellValueType.IsBool;
                    cell.PutValue(EnumStringConverter.IsTrueFlag(value));
                    break;
                case "d":
                    {
                        valueType = CellValueType.IsDateTime;
                        // Dates are seconds counted from 2001-01-01, so 86400 gives 2001-01-02.
                        DateTime dt = new DateTime(2001, 1, 1);
                        dt = dt.AddSeconds(EnumStringConverter.ParseDouble(value));
                        cell.PutValue(dt);
                    }
                    break;
                case "g":
                    valueType = CellValueType.IsNull;
                    break;
                case "n":
                    valueType = CellValueType.IsNumeric;
                    cell.PutValue(string.IsNullOrEmpty(value) ? 0d : EnumStringConverter.ParseDouble(value));
                    break;
                case "t":
                    valueType = CellValueType.IsString;
                    break;
                default:
                    // This element type is stored as a day count: the seconds are divided by
                    // 86400, so 43200 gives 0.5.
                    if (typeName == StringTable.Get(-301322208))
                    {
                        valueType = CellValueType.IsDateTime;
                        double seconds = EnumStringConverter.ParseDouble(value);
                        cell.PutValue(seconds / 86400d);
                    }
                    else if (typeName == StringTable.Get(-301322233))
                    {
                        valueType = CellValueType.IsString;
                    }
                    break;
            }
        }

        // An empty cell element has no children, so the value written above is final and the
        // post-processing below does not run.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        Hashtable listItems = null;
        string selectedKey = null;

        while (DocumentHelpers.AdvanceToStart(reader))
        {
            name = reader.GetQualifiedName();
            if (name == StringTable.Get(-301322209))
            {
                // Text read from children replaces the attribute value and fills fontSettings with
                // rich-text runs.
                value = ReadCellText(reader, fontSettings);
            }
            else if (name == StringTable.Get(-301322114))
            {
                ReadCellFormat(reader, cell);
            }
            else if (name == StringTable.Get(-301409020))
            {
                string formulaKey = reader.GetAttributeValue(StringTable.Get(-301318428), null);
                SetCellFormula(cell, formulaKey);
                reader.SkipElementContent();
            }
            else if (name == StringTable.Get(-301322123))
            {
                listItems = ReadListItems(reader, cell);
            }
            else if (name == StringTable.Get(-301322150))
            {
                selectedKey = ReadSelectedItem(reader, cell);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        if (listItems != null)
        {
            // A list validation is added on this single cell, its items joined with commas in
            // Hashtable enumeration order, which does not follow document order.
            Aspose.Cells.Validation validation = currentSheet.ValidationItems[currentSheet.ValidationItems.Add(CellArea.FromName(cell.Name))];
            validation.Type = ValidationType.List;

            StringBuilder s = new StringBuilder();

            int vcnt = 0;

            foreach (object obj in listItems.Values)
            {
                vcnt++;
                s.Append(obj);
                if (vcnt < listItems.Count)
                {
                    s.Append(',');
                }
            }

            validation.Value1 = s.ToString();
        }

        // A formula takes precedence: values are written only when no formula was set while
        // reading the children.
        if (!cell.IsFormula)
        {
            switch (valueType)
            {
                case CellValueType.IsBool:
                    cell.PutValue(EnumStringConverter.IsTrueFlag(value));
                    break;
                case CellValueType.IsDateTime:
                    {
                        DateTime dt = new DateTime(2001, 1, 1);
                        dt = dt.AddSeconds(EnumStringConverter.ParseDouble(value));
                        cell.PutValue(dt);
                        // When the cell style is not already a date style, built-in number format
                        // 14 is applied so the value shows as a date.
                        Style style = cell.GetStyle();
                        if (!style.IsDateTime)
                        {
                            style.Number = 14;
                            cell.SetStyle(style);
                        }
                    }
                    break;
                case CellValueType.IsNull:
                    cell.SetNull();
                    break;
                case CellValueType.IsNumeric:
                    if (string.IsNullOrEmpty(value))
                    {
                        cell.PutValue(0d);
                    }
                    else
                    {
                        cell.PutValue(EnumStringConverter.ParseDouble(value));
                    }
                    break;
                case CellValueType.IsString:
                    {
                        // For a list cell, the shown value is the item stored under the selected
                        // key rather than the text.
                        if (listItems != null)
                        {
                            cell.PutValue(listItems[selectedKey]);
                        }
                        else
                        {
                            cell.PutValue(value);

                            // The collected runs are applied as character formatting over the text
                            // just written, with positions from ReadRichText.
                            if (fontSettings.Count > 0)
                            {
                                FontSetting[] settings = new FontSetting[fontSettings.Count];
                                for (int ii = 0; ii < fontSettings.Count; ii++)
                                {
                                    settings[ii] = (FontSetting)fontSettings[ii];
                                }
                                cell.SetCharacters(settings);
                            }
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Returns item values keyed by item id, or null for an empty element; ReadCell only creates a
    /// validation when the result is not null.
    /// </summary>
    private Hashtable ReadListItems(XmlTokenReader reader, Cell cell)
    {
        Hashtable items = new Hashtable();
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return null;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301371552))
            {
                ReadListItem(reader, cell, items);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return items;
    }

    /// <summary>
    /// Reads the item id from an attribute and its value from a child's attribute, then adds them
    /// to the table; Hashtable.Add throws if two items share an id or the id is null.
    /// </summary>
    private void ReadListItem(XmlTokenReader reader, Cell cell, Hashtable items)
    {
        string itemKey = null;
        string itemValue = null;

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.Get(-301405704))
                {
                    itemKey = reader.GetValue();
                }
            }
        }

        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301322209) && reader.HasAttributes())
            {
                while (reader.MoveToNextAttribute())
                {
                    if (reader.GetQualifiedName() == StringTable.Get(-301457276))
                    {
                        itemValue = reader.GetValue();
                    }
                }
                reader.ResetToRoot();
            }
            reader.SkipElementContent();
        }
        items.Add(itemKey, itemValue);
    }

    /// <summary>
    /// Only the first attribute is checked; the key is returned only if that attribute has the
    /// expected name.
    /// </summary>
    private string ReadSelectedItem(XmlTokenReader reader, Cell cell)
    {
        string value = null;
        if (reader.HasAttributes() && reader.MoveToNextAttribute())
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301405705))
            {
                value = reader.GetValue();
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        return value;
    }

    /// <summary>
    /// A non-empty attribute value is used directly; otherwise the text is built from the rich-text
    /// children and their runs are added to the list.
    /// </summary>
    private string ReadCellText(XmlTokenReader reader, ArrayList arrayList)
    {
        string result = reader.GetAttributeValue(StringTable.Get(-301457276), null);
        if (!string.IsNullOrEmpty(result))
        {
            reader.SkipElementContent();
            return result;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return result;
        }
        reader.Read();
        StringBuilder sb = new StringBuilder();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.Get(-301454858) || name == StringTable.Get(-301321796))
            {
                ReadRichText(reader, sb, arrayList, null);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Appends text nodes to data, recursing into nested elements; line-break elements add '\n'.
    /// When a font is in effect, each text node adds a run starting at the current length of data,
    /// so after "ab", a styled "cd" gets start 2 and length 2.
    /// </summary>
    private void ReadRichText(XmlTokenReader reader, StringBuilder data, ArrayList arrayList, Aspose.Cells.Font font)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();

        // The loop ends at this element's end tag; SkipNode below then consumes that end tag so
        // the caller continues with the next sibling.
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() == NodeKind2.Element)
            {
                string nodeName = reader.GetQualifiedName();
                if (nodeName == StringTable.Get(-301321813))
                {
                    ReadRichText(reader, data, arrayList, font);
                }
                else if (nodeName == StringTable.Get(-301455098) || nodeName == StringTable.Get(-301321829))
                {
                    data.Append('\n');
                    reader.SkipElementContent();
                }
                else if (nodeName == StringTable.Get(-301225878) || nodeName == StringTable.Get(-301351551))
                {
                    ReadStyledSpan(reader, data, arrayList, font);
                }
                else if (nodeName == StringTable.Get(-301241856))
                {
                    ReadRichText(reader, data, arrayList, font);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            else
            {
                if (reader.GetNodeType() == NodeKind2.Text)
                {
                    string text = reader.ReadValueString();

                    if (font != null)
                    {
                        FontSetting fs = new FontSetting(data.Length, text.Length, currentSheet.ParentWorksheets);
                        fs.Font.CopyFrom(font, null);
                        arrayList.Add(fs);
                    }
                    data.Append(text);
                }
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    /// <summary>
    /// Uses the span's named style font if one is found, otherwise the inherited font. Whitespace
    /// is kept while the span is read so spaces inside styled text are not lost, and the mode is
    /// set back to None afterwards.
    /// </summary>
    private void ReadStyledSpan(XmlTokenReader reader, StringBuilder sb, ArrayList arrayList, Aspose.Cells.Font font)
    {
        string parentStyle = reader.GetAttributeValue(StringTable.Get(-301208447), null);
        reader.SetTextMode(ReaderFlag.KeepWhitespace);

        Aspose.Cells.Font newFont = font;
        if (parentStyle != null)
        {
            Style s = context.FindStyle(parentStyle, null);
            if (s != null)
            {
                newFont = s.Font;
            }
        }

        ReadRichText(reader, sb, arrayList, newFont);
        reader.SetTextMode(ReaderFlag.None);
    }

    /// <summary>
    /// Gets the formula text for the key from the context, parses it relative to this cell, and
    /// stores the parsed bytes on the cell; a leading '=' is skipped, and a null parse result
    /// leaves the cell unchanged.
    /// </summary>
    private void SetCellFormula(Cell cell, string formulaKey)
    {
        char[] chars = context.GetFormulaText(formulaKey).ToCharArray();

        if (formulaParser == null)
        {
            formulaParser = new FormulaParser3(context.Workbook, CellFlags2.Cell, false, FileFormatType.Numbers);
            formulaParser.IsRowColumn = false;
            formulaParser.SetWorksheet(currentSheet);
            formulaParser.SetRowParseMode();
        }

        // The parser is shared, so the cell position is updated before every parse for relative
        // references to resolve against the right cell.
        formulaParser.CellRow = cell.Row;
        formulaParser.CellColumn = (short)cell.Column;

        byte[] formulaBytes = formulaParser.ParseCharsToBytes(chars, chars[0] == '=' ? 1 : 0, chars.Length, false);
        if (formulaBytes != null)
        {
            cell.SetFormulaData(formulaBytes, null, formulaParser.IsStructuredRef);
        }
    }

    /// <summary>
    /// Only date formats in the cell's format element are applied; the style is fetched once, each
    /// date format overwrites the custom format, and the style is saved once at the end.
    /// </summary>
    private void ReadCellFormat(XmlTokenReader reader, Cell cell)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        Style style = null;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301318841))
            {
                if (style == null)
                {
                    style = cell.GetStyle();
                }
                style.Custom = ReadDateFormat(reader);
                // continue without skipping, because ReadDateFormat already consumed the element.
                continue;
            }
            reader.SkipElementContent();
        }
        if (style != null)
        {
            cell.SetStyle(style);
        }
    }

    /// <summary>
    /// Picks a sheet when none is set: the one after the last sheet read if it exists, otherwise
    /// the first sheet, so before any ReadSheet index -1 gives sheet 0.
    /// </summary>
    private Worksheet GetCurrentSheet()
    {
        if (currentSheet == null)
        {
            currentSheet = currentSheetIndex + 1 < context.Workbook.Worksheets.Count ? context.Workbook.Worksheets[currentSheetIndex + 1] : context.Workbook.Worksheets[0];
        }
        return currentSheet;
    }

    /// <summary>
    /// Clearing the current sheet makes drawings and charts that come before a sheet element pick
    /// theirs through GetCurrentSheet.
    /// </summary>
    private void ReadWorkbookSection(XmlTokenReader reader)
    {
        sheetNamePrefix = reader.GetAttributeValue(StringTable.Get(-301321840), null);
        currentSheet = null;

        ReadWorksheetBlock(reader);
    }

    /// <summary>
    /// Columns are numbered by their position among the column elements starting at 0, not by any
    /// attribute.
    /// </summary>
    private void ReadColumns(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        int colIndex = 0;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301321733))
            {
                ReadColumn(reader, colIndex);
                colIndex++;
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Sets the width, converted from the document's scale to the internal unit at the library DPI,
    /// and the hidden flag; missing attributes leave the column unchanged.
    /// </summary>
    private void ReadColumn(XmlTokenReader reader, int colIndex)
    {
        Column col = currentSheet.Cells.Columns[colIndex];
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.Get(-301208695))
                {
                    col.SetWidthInternal(UnitConverter3.ToEmuFromScale(reader.ReadValueDouble(0d), CellsHelper.DPI));
                }
                else if (name == StringTable.Get(-301321751))
                {
                    col.IsHidden = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Rows are numbered by their position among the row elements starting at 0, not by any
    /// attribute.
    /// </summary>
    private void ReadRowsSection(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        int rowIndex = 0;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.Get(-301321762))
            {
                ReadRow(reader, rowIndex);
                rowIndex++;
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Sets the height in the value given and the hidden flag; missing attributes leave the row
    /// unchanged.
    /// </summary>
    private void ReadRow(XmlTokenReader reader, int rowIndex)
    {
        Row row = currentSheet.Cells.Rows[rowIndex];
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.Get(-301208699))
                {
                    row.Height = reader.ReadValueDouble(0d);
                }
                else if (name == StringTable.Get(-301321751))
                {
                    row.IsHidden = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Builds the worksheet name from the workbook prefix, a separator and the sheet name, opens
    /// that existing worksheet, and reads the sheet's contents into it.
    /// </summary>
    private void ReadSheet(XmlTokenReader reader)
    {
        string name = reader.GetAttributeValue(StringTable.Get(-301357850), null);

        string worksheetName = sheetNamePrefix + StringTable.Get(-301352415) + name;
        // Names of 32 or more characters are cut to 28 characters plus a stored suffix, which
        // keeps them inside Excel's 31-character limit.
        if (worksheetName.Length >= 32)
        {
            worksheetName = worksheetName.Substring(0, 28) + StringTable.Get(-301428818);
        }
        currentSheet = context.Workbook.Worksheets[worksheetName];
        // The index is kept so GetCurrentSheet can fall back to the following sheet after the next
        // workbook section.
        currentSheetIndex = currentSheet.Index;

        ReadWorksheetBlock(reader);
    }
    #endregion
}
