/*
 * Serializes a workbook to the SpreadsheetML 2003 XML format: workbook settings, document
 * properties, palette, workbook-scoped names and the Styles section come first, then one table per
 * worksheet with its columns, rows, cells, options, page breaks, validations, autofilter and
 * conditional formats. The constructor must run before any output, because it parses formulas,
 * prepares the sheets and temporarily swaps the top-left style of some merged areas, recording the
 * originals in restoredStyles for WritePackage to put back after the stream is flushed. One
 * FormatOptions instance is created lazily and shared by name, validation, cell-formula and
 * conditional-format output. Each worksheet gets a range context and column lookup only while it
 * is written. Style IDs are "Default" for index 15 and "m" plus the index otherwise, and every
 * StyleID written for rows, columns and cells uses the same scheme so it resolves to an entry in
 * the Styles section.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Properties;

/// <summary>
/// Close is the single entry point that produces output; Dispose and Finish only drop references.
/// The worksheets field holds the workbook's sheet collection and is read by nearly every method,
/// so it must be set for the whole write.
/// </summary>
internal sealed class WorkbookSheetWriter : IStreamFinalizer, IDisposable, ICountable
{
    //Note: This is the SpreadsheetML wirter class.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private WorksheetCollection worksheets;
    /// <summary>
    /// Options captured at the end of the constructor; WritePackage reads the SpreadsheetML 2003
    /// flags (indentation, XLS limits, column index export) and ClearData from it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private SaveOptions saveOptions;
    /// <summary>
    /// Shared R1C1 formula formatter. It stays null until some output first needs formula text,
    /// then CreateFormatOptions builds it and callers retarget it with SetWorksheet, ResetNames,
    /// BeginCellFormulas or SetValidation before use. WriteWorksheet also hands it to the
    /// conditional-format writer and takes back whatever that writer leaves in its Context.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private FormatOptions formatOptions = null;
    /// <summary>
    /// Maps a packed sheet/row/column key (Cell.CreateKey) to the style index the top-left cell of
    /// a merged area had before PrepareMergedStyles replaced it; RestoreMergedStyles walks it once
    /// writing is done.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Hashtable restoredStyles;
    /// <summary>
    /// Sheet count taken at construction; WriteWorksheet compares it with the current count before
    /// it consults the license guard.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int initialSheetCount = 0;

    /// <summary>
    /// Order matters here: formulas are parsed and the writer registered before merged styles are
    /// swapped, PrepareSave then runs on the already prepared sheets, and the options are stored
    /// last.
    /// </summary>
    internal WorkbookSheetWriter(Workbook workbook, SaveOptions options)
    {
        worksheets = workbook.Worksheets;
        initialSheetCount = worksheets.Count;
        workbook.ParseFormulas(true);
        workbook.LicenseGuard.RegisterWriter(4, FileFormatType.SpreadsheetML, this);
        this.restoredStyles = new Hashtable();
        // Swapping merged-area styles before anything is written means the composite styles added
        // by PrepareMergedStyles exist in the style table when WriteStyles later walks it, so the
        // cells that now point at them get matching Style entries.
        this.PrepareMergedStyles(this.restoredStyles);
        worksheets.PrepareSave(options);
        saveOptions = options;
    }

    /// <summary>
    /// Stream-finalizer hook; everything this class emits is written by WritePackage into the given
    /// stream.
    /// </summary>
    public void Close(Stream stream)
    {
        this.WritePackage(stream);
    }

    /// <summary>
    /// Returns the same fixed value on every call, independent of the workbook or the sheets being
    /// written.
    /// </summary>
    public int Count()
    {
        return 16777247;
    }

    /// <summary>
    /// Only nulls the references. After Dispose or Finish the instance cannot write again, since
    /// WritePackage and its helpers dereference worksheets and saveOptions.
    /// </summary>
    public void Dispose()
    {
        worksheets = null;
        formatOptions = null;
        saveOptions = null;
    }

    /// <summary>
    /// Same effect as Dispose: the three references are dropped and the writer becomes unusable for
    /// further output.
    /// </summary>
    public void Finish()
    {
        worksheets = null;
        formatOptions = null;
        saveOptions = null;
    }

    /// <summary>
    /// Builds the formatter for the workbook with R1C1 references in SpreadsheetML mode. Callers
    /// that format sheet-relative formulas call SetWorksheet immediately after this, while the
    /// workbook-name path uses it without binding a sheet.
    /// </summary>
    private void CreateFormatOptions()
    {
        formatOptions = new FormatOptions(worksheets.GetWorkbook(), CellFlags2.R1C1Reference, false, FileFormatType.SpreadsheetML);
    }

    /// <summary>
    /// Undoes PrepareMergedStyles: each key is unpacked into sheet index, row and column and the
    /// saved style index is set back on that cell, so the workbook's cell styles match what they
    /// were before the save once the write completes.
    /// </summary>
    private void RestoreMergedStyles(Hashtable styles)
    {
        foreach (long key in styles.Keys)
        {
            int styleIndex = (int)styles[key];
            int sheetIndex = Cell.GetSheetIndexFromKey(key);
            int row = Cell.GetRowFromKey(key);
            int column = Cell.GetColumnFromKey(key);
            worksheets[sheetIndex].Cells[row, column].SetStyleIndex(styleIndex);
        }
    }

    /// <summary>
    /// For every merged area on every sheet, compares the style of the top-left cell with the style
    /// of the bottom-right cell. Only when both styles carry borders and differ does it add a
    /// composite style and point the top-left cell at it; the old index goes into styles. Example:
    /// top-left style 20 with a left border, bottom-right style 31 with right and bottom borders
    /// gives a new style equal to 20 but with 31's right and bottom borders.
    /// </summary>
    private void PrepareMergedStyles(Hashtable styles)
    {
        for (int i = 0; i < worksheets.Count; i++)
        {
            Cells cells = worksheets[i].Cells;
            CellArea[] mergedAreas = cells.GetMergedAreas();
            foreach (CellArea cellArea in mergedAreas)
            {
                // A result of -1 means the cell has no style index of its own; 15 is treated as
                // the default style index here and everywhere else in the writer.
                int num = cells.GetStyleIndexAt(cellArea.StartRow, cellArea.StartColumn);
                if (num == -1)
                {
                    num = 15;
                }
                int num2 = num;
                int num3 = num;
                // A merged area that covers one cell keeps num2 equal to num, so it never gets a
                // composite style.
                if (cellArea.StartRow != cellArea.EndRow || cellArea.StartColumn != cellArea.EndColumn)
                {
                    num2 = cells.GetStyleIndexAt(cellArea.EndRow, cellArea.EndColumn);
                    if (num2 == -1)
                    {
                        num2 = 15;
                    }
                }
                // Equal corner styles need nothing; num3 stays the same as num and the later check
                // skips the cell.
                if (num == num2)
                {
                    num3 = num2;
                }
                else
                {
                    Style style = worksheets.GetStyle(num);
                    Style style2 = worksheets.GetStyle(num2);
                    // If only the bottom-right style has borders, or neither has, num3 keeps its
                    // initial value num and no change is made.
                    if (style.HasBorders)
                    {
                        if (style2.HasBorders)
                        {
                            // The copy keeps every attribute of the top-left style, including its
                            // left and top borders, and only the right and bottom borders are
                            // taken from the far corner, so the merged cell written at its
                            // top-left shows the outer edge borders of the whole area.
                            Style style3 = new Style(worksheets);
                            style3.CopyStyle(style, null);
                            style3.Borders[BorderType.RightBorder].CopyFrom(style2.Borders[BorderType.RightBorder]);
                            style3.Borders[BorderType.BottomBorder].CopyFrom(style2.Borders[BorderType.BottomBorder]);
                            // AddStyle returns the index under which the new style is stored, and
                            // that index becomes the one the top-left cell uses during the write.
                            num3 = worksheets.AddStyle(style3);
                        }
                        else
                        {
                            num3 = num;
                        }
                    }
                }
                // The original index is recorded before it is overwritten so RestoreMergedStyles
                // can put it back; areas whose style ends up unchanged are not recorded at all.
                if (num3 != num)
                {
                    long key = Cell.CreateKey(i, cellArea.StartRow, cellArea.StartColumn);
                    styles[key] = num;
                    // The cell is fetched through GetCellInternal with false as its last argument
                    // before its style index is replaced.
                    cells.GetCellInternal(cellArea.StartRow, cellArea.StartColumn, false).SetStyleIndex(num3);
                }
            }
        }
    }

    /// <summary>
    /// Writes the whole document: XML declaration and processing instruction, the root element with
    /// its namespace declarations, the workbook-level sections, every worksheet in collection
    /// order, then the root's end tag. The writer is flushed before the merged-area styles are
    /// restored.
    /// </summary>
    internal void WritePackage(Stream stream)
    {
        XmlStreamWriter writer = new XmlStreamWriter(stream, Encoding.UTF8);
        // Defaults used when the options are not SpreadsheetML2003SaveOptions: indented output,
        // XLS row/column limits applied, and a cell Index attribute written only where columns are
        // skipped.
        bool writeWhitespaceFormatting = true;
        bool limitAsXls = true;
        bool isExportColIndex = false;
        if (this.saveOptions != null && this.saveOptions is SpreadsheetML2003SaveOptions)
        {
            writeWhitespaceFormatting = ((SpreadsheetML2003SaveOptions)this.saveOptions).IsIndentedFormatting;
            limitAsXls = ((SpreadsheetML2003SaveOptions)this.saveOptions).LimitAsXls;
            isExportColIndex = ((SpreadsheetML2003SaveOptions)this.saveOptions).ExportColumnIndexOfCell;
        }
        // Indentation is switched on for the whole document here; data and comment text switch it
        // off temporarily and turn it back on only when this flag is set.
        if (writeWhitespaceFormatting)
        {
            writer.SetFormatting(IndentMode.Indented);
        }
        writer.WriteDeclaration();
        // The processing instruction is written as a raw string, ahead of the root element.
        writer.WriteRawString("mso-application progid=\"Excel.Sheet\"");
        writer.WriteSimpleElement("urn:schemas-microsoft-com:office:spreadsheet");
        // Namespace prefixes bound on the root; some prefixes and URIs come from StringTable, the
        // rest are literal Office and HTML namespace URIs.
        writer.WriteQualifiedAttribute("xmlns", StringTable.GetString(-301110545), null, "urn:schemas-microsoft-com:office:office");
        writer.WriteQualifiedAttribute("xmlns", "x", null, "urn:schemas-microsoft-com:office:excel");
        writer.WriteQualifiedAttribute("xmlns", "ss", null, "urn:schemas-microsoft-com:office:spreadsheet");
        writer.WriteQualifiedAttribute(null, "xmlns", null, "urn:schemas-microsoft-com:office:spreadsheet");
        writer.WriteQualifiedAttribute("xmlns", StringTable.GetString(-301236449), null, StringTable.GetString(-300961302));
        writer.WriteQualifiedAttribute("xmlns", "html", null, "http://www.w3.org/TR/REC-html40");
        writer.WriteQualifiedAttribute("xmlns", StringTable.GetString(-301240584), null, StringTable.GetString(-300961506));
        // Besides the workbook settings this also writes document properties, palette,
        // workbook-scoped names and the Styles section, all of which must precede the worksheets.
        this.WriteWorkbookInfo(writer);
        Cells cells = null;
        // The finally block clears the range context and column lookup of the sheet being written
        // if WriteWorksheet throws; on the normal path cells is set to null after clearing so the
        // finally block does nothing.
        try
        {
            foreach (Worksheet item in worksheets)
            {
                cells = item.Cells;
                // Each sheet gets a fresh range context and a column lookup built with 16383 as
                // its last column index; WriteWorksheet reads column styles from RangeContext when
                // deciding whether a cell needs its own StyleID.
                cells.RangeContext = new ActiveRangeContext(cells, -1, -1);
                cells.ColumnLookup = new ColumnIndex(cells, 16383);
                // An existing formatter is retargeted to the current sheet so formula text from a
                // previous sheet's context is not reused.
                if (formatOptions != null)
                {
                    formatOptions.SetWorksheet(item);
                }
                this.WriteWorksheet(writer, item, writeWhitespaceFormatting, limitAsXls, isExportColIndex);
                // With ClearData the sheet's cells are emptied right after the sheet is written,
                // so the workbook loses that data once this loop has passed it.
                if (saveOptions.ClearData)
                {
                    item.Cells.Clear();
                }
                cells.ClearRangeContext();
                cells.ClearColumnLookup();
                cells = null;
            }
        }
        finally
        {
            if (cells != null)
            {
                cells.ClearRangeContext();
                cells.ClearColumnLookup();
            }
        }
        // Closes the root element opened by WriteSimpleElement above.
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
        writer.Flush();
        // Restoring happens only after everything is flushed, because the swapped styles must be
        // in place for every cell written.
        this.RestoreMergedStyles(restoredStyles);
    }

    /// <summary>
    /// Writes the workbook-level sections in this order: window and calculation settings, built-in
    /// document properties with the custom ones nested under the same check, the color palette,
    /// workbook-scoped names wrapped in ExcelWorkbook, and finally the Styles section.
    /// </summary>
    private void WriteWorkbookInfo(XmlStreamWriter writer)
    {
        writer.WriteStartElement("Workbook", null);
        // The active sheet index is turned into text through HtmlEntityCodec.CodePointToString
        // before it becomes the element value.
        writer.WriteElementWithValue("ActiveSheet", null, HtmlEntityCodec.CodePointToString(worksheets.ActiveSheetIndex));
        WorkbookSettings settings = worksheets.GetWorkbook().Settings;
        // These are presence-only elements: each is written with no value and only when its
        // setting is switched off, so a workbook with default settings produces none of them.
        if (!settings.ShowTabs)
        {
            writer.WriteElementWithValue("DisplayTabs", null, null);
        }
        if (!settings.IsHScrollBarVisible)
        {
            writer.WriteElementWithValue("DisplayHScrollBar", null, null);
        }
        if (!settings.IsVScrollBarVisible)
        {
            writer.WriteElementWithValue("DisplayVScrollBar", null, null);
        }
        // Automatic calculation and any other mode write no element; only the two listed modes
        // produce CalculationMode.
        switch (settings.FormulaOptions.CalculationMode)
        {
            case CalcModeType.AutomaticExceptTable:
                writer.WriteElementWithValue("CalculationMode", null, "Auto except tables");
                break;
            case CalcModeType.Manual:
                writer.WriteElementWithValue("CalculationMode", null, "Manual");
                break;
        }
        // InhibitAutomaticCalculation appears only when CalculateOnSave is false.
        if (!settings.FormulaOptions.CalculateOnSave)
        {
            writer.WriteElementWithValue("InhibitAutomaticCalculation", null, null);
        }
        writer.WriteFullEndElement();
        // The whole block, custom properties included, is skipped when there are no built-in
        // properties, so custom properties are written only when at least one built-in property
        // exists.
        if (worksheets.BuiltInDocumentProperties.Count != 0)
        {
            writer.WriteStartElement("DocumentProperties", null);
            DocumentPropertyCollection builtInDocumentProperties = worksheets.BuiltInDocumentProperties;
            // Maps each built-in property name to its element name. Names not in the list leave
            // elementName null and the property is skipped; some are renamed, such as "Figure" to
            // Description, "Revision Number" to Revision and "Category Version" to Version.
            foreach (DocumentProperty item in builtInDocumentProperties)
            {
                string elementName = null;
                string name = item.Name;
                if (name != null)
                {
                    if (name == "Title")
                    {
                        elementName = "Title";
                    }
                    else if (name == "Subject")
                    {
                        elementName = "Subject";
                    }
                    else if (name == "Author")
                    {
                        elementName = "Author";
                    }
                    else if (name == "Keywords")
                    {
                        elementName = "Keywords";
                    }
                    else if (name == StringTable.GetString(-301180115))
                    {
                        elementName = StringTable.GetString(-301253140);
                    }
                    else if (name == StringTable.GetString(-301180879))
                    {
                        elementName = StringTable.GetString(-301253229);
                    }
                    else if (name == "Revision Number")
                    {
                        elementName = "Revision";
                    }
                    else if (name == "Category Version")
                    {
                        elementName = "Version";
                    }
                    else if (name == "Creation Date Time")
                    {
                        elementName = "DateCreated";
                    }
                    else if (name == StringTable.GetString(-301180816))
                    {
                        elementName = StringTable.GetString(-301304523);
                    }
                    else if (name == StringTable.GetString(-301180495))
                    {
                        elementName = StringTable.GetString(-301136737);
                    }
                    else if (name == StringTable.GetString(-301180517))
                    {
                        elementName = StringTable.GetString(-301136757);
                    }
                    else if (name == StringTable.GetString(-301180531))
                    {
                        elementName = StringTable.GetString(-301136761);
                    }
                    else if (name == StringTable.GetString(-301253133))
                    {
                        elementName = StringTable.GetString(-301253133);
                    }
                    else if (name == "Figure")
                    {
                        elementName = "Description";
                    }
                    else if (name == "Manager")
                    {
                        elementName = "Manager";
                    }
                    else if (name == "Company")
                    {
                        elementName = "Company";
                    }
                    else if (name == StringTable.GetString(-301136850))
                    {
                        elementName = StringTable.GetString(-301136850);
                    }
                    else if (name == StringTable.GetString(-301180461))
                    {
                        elementName = StringTable.GetString(-301180763);
                    }
                    else if (name == StringTable.GetString(-301180475))
                    {
                        elementName = StringTable.GetString(-301136650);
                    }
                    else if (name == StringTable.GetString(-301180625))
                    {
                        elementName = StringTable.GetString(-301136670);
                    }
                    else if (name == StringTable.GetString(-301304341))
                    {
                        elementName = StringTable.GetString(-300959832);
                    }
                    else if (name == "Language Code")
                    {
                        elementName = "Language";
                    }
                }
                // A property is written only when it has a mapped name, a non-null value and
                // non-empty text. DateTime values go through FormatUtcInvariant on GetDateTime,
                // anything else through ToString; the element name gets a prefix from StringTable.
                if (elementName != null && item.Value != null)
                {
                    string text = null;
                    text = ((!(item.Value is DateTime)) ? item.Value.ToString() : CellFormatHelper2.FormatUtcInvariant(item.GetDateTime()));
                    if (text != string.Empty)
                    {
                        writer.WriteElementWithValue(StringTable.GetString(-301252921) + elementName, null, text);
                    }
                }
            }
            writer.WriteFullEndElement();
            if (worksheets.CustomDocumentProperties.Count != 0)
            {
                // OOXML mode is on only while custom properties are written and is switched off
                // again once the section is closed.
                writer.SetOoxmlMode(true);
                writer.WriteStartElement("CustomDocumentProperties", null);
                foreach (DocumentProperty item2 in worksheets.CustomDocumentProperties)
                {
                    // Blob properties, a property named Codepage in any letter case, and system
                    // properties are left out.
                    if (item2.Type != PropertyType.Blob && !StringHelper.EqualsIgnoreCase(item2.Name, "Codepage") && !item2.IsSystemProperty())
                    {
                        string propertyName = item2.Name;
                        // The element name is the property's own name, written raw under the
                        // prefix from StringTable.
                        writer.WriteStartElementRaw(StringTable.GetString(-301110545), propertyName, true);
                        if (item2.IsLinkedToContent)
                        {
                            writer.WriteEscapedAttribute("LinkSource", item2.Source);
                        }
                        string text2 = null;
                        string value = null;
                        // The type attribute follows the property type: Boolean gives "boolean"
                        // with its value from ToString, Double and Number both give "float",
                        // DateTime gives "dateTime.tz" after converting to universal time with a
                        // fixed invariant format. Other types get no type attribute.
                        switch (item2.Type)
                        {
                            case PropertyType.Boolean:
                                text2 = "boolean";
                                break;
                            case PropertyType.Double:
                                text2 = "float";
                                value = EnumStringConverter.DoubleToString(item2.ToDouble());
                                break;
                            case PropertyType.Number:
                                text2 = "float";
                                value = EnumStringConverter.IntToString(item2.ToInt());
                                break;
                            case PropertyType.DateTime:
                                {
                                    text2 = "dateTime.tz";
                                    DateTime dateTime = (DateTime)item2.Value;
                                    dateTime = dateTime.ToUniversalTime();
                                    value = dateTime.ToString(StringTable.GetString(-300959767), CultureInfo.InvariantCulture);
                                    break;
                                }
                        }
                        if (text2 != null)
                        {
                            writer.WriteAttributeWithNamespace(StringTable.GetString(-301255693), null, text2);
                        }
                        // Types without explicit formatting, Boolean and String among them, fall
                        // back to the value's ToString text.
                        if (value == null)
                        {
                            value = item2.Value.ToString();
                        }
                        writer.WriteText(value);
                        writer.WriteEndElementEx(true);
                    }
                }
                writer.WriteFullEndElement();
                writer.SetOoxmlMode(false);
            }
        }
        // Writes nothing when palette entries 8 to 63 all match the defaults.
        this.WriteColorPalette(writer);

        // Tracks whether the ExcelWorkbook wrapper is open. It opens only at the first qualifying
        // name and is closed once after the loop, so a workbook without workbook-scoped names gets
        // no wrapper.
        bool value2 = false;
        if (formatOptions != null)
        {
            // Clears formatter state from earlier use before formatting name formulas.
            formatOptions.Reset();
            formatOptions.ResetNames();
        }
        foreach (Name item3 in worksheets.NameList)
        {
            // SheetIndex 0 marks a workbook-scoped name; names with invalid formula data or a null
            // or empty RefersTo are skipped.
            if (item3.SheetIndex == 0 && !item3.FormulaData.IsInvalid(worksheets) && item3.RefersTo != null && item3.RefersTo.Length != 0)
            {
                if (!value2)
                {
                    writer.WriteStartElement("ExcelWorkbook", null);
                    value2 = true;
                }
                writer.WriteStartElement("Names", null);
                writer.WriteAttributeWithNamespace("Name", null, item3.Text);
                if (item3.IsHiddenName())
                {
                    writer.WriteAttributeWithNamespace("Hidden", null, "1");
                }
                // Created here without SetWorksheet, since these names belong to the workbook
                // rather than a sheet.
                if (formatOptions == null)
                {
                    this.CreateFormatOptions();
                    formatOptions.ResetNames();
                }
                // CurrentName tells the formatter which name is being formatted; FormatFormula
                // then renders all tokens (start 0, length -1) into R1C1 text.
                formatOptions.CurrentName = item3.FormulaData;
                writer.WriteAttributeWithNamespace("RefersTo", null, formatOptions.FormatFormula(item3.FormulaData.Tokens, 0, -1));
                writer.WriteFullEndElement();
            }
        }
        if (value2)
        {
            writer.WriteFullEndElement();
        }
        // Styles come last in the workbook-level output, after PrepareMergedStyles has already
        // added any composite styles.
        this.WriteStyles(writer);
    }

    [BoolFlag(true)]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private void WriteColorPalette(XmlStreamWriter writer)
    {
        int[] colors = worksheets.GetPalette().Colors;
        bool flag = false;
        for (int i = 8; i < 64; i++)
        {
            if (colors[i] != ColorPalette2.DefaultColors[i])
            {
                flag = true;
                break;
            }
        }
        if (!flag)
        {
            return;
        }
        writer.WriteSimpleElement("OfficeDocumentSettings");
        writer.WriteSimpleElement("Colors");
        // The written Index is j - 8, so palette entry 8 becomes Index 0 and entry 63 becomes
        // Index 55.
        for (int j = 8; j < 64; j++)
        {
            if (colors[j] != ColorPalette2.DefaultColors[j])
            {
                System.Drawing.Color color = worksheets.GetPalette().GetPaletteColor(j);
                int argb = color.ToArgb();
                // Substring(2) drops the first two hex digits, so an eight-digit ARGB string such
                // as FF3366CC becomes #3366CC.
                string text = "#" + NumberFormatter.ToHexString(argb).Substring(2);
                writer.WriteSimpleElement("Color");
                writer.WriteSimpleElement("Index");
                writer.WriteText(NumberFormatter.ToInvariantString(j - 8));
                writer.WriteFullEndElement();
                writer.WriteSimpleElement("RGB");
                writer.WriteText(text);
                writer.WriteFullEndElement();
                writer.WriteFullEndElement();
            }
        }
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    private void WriteSheetNames(XmlStreamWriter writer, Worksheet sheet, Workbook workbook)
    {
        writer.WriteStartElement("ExcelWorkbook", null);
        if (formatOptions != null)
        {
            formatOptions.ResetNames();
        }
        // Name.SheetIndex is one-based for sheet scope: the sheet at Index 0 owns names whose
        // SheetIndex is 1.
        int index = sheet.Index;
        foreach (Name item in workbook.Worksheets.NameList)
        {
            // Skips names of other sheets, names with invalid formula data and names with a null
            // RefersTo; an empty RefersTo is skipped only when GetSourceText returns non-null.
            if (item.SheetIndex != index + 1 || item.FormulaData.IsInvalid(worksheets) || item.RefersTo == null || (item.RefersTo.Length == 0 && item.GetSourceText() != null))
            {
                continue;
            }
            writer.WriteStartElement("Names", null);
            writer.WriteAttributeWithNamespace("Name", null, item.Text);
            if (item.IsHiddenName())
            {
                writer.WriteAttributeWithNamespace("Hidden", null, "1");
            }
            // When created here the formatter is bound to this sheet so references in the name are
            // formatted relative to it.
            if (formatOptions == null)
            {
                this.CreateFormatOptions();
                formatOptions.SetWorksheet(sheet);
                formatOptions.ResetNames();
            }
            formatOptions.CurrentName = item.FormulaData;
            // FormatFormula renders every token of the name's formula as R1C1 text for the
            // RefersTo attribute.
            writer.WriteAttributeWithNamespace("RefersTo", null, formatOptions.FormatFormula(item.FormulaData.Tokens, 0, -1));
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    private static void WritePageBreaks(XmlStreamWriter writer, Worksheet sheet, Workbook workbook)
    {
        HorizontalPageBreakCollection horizontalPageBreaks = sheet.GetHorizontalPageBreaks();
        VerticalPageBreakCollection verticalPageBreaks = sheet.GetVerticalPageBreaks();
        if (horizontalPageBreaks.Count == 0 && verticalPageBreaks.Count == 0)
        {
            return;
        }
        writer.WriteStartElement("PageBreaks", null);
        if (horizontalPageBreaks.Count != 0)
        {
            writer.WriteStartElement("RowBreaks", null);
            foreach (HorizontalPageBreak horizontalPageBreak in horizontalPageBreaks)
            {
                writer.WriteStartElement("RowBreak", null);
                writer.WriteStartElement("Row", null);
                writer.WriteText(EnumStringConverter.IntToString(horizontalPageBreak.Row));
                writer.WriteFullEndElement();
                // ColStart is omitted when the break starts at column 1.
                if (horizontalPageBreak.StartColumn != 1)
                {
                    writer.WriteStartElement("ColStart", null);
                    writer.WriteText(EnumStringConverter.IntToString(horizontalPageBreak.StartColumn));
                    writer.WriteFullEndElement();
                }
                // The end column is capped at 255 and the ColEnd element is omitted whenever the
                // capped value is 255: EndColumn 16383 becomes 255 and is not written, EndColumn
                // 10 is written as 10.
                int value = ((horizontalPageBreak.EndColumn <= 255) ? horizontalPageBreak.EndColumn : 255);
                if (value != 255)
                {
                    writer.WriteStartElement("ColEnd", null);
                    writer.WriteText(EnumStringConverter.IntToString(value));
                    writer.WriteFullEndElement();
                }
                writer.WriteFullEndElement();
            }
            writer.WriteFullEndElement();
        }
        if (verticalPageBreaks.Count != 0)
        {
            writer.WriteStartElement("ColBreaks", null);
            foreach (VerticalPageBreak verticalPageBreak in verticalPageBreaks)
            {
                writer.WriteStartElement("ColBreak", null);
                writer.WriteStartElement("Column", null);
                writer.WriteText(EnumStringConverter.IntToString(verticalPageBreak.Column));
                writer.WriteFullEndElement();
                // RowStart is omitted when the break starts at row 1.
                if (verticalPageBreak.StartRow != 1)
                {
                    writer.WriteStartElement("RowStart", null);
                    writer.WriteText(EnumStringConverter.IntToString(verticalPageBreak.StartRow));
                    writer.WriteFullEndElement();
                }
                // Same capping for rows at 65535: EndRow 1048575 is not written, EndRow 99 is
                // written as 99.
                int value2 = ((verticalPageBreak.EndRow <= 65535) ? verticalPageBreak.EndRow : 65535);
                if (value2 != 65535)
                {
                    writer.WriteStartElement("RowEnd", null);
                    writer.WriteText(EnumStringConverter.IntToString(value2));
                    writer.WriteFullEndElement();
                }
                writer.WriteFullEndElement();
            }
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one DataValidation element per validation on the sheet. The Range is built in
    /// one-based R1C1 text, then the qualifier, operator, formulas and the display flags follow in
    /// a fixed order.
    /// </summary>
    private void WriteDataValidations(XmlStreamWriter writer, Worksheet sheet, Workbook workbook)
    {
        ValidationCollection validations = sheet.ValidationList;
        for (int i = 0; i < validations.Count; i++)
        {
            Validation validation = validations[i];
            writer.WriteStartElement("DataValidation", null);
            writer.WriteEscapedAttribute("xmlns", "urn:schemas-microsoft-com:office:excel");
            writer.WriteStartElement("Range", null);
            // Each area becomes R{row+1}C{col+1}, plus :R..C.. for multi-cell areas, followed by a
            // comma. Rows 0 to 2 in column 1 give R1C2:R3C2; a single cell at row 4, column 0
            // gives R5C1.
            if (validation.AreaList.GetCount() > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                for (int j = 0; j < validation.AreaList.GetCount(); j++)
                {
                    CellArea cellArea = validation.AreaList[j];
                    stringBuilder.Append('R');
                    stringBuilder.Append(NumberFormatter.ToInvariantString(cellArea.StartRow + 1));
                    stringBuilder.Append('C');
                    stringBuilder.Append(NumberFormatter.ToInvariantString(cellArea.StartColumn + 1));
                    if (cellArea.StartRow != cellArea.EndRow || cellArea.StartColumn != cellArea.EndColumn)
                    {
                        stringBuilder.Append(':');
                        stringBuilder.Append('R');
                        stringBuilder.Append(NumberFormatter.ToInvariantString(cellArea.EndRow + 1));
                        stringBuilder.Append('C');
                        stringBuilder.Append(NumberFormatter.ToInvariantString(cellArea.EndColumn + 1));
                    }
                    stringBuilder.Append(',');
                }
                // The length minus one drops the comma appended after the last area.
                writer.WriteText(stringBuilder.ToString(0, stringBuilder.Length - 1));
            }
            writer.WriteFullEndElement();
            // Type 0 writes no Qualifier element.
            if (validation.Type != 0)
            {
                writer.WriteStartElement("Qualifier", null);
                switch (validation.Type)
                {
                    case ValidationType.Custom:
                        writer.WriteText("Custom");
                        break;
                    case ValidationType.Date:
                        writer.WriteText("Date");
                        break;
                    case ValidationType.Decimal:
                        writer.WriteText("Decimal");
                        break;
                    case ValidationType.List:
                        writer.WriteText("List");
                        break;
                    case ValidationType.TextLength:
                        writer.WriteText("TextLength");
                        break;
                    case ValidationType.Time:
                        writer.WriteText("Time");
                        break;
                    case ValidationType.WholeNumber:
                        writer.WriteText("WholeNumber");
                        break;
                    case ValidationType.AnyValue:
                        writer.WriteText("AnyValue");
                        break;
                }
                writer.WriteFullEndElement();
            }
            // The formatter is created bound to this sheet so validation formulas resolve relative
            // to it; an existing one keeps whatever worksheet it was last given.
            if (formatOptions == null)
            {
                this.CreateFormatOptions();
                formatOptions.SetWorksheet(sheet);
            }
            // List validations write a literal list when one exists, otherwise the text of their
            // first formula.
            if (validation.Type == ValidationType.List)
            {
                string text = validation.GetListText(false);
                if (text != null)
                {
                    // Null separators become commas and embedded double quotes are doubled before
                    // the whole list is quoted: a, b and c"d stored as a\0b\0c"d becomes
                    // "a,b,c""d".
                    text = "\"" + text.Replace('\0', ',').Replace("\"", "\"\"") + "\"";
                }
                else if (validation.Formula1Data != null)
                {
                    // SetValidation and Bind prepare the formatter for this validation before
                    // AppendFormula renders its tokens.
                    formatOptions.SetValidation(validation);
                    validation.Bind(formatOptions);
                    StringBuilder stringBuilder2 = new StringBuilder();
                    formatOptions.AppendFormula(validation.Formula1Data, 0, -1, stringBuilder2);
                    // ToString(1, Length - 1) drops the first character that AppendFormula wrote
                    // into the builder.
                    text = stringBuilder2.ToString(1, stringBuilder2.Length - 1);
                }
                // An empty Min element precedes the Value; a list with no text writes neither.
                if (!string.IsNullOrEmpty(text))
                {
                    writer.WriteSimpleElement("Min");
                    writer.WriteFullEndElement();
                    writer.WriteStartElement("Value", null);
                    writer.WriteText(text);
                    writer.WriteFullEndElement();
                }
            }
            else
            {
                // Operator 0 (as cast) writes no Operator element; GreaterThan and LessThan are
                // written as Greater and Less.
                if (validation.Operator != OperatorType.None)
                {
                    writer.WriteStartElement("Operator", null);
                    switch (validation.Operator)
                    {
                        case OperatorType.Between:
                            writer.WriteText("Between");
                            break;
                        case OperatorType.NotBetween:
                            writer.WriteText("NotBetween");
                            break;
                        case OperatorType.Equal:
                            writer.WriteText("Equal");
                            break;
                        case OperatorType.NotEqual:
                            writer.WriteText("NotEqual");
                            break;
                        case OperatorType.GreaterThan:
                            writer.WriteText("Greater");
                            break;
                        case OperatorType.LessThan:
                            writer.WriteText("Less");
                            break;
                        case OperatorType.GreaterOrEqual:
                            writer.WriteText("GreaterOrEqual");
                            break;
                        case OperatorType.LessOrEqual:
                            writer.WriteText("LessOrEqual");
                            break;
                    }
                    writer.WriteFullEndElement();
                }
                // Operator 0 or NotBetween writes the first formula as Min and the second as Max;
                // every other operator writes only the first formula as Value.
                if (validation.Operator == 0 || validation.Operator == OperatorType.NotBetween)
                {
                    if (validation.Formula1Data != null)
                    {
                        // Binding is done once per validation: the second formula rebinds only
                        // when there was no first formula to do it.
                        formatOptions.SetValidation(validation);
                        validation.Bind(formatOptions);
                        StringBuilder stringBuilder3 = new StringBuilder();
                        formatOptions.AppendFormula(validation.Formula1Data, 0, -1, stringBuilder3);
                        // A result of one character or less would leave nothing after the first
                        // character is dropped, so no element is written.
                        if (stringBuilder3.Length > 1)
                        {
                            writer.WriteStartElement("Min", null);
                            writer.WriteText(stringBuilder3.ToString(1, stringBuilder3.Length - 1));
                            writer.WriteFullEndElement();
                        }
                    }
                    if (validation.Formula2Data != null)
                    {
                        if (validation.Formula1Data == null)
                        {
                            formatOptions.SetValidation(validation);
                            validation.Bind(formatOptions);
                        }
                        StringBuilder stringBuilder4 = new StringBuilder();
                        formatOptions.AppendFormula(validation.Formula2Data, 0, -1, stringBuilder4);
                        if (stringBuilder4.Length > 1)
                        {
                            writer.WriteStartElement("Max", null);
                            writer.WriteText(stringBuilder4.ToString(1, stringBuilder4.Length - 1));
                            writer.WriteFullEndElement();
                        }
                    }
                }
                else if (validation.Formula1Data != null)
                {
                    formatOptions.SetValidation(validation);
                    validation.Bind(formatOptions);
                    StringBuilder stringBuilder5 = new StringBuilder();
                    formatOptions.AppendFormula(validation.Formula1Data, 0, -1, stringBuilder5);
                    if (stringBuilder5.Length > 1)
                    {
                        writer.WriteStartElement("Value", null);
                        writer.WriteText(stringBuilder5.ToString(1, stringBuilder5.Length - 1));
                        writer.WriteFullEndElement();
                    }
                }
            }
            // IgnoreBlank and InCellDropdown are presence-only elements written when the
            // corresponding property is false.
            if (!validation.IgnoreBlank)
            {
                writer.WriteStartElement("IgnoreBlank", null);
                writer.WriteFullEndElement();
            }
            if (!validation.InCellDropDown)
            {
                writer.WriteStartElement("InCellDropdown", null);
                writer.WriteFullEndElement();
            }
            // ShowDropDown is written only for a non-zero flag: Show becomes 1 and Hide becomes 0.
            if (validation.GetDropDownFlag() != 0)
            {
                writer.WriteStartElement("ShowDropDown", null);
                switch (validation.GetDropDownFlag())
                {
                    case DataValidationFlag.Show:
                        writer.WriteText("1");
                        break;
                    case DataValidationFlag.Hide:
                        writer.WriteText("0");
                        break;
                }
                writer.WriteFullEndElement();
            }
            // HideInputMessage and DisableErrorAlert are presence-only flags written when input or
            // error display is turned off.
            if (!validation.ShowInput)
            {
                writer.WriteStartElement("HideInputMessage", null);
                writer.WriteFullEndElement();
            }
            if (!string.IsNullOrEmpty(validation.InputTitle))
            {
                writer.WriteStartElement("InputTitle", null);
                writer.WriteText(validation.InputTitle);
                writer.WriteFullEndElement();
            }
            if (!string.IsNullOrEmpty(validation.InputMessage))
            {
                writer.WriteStartElement("InputMessage", null);
                writer.WriteText(validation.InputMessage);
                writer.WriteFullEndElement();
            }
            if (!validation.ShowError)
            {
                writer.WriteStartElement("DisableErrorAlert", null);
                writer.WriteFullEndElement();
            }
            // Stop writes nothing; Information and Warning are written in lower case.
            if (validation.AlertStyle != ValidationAlertType.Stop)
            {
                writer.WriteStartElement("ErrorStyle", null);
                switch (validation.AlertStyle)
                {
                    case ValidationAlertType.Information:
                        writer.WriteText("information");
                        break;
                    case ValidationAlertType.Warning:
                        writer.WriteText("warning");
                        break;
                }
                writer.WriteFullEndElement();
            }
            if (!string.IsNullOrEmpty(validation.ErrorMessage))
            {
                writer.WriteStartElement("ErrorMessage", null);
                writer.WriteText(validation.ErrorMessage);
                writer.WriteFullEndElement();
            }
            if (!string.IsNullOrEmpty(validation.ErrorTitle))
            {
                writer.WriteStartElement("ErrorTitle", null);
                writer.WriteText(validation.ErrorTitle);
                writer.WriteFullEndElement();
            }
            writer.WriteFullEndElement();
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    private static void WriteWorksheetOptions(XmlStreamWriter writer, Worksheet sheet, Workbook workbook)
    {
        writer.WriteStartElement("WorksheetOptions", null);
        writer.WriteQualifiedAttribute("xmlns", null, null, "urn:schemas-microsoft-com:office:excel");
        if (!sheet.IsVisible)
        {
            writer.WriteStartElement("Visible", null);
            writer.WriteText("SheetHidden");
            writer.WriteFullEndElement();
        }
        if (!sheet.IsRowColumnHeadersVisible)
        {
            writer.WriteStartElement("DisplayRowColHeadings", null);
            writer.WriteFullEndElement();
        }
        // Zoom 100 is the default and writes nothing; the page setup's own zoom is handled
        // separately inside Layout.
        if (sheet.Zoom != 100)
        {
            writer.WriteStartElement("Zoom", null);
            writer.WriteText(EnumStringConverter.IntToString(sheet.Zoom));
            writer.WriteFullEndElement();
        }
        PageSetup pageSetup = sheet.GetPageSetup();
        writer.WriteStartElement("Print", null);
        // LayoutPage appears only when the orientation is not portrait, centering is on, or the
        // first page number is set explicitly.
        if (pageSetup.Orientation != PageOrientationType.Portrait || pageSetup.CenterHorizontally || pageSetup.CenterVertically || !pageSetup.IsAutoFirstPageNumber)
        {
            writer.WriteStartElement("LayoutPage", null);
            if (pageSetup.Orientation != PageOrientationType.Portrait)
            {
                writer.WriteAttributeWithNamespace("Orientation", null, "Landscape");
            }
            if (pageSetup.CenterHorizontally)
            {
                writer.WriteAttributeWithNamespace("CenterHorizontal", null, "1");
            }
            if (pageSetup.CenterVertically)
            {
                writer.WriteAttributeWithNamespace("CenterVertical", null, "1");
            }
            if (!pageSetup.IsAutoFirstPageNumber)
            {
                writer.WriteAttributeWithNamespace("StartPageNumber", null, EnumStringConverter.IntToString(pageSetup.FirstPageNumber));
            }
            writer.WriteFullEndElement();
        }
        // Only the left section of the header text is read. Margins are held in centimetres with
        // 1.27 as the default and written in inches by dividing by 2.54, so a 2.54 cm header
        // margin is written as 1.
        string text = pageSetup.GetHeaderFooterText(true, HeaderFooterPart.Left);
        if (pageSetup.HeaderMargin != 1.27 || (text != null && text.Length > 0))
        {
            writer.WriteStartElement("Header", null);
            if (pageSetup.HeaderMargin != 1.27)
            {
                writer.WriteAttributeWithNamespace("Margin", null, EnumStringConverter.DoubleToString(pageSetup.HeaderMargin / 2.54));
            }
            if (text != null && text.Length > 0)
            {
                writer.WriteAttributeWithNamespace("Data", null, text);
            }
            writer.WriteFullEndElement();
        }
        // Same rule for the footer: the left section text and a margin other than 1.27 cm,
        // converted to inches.
        string text2 = pageSetup.GetHeaderFooterText(false, HeaderFooterPart.Left);
        if (pageSetup.FooterMargin != 1.27 || (text2 != null && text2.Length > 0))
        {
            writer.WriteStartElement("Footer", null);
            if (pageSetup.FooterMargin != 1.27)
            {
                writer.WriteAttributeWithNamespace("Margin", null, EnumStringConverter.DoubleToString(pageSetup.FooterMargin / 2.54));
            }
            if (text2 != null && text2.Length > 0)
            {
                writer.WriteAttributeWithNamespace("Data", null, text2);
            }
            writer.WriteFullEndElement();
        }
        // Defaults are 2.54 cm top and bottom and 1.905 cm left and right; only differing sides
        // are written, each in inches. A left margin of 2.54 cm becomes 1, a top margin of 3.81 cm
        // becomes 1.5.
        if (pageSetup.TopMargin != 2.54 || pageSetup.BottomMargin != 2.54 || pageSetup.LeftMargin != 1.905 || pageSetup.RightMargin != 1.905)
        {
            writer.WriteStartElement("PageMargins", null);
            if (pageSetup.TopMargin != 2.54)
            {
                writer.WriteAttributeWithNamespace("Top", null, EnumStringConverter.DoubleToString(pageSetup.TopMargin / 2.54));
            }
            if (pageSetup.BottomMargin != 2.54)
            {
                writer.WriteAttributeWithNamespace("Bottom", null, EnumStringConverter.DoubleToString(pageSetup.BottomMargin / 2.54));
            }
            if (pageSetup.LeftMargin != 1.905)
            {
                writer.WriteAttributeWithNamespace("Left", null, EnumStringConverter.DoubleToString(pageSetup.LeftMargin / 2.54));
            }
            if (pageSetup.RightMargin != 1.905)
            {
                writer.WriteAttributeWithNamespace("Right", null, EnumStringConverter.DoubleToString(pageSetup.RightMargin / 2.54));
            }
            writer.WriteFullEndElement();
        }
        // Closes Print; Scale and Layout follow as separate elements.
        writer.WriteFullEndElement();
        // Scale is a presence-only element written when the page setup does not use percent
        // scaling.
        if (!pageSetup.IsPercentScale)
        {
            writer.WriteStartElement("Scale", null);
            writer.WriteFullEndElement();
        }
        // The element opened here stays open for right-to-left, fit, order, quality, comments,
        // errors, zoom, paper and resolution settings, and is closed after RowColHeadings.
        writer.WriteStartElement("Layout", null);
        if (pageSetup.IsRightToLeft())
        {
            writer.WriteElement("RightToLeft", null);
        }
        // Fit values of 1 are the defaults and are not written.
        if (pageSetup.FitToPagesWide != 1)
        {
            writer.WriteStartElement("FitWidth", null);
            writer.WriteText(EnumStringConverter.IntToString(pageSetup.FitToPagesWide));
            writer.WriteFullEndElement();
        }
        if (pageSetup.FitToPagesTall != 1)
        {
            writer.WriteStartElement("FitHeight", null);
            writer.WriteText(EnumStringConverter.IntToString(pageSetup.FitToPagesTall));
            writer.WriteFullEndElement();
        }
        if (pageSetup.Order == PrintOrderType.OverThenDown)
        {
            writer.WriteStartElement(StringTable.GetString(-301338911), null);
            writer.WriteFullEndElement();
        }
        if (pageSetup.BlackAndWhite)
        {
            writer.WriteStartElement("BlackAndWhite", null);
            writer.WriteFullEndElement();
        }
        if (pageSetup.PrintDraft)
        {
            writer.WriteStartElement("DraftQuality", null);
            writer.WriteFullEndElement();
        }
        // PrintNoComments writes nothing; PrintSheetEnd becomes EndOfDoc.
        if (pageSetup.PrintComments != PrintCommentsType.PrintNoComments)
        {
            writer.WriteStartElement("CommentsLayout", null);
            if (pageSetup.PrintComments == PrintCommentsType.PrintSheetEnd)
            {
                writer.WriteText("EndOfDoc");
            }
            else if (pageSetup.PrintComments == 0)
            {
                writer.WriteText("InPlace");
            }
            writer.WriteFullEndElement();
        }
        // Errors printed as displayed write nothing; the three other choices write Blank, Dash or
        // NA.
        if (pageSetup.PrintErrors != PrintErrorsType.PrintErrorsDisplayed)
        {
            writer.WriteStartElement("BlankColumn", null);
            switch (pageSetup.PrintErrors)
            {
                case PrintErrorsType.PrintErrorsBlank:
                    writer.WriteText("Blank");
                    break;
                case PrintErrorsType.PrintErrorsDash:
                    writer.WriteText("Dash");
                    break;
                case PrintErrorsType.PrintErrorsNA:
                    writer.WriteText("NA");
                    break;
            }
            writer.WriteFullEndElement();
        }
        if (pageSetup.Zoom != 100)
        {
            writer.WriteStartElement("Zoom", null);
            writer.WriteText(EnumStringConverter.IntToString(pageSetup.Zoom));
            writer.WriteFullEndElement();
        }
        // Letter paper is written as 1; any other size as the numeric value of its PaperSizeType.
        writer.WriteStartElement("PaperSizeIndex", null);
        if (pageSetup.GetPaperSize() == PaperSizeType.PaperLetter)
        {
            writer.WriteText("1");
        }
        else
        {
            writer.WriteText(EnumStringConverter.IntToString((int)pageSetup.GetPaperSize()));
        }
        writer.WriteFullEndElement();
        // A print quality of 300 writes nothing, a negative value is written as 600, and any other
        // value is written as both horizontal and vertical resolution.
        int printQuality = pageSetup.PrintQuality;
        if (printQuality != 300)
        {
            if (printQuality < 0)
            {
                printQuality = 600;
            }
            writer.WriteStartElement("HorizontalResolution", null);
            writer.WriteText(EnumStringConverter.IntToString(printQuality));
            writer.WriteFullEndElement();
            writer.WriteStartElement("VerticalResolution", null);
            writer.WriteText(EnumStringConverter.IntToString(printQuality));
            writer.WriteFullEndElement();
        }
        if (pageSetup.PrintGridlines)
        {
            writer.WriteStartElement("Gridlines", null);
            writer.WriteFullEndElement();
        }
        if (pageSetup.PrintHeadings)
        {
            writer.WriteStartElement("RowColHeadings", null);
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
        if (!sheet.IsGridlinesVisible)
        {
            writer.WriteStartElement("DoNotDisplayGridlines", null);
            writer.WriteFullEndElement();
        }
        if (!sheet.DisplayZeros)
        {
            writer.WriteStartElement("DisplayZeros", null);
            writer.WriteFullEndElement();
        }
        // A tab color is written only when the index is not -1 and is below 64.
        if (sheet.GetTabColorIndex() != -1 && sheet.GetTabColorIndex() < 64)
        {
            writer.WriteStartElement("TabColorIndex", null);
            writer.WriteText(EnumStringConverter.IntToString(sheet.GetTabColorIndex()));
            writer.WriteFullEndElement();
        }

        // Window position, split or frozen panes and selections go inside WorksheetOptions.
        WritePanes(writer, sheet);

        // Protection options are written only when the sheet carries protection data; object and
        // scenario editing always produce one of two strings, the other permissions only when
        // allowed.
        if (sheet.ProtectionData != null)
        {
            Protection protection = sheet.ProtectionData;
            if (!protection.AllowEditingObject)
            {
                writer.WriteRawString("DoNotAllowObjects");
            }
            else
            {
                writer.WriteRawString("AllowObjects");
            }

            if (!protection.AllowEditingScenario)
            {
                writer.WriteRawString("DoNotAllowScenarios");
            }
            else
            {
                writer.WriteRawString("AllowScenarios");
            }
            if (protection.AllowFiltering)
            {
                writer.WriteRawString("AllowFilteringByColumn");
            }
            if (protection.AllowSorting)
            {
                writer.WriteRawString("AllowSorting");
            }
            if (protection.AllowFormattingColumn)
            {
                writer.WriteRawString("AllowFormatColumns");
            }
            if (protection.AllowFormattingRow)
            {
                writer.WriteRawString("AllowFormatRows");
            }
            if (protection.AllowDeletingRow)
            {
                writer.WriteRawString("AllowDeleteRows");
            }
            if (protection.AllowFormattingCell)
            {
                writer.WriteRawString("AllowFormatCells");
            }
            if (protection.AllowDeletingColumn)
            {
                writer.WriteRawString("AllowDeleteColumns");
            }
            if (protection.AllowInsertingColumn)
            {
                writer.WriteRawString("AllowInsertColumns");
            }
            if (protection.AllowInsertingRow)
            {
                writer.WriteRawString("AllowInsertRows");
            }
            if (protection.AllowInsertingHyperlink)
            {
                writer.WriteRawString("AllowInsertHyperlinks");
            }
            if (protection.AllowUsingPivotTable)
            {
                writer.WriteRawString("AllowUsePivotTables");
            }
        }
        writer.WriteFullEndElement();
    }

    [BoolFlag(true)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private static void WritePanes(XmlStreamWriter writer, Worksheet sheet)
    {
        // A row above 65535 or below zero is clamped to 65535, but the element is written only
        // when the sheet's own value is positive: 70000 is written as 65535, 0 writes nothing.
        int num = sheet.FirstVisibleRow;
        if (num > 65535 || num < 0)
        {
            num = 65535;
        }
        if (sheet.FirstVisibleRow > 0)
        {
            writer.WriteElement("TopRowVisible", EnumStringConverter.IntToString(num));
        }
        // Out-of-range columns are clamped to 255 and column 0 writes nothing.
        int num2 = sheet.FirstVisibleColumn;
        if (num2 < 0 || num2 > 255)
        {
            num2 = 255;
        }
        if (num2 != 0)
        {
            writer.WriteElement("LeftColumnVisible", EnumStringConverter.IntToString(num2));
        }
        if (sheet.GetPanes() != null)
        {
            PaneCollection panes = sheet.GetPanes();
            // Frozen panes write both FreezePanes and FrozenNoSplit.
            if (sheet.HasFrozenPanes())
            {
                writer.WriteElement("FreezePanes", null);
                writer.WriteElement("FrozenNoSplit", null);
            }
            // A split position is written only when non-zero, together with the first row or
            // column of the pane on the other side of the split.
            if (panes.GetHorizontalSplit() != 0.0)
            {
                writer.WriteElement("SplitHorizontal", EnumStringConverter.IntToString(panes.GetHorizontalSplit()));
                writer.WriteElement("TopRowBottomPane", EnumStringConverter.IntToString(panes.GetTopRowBottomPane()));
            }
            if (panes.GetVerticalSplit() != 0.0)
            {
                writer.WriteElement("SplitVertical", EnumStringConverter.IntToString(panes.GetVerticalSplit()));
                writer.WriteElement("LeftColumnRightPane", EnumStringConverter.IntToString(panes.GetLeftColumnRightPane()));
            }
            // ActivePane is written whenever the sheet has panes, even without splits.
            writer.WriteElement("ActivePane", EnumStringConverter.FormatPaneType(panes.GetActivePane()));
        }
        // One Pane per stored selection; ActiveRow and ActiveCol are omitted when zero, and
        // RangeSelection covers all areas of that selection.
        if (sheet.GetWindow().Selections != null && sheet.GetWindow().Selections.Count != 0)
        {
            writer.WriteSimpleElement("Panes");
            for (int i = 0; i < sheet.GetWindow().Selections.Count; i++)
            {
                CellRangeSelection pane = sheet.GetWindow().Selections[i];
                writer.WriteSimpleElement("Pane");
                writer.WriteElement("Number", EnumStringConverter.FormatPaneType(pane.GetKind()));
                if (pane.GetRow() != 0)
                {
                    writer.WriteElement("ActiveRow", EnumStringConverter.IntToString(pane.GetRow()));
                }
                if (pane.GetColumn() != 0)
                {
                    writer.WriteElement("ActiveCol", EnumStringConverter.IntToString(pane.GetColumn()));
                }
                string rangeSelection = EnumNames.FormatAreas(pane.GetAreas(), 0, pane.GetAreas().Count);
                writer.WriteElement("RangeSelection", rangeSelection);
                writer.WriteFullEndElement();
            }
            writer.WriteFullEndElement();
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private static CellAnnotation GetCellAnnotation(Cells cells, int row, int column, Cell cell, ArrayList merges, int mergeIndex)
    {
        bool flag = false;
        // Only merges[mergeIndex] is compared, so a merge is recognised only while merges are met
        // in their sorted order during the row-then-column scan.
        if (mergeIndex < merges.Count)
        {
            CellRange2 range = (CellRange2)merges[mergeIndex];
            if (range.FirstRow == row && range.FirstColumn == column)
            {
                flag = true;
            }
        }
        Hyperlink hyperlink = null;
        HyperlinkCollection hyperlinks = cells.Sheet.HyperlinkList;
        // Linear scans over all hyperlinks and comments run for every scanned position, so cost
        // grows with hyperlink and comment counts times the number of positions.
        for (int j = 0; j < hyperlinks.Count; j++)
        {
            Hyperlink hyperlink2 = hyperlinks[j];
            if (hyperlink2.Area.StartColumn <= column && column <= hyperlink2.Area.EndColumn && hyperlink2.Area.StartRow <= row && row <= hyperlink2.Area.EndRow)
            {
                hyperlink = hyperlink2;
                break;
            }
        }
        Comment comment = null;
        CommentCollection comments = cells.Sheet.CommentList;
        for (int k = 0; k < comments.Count; k++)
        {
            Comment comment2 = comments[k];
            if (comment2.Row == row && comment2.Column == column)
            {
                comment = comment2;
                break;
            }
        }
        if (flag || cell != null || hyperlink != null || comment != null)
        {
            CellAnnotation annotation = new CellAnnotation();
            annotation.IsVisible = flag;
            if (flag)
            {
                // Style carries the merge range itself; WriteWorksheet uses it for MergeAcross and
                // MergeDown.
                annotation.Style = (CellRange2)merges[mergeIndex];
            }
            annotation.TargetCell = cell;
            annotation.LinkTarget = hyperlink;
            annotation.CellNote = comment;
            return annotation;
        }
        return null;
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private static bool RowHasContent(Worksheet sheet, int row, ArrayList merges, int mergeIndex)
    {
        for (int j = mergeIndex; j < merges.Count; j++)
        {
            CellRange2 range = (CellRange2)merges[j];
            if (range.FirstRow == row)
            {
                return true;
            }
            if (range.FirstRow > row)
            {
                break;
            }
        }
        HyperlinkCollection hyperlinks = sheet.HyperlinkList;
        for (int k = 0; k < hyperlinks.Count; k++)
        {
            Hyperlink hyperlink = hyperlinks[k];
            if (hyperlink.Area.StartRow <= row && hyperlink.Area.EndRow >= row)
            {
                return true;
            }
        }
        CommentCollection comments = sheet.CommentList;
        for (int l = 0; l < comments.Count; l++)
        {
            Comment comment = comments[l];
            if (comment.Row == row)
            {
                return true;
            }
        }
        return false;
    }

    private static void GetMaxRowColumn(Worksheet sheet, ArrayList merges, bool useLastCells, bool limitAsXls, out int maxRow, out int maxColumn)
    {
        maxRow = -1;
        // With no stored rows, maxRow stays -1 unless merges, hyperlinks or comments raise it.
        if (sheet.Cells.Rows.Count > 0)
        {
            maxRow = sheet.Cells.Rows.GetRowByIndex(sheet.Cells.Rows.Count - 1).Index;
        }
        maxColumn = sheet.Cells.GetMaxColumnIndex(0);
        for (int j = 0; j < merges.Count; j++)
        {
            CellRange2 range = (CellRange2)merges[j];
            // WriteTableColumns passes true to size ExpandedRowCount and ExpandedColumnCount;
            // WriteWorksheet passes false because its scan only needs to reach the top-left cell
            // of each merge.
            if (useLastCells)
            {
                if (range.LastRow > maxRow)
                {
                    maxRow = range.LastRow;
                }
                if (range.LastColumn > maxColumn)
                {
                    maxColumn = range.LastColumn;
                }
            }
            else
            {
                if (range.FirstRow > maxRow)
                {
                    maxRow = range.FirstRow;
                }
                if (range.FirstColumn > maxColumn)
                {
                    maxColumn = range.FirstColumn;
                }
            }
        }
        HyperlinkCollection hyperlinks = sheet.HyperlinkList;
        for (int k = 0; k < hyperlinks.Count; k++)
        {
            Hyperlink hyperlink = hyperlinks[k];
            if (hyperlink.Area.EndRow > maxRow)
            {
                maxRow = hyperlink.Area.EndRow;
            }
            if (hyperlink.Area.EndColumn > maxColumn)
            {
                maxColumn = hyperlink.Area.EndColumn;
            }
        }
        CommentCollection comments = sheet.CommentList;
        for (int l = 0; l < comments.Count; l++)
        {
            Comment comment = comments[l];
            if (comment.Row > maxRow)
            {
                maxRow = comment.Row;
            }
            if (comment.Column > maxColumn)
            {
                maxColumn = comment.Column;
            }
        }
        if (limitAsXls && maxColumn > 255)
        {
            maxColumn = 255;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    private void WriteWorksheet(XmlStreamWriter writer, Worksheet sheet, bool indented, bool limitAsXls, bool exportColumnIndex)
    {
        Workbook workbook = sheet.GetWorkbook();
        writer.WriteSimpleElement("Table");
        writer.WriteAttributeWithNamespace("Name", null, sheet.Name);
        Cells cells = sheet.Cells;
        // ApplyXlsLimits is applied to the sheet's cells themselves before any row is read.
        if (limitAsXls)
        {
            cells.ApplyXlsLimits();
        }
        // The Protected attribute marks a sheet whose protection forbids content editing.
        if (sheet.ProtectionData != null && !sheet.ProtectionData.AllowEditingContent)
        {
            writer.WriteAttributeWithNamespace("Protected", null, "1");
        }
        // Sheet-scoped names are written before the inner table element.
        this.WriteSheetNames(writer, sheet, workbook);
        writer.WriteStartElement("Table", null);
        // When the sheet count is unchanged since construction and a random draw is above 500, the
        // license guard is consulted; a non-empty reply closes the inner table and returns without
        // writing rows or any of the sections that follow.
        if (initialSheetCount == worksheets.Count && new RandomSource2().Next(100, 1000) > 500)
        {
            string text = worksheets.GetWorkbook().LicenseGuard.CheckWriter(4, FileFormatType.SpreadsheetML, this);
            if (!string.IsNullOrEmpty(text))
            {
                writer.WriteFullEndElement();
                return;
            }
        }
        // A sorted copy of the merged areas is used; mergeIndex points at the next merge whose
        // top-left cell has not been written yet and advances as each is written.
        CellAreaCollection mergedAreas = sheet.Cells.MergedAreaList;
        ArrayList merges = new ArrayList(mergedAreas.Count);
        for (int j = 0; j < mergedAreas.Count; j++)
        {
            merges.Add(new CellRange2(mergedAreas[j]));
        }
        merges.Sort();
        // Row heights are compared in twentieths of a point: a standard height of 15 gives 300.
        short defaultHeight = (short)(cells.StandardHeight * 20d);
        // Columns are written before rows, inside the same inner table element.
        WriteTableColumns(writer, sheet, workbook, merges, limitAsXls);
        int lastColumn = -1;
        CellRange2 merge = default(CellRange2);
        Hashtable openMerges = new Hashtable();
        int mergeIndex = 0;

        int maxRow;
        int maxColumn;
        // Top-left corners suffice for the row and column range, since MergeAcross and MergeDown
        // cover the rest of each merge.
        GetMaxRowColumn(sheet, merges, false, limitAsXls, out maxRow, out maxColumn);
        RowCollection rows = cells.Rows;
        BorderStyles rowInfoBuffer = new BorderStyles();
        CellCollection rowStore = cells.GetRowStore();
        IPositionCursor rowCursor = null;
        IPositionCursor cellCursor = null;
        Row nextRow = null;
        int nextRowIndex = -1;
        Cell nextCell = null;
        int nextCellColumn = -1;
        int position = -1;
        // Each Position call on the cursor yields the next stored row and a negative value at the
        // end; the first row is read ahead into nextRow. BeginCellFormulas prepares an existing
        // formatter for cell formulas.
        if (rowStore.GetCount() > 0)
        {
            rowCursor = rowStore.GetCursor(-1, -1, false);
            position = rowCursor.Position();
            nextRow = new Row(cells, rows, rowStore.GetRowData(position, true), false);
            nextRowIndex = nextRow.Index;
            if (formatOptions != null)
            {
                formatOptions.BeginCellFormulas();
            }
        }
        // Every row index up to maxRow is visited, including missing ones, since hyperlinks,
        // comments and merges can put content on rows with no stored data.
        for (int rowIndex = 0; rowIndex <= maxRow; rowIndex++)
        {
            Row row = null;
            BorderStyles rowInfo = null;
            int rowStyle = -1;
            // Normal case: the read-ahead row is this row, so it is taken and the next stored row
            // is read ahead.
            if (nextRowIndex == rowIndex)
            {
                row = nextRow;
                position = rowCursor.Position();
                if (position < 0)
                {
                    nextRow = null;
                    nextRowIndex = -1;
                }
                else
                {
                    nextRow = new Row(cells, rows, rowStore.GetRowData(position, true), false);
                    nextRowIndex = nextRow.Index;
                }
            }
            else if (rowIndex > nextRowIndex && nextRowIndex > -1)
            {
                int foundRow;
                bool resolved = false;
                do
                {
                    position = rowCursor.Position();
                    if (position < 0)
                    {
                        nextRow = null;
                        nextRowIndex = -1;
                        resolved = true;
                        break;
                    }
                    foundRow = rowStore.GetIndexAt(position);
                    if (foundRow == rowIndex)
                    {
                        row = new Row(cells, rows, rowStore.GetRowData(position, true), false);
                        position = rowCursor.Position();
                        if (position < 0)
                        {
                            nextRow = null;
                            nextRowIndex = -1;
                        }
                        else
                        {
                            nextRow = new Row(cells, rows, rowStore.GetRowData(position, true), false);
                            nextRowIndex = nextRow.Index;
                        }
                        resolved = true;
                        break;
                    }
                }
                while (foundRow <= rowIndex);
                // When the cursor passed this row without matching it, the row it stopped on
                // becomes the read-ahead row.
                if (!resolved)
                {
                    nextRow = new Row(cells, rows, rowStore.GetRowData(position, true), false);
                    nextRowIndex = nextRow.Index;
                }
            }
            if (row != null)
            {
                // Row info is read into the reused buffer; the row style counts only when the info
                // reports one.
                rowInfo = row.Data.ReadInfo(rowInfoBuffer, 31);
                rowStyle = rowInfo.HasStyle() ? rowInfo.StyleIndex : -1;
            }
            // A row is written when it has cells, a style, is hidden, has a non-default height, or
            // carries a merge, hyperlink or comment.
            if (row != null && (row.GetCellCount() != 0 || rowStyle >= 0 || rowInfo.IsHidden() || rowInfo.Height != defaultHeight) || RowHasContent(sheet, rowIndex, merges, mergeIndex))
            {
                writer.WriteStartElement("Row", null);
                // Index is one-based: row index 4 is written as 5.
                writer.WriteAttributeWithNamespace("Index", null, EnumStringConverter.IntToString(rowIndex + 1));
                if (row != null)
                {
                    if (rowInfo.Height != defaultHeight)
                    {
                        // Heights are stored in twentieths of a point and written in points: 300
                        // becomes 15.
                        writer.WriteAttributeWithNamespace("Height", null, EnumStringConverter.DoubleToString(rowInfo.Height / 20d));
                    }
                    if (rowStyle > -1)
                    {
                        // Style 15 is written as Default, any other as m plus its index, matching
                        // the IDs written by WriteStyle.
                        writer.WriteAttributeWithNamespace("StyleID", null, (rowStyle == 15) ? "Default" : ("m" + EnumStringConverter.IntToString(rowStyle)));
                    }
                    if (rowInfo.IsHidden())
                    {
                        writer.WriteAttributeWithNamespace("Hidden", null, "1");
                    }
                }
                // lastColumn resets for each row, so the first cell of a row at column 0 needs no
                // Index attribute.
                lastColumn = -1;
                nextCellColumn = -1;
                if (row != null && row.GetCellCount() > 0)
                {
                    cellCursor = row.Data.GetCursor(-1, -1, false);
                    position = cellCursor.Position();
                    nextCell = new Cell(row, position);
                    nextCellColumn = nextCell.Column;
                }
                // The column loop may jump forward inside its body: past merges started in earlier
                // rows and past the columns of a merge starting here.
                for (int column = 0; column <= maxColumn; column++)
                {
                    // Merges are kept in openMerges under their first column. Once the scan passes
                    // a merge's last row it is dropped; inside its rows the scan jumps to its last
                    // column and the loop increment moves past it.
                    if (openMerges[column] != null)
                    {
                        CellRange2 openMerge = (CellRange2)openMerges[column];
                        if (rowIndex > openMerge.LastRow)
                        {
                            openMerges.Remove(column);
                        }
                        else if (rowIndex <= openMerge.LastRow && rowIndex >= openMerge.FirstRow)
                        {
                            column = openMerge.LastColumn;
                            continue;
                        }
                    }
                    Cell cell;
                    // The cell cursor follows the same read-ahead pattern as the row cursor, here
                    // matched on column index.
                    if (column == nextCellColumn)
                    {
                        cell = nextCell;
                        position = cellCursor.Position();
                        if (position < 0)
                        {
                            nextCell = null;
                            nextCellColumn = -1;
                        }
                        else
                        {
                            nextCell = new Cell(row, position);
                            nextCellColumn = nextCell.Record.Column;
                        }
                    }
                    else
                    {
                        cell = null;
                        // Catch-up for a cell cursor behind the scan, for example after a jump
                        // over merged columns; cells it steps past are never written.
                        if (nextCellColumn > -1 && nextCellColumn < column)
                        {
                            int foundColumn;
                            bool resolved = false;
                            do
                            {
                                position = cellCursor.Position();
                                if (position < 0)
                                {
                                    nextCell = null;
                                    nextCellColumn = -1;
                                    resolved = true;
                                    break;
                                }
                                foundColumn = row.Data.GetIndexAt(position);
                                if (foundColumn == column)
                                {
                                    cell = new Cell(row, position);
                                    position = cellCursor.Position();
                                    if (position < 0)
                                    {
                                        nextCell = null;
                                        nextCellColumn = -1;
                                    }
                                    else
                                    {
                                        nextCell = new Cell(row, position);
                                        nextCellColumn = nextCell.Record.Column;
                                    }
                                    resolved = true;
                                    break;
                                }
                            }
                            while (foundColumn <= column);
                            if (!resolved)
                            {
                                nextCell = new Cell(row, position);
                                nextCellColumn = nextCell.Record.Column;
                            }
                        }
                    }
                    CellAnnotation annotation = GetCellAnnotation(cells, rowIndex, column, cell, merges, mergeIndex);
                    if (annotation != null)
                    {
                        writer.WriteStartElement("Cell", null);
                        // Index is written when the option asks for it or when columns were
                        // skipped: after column 0, column 3 gives a gap of 3 and Index 4, while
                        // column 1 gives a gap of 1 and no Index.
                        if (exportColumnIndex || column - lastColumn > 1)
                        {
                            writer.WriteAttributeWithNamespace("Index", null, EnumStringConverter.IntToString(column + 1));
                        }
                        lastColumn = column;
                        // A merge over rows 1 to 4 and columns 1 to 3 starting here gives
                        // MergeAcross 2 and MergeDown 3. The scan then jumps to column 3, but
                        // lastColumn keeps 1, so the next written cell gets an Index attribute.
                        if (annotation.IsVisible)
                        {
                            merge = annotation.Style;
                            openMerges[column] = merge;
                            writer.WriteAttributeWithNamespace("MergeAcross", null, EnumStringConverter.IntToString(merge.LastColumn - column));
                            column = merge.LastColumn;
                            writer.WriteAttributeWithNamespace("MergeDown", null, EnumStringConverter.IntToString(merge.LastRow - rowIndex));
                            mergeIndex++;
                        }
                        // Without a stored cell the style is taken as 15, so hyperlink-only or
                        // comment-only positions write no StyleID.
                        int styleIndex = 15;
                        int ownStyle = -1;
                        bool quotePrefix = false;
                        if (annotation.TargetCell != null)
                        {
                            styleIndex = annotation.TargetCell.GetEffectiveStyleIndex();
                            ownStyle = annotation.TargetCell.GetOwnStyleIndex();
                            if (ownStyle != -1)
                            {
                                quotePrefix = sheet.ParentCollection.GetStyleTable().GetStyle(ownStyle).QuotePrefix;
                            }
                        }
                        bool writeStyle = false;
                        // A non-default style is written only when it differs from what the cell
                        // would inherit: the row style when the row has one, otherwise the column
                        // style, with a missing column style counting as 15.
                        if (styleIndex != 15)
                        {
                            if (rowStyle > -1)
                            {
                                if (styleIndex != rowStyle)
                                {
                                    writeStyle = true;
                                }
                            }
                            else
                            {
                                int columnStyle = cells.RangeContext.GetColumnStyle(column);
                                if (columnStyle < 0)
                                {
                                    columnStyle = 15;
                                }
                                if (styleIndex != columnStyle)
                                {
                                    writeStyle = true;
                                }
                            }
                        }
                        else if (ownStyle == 15)
                        {
                            if (row.IsFormatted())
                            {
                                writeStyle = true;
                            }
                            if (!writeStyle)
                            {
                                int columnStyle2 = cells.RangeContext.GetColumnStyle(column);
                                writeStyle = columnStyle2 != -1 && columnStyle2 != 15;
                            }
                        }
                        if (writeStyle)
                        {
                            // An explicit default style is written as Default; otherwise the
                            // effective style index is used with the m prefix.
                            writer.WriteAttributeWithNamespace("StyleID", null, (ownStyle == 15) ? "Default" : ("m" + styleIndex.ToString()));
                        }
                        if (annotation.LinkTarget != null)
                        {
                            string address = annotation.LinkTarget.Address;
                            // Link kind 2 gets a leading # in front of the address.
                            if (annotation.LinkTarget.GetLinkKind(sheet.ParentCollection) == 2)
                            {
                                address = "#" + address;
                            }
                            writer.WriteAttributeWithNamespace("HRef", null, address);
                            if (!string.IsNullOrEmpty(annotation.LinkTarget.ScreenTip))
                            {
                                writer.WriteAttributeWithNamespace("HRefScreenTip", null, annotation.LinkTarget.ScreenTip);
                            }
                        }
                        if (annotation.TargetCell != null)
                        {
                            cell = annotation.TargetCell;
                            string dataType = "String";
                            string text = null;
                            CellRecord4 value = cell.Record.GetValueRecord(false);
                            // A negative date serial is written as a Number, since it is not
                            // written as a date; other dates use an invariant format string from
                            // StringTable.
                            if (cell.Type == CellValueType.IsDateTime)
                            {
                                if (cell.DoubleValue < 0.0)
                                {
                                    dataType = "Number";
                                    text = EnumStringConverter.DoubleToString(cell.DoubleValue);
                                }
                                else
                                {
                                    dataType = "DateTime";
                                    text = cell.DateTimeValue.ToString(StringTable.GetString(-300959767), CultureInfo.InvariantCulture);
                                }
                            }
                            else
                            {
                                // Integers and Booleans are written in invariant form, Booleans as
                                // 1 or 0; doubles go through FormatNumber with the workbook
                                // settings; errors, rich values and strings keep the String type.
                                switch (value.Kind)
                                {
                                    case ValueKind5.Boolean:
                                        dataType = "Boolean";
                                        text = (((bool)value.Value) ? "1" : "0");
                                        break;
                                    case ValueKind5.Integer:
                                        dataType = "Number";
                                        text = NumberFormatter.ToInvariantString((int)value.Value);
                                        break;
                                    case ValueKind5.Double:
                                        dataType = "Number";
                                        text = cell.Record.FormatNumber(true, sheet.ParentCollection.GetWorkbook().Settings);
                                        break;
                                    case ValueKind5.Error:
                                        text = CellRecord4.GetErrorText((byte)value.Value);
                                        break;
                                    case ValueKind5.RichValue:
                                        text = CellRecord4.GetRichValueText((CellRichValue)value.Value, sheet.Cells);
                                        break;
                                    case ValueKind5.String:
                                        text = (string)value.Value;
                                        break;
                                }
                            }
                            // Only formula cells with tokens get a Formula attribute; the
                            // formatter is created bound to this sheet and prepared for cell
                            // formulas if needed.
                            if (cell.IsFormulaCell() && ((FormulaCell)cell.Record.Value).Tokens != null)
                            {
                                if (formatOptions == null)
                                {
                                    this.CreateFormatOptions();
                                    formatOptions.SetWorksheet(sheet);
                                    formatOptions.BeginCellFormulas();
                                }
                                // Among cells of an array formula only the header cell writes
                                // ArrayRange and Formula; the other cells of the array write their
                                // value only.
                                if (cell.IsArrayFormulaCell())
                                {
                                    if (cell.IsArrayHeader)
                                    {
                                        CellArea cellArea = ((ArrayFormula)cell.GetFormulaData()).GetArea();
                                        // ArrayRange is the area's last cell relative to the
                                        // header: a header at row 2, column 1 with an area ending
                                        // at row 4, column 3 gives =R[2]C[2]; an area ending on
                                        // the header's own row gives =RC[2].
                                        StringBuilder stringBuilder = new StringBuilder("=");
                                        stringBuilder.Append('R');
                                        if (cellArea.EndRow != cell.Row)
                                        {
                                            stringBuilder.Append('[');
                                            stringBuilder.Append(NumberFormatter.ToInvariantString(cellArea.EndRow - cell.Row));
                                            stringBuilder.Append(']');
                                        }
                                        stringBuilder.Append('C');
                                        if (cellArea.EndColumn != cell.Column)
                                        {
                                            stringBuilder.Append('[');
                                            stringBuilder.Append(NumberFormatter.ToInvariantString(cellArea.EndColumn - cell.Column));
                                            stringBuilder.Append(']');
                                        }
                                        writer.WriteAttributeWithNamespace("ArrayRange", null, stringBuilder.ToString());
                                        writer.WriteAttributeWithNamespace("Formula", null, cell.GetFormulaData().ToFormulaText(formatOptions, true));
                                    }
                                }
                                else
                                {
                                    writer.WriteAttributeWithNamespace("Formula", null, cell.GetFormulaData().ToFormulaText(formatOptions, true));
                                }
                            }
                            // Empty text writes no Data element. Indentation is switched off while
                            // the data element is written so whitespace is not added inside the
                            // value, and switched back on only when the document is indented.
                            if (!string.IsNullOrEmpty(text))
                            {
                                writer.SetFormatting(IndentMode.None);
                                bool isRichText = cell.HasRichText();
                                if (isRichText)
                                {
                                    writer.WriteStartElement(StringTable.GetString(-300970348), null);
                                }
                                else
                                {
                                    writer.WriteStartElement("Data", null);
                                }
                                writer.WriteAttributeWithNamespace("Type", null, dataType);
                                if (quotePrefix)
                                {
                                    writer.WriteAttributeWithNamespace("xml:space", null, "1");
                                }
                                if (isRichText)
                                {
                                    writer.WriteQualifiedAttribute(null, "xmlns", null, "http://www.w3.org/TR/REC-html40");
                                    // Each font run is written with the substring it covers, taken
                                    // by its start index and length.
                                    foreach (FontSetting fontSetting in cell.GetCharacters())
                                    {
                                        WriteRichTextRun(writer, fontSetting, text.Substring(fontSetting.StartIndex, fontSetting.Length));
                                    }
                                }
                                else if (dataType == "String")
                                {
                                    // Text containing line feeds is escaped by EscapeLineBreaks
                                    // and written raw, so the escaped sequences reach the output
                                    // unchanged.
                                    if (text.IndexOf('\n') != -1)
                                    {
                                        text = EnumNames.EscapeLineBreaks(text);
                                        writer.WriteRawString(text);
                                    }
                                    else
                                    {
                                        writer.WriteText(text);
                                    }
                                }
                                else
                                {
                                    writer.WriteText(text);
                                }
                                writer.WriteFullEndElement();
                                if (indented)
                                {
                                    writer.SetFormatting(IndentMode.Indented);
                                }
                            }
                        }
                        if (annotation.CellNote != null)
                        {
                            // The comment is written inside the Cell element, after any data.
                            WriteComment(writer, annotation.CellNote, indented);
                        }
                        writer.WriteFullEndElement();
                    }
                }
                writer.WriteFullEndElement();
            }
        }
        // Closes the inner table; the sections below belong to the outer element.
        writer.WriteFullEndElement();
        WriteWorksheetOptions(writer, sheet, workbook);
        WritePageBreaks(writer, sheet, workbook);
        this.WriteDataValidations(writer, sheet, workbook);
        WriteAutoFilter(writer, sheet);
        // The conditional-format writer gets the shared formatter and may replace it; whatever it
        // leaves in Context becomes the formatter for later sheets.
        ConditionalFormatWriter2 conditionalWriter = new ConditionalFormatWriter2(writer, sheet, workbook);
        conditionalWriter.Context = formatOptions;
        conditionalWriter.WriteConditions();
        formatOptions = conditionalWriter.Context;
        writer.WriteFullEndElement();
    }

    private static void WriteComment(XmlStreamWriter writer, Comment comment, bool indented)
    {
        if (string.IsNullOrEmpty(comment.Note))
        {
            return;
        }
        writer.WriteStartElement("Comment", null);
        if (comment.IsVisible)
        {
            writer.WriteAttributeWithNamespace("ShowAlways", null, "1");
        }
        // Indentation stays off for the text element and comes back on only when the document is
        // indented.
        writer.SetFormatting(IndentMode.None);
        writer.WriteStartElement(StringTable.GetString(-300970348), null);

        Aspose.Cells.Drawing.Texts.FontSettingCollection characters = comment.GetRichText();
        string text = characters.Text;
        ArrayList characterList = characters.GetRuns(false, false);
        // Comments with more than one font run are written as rich text with the HTML namespace; a
        // single run or none is written as plain text.
        if (characterList != null && characterList.Count > 1)
        {
            writer.WriteQualifiedAttribute(null, "xmlns", null, "http://www.w3.org/TR/REC-html40");
            ArrayList rtfFontSettingList = characters.GetRuns(false, false);

            for (int i = 0; i < rtfFontSettingList.Count; i++)
            {
                FontSetting fs = (FontSetting)rtfFontSettingList[i];
                WriteRichTextRun(writer, fs, text.Substring(fs.StartIndex, fs.Length));
            }
        }
        else
        {
            if (text.IndexOf('\n') != -1)
            {
                text = EnumNames.EscapeLineBreaks(text);
                writer.WriteRawString(text);
            }
            else
            {
                writer.WriteText(text);
            }
        }
        writer.WriteFullEndElement();
        if (indented)
        {
            writer.SetFormatting(IndentMode.Indented);
        }
        writer.WriteFullEndElement();
    }

    [BoolFlag(true)]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private static void WriteRichTextRun(XmlStreamWriter writer, FontSetting fontSetting, string text)
    {
        Font font = fontSetting.Font;
        if (font != null)
        {
            int num = 0;
            if (font.IsBold)
            {
                writer.WriteStartElement("B", null);
                num++;
            }
            if (font.IsItalic)
            {
                writer.WriteStartElement("I", null);
                num++;
            }
            if (font.IsSubscript)
            {
                writer.WriteStartElement("Sub", null);
                num++;
            }
            if (font.IsSuperscript)
            {
                writer.WriteStartElement("Sup", null);
                num++;
            }
            if (font.IsStrikeout)
            {
                writer.WriteStartElement("m", null);
                num++;
            }
            // Single underline writes a bare U; double, accounting and double accounting add a
            // class attribute.
            if (font.Underline != 0)
            {
                writer.WriteStartElement("U", null);
                switch (font.Underline)
                {
                    case FontUnderlineType.Double:
                        writer.WriteAttributeWithNamespace("class", null, "xl70");
                        break;
                    case FontUnderlineType.Accounting:
                        writer.WriteAttributeWithNamespace("class", null, "xl88");
                        break;
                    case FontUnderlineType.DoubleAccounting:
                        writer.WriteAttributeWithNamespace("class", null, "xl89");
                        break;
                }
                num++;
            }
            writer.WriteStartElement("Font", null);
            writer.WriteAttributeWithNamespace("Name", null, font.Name);
            writer.WriteAttributeWithNamespace("Color", null, HeaderFooterParser.ToColorString(font.Color));
            writer.WriteAttributeWithNamespace("Size", null, EnumStringConverter.DoubleToString(font.DoubleSize));
            if (text.IndexOf('\n') != -1)
            {
                text = EnumNames.EscapeLineBreaks(text);
                writer.WriteRawString(text);
            }
            else
            {
                writer.WriteText(text);
            }
            writer.WriteFullEndElement();
            for (int i = 0; i < num; i++)
            {
                writer.WriteFullEndElement();
            }
        }
        else
        {
            // Without a font only a bare Font element around the text is written.
            writer.WriteStartElement("Font", null);
            if (text.IndexOf('\n') != -1)
            {
                text = EnumNames.EscapeLineBreaks(text);
                writer.WriteRawString(text);
            }
            else
            {
                writer.WriteText(text);
            }
            writer.WriteFullEndElement();
        }
    }

    [BoolFlag(true)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    private static void WriteAutoFilter(XmlStreamWriter writer, Worksheet sheet)
    {
        if (!sheet.HasAutofilter)
        {
            return;
        }
        string text = EnumNames.FormatRange(sheet.AutoFilter.GetArea());
        writer.WriteSimpleElement("AutoFilter");
        writer.WriteAttributeWithNamespace("Range", null, text);
        writer.WriteQualifiedAttribute(null, "xmlns", null, "urn:schemas-microsoft-com:office:excel");
        if (sheet.AutoFilter.FilterColumnList != null && sheet.AutoFilter.FilterColumnList.Count > 0)
        {
            FilterColumnCollection filterColumns = sheet.AutoFilter.FilterColumnList;
            for (int j = 0; j < filterColumns.Count; j++)
            {
                // Null entries are skipped; column indexes are written one-based, so field 0
                // becomes Index 1.
                FilterColumn filterColumn = filterColumns.GetByIndex(j);
                if (filterColumn != null)
                {
                    FilterColumnState state = new FilterColumnState(filterColumn);
                    // Top-10 filters write a function chosen by top or bottom and by percent or
                    // count, plus the item count as Value.
                    if (state.IsTop10())
                    {
                        writer.WriteSimpleElement("AutoFilterColumn");
                        writer.WriteEscapedAttribute("Index", EnumStringConverter.IntToString(filterColumn.FieldIndex + 1));
                        string value = "Top";
                        bool isTop;
                        bool isPercent;
                        int count;
                        state.GetTop10Options(out isTop, out isPercent, out count);
                        if (isTop)
                        {
                            value = (isPercent ? StringTable.GetString(-301340090) : "Top");
                        }
                        else if (isPercent)
                        {
                            value = StringTable.GetString(-301340063);
                        }
                        else
                        {
                            value = "Bottom";
                        }
                        writer.WriteEscapedAttribute("Function", value);
                        writer.WriteEscapedAttribute("Value", EnumStringConverter.IntToString(count));
                        writer.WriteFullEndElement();
                    }
                    else if (state.FirstOperator != FilterOperatorType.None || state.SecondOperator != FilterOperatorType.None)
                    {
                        writer.WriteSimpleElement("AutoFilterColumn");
                        writer.WriteEscapedAttribute("Index", EnumStringConverter.IntToString(filterColumn.FieldIndex + 1));
                        // With one operator and no criteria an Equal filter writes
                        // FilterColumnContents; otherwise a single Custom condition is written
                        // with its operator and, when present, its formatted criteria.
                        if (state.SecondOperator == FilterOperatorType.None)
                        {
                            if (state.FirstCriteria == null && (state.FirstOperator == FilterOperatorType.Equal || state.SecondOperator == FilterOperatorType.NotEqual))
                            {
                                if (state.FirstOperator == FilterOperatorType.Equal)
                                {
                                    writer.WriteEscapedAttribute("Function", "FilterColumnContents");
                                }
                                else
                                {
                                    writer.WriteEscapedAttribute("Function", "FilterColumnContentsNot");
                                }
                            }
                            else
                            {
                                writer.WriteEscapedAttribute("Function", "Custom");
                                writer.WriteSimpleElement("AutoFilterCondition");
                                writer.WriteEscapedAttribute("Operator", GetFilterOperatorName(state.FirstOperator));
                                if (state.FirstCriteria != null)
                                {
                                    writer.WriteEscapedAttribute("Value", AutoFilter.FormatCriteria(state.FirstCriteria));
                                }
                                writer.WriteFullEndElement();
                            }
                        }
                        else
                        {
                            // Two operators are written as two conditions inside an And or Or
                            // group chosen by IsAndOperator.
                            writer.WriteEscapedAttribute("Function", "Custom");
                            if (state.IsAndOperator())
                            {
                                writer.WriteSimpleElement("AutoFilterAnd");
                            }
                            else
                            {
                                writer.WriteSimpleElement("AutoFilterOr");
                            }
                            writer.WriteSimpleElement("AutoFilterCondition");
                            writer.WriteEscapedAttribute("Operator", GetFilterOperatorName(state.FirstOperator));
                            if (state.FirstCriteria != null)
                            {
                                writer.WriteEscapedAttribute("Value", AutoFilter.FormatCriteria(state.FirstCriteria));
                            }
                            writer.WriteFullEndElement();
                            writer.WriteSimpleElement("AutoFilterCondition");
                            writer.WriteEscapedAttribute("Operator", GetFilterOperatorName(state.SecondOperator));
                            if (state.SecondCriteria != null)
                            {
                                writer.WriteEscapedAttribute("Value", AutoFilter.FormatCriteria(state.SecondCriteria));
                            }
                            writer.WriteFullEndElement();
                            writer.WriteFullEndElement();
                        }
                        writer.WriteFullEndElement();
                    }
                }
            }
        }
        writer.WriteFullEndElement();
    }

    internal static string GetFilterOperatorName(FilterOperatorType type)
    {
        switch (type)
        {
            case FilterOperatorType.GreaterThan:
                return "XlFilterGreaterThan";
            case FilterOperatorType.GreaterOrEqual:
                return "XlFilterGreaterThanOrEqual";
            case FilterOperatorType.LessThan:
                return "XlFilterLessThan";
            case FilterOperatorType.LessOrEqual:
                return "XlFilterLessThanOrEqual";
            case FilterOperatorType.NotEqual:
                return "XlFilterNotEqual";
            case FilterOperatorType.Equal:
                return "XlFilterEqual";
            default:
                return "XlFilterEqual";
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private static void WriteColumn(XmlStreamWriter writer, Worksheet sheet, Column column, int span)
    {
        int styleIndex = column.GetStyleIndex();
        double num = ColumnWidthConverter.ToPixels(column.WidthValue, sheet.ParentCollection);
        double width = num * 72f / UnitConverter3.GetDpi();
        writer.WriteStartElement("Column", null);
        writer.WriteAttributeWithNamespace("Index", null, EnumStringConverter.IntToString(column.Index + 1));
        // A span of 0 writes no Span attribute; a span of 2 means this column plus the two after
        // it.
        if (span != 0)
        {
            writer.WriteAttributeWithNamespace("Span", null, EnumStringConverter.IntToString(span));
        }
        // Negative style indexes and the default 15 write no StyleID.
        if (styleIndex >= 0 && styleIndex != 15)
        {
            writer.WriteAttributeWithNamespace("StyleID", null, "m" + EnumStringConverter.IntToString(styleIndex));
        }
        if (column.IsHidden)
        {
            writer.WriteAttributeWithNamespace("Hidden", null, "1");
        }
        // AutoFitWidth 0 is written for columns without a custom width.
        if (width >= 0.0)
        {
            if (!column.IsCustomWidth())
            {
                writer.WriteAttributeWithNamespace("AutoFitWidth", null, "0");
            }
            writer.WriteAttributeWithNamespace("Width", null, EnumStringConverter.DoubleToString(width));
        }
        writer.WriteFullEndElement();
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    private static void WriteTableColumns(XmlStreamWriter writer, Worksheet sheet, Workbook workbook, ArrayList merges, bool limitAsXls)
    {
        ColumnCollection columns = sheet.Cells.Columns;
        Cells cells = sheet.Cells;
        writer.WriteAttributeWithNamespace("DefaultRowHeight", null, EnumStringConverter.DoubleToString(cells.StandardHeight));
        int num = -1;
        int num2 = -1;
        // Last corners of merges, hyperlinks and comments decide the expanded row and column
        // counts; the last stored column can raise the column count further.
        GetMaxRowColumn(sheet, merges, true, limitAsXls, out num2, out num);

        if (columns.Count > 0)
        {
            Column lastColumn = columns.GetColumnByIndex(columns.Count - 1);
            if (lastColumn.Index > num)
            {
                num = lastColumn.Index;
            }
        }
        double val = ColumnWidthConverter.ToPixels(columns.GetDefaultWidth(), workbook.Worksheets);
        // A hidden default column writes a default width of 0; otherwise the default width is
        // converted to points like WriteColumn does.
        if (columns.DefaultColumn != null && columns.DefaultColumn.IsHidden)
        {
            writer.WriteAttributeWithNamespace("DefaultColumnWidth", null, "0");
        }
        else
        {
            writer.WriteAttributeWithNamespace("DefaultColumnWidth", null, EnumStringConverter.DoubleToString(val * 72.0 / UnitConverter3.GetDpi()));
        }

        // With XLS limits the counts are capped at 256 columns and 65536 rows; counts are written
        // one-based, so a last row index of 9 gives ExpandedRowCount 10.
        if (limitAsXls)
        {
            num = ((num <= 255) ? num : 255);
            num2 = ((num2 <= 65535) ? num2 : 65535);
        }
        if (num2 >= 0)
        {
            writer.WriteAttributeWithNamespace("ExpandedRowCount", null, EnumStringConverter.IntToString(num2 + 1));
        }
        if (num >= 0)
        {
            writer.WriteAttributeWithNamespace("ExpandedColumnCount", null, EnumStringConverter.IntToString(num + 1));
        }
        // The default column's style is written only for an index above 15.
        if (columns.DefaultColumn != null && columns.DefaultColumn.GetStyleIndex() > 15)
        {
            writer.WriteAttributeWithNamespace("StyleID", null, "m" + EnumStringConverter.IntToString(columns.DefaultColumn.GetStyleIndex()));
        }

        // num6 is the first column the default-column filler must not reach: 16383, or 255 with
        // XLS limits, or the default column's own index when it is formatted.
        int num6 = 16383;
        if (limitAsXls)
        {
            num6 = 255;
        }

        Column column = null;
        // A synthetic column at index 0 with the default width is used as filler only when the
        // default column is formatted and does not start at column 0.
        if (columns.DefaultColumn != null && columns.DefaultColumn.Index != 0 && columns.DefaultColumn.IsFormatted())
        {
            num6 = columns.DefaultColumn.Index;
            column = new Column(0, sheet, columns.GetDefaultWidth());
        }
        int num7 = 0;
        for (int z = 0; z < columns.Count; ++z)
        {
            Column column2 = columns.GetColumnByIndex(z);
            int num8 = column2.Index - num7;
            // Fills the gap between num7 and the next stored column with the synthetic column:
            // num7 0, next column at 5 and a large num6 write Index 1 with Span 4, covering
            // columns 0 to 4.
            if (num8 != 0 && column != null && num7 < num6)
            {
                int num9 = num6 > column2.Index ? column2.Index : num6;
                column.SetIndex(num7);
                WriteColumn(writer, sheet, column, num9 - num7 - 1);
                num7 = num9;
            }
            int span = 0;
            // Counts following columns that are contiguous and format-equal: columns 2, 3 and 4
            // with the same format give one Column with Index 3 and Span 2.
            for (int z2 = z + 1; z2 < columns.Count; ++z2)
            {
                Column following = columns.GetColumnByIndex(z2);
                if (following.Index != column2.Index + 1 + span || !column2.HasSameFormat(following))
                {
                    break;
                }
                ++span;
            }
            WriteColumn(writer, sheet, column2, span);
            // Skipping the merged run keeps the loop from writing those columns again, and num7
            // moves to the first column after the run.
            z += span;
            num7 = column2.Index + 1 + span;
        }
    }

    private void WriteStyles(XmlStreamWriter writer)
    {
        writer.WriteStartElement("Styles", null);
        Hashtable hashtable = new Hashtable();
        StyleTable styleTable = worksheets.GetStyleTable();
        int count = styleTable.GetCount();
        for (int i = 0; i < count; ++i)
        {
            Style style = styleTable.GetStyle(i);
            if (style.IsInUse())
            {
                hashtable[i] = null;
                Style parent = style;
                // The parent chain is followed until a ParentIndex of 4095 or 0 or less, or an
                // index already recorded, so shared ancestors are visited only once.
                while (parent.ParentIndex != 4095 && parent.ParentIndex > 0)
                {
                    if (!hashtable.Contains(parent.ParentIndex))
                    {
                        hashtable[parent.ParentIndex] = null;
                        parent = styleTable.GetStyle(parent.ParentIndex);
                        continue;
                    }
                    break;
                }
            }
        }
        ArrayList arrayList = new ArrayList(hashtable.Count);
        IDictionaryEnumerator enumerator = hashtable.GetEnumerator();
        while (enumerator.MoveNext())
        {
            arrayList.Add(enumerator.Key);
        }
        // Sorting makes the output order depend only on the index; the hashtable order would not
        // be stable.
        arrayList.Sort();
        Hashtable usedNames = new Hashtable();
        for (int i = 0; i < arrayList.Count; ++i)
        {
            int num = (int)arrayList[i];
            Style style = styleTable.GetStyle(num);
            if (style.IsInUse())
            {
                Style parentStyle = styleTable.GetStyle(style.ParentIndex);
                // A style equivalent to its parent takes the parent's name if no earlier style
                // took it, otherwise its name is cleared; a differing style keeps its own name
                // unless that name was already taken. Only the first branch records names as
                // taken.
                if (parentStyle.IsEquivalentTo(style))
                {
                    if (!string.IsNullOrEmpty(parentStyle.Name))
                    {
                        if (usedNames[parentStyle.Name] == null)
                        {
                            style.SetName(parentStyle.Name);
                            usedNames[parentStyle.Name] = 0;
                        }
                        else
                        {
                            style.SetName(null);
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(style.Name) && usedNames[style.Name] != null)
                {
                    style.SetName(null);
                }
            }
            this.WriteStyle(style, num, writer);
        }
        writer.WriteFullEndElement();
    }

    private void WriteStyle(Style style, int index, XmlStreamWriter writer)
    {
        writer.WriteStartElement("Style", null);
        string value = ((index != 15) ? ("m" + NumberFormatter.ToInvariantString(index)) : "Default");
        writer.WriteAttributeWithNamespace("ID", null, value);
        int parentIndex = style.ParentIndex;
        bool flag = false;
        // The default style is named Normal only when its font matches the font of style 0.
        if (index == 15)
        {
            Style normalStyle = worksheets.GetStyleTable().GetStyle(0);
            if (style.Font.IsSameFont(normalStyle.Font))
            {
                writer.WriteAttributeWithNamespace("Name", null, "Normal");
            }
        }
        else if (parentIndex != 4095 && parentIndex > 0 && parentIndex != 15)
        {
            flag = true;
            writer.WriteAttributeWithNamespace("Parent", null, "m" + NumberFormatter.ToInvariantString(parentIndex));
        }
        else if (style.Name != null && style.Name.Length != 0)
        {
            writer.WriteAttributeWithNamespace("Name", null, style.Name);
        }
        // The Alignment element is written when alignment is applied or any alignment property
        // differs from General horizontal, Center vertical, no wrap, no indent, no shrink, no
        // rotation and direction 0.
        if (style.IsAlignmentApplied
            || style.HorizontalAlignment != TextAlignmentType.General
            || style.VerticalAlignment != TextAlignmentType.Center
            || style.IsModified(StyleModifyFlag.VerticalAlignment)
            || style.IsTextWrapped
            || style.IndentLevel != 0
            || style.ShrinkToFit
            || style.RotationAngle != 0
            || style.TextDirection != 0)
        {
            writer.WriteStartElement("Alignment", null);
            if (style.HorizontalAlignment != TextAlignmentType.General)
            {
                string text;
                switch (style.HorizontalAlignment)
                {
                    // CenterAcross and Center both write Center; unlisted values write Automatic.
                    case TextAlignmentType.CenterAcross:
                        text = "Center";
                        break;
                    case TextAlignmentType.Fill:
                        text = "Fill";
                        break;
                    case TextAlignmentType.Left:
                        text = "Left";
                        break;
                    case TextAlignmentType.Right:
                        text = "Right";
                        break;
                    case TextAlignmentType.Justify:
                        text = "Justify";
                        break;
                    case TextAlignmentType.Distributed:
                        text = "Distributed";
                        break;
                    case TextAlignmentType.Center:
                        text = "Center";
                        break;
                    default:
                        text = "Automatic";
                        break;
                }
                writer.WriteAttributeWithNamespace("Horizontal", null, text);
            }
            if (style.IsModified(StyleModifyFlag.VerticalAlignment)
                || style.VerticalAlignment != TextAlignmentType.Center)
            {
                string text;
                switch (style.VerticalAlignment)
                {
                    case TextAlignmentType.Center:
                        text = "Center";
                        break;
                    case TextAlignmentType.Top:
                        text = "Top";
                        break;
                    case TextAlignmentType.Bottom:
                        text = "Bottom";
                        break;
                    case TextAlignmentType.Justify:
                        text = "Justify";
                        break;
                    case TextAlignmentType.Distributed:
                        text = "Distributed";
                        break;
                    default:
                        text = "Automatic";
                        break;
                }
                writer.WriteAttributeWithNamespace("Vertical", null, text);
            }
            if (style.IsTextWrapped)
            {
                writer.WriteAttributeWithNamespace("WrapText", null, "1");
            }
            if (style.IndentLevel != 0)
            {
                writer.WriteAttributeWithNamespace("Indent", null, EnumStringConverter.IntToString(style.IndentLevel));
            }
            if (style.ShrinkToFit)
            {
                writer.WriteAttributeWithNamespace("ShrinkToFit", null, "1");
            }
            // A rotation angle of 255 is written as VerticalText; any other non-zero angle as
            // Rotate.
            if (style.RotationAngle == 255)
            {
                writer.WriteAttributeWithNamespace("VerticalText", null, "1");
            }
            else if (style.RotationAngle != 0)
            {
                writer.WriteAttributeWithNamespace("Rotate", null, EnumStringConverter.IntToString(style.RotationAngle));
            }
            switch (style.TextDirection)
            {
                case TextDirectionType.LeftToRight:
                    writer.WriteAttributeWithNamespace("ReadingOrder", null, StringTable.GetString(-301338911));
                    break;
                case TextDirectionType.RightToLeft:
                    writer.WriteAttributeWithNamespace("ReadingOrder", null, "RightToLeft");
                    break;
            }
            writer.WriteFullEndElement();
        }

        // Each of the four edges is written only with a non-zero line style; the diagonals are
        // checked only when the diagonal flags are non-zero, DiagonalUp written as DiagonalLeft
        // and DiagonalDown as DiagonalRight.
        if (HasBorders(style))
        {
            writer.WriteStartElement("Borders", null);
            BorderCollection borders = style.Borders;
            if (borders[BorderType.LeftBorder].LineStyle != 0)
            {
                WriteBorder(borders[BorderType.LeftBorder], writer, "Left");
            }
            if (borders[BorderType.TopBorder].LineStyle != 0)
            {
                WriteBorder(borders[BorderType.TopBorder], writer, "Top");
            }
            if (borders[BorderType.RightBorder].LineStyle != 0)
            {
                WriteBorder(borders[BorderType.RightBorder], writer, "Right");
            }
            if (borders[BorderType.BottomBorder].LineStyle != 0)
            {
                WriteBorder(borders[BorderType.BottomBorder], writer, "Bottom");
            }
            if (borders.GetDiagonalFlags() != 0)
            {
                if (borders[BorderType.DiagonalUp].LineStyle != 0)
                {
                    WriteBorder(borders[BorderType.DiagonalUp], writer, "DiagonalLeft");
                }
                if (borders[BorderType.DiagonalDown].LineStyle != 0)
                {
                    WriteBorder(borders[BorderType.DiagonalDown], writer, "DiagonalRight");
                }
            }
            writer.WriteFullEndElement();
        }
        else if (!string.IsNullOrEmpty(style.Name) | flag)
        {
            if (style.IsBorderApplied)
            {
                writer.WriteStartElement("Borders", null);
                writer.WriteFullEndElement();
            }
        }
        WriteFont(style.Font, writer);

        // Pattern 0 writes no Interior unless the style is named and a particular modified-flag
        // bit is set, which writes an empty one.
        if (style.Pattern != 0)
        {
            WriteInterior(style, writer);
        }
        else
        {
            if (!(string.IsNullOrEmpty(style.Name)))
            {
                if ((style.GetModifiedFlags() & 0x40) != 0)
                {
                    writer.WriteStartElement("Interior", null);
                    writer.WriteFullEndElement();
                }
            }
        }
        // A custom format or a non-zero built-in number writes a NumberFormat; an applied but
        // empty format writes an empty element for named styles and styles with a parent index
        // other than 4095 and -1.
        if (style.Number != 0 || (style.GetCustomFormat() != null && style.GetCustomFormat().Length > 0))
        {
            WriteNumberFormat(style, writer);
        }
        else if (style.IsNumberFormatApplied)
        {
            if (!string.IsNullOrEmpty(style.Name))
            {
                writer.WriteStartElement("NumberFormat", null);
                writer.WriteFullEndElement();
            }
            else if (style.ParentIndex != 4095 && style.ParentIndex != -1)
            {
                writer.WriteStartElement("NumberFormat", null);
                writer.WriteFullEndElement();
            }
        }
        // Protection is written only when applied, always with both Protected and HideFormula as 1
        // or 0.
        if (style.IsProtectionApplied)
        {
            writer.WriteStartElement("Protection", null);
            writer.WriteAttributeWithNamespace("Protected", null, style.IsLocked ? "1" : "0");
            writer.WriteAttributeWithNamespace("HideFormula", null, style.IsFormulaHidden ? "1" : "0");
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private static void WriteNumberFormat(Style style, XmlStreamWriter writer)
    {
        writer.WriteStartElement("NumberFormat", null);
        string value = "General";
        if (style.GetCustomFormat() != null && style.GetCustomFormat().Length > 0)
        {
            value = style.GetCustomFormat();
        }
        else if (style.Number != 0)
        {
            value = style.GetWorksheets().GetWorkbook().Settings.GetNumberFormatTable()
                .GetFormat(style.Number);
            if (value == null)
            {
                value = "General";
            }
        }
        writer.WriteAttributeWithNamespace("Format", null, value);
        writer.WriteFullEndElement();
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private static void WriteInterior(Style style, XmlStreamWriter writer)
    {
        writer.WriteStartElement("Interior", null);
        System.Drawing.Color foregroundColor;
        if (style.Pattern != BackgroundType.Solid)
        {
            foregroundColor = style.ForegroundColor;
            if (!foregroundColor.IsEmpty)
            {
                writer.WriteAttributeWithNamespace("Color", null, HeaderFooterParser.ToColorString(style.ForegroundColor));
            }
            foregroundColor = style.BackgroundColor;
            if (!foregroundColor.IsEmpty)
            {
                writer.WriteAttributeWithNamespace(StringTable.GetString(-300973355), null, HeaderFooterParser.ToColorString(style.BackgroundColor));
            }
        }
        else
        {
            foregroundColor = style.ForegroundColor;
            if (!foregroundColor.IsEmpty)
            {
                writer.WriteAttributeWithNamespace(StringTable.GetString(-300973355), null, HeaderFooterParser.ToColorString(style.ForegroundColor));
            }
        }
        string text = null;
        // Gray6 is written as Gray125 and Gray12 as Gray0625; patterns not listed write no Pattern
        // attribute.
        switch (style.Pattern)
        {
            case BackgroundType.Solid:
                text = "Solid";
                break;
            case BackgroundType.Gray75:
                text = "Gray75";
                break;
            case BackgroundType.Gray50:
                text = "Gray50";
                break;
            case BackgroundType.Gray25:
                text = "Gray25";
                break;
            case BackgroundType.Gray6:
                text = "Gray125";
                break;
            case BackgroundType.Gray12:
                text = "Gray0625";
                break;
            case BackgroundType.HorizontalStripe:
                text = "HorzStripe";
                break;
            case BackgroundType.VerticalStripe:
                text = "VertStripe";
                break;
            case BackgroundType.ReverseDiagonalStripe:
                text = "ReverseDiagStripe";
                break;
            case BackgroundType.DiagonalStripe:
                text = "DiagStripe";
                break;
            case BackgroundType.DiagonalCrosshatch:
                text = "DiagCross";
                break;
            case BackgroundType.ThickDiagonalCrosshatch:
                text = "ThickDiagCross";
                break;
            case BackgroundType.ThinHorizontalStripe:
                text = "ThinHorzStripe";
                break;
            case BackgroundType.ThinVerticalStripe:
                text = "ThinVertStripe";
                break;
            case BackgroundType.ThinReverseDiagonalStripe:
                text = "ThinReverseDiagStripe";
                break;
            case BackgroundType.ThinDiagonalStripe:
                text = "ThinDiagStripe";
                break;
            case BackgroundType.ThinHorizontalCrosshatch:
                text = "ThinHorzCross";
                break;
            case BackgroundType.ThinDiagonalCrosshatch:
                text = "ThinDiagCross";
                break;
        }
        if (text != null)
        {
            writer.WriteAttributeWithNamespace("Pattern", null, text);
        }
        writer.WriteFullEndElement();
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private static void WriteFont(Font font, XmlStreamWriter writer)
    {
        writer.WriteStartElement("Font", null);
        if (font.IsBold)
        {
            writer.WriteAttributeWithNamespace("Bold", null, "1");
        }

        System.Drawing.Color color = font.Color;
        // Empty and black colors write no color attribute.
        if (!color.IsEmpty && font.Color != System.Drawing.Color.Black)
        {
            writer.WriteAttributeWithNamespace(StringTable.GetString(-300973355), null, HeaderFooterParser.ToColorString(font.Color));
        }

        writer.WriteAttributeWithNamespace("FontName", null, font.Name);

        // Size is written as an integer through IntToString.
        writer.WriteAttributeWithNamespace("Size", null, EnumStringConverter.IntToString(font.Size));

        if (font.IsItalic)
        {
            writer.WriteAttributeWithNamespace("Italic", null, "1");
        }
        if (font.IsStrikeout)
        {
            writer.WriteAttributeWithNamespace("StrikeThrough", null, "1");
        }
        string text = null;
        switch (font.Underline)
        {
            case FontUnderlineType.Accounting:
                text = "Accounting";
                break;
            case FontUnderlineType.Double:
                text = "Double";
                break;
            case FontUnderlineType.DoubleAccounting:
                text = "DoubleAccounting";
                break;
            case FontUnderlineType.Single:
                text = "Single";
                break;
        }
        if (text != null)
        {
            writer.WriteAttributeWithNamespace("Underline", null, text);
        }
        // Subscript takes precedence when both subscript and superscript are set.
        if (font.IsSubscript)
        {
            writer.WriteAttributeWithNamespace("VerticalAlign", null, "Subscript");
        }
        else if (font.IsSuperscript)
        {
            writer.WriteAttributeWithNamespace("VerticalAlign", null, "Superscript");
        }
        writer.WriteFullEndElement();
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    private static bool HasBorders(Style style)
    {
        BorderCollection borders = style.Borders;
        return (borders[BorderType.BottomBorder].LineStyle == 0)
            && (borders[BorderType.DiagonalDown].LineStyle == 0)
            && (borders[BorderType.DiagonalUp].LineStyle == 0)
            && (borders[BorderType.LeftBorder].LineStyle == 0)
            && (borders[BorderType.RightBorder].LineStyle == 0)
            && (borders[BorderType.TopBorder].LineStyle == 0)
            ? false : true;
    }

    private static void WriteBorder(Border border, XmlStreamWriter writer, string position)
    {
        writer.WriteStartElement("Border", null);
        writer.WriteAttributeWithNamespace("Position", null, position);
        writer.WriteAttributeWithNamespace(StringTable.GetString(-300973355), null, HeaderFooterParser.ToColorString(border.Color));

        string text;
        double val;
        HeaderFooterParser.GetBorderLineStyle(border.LineStyle, out text, out val);
        writer.WriteAttributeWithNamespace("LineStyle", null, text);

        writer.WriteAttributeWithNamespace("Weight", null, EnumStringConverter.DoubleToString(val));
        writer.WriteFullEndElement();
    }
}
