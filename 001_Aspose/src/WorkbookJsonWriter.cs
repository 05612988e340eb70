/*
 * Builds JSON text for a whole workbook, or for one range of a worksheet, by writing strings
 * straight to a StreamWriter. WriteToStream writes the root object and then walks the workbook's
 * comments, its workbook-scoped defined names, the tables of every sheet and each worksheet in
 * turn. WriteSheet writes one sheet, and WriteRange reuses it for a single range. Every writer
 * receives the stream, a line-break flag and an indent string, and derives the indent for its
 * children through options.cfsw. Enum and style values pass through small ...ToJson helpers that
 * return StringTable.xjd strings and fall back to a default string when nothing matches.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Aspose.Cells;

// Converter from XLSX to JSON.
internal sealed class WorkbookJsonWriter : JsonWriterBase {
    /// <summary>
    /// Workbook being written. It is set by the two-argument constructor or replaced by WriteRange
    /// with the range's own workbook. It is read for worksheets, names, comments, the calculation
    /// mode and the default style.
    /// </summary>
    private Workbook workbook;
    /// <summary>
    /// Save options supply the starting indent (cfsj or Indent) and, through cfsw, the indent of
    /// each nested level. Every writing method reads them, so they must be set before any write.
    /// </summary>
    private JsonSaveOptions options;

    /// <summary>
    /// Creates a writer with workbook and options left null.
    /// </summary>
    internal WorkbookJsonWriter() {
    }

    /// <summary>
    /// Keeps the caller's workbook and options references. Nothing is read from them until a write
    /// method runs.
    /// </summary>
    internal WorkbookJsonWriter(Workbook workbook, JsonSaveOptions options) {
        this.workbook = workbook;
        this.options = options;
    }

    // Saves the workbook to the stream (UTF-8 encoded).
    internal void WriteToStream(Stream stream) {
        // Top-level indent. When it is null or empty, flag below is false, and that value is
        // passed down as boolWriteReturn to every nested writer, so the whole document is written
        // without line breaks.
        string indent = options.cfsj;
        bool flag = !string.IsNullOrEmpty(indent);
        // Wraps the caller's stream with UTF-8 encoding. Encoding.UTF8 carries a byte order mark
        // preamble, which the writer may place ahead of the JSON.
        StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8);
        // Indent for the properties of the root object. Each nesting level gets its indent by
        // passing its parent's indent to options.cfsw, so an indent is always computed from the
        // enclosing block and is never stored in a field.
        string innerIndent = options.cfsw(indent);
        // Root
        streamWriter.Write(StringTable.xjd(-301353930));
        JsonWriterBase.byfr(StringTable.xjd(-301365881), false, StringTable.xjd(-301360394), true, innerIndent, true, flag, streamWriter);
        // The four-argument byfr overload starts a following property at innerIndent. The key text
        // for the nested object comes from the next Write.
        JsonWriterBase.byfr(true, flag, innerIndent, streamWriter);
        streamWriter.Write(StringTable.xjd(-301360447));
        // The nested object's properties sit one level below the root's, so their indent is
        // derived from innerIndent rather than from indent.
        string innerIndent2 = options.cfsw(innerIndent);
        JsonWriterBase.byfr(StringTable.xjd(-301365881), false, StringTable.xjd(-301360599), true, innerIndent2, false, flag, streamWriter);
        // CalculationModeToJson picks this value from the workbook's formula settings.
        JsonWriterBase.byfr(StringTable.xjd(-301360618), false, CalculationModeToJson(), true, innerIndent2, true, flag, streamWriter);
        // The nested object's closing line is prefixed with innerIndent so it lines up with its
        // key. Every object in this class closes the same way: a newline only when line breaks are
        // on, then the indent and the close string.
        if (flag) {
            streamWriter.WriteLine();
        }
        streamWriter.Write(innerIndent + StringTable.xjd(-301353898));
        // All worksheets' comments go under a single key. WriteAllComments writes nothing at all,
        // not even the key, when no worksheet has a comment.
        WriteAllComments(streamWriter, flag, innerIndent);
        JsonWriterBase.byfr(true, flag, innerIndent, streamWriter);
        streamWriter.Write(StringTable.xjd(-301360514));
        // Workbook defined names
        string innerIndent3 = options.cfsw(innerIndent);
        int num = 0;
        for (int i = 0; i < workbook.Worksheets.Names.Count; i++) {
            Name name = workbook.Worksheets.Names[i];
            // SheetIndex 0 selects workbook-scoped names. WriteSheet picks up the others, matching
            // SheetIndex to the zero-based sheet position plus one.
            if (name.SheetIndex == 0) {
                // Note: Workbook level names only!
                // Worksheet level names are exported within a worksheet
                WriteDefinedName(name, StringTable.xjd(-301360532), streamWriter, num != 0, flag, innerIndent3);
                num++;
            }
        }
        // A newline goes before the closing bracket only when at least one entry was written and
        // formatting is on, so an empty array stays on one line. The non-short-circuit & gives the
        // same result as && for these two booleans.
        if (num != 0 & flag) {
            streamWriter.WriteLine();
        }
        streamWriter.Write(StringTable.xjd(-301353972));
        // Tables of all worksheets
        JsonWriterBase.byfr(true, flag, innerIndent, streamWriter);
        // The tables of every worksheet form one array at root level. num2 counts across all
        // sheets and only drives the separators.
        streamWriter.Write(StringTable.xjd(-301366094));
        string innerIndent4 = options.cfsw(innerIndent);
        int num2 = 0;
        for (int j = 0; j < workbook.Worksheets.Count; j++) {
            Worksheet worksheet = workbook.Worksheets[j];
            // num3 restarts at zero on each sheet and becomes the table's id number. The first
            // table on every sheet is therefore written with FormatId(2, 0).
            int num3 = 0;
            foreach (Aspose.Cells.Tables.ListObject listObject in worksheet.ListObjects) {
                WriteTable(worksheet, listObject, num3, streamWriter, num2 != 0, flag, innerIndent4);
                num2++;
                num3++;
            }
        }
        if (num2 != 0 & flag) {
            streamWriter.WriteLine();
        }
        streamWriter.Write(StringTable.xjd(-301353972));
        // Worksheets list
        JsonWriterBase.byfr(true, flag, innerIndent, streamWriter);
        streamWriter.Write(StringTable.xjd(-301360559));
        string innerIndent5 = options.cfsw(innerIndent);
        for (int k = 0; k < workbook.Worksheets.Count; k++) {
            // A null range makes WriteSheet write the full sheet object. false for sheets selects
            // the plain object opener, and k != 0 is the separator flag for the array.
            WriteSheet(workbook.Worksheets[k], null, streamWriter, k != 0, flag, innerIndent5, false);
        }
        if (workbook.Worksheets.Count != 0 & flag) {
            streamWriter.WriteLine();
        }
        streamWriter.Write(StringTable.xjd(-301353972));
        if (flag) {
            streamWriter.WriteLine();
        }
        // Closes the root object at the top-level indent. With an empty indent this writes only
        // the close string.
        streamWriter.Write(indent + StringTable.xjd(-301353898));
        if (flag) {
            streamWriter.WriteLine();
        }
        // Pushes the buffered text into the stream. The StreamWriter is not disposed here, so the
        // caller's stream is left open.
        streamWriter.Flush();
    }

    // Converter from XLSX range to JSON.
    internal void WriteRange(Range range, StreamWriter stream) {
        // Takes the workbook from the range's worksheet. Sheet-position lookups, sheet-scoped
        // names and the default style then come from the workbook that owns the range.
        workbook = range.Worksheet.Workbook;
        // A new Hashtable replaces the inherited byfq field before each range is written.
        byfq = new Hashtable();
        // options.Indent serves both as the pretty-printing switch and as the outer indent. With a
        // non-null range, WriteSheet skips the leading separator call, so the range object stands
        // alone.
        WriteSheet(range.Worksheet, range, stream, false, !string.IsNullOrEmpty(options.Indent), options.Indent, false);
        // Flushes the caller's writer but leaves it open, so the caller can write more output
        // after the range.
        stream.Flush();
    }

    /// <summary>
    /// Joins table strings with the two numbers, each formatted by NumberFormatter.aped. Callers
    /// pass a group number as row: 1 for sheets, 2 for tables, 3 for charts and 4 for conditional
    /// formats. The position within that group goes in col, so a sheet's second chart gets
    /// FormatId(3, 1).
    /// </summary>
    private static string FormatId(int row, int col) {
        return StringTable.xjd(-301360198) + NumberFormatter.aped(row, StringTable.xjd(-301360214)) + StringTable.xjd(-301360223) + NumberFormatter.aped(col, StringTable.xjd(-301360233));
    }

    // Converts a name to JSON name.
    private static string QuoteSheetName(string name) {
        // Scans for any character that is not a letter, digit or underscore. "Sheet_1" has none
        // and comes back unchanged. "Q1 Data" has a space, so it is wrapped in the same table
        // string on both sides, and each copy of that string already inside the name is replaced
        // by another table string.
        bool flag = false;
        for (int i = 0; i < name.Length; i++) {
            char c = name[i];
            if (!char.IsLetterOrDigit(c) && c != '_') {
                flag = true;
                break;
            }
        }
        if (!flag) {
            return name;
        }
        return StringTable.xjd(-301356183) + name.Replace(StringTable.xjd(-301356183), StringTable.xjd(-301360243)) + StringTable.xjd(-301356183);
    }

    // Converts Color to JSON value.
    private static string ColorToJson(System.Drawing.Color c) {
        // Prefixes the text from EnumStringConverter.adba with a fixed table string. Border, fill,
        // font, sort-key and color-filter colors are all formatted here.
        return StringTable.xjd(-301351107) + EnumStringConverter.adba(c);
    }

    // Converts Style to JSON bg color.
    private static string BackgroundColorToJson(Style c) {
        // A null style or a None pattern gives the no-fill string, so a fill color on an unfilled
        // style is never written. Otherwise the value comes from the style's ForegroundColor, not
        // from BackgroundColor.
        if (c == null || c.Pattern == BackgroundType.None) {
            return StringTable.xjd(-301360252);
        }
        return ColorToJson(c.ForegroundColor);
    }

    // Converts Font to JSON font color.
    private static string FontColorToJson(Font c) {
        // A null font and an automatic color, plain or indexed, both return the same default
        // string. Conditional styles without a font therefore still produce a color value.
        if (c == null) {
            return StringTable.xjd(-301360138);
        }
        ColorType colorType = c.cetw().bfau();
        if (colorType == ColorType.Automatic || colorType == ColorType.AutomaticIndex) {
            return StringTable.xjd(-301360138);
        }
        return ColorToJson(c.Color);
    }

    private string CalculationModeToJson() {
        // AutomaticExceptTable and Manual each get their own string. Every other mode falls to the
        // default string.
        switch (workbook.Settings.FormulaSettings.CalculationMode) {
            case CalcModeType.AutomaticExceptTable:
                return StringTable.xjd(-301360173);
            case CalcModeType.Manual:
                return StringTable.xjd(-301360160);
            default:
                return StringTable.xjd(-301360328);
        }
    }

    private static string HorizontalAlignmentToJson(TextAlignmentType c) {
        // Null or empty text gives the default, and one specific value is swapped for another
        // table string. Anything else comes back with its first character uppercased by invariant
        // rules, so a value "abc" would become "Abc".
        string value = EnumStringConverter.FormatTextAlignment(c);
        if (string.IsNullOrEmpty(value)) {
            return StringTable.xjd(-301360344);
        }

        if (value == StringTable.xjd(-301360358)) {
            return StringTable.xjd(-301360381);
        }

        return char.ToUpperInvariant(value[0]).ToString() + value.Substring(1);
    }

    private static string VerticalAlignmentToJson(TextAlignmentType c) {
        // Same scheme as the horizontal case without the special value: empty text maps to a
        // default, and anything else gets an uppercased first character.
        string value = EnumStringConverter.FormatVerticalAlignment(c);
        if (string.IsNullOrEmpty(value)) {
            return StringTable.xjd(-301360273);
        }

        return char.ToUpperInvariant(value[0]).ToString() + value.Substring(1);
    }

    private static string UnderlineToJson(FontUnderlineType c) {
        // Two source spellings map to each of two outputs. Any other underline type falls to the
        // default string.
        string value = EnumStringConverter.FormatFontUnderline(c);
        if (value == StringTable.xjd(-301365076) || value == StringTable.xjd(-301360294)) {
            return StringTable.xjd(-301360972);
        }
        if (value == StringTable.xjd(-301365089) || value == StringTable.xjd(-301360317)) {
            return StringTable.xjd(-301360985);
        }
        return StringTable.xjd(-301366022);
    }

    // Gets the JSON border type and line names for a border line style.
    private static string[] BorderLineStyleToJson(string value) {
        // Returns a two-element array: index 0 is the border type string and index 1 the line
        // string, which WriteBorder writes under separate keys. Inputs are compared in order, and
        // unmatched text gets the fallback pair at the end.
        if (value == StringTable.xjd(-301361006)) {
            return new string[] { StringTable.xjd(-301361063), StringTable.xjd(-301361080) };
        }
        if (value == StringTable.xjd(-301361009)) {
            return new string[] { StringTable.xjd(-301361063), StringTable.xjd(-301360711) };
        }
        if (value == StringTable.xjd(-301361020)) {
            return new string[] { StringTable.xjd(-301361063), StringTable.xjd(-301360714) };
        }
        if (value == StringTable.xjd(-301360931)) {
            return new string[] { StringTable.xjd(-301361063), StringTable.xjd(-301360735) };
        }
        if (value == StringTable.xjd(-301360905)) {
            return new string[] { StringTable.xjd(-301360739), StringTable.xjd(-301360711) };
        }
        if (value == StringTable.xjd(-301360926)) {
            return new string[] { StringTable.xjd(-301360757), StringTable.xjd(-301360711) };
        }
        if (value == StringTable.xjd(-301360951)) {
            return new string[] { StringTable.xjd(-301360768), StringTable.xjd(-301360711) };
        }
        if (value == StringTable.xjd(-301361093)) {
            return new string[] { StringTable.xjd(-301360654), StringTable.xjd(-301360711) };
        }
        if (value == StringTable.xjd(-301361110)) {
            return new string[] { StringTable.xjd(-301360757), StringTable.xjd(-301360714) };
        }
        if (value == StringTable.xjd(-301361140)) {
            return new string[] { StringTable.xjd(-301360768), StringTable.xjd(-301360714) };
        }
        if (value == StringTable.xjd(-301361040)) {
            return new string[] { StringTable.xjd(-301360654), StringTable.xjd(-301360714) };
        }
        if (value == StringTable.xjd(-301361121)) {
            return new string[] { StringTable.xjd(-301360671), StringTable.xjd(-301360714) };
        }
        if (value == StringTable.xjd(-301365089)) {
            return new string[] { StringTable.xjd(-301360985), StringTable.xjd(-301360735) };
        }
        // Fallback pair for any unlisted line style. WriteBorder calls this method only when the
        // line style is not None.
        return new string[] { StringTable.xjd(-301366022), StringTable.xjd(-301360711) };
    }

    // Gets the border object from style.
    private static Border FindBorder(Style style, BorderType borderType) {
        // If any level is missing (the style, its Borders, or the cbii collection), the method
        // returns null. WriteBorder treats that null like a border with no line.
        if (style == null || style.Borders == null || style.Borders.cbii == null) {
            return null;
        }

        // Linear search that returns the first non-null entry whose cbie() equals the requested
        // type. Any later entry of the same type is never reached.
        foreach (Border border in style.Borders.cbii) {
            if (border != null && border.cbie() == borderType) {
                return border;
            }
        }

        return null;
    }

    private static string CellValueToJson(Cell c) {
        // Booleans and numbers are written bare, numbers through NumberFormatter.apeg. Dates,
        // errors and strings are escaped by JsonWriter.EscapeString. Any other type, such as an
        // empty cell, gives a fixed table string.
        switch (c.Type) {
            case CellValueType.IsBool:
                if (!c.BoolValue) {
                    return StringTable.xjd(-301353503);
                }
                return StringTable.xjd(-301353507);
            case CellValueType.IsNumeric:
                return NumberFormatter.apeg(c.DoubleValue);
            case CellValueType.IsDateTime:
                // Dates are formatted with a fixed format string from the table and then escaped,
                // so they always appear as text, never as numbers.
                return JsonWriter.EscapeString(c.DateTimeValue.ToString(StringTable.xjd(-301360682)));
            case CellValueType.IsError:
                return JsonWriter.EscapeString(c.StringValue);
            case CellValueType.IsString:
                return JsonWriter.EscapeString(c.StringValue);
            default:
                return StringTable.xjd(-301352354);
        }
    }

    private static string CellToJson(Cell c, int valueType) {
        // valueType picks which facet of the cell is written. 1 is StringValue; 2 and 3 are the
        // formula, with identical output; 4 is the R1C1 formula; 5 is the custom style name; 6 is
        // a type label; 0 or any other number is the raw value. For 2, 3 and 4, a cell without a
        // formula falls back to its value.
        switch (valueType) {
            case 1:
                return JsonWriter.EscapeString(c.StringValue);
            case 2:
            case 3:
                if (c.IsFormula) {
                    return JsonWriter.EscapeString(c.Formula);
                }

                return CellValueToJson(c);
            case 4:
                if (c.IsFormula) {
                    return JsonWriter.EscapeString(c.R1C1Formula);
                }

                return CellValueToJson(c);
            case 5: {
                    string customStyleName = null;
                    // Only cells with a custom style are asked for cbkn(). A missing style and an
                    // empty InvariantCustom both yield the default string, so every cell still
                    // gets a name.
                    if (c.HasCustomStyle) {
                        Style style = c.cbkn();
                        if (style != null) {
                            customStyleName = style.InvariantCustom;
                        }
                    }

                    if (string.IsNullOrEmpty(customStyleName)) {
                        customStyleName = StringTable.xjd(-301360344);
                    }

                    return JsonWriter.EscapeString(customStyleName);
                }
            case 6:
                // Only five value types are labelled. Date-time and string cells share one label,
                // and anything else, such as an empty cell, gets the fallback label.
                switch (c.Type) {
                    case CellValueType.IsBool:
                        return StringTable.xjd(-301360836);
                    case CellValueType.IsNumeric:
                        return StringTable.xjd(-301360852);
                    case CellValueType.IsDateTime:
                        return StringTable.xjd(-301360867);
                    case CellValueType.IsError:
                        return StringTable.xjd(-301360882);
                    case CellValueType.IsString:
                        return StringTable.xjd(-301360867);
                    default:
                        return StringTable.xjd(-301360776);
                }
            default:
                return CellValueToJson(c);
        }
    }

    // Converts a row part to JSON value list.
    private static string RowValuesToJson(Worksheet worksheet, int row, int startCol, int endCol, int valueType) {
        // Builds one JSON array for a single row across inclusive columns. Columns 2 to 4 give
        // three elements separated by commas, with no trailing comma. An end column below the
        // start column yields [].
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append('[');
        for (int i = startCol; i <= endCol; i++) {
            if (i != startCol) {
                stringBuilder.Append(',');
            }

            stringBuilder.Append(CellToJson(worksheet.Cells[row, i], valueType));
        }

        stringBuilder.Append(']');
        return stringBuilder.ToString();
    }

    // Saves the cells of a range as a matrix of values.
    private void WriteCellMatrix(StreamWriter stream, string elementName, Worksheet sheet, int startRow, int startCol, int endRow, int endCol, int valueType, bool boolWriteReturn, string innerIndent) {
        // Opens the property at innerIndent with true in the separator slot, so the caller must
        // already have written an earlier property in the same object.
        JsonWriterBase.byfr(true, boolWriteReturn, innerIndent, stream);
        stream.Write(StringTable.xjd(-301352431) + elementName + StringTable.xjd(-301360790));
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append('[');
        // Rows and columns are inclusive. Rows 2..3 with columns 0..1 give [[A,B],[C,D]]: one
        // inner array per row, all on one line whatever boolWriteReturn says.
        for (int i = startRow; i <= endRow; i++) {
            if (i != startRow) {
                stringBuilder.Append(',');
            }

            stringBuilder.Append('[');
            for (int j = startCol; j <= endCol; j++) {
                if (j != startCol) {
                    stringBuilder.Append(',');
                }

                stringBuilder.Append(CellToJson(sheet.Cells[i, j], valueType));
            }

            stringBuilder.Append(']');
        }

        stringBuilder.Append(']');
        stream.Write(stringBuilder.ToString());
    }

    // Gets column width for the specified index from a worksheet.
    private double GetColumnWidth(Worksheet sheet, int colIndex) {
        // Searches the sheet's stored columns for the index. The matching column's ccvl() value is
        // converted with UnitConverter3.EmuToPixelsInt at CellsHelper.DPI.
        foreach (Column column in sheet.Cells.Columns) {
            if (column.Index == colIndex) {
                return UnitConverter3.EmuToPixelsInt((double)column.ccvl(), CellsHelper.DPI);
            }
        }

        // A column with no stored entry reports the fixed 48.0 instead of a value computed from
        // the sheet.
        return 48.0;
    }

    // Saves a Border info
    private void WriteBorder(string type, Border border, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string innerIndent) {
        // Each border is its own object. The caller chooses the side name in type, and
        // boolInserted controls the separator before the object.
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, innerIndent, stream);
        stream.Write(StringTable.xjd(-301353930));
        string innerIndent2 = options.cfsw(innerIndent);
        // Defaults written when the border is absent or has no line: the default color, the
        // default type, the default line, and the tint placeholder.
        string value4 = StringTable.xjd(-301360138);
        string value2 = StringTable.xjd(-301366022);
        string value3 = StringTable.xjd(-301360711);
        string value5 = StringTable.xjd(-301355666);
        // Only a present border with a line replaces the defaults. The tint changes only when a
        // theme color exists; otherwise the placeholder string stays.
        if (border != null && border.LineStyle != CellBorderType.None) {
            string[] array = BorderLineStyleToJson(EnumStringConverter.adaz(border.LineStyle));
            value2 = array[0];
            value3 = array[1];
            value4 = ColorToJson(border.Color);
            if (border.ThemeColor != null) {
                value5 = NumberFormatter.apeg(border.ThemeColor.Tint);
            }
        }

        // Color comes first, so it alone takes false as its separator flag. The tint later goes
        // out with false in the fourth argument, the slot used throughout for numbers and
        // booleans.
        JsonWriterBase.byfr(StringTable.xjd(-301364703), false, value4, true, innerIndent2, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301360793), false, type, true, innerIndent2, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364681), false, value2, true, innerIndent2, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301360811), false, value3, true, innerIndent2, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301365226), false, value5, false, innerIndent2, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(innerIndent + StringTable.xjd(-301353898));
    }

    // Saves Col and Row styles
    private void WriteRangeStyle(Style style, double colWidth, double rowHeight, bool isCol, StreamWriter stream, bool boolWriteReturn, string outerInnerIndent) {
        // Writes one style object: width, alignment and layout flags, an eight-entry border array,
        // a fill block, a font block, and a final block holding chzh() and IsLocked. style is
        // dereferenced with no null check, so callers must pass a real style.
        JsonWriterBase.byfr(true, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301360826));
        string text = options.cfsw(outerInnerIndent);
        // Width comes first and is the only property in this block written with false as its
        // separator flag.
        JsonWriterBase.byfr(StringTable.xjd(-301363762), false, NumberFormatter.apeg(colWidth), false, text, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301359445), false, HorizontalAlignmentToJson(style.HorizontalAlignment), true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301363821), false, NumberFormatter.apeg(rowHeight), false, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301359465), false, VerticalAlignmentToJson(style.VerticalAlignment), true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364310), false, style.IsTextWrapped ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, text, true, boolWriteReturn, stream);
        // This flag is always written with the same fixed string, whatever the style holds.
        JsonWriterBase.byfr(StringTable.xjd(-301359363), false, StringTable.xjd(-301353503), false, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301359390), false, NumberFormatter.aped(style.IndentLevel), false, text, true, boolWriteReturn, stream);
        // A stored chyj of 255 is written as 180. Every other value is written as it is, so 45
        // stays 45.
        JsonWriterBase.byfr(StringTable.xjd(-301359402), false, NumberFormatter.aped((style.chyj == 255) ? 180 : style.chyj), false, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364342), false, style.ShrinkToFit ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301359554), false, isCol ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
        stream.Write(StringTable.xjd(-301359580));
        string text2 = options.cfsw(text);
        int num = 0;
        // num runs through the eight calls, so only the first border is written without a
        // separator. The output order is top, bottom, left, right, two fixed entries, diagonal
        // down, diagonal up.
        num = WriteBorderOfType(style, BorderType.TopBorder, StringTable.xjd(-301359608), stream, num, boolWriteReturn, text2);
        num = WriteBorderOfType(style, BorderType.BottomBorder, StringTable.xjd(-301359494), stream, num, boolWriteReturn, text2);
        num = WriteBorderOfType(style, BorderType.LeftBorder, StringTable.xjd(-301359511), stream, num, boolWriteReturn, text2);
        num = WriteBorderOfType(style, BorderType.RightBorder, StringTable.xjd(-301359526), stream, num, boolWriteReturn, text2);
        // These two entries pass a null style, so WriteBorder always writes them with its
        // defaults.
        num = WriteBorderOfType(null, BorderType.None, StringTable.xjd(-301359542), stream, num, boolWriteReturn, text2);
        num = WriteBorderOfType(null, BorderType.None, StringTable.xjd(-301359171), stream, num, boolWriteReturn, text2);
        num = WriteBorderOfType(style, BorderType.DiagonalDown, StringTable.xjd(-301359194), stream, num, boolWriteReturn, text2);
        num = WriteBorderOfType(style, BorderType.DiagonalUp, StringTable.xjd(-301359221), stream, num, boolWriteReturn, text2);
        // num is 8 here in every case, so with line breaks on, a newline always comes before the
        // closing bracket.
        if (num != 0 & boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(StringTable.xjd(-301353972));
        JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
        stream.Write(StringTable.xjd(-301359110));
        string innerIndent2 = options.cfsw(text);
        // Fill block: the color from BackgroundColorToJson, the pattern name, the background
        // color, and then two theme tints. Each tint is replaced by the placeholder string when
        // its theme color is null.
        JsonWriterBase.byfr(StringTable.xjd(-301364703), false, BackgroundColorToJson(style), true, innerIndent2, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301359127), false, PatternToJson(style.Pattern), true, innerIndent2, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364740), false, ColorToJson(style.BackgroundColor), true, innerIndent2, true, boolWriteReturn, stream);
        string value = (style.ForegroundThemeColor == null) ? StringTable.xjd(-301355666) : NumberFormatter.apeg(style.ForegroundThemeColor.Tint);
        string value2 = (style.BackgroundThemeColor == null) ? StringTable.xjd(-301355666) : NumberFormatter.apeg(style.BackgroundThemeColor.Tint);
        JsonWriterBase.byfr(StringTable.xjd(-301365226), false, value, false, innerIndent2, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301365127), false, value2, false, innerIndent2, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(text + StringTable.xjd(-301353898));
        JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
        stream.Write(StringTable.xjd(-301364255));
        string innerIndent3 = options.cfsw(text);
        // style.Font is read here without a null check, unlike in WriteStyleFont. Flags are
        // written as the table's boolean strings, and the underline goes through UnderlineToJson.
        Font font = style.Font;
        JsonWriterBase.byfr(StringTable.xjd(-301364272), false, font.IsBold ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364703), false, FontColorToJson(font), true, innerIndent3, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364285), false, font.IsItalic ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353906), false, font.Name, true, innerIndent3, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364374), false, NumberFormatter.apeg(font.DoubleSize), false, innerIndent3, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364420), false, UnderlineToJson(font.Underline), true, innerIndent3, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301359143), false, font.IsStrikeout ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(text + StringTable.xjd(-301353898));
        JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
        // The last block holds chzh() and IsLocked as booleans. The style object then closes at
        // outerInnerIndent.
        stream.Write(StringTable.xjd(-301353623));
        string innerIndent4 = options.cfsw(text);
        JsonWriterBase.byfr(StringTable.xjd(-301359165), false, style.chzh() ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent4, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353661), false, style.IsLocked ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent4, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(text + StringTable.xjd(-301353898));
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    private int WriteBorderOfType(Style style, BorderType borderType, string typeName, StreamWriter stream, int count, bool boolWriteReturn, string outerInnerIndent) {
        // A null style skips the lookup and passes null, which makes WriteBorder use its defaults.
        Border border = style == null ? null : FindBorder(style, borderType);
        WriteBorder(typeName, border, stream, count != 0, boolWriteReturn, outerInnerIndent);
        // Returns the incremented count, so the calls can be chained and only the first one gets
        // false as its separator flag.
        return count + 1;
    }

    // Converts a Background type to JSON name.
    private string PatternToJson(BackgroundType bgType) {
        // Maps the text from EnumStringConverter.adaz to an output name. Several source names
        // share one output. Empty text, one specific value and anything unmatched all give the
        // default.
        string value = EnumStringConverter.adaz(bgType);
        if (string.IsNullOrEmpty(value)) {
            return StringTable.xjd(-301366022);
        }
        if (value == StringTable.xjd(-301365065)) {
            return StringTable.xjd(-301366022);
        }
        if (value == StringTable.xjd(-301364864)) {
            return StringTable.xjd(-301359684);
        }
        if (value == StringTable.xjd(-301359307)) {
            return StringTable.xjd(-301359704);
        }
        if (value == StringTable.xjd(-301359328)) {
            return StringTable.xjd(-301359717);
        }
        if (value == StringTable.xjd(-301359341)) {
            return StringTable.xjd(-301359722);
        }
        if (value == StringTable.xjd(-301359244)) {
            return StringTable.xjd(-301359743);
        }
        if (value == StringTable.xjd(-301359967)) {
            return StringTable.xjd(-301359619);
        }
        if (value == StringTable.xjd(-301364521)) {
            return StringTable.xjd(-301359640);
        }
        if (value == StringTable.xjd(-301364538)) {
            return StringTable.xjd(-301359649);
        }
        if (value == StringTable.xjd(-301359987)) {
            return StringTable.xjd(-301359672);
        }
        if (value == StringTable.xjd(-301359881)) {
            return StringTable.xjd(-301359822);
        }
        if (value == StringTable.xjd(-301359909)) {
            return StringTable.xjd(-301359834);
        }
        if (value == StringTable.xjd(-301359981)) {
            return StringTable.xjd(-301359853);
        }
        if (value == StringTable.xjd(-301359925)) {
            return StringTable.xjd(-301359862);
        }
        if (value == StringTable.xjd(-301360069)) {
            return StringTable.xjd(-301359865);
        }
        if (value == StringTable.xjd(-301360126)) {
            return StringTable.xjd(-301359640);
        }
        if (value == StringTable.xjd(-301360088)) {
            return StringTable.xjd(-301359649);
        }
        if (value == StringTable.xjd(-301359259)) {
            return StringTable.xjd(-301359834);
        }
        if (value == StringTable.xjd(-301359346)) {
            return StringTable.xjd(-301359853);
        }
        if (value == StringTable.xjd(-301359274)) {
            return StringTable.xjd(-301359862);
        }
        if (value == StringTable.xjd(-301360040)) {
            return StringTable.xjd(-301359865);
        }
        if (value == StringTable.xjd(-301360011)) {
            return StringTable.xjd(-301359672);
        }
        if (value == StringTable.xjd(-301360099)) {
            return StringTable.xjd(-301359822);
        }
        if (value == StringTable.xjd(-301359289)) {
            return StringTable.xjd(-301359759);
        }
        if (value == StringTable.xjd(-301359239)) {
            return StringTable.xjd(-301359775);
        }
        if (value == StringTable.xjd(-301359952)) {
            return StringTable.xjd(-301359862);
        }
        if (value == StringTable.xjd(-301360050)) {
            return StringTable.xjd(-301359789);
        }
        return StringTable.xjd(-301366022);
    }

    private bool IsStandardRowHeight(Worksheet sheet, int rowIndex) {
        // Compares the row height to the sheet's standard height with a 0.001 tolerance. Against a
        // standard of 15, a height of 15.0004 counts as standard and 15.002 does not.
        return Math.Abs(sheet.Cells.Rows[rowIndex].Height - sheet.Cells.StandardHeight) < 0.001;
    }

    // Saves cell comments.
    private void WriteAllComments(StreamWriter stream, bool boolWriteReturn, string innerCellRanges) {
        // flag records whether any comment has been written. The key and opening are written just
        // before the first comment, so a workbook without comments produces no key at all.
        bool flag = false;
        string innerIndent = options.cfsw(innerCellRanges);
        foreach (Worksheet worksheet in workbook.Worksheets) {
            foreach (Comment comment in worksheet.Comments) {
                if (!flag) {
                    JsonWriterBase.byfr(true, boolWriteReturn, innerCellRanges, stream);
                    stream.Write(StringTable.xjd(-301359806));
                }
                else {
                    // Later comments get a bare comma here. That is why WriteComment always passes
                    // false as its separator flag.
                    stream.Write(',');
                }

                WriteComment(comment, stream, boolWriteReturn, innerIndent);
                flag = true;
            }
        }

        // The array is closed only if it was opened; otherwise nothing has been written for
        // comments.
        if (flag) {
            if (boolWriteReturn) {
                stream.WriteLine();
            }

            stream.Write(StringTable.xjd(-301353972));
        }
    }

    internal void WriteComment(Comment comment, StreamWriter stream, bool boolWriteReturn, string outerInnerCellRanges) {
        // Passing false avoids a second separator, because WriteAllComments has already written
        // the comma.
        JsonWriterBase.byfr(false, boolWriteReturn, outerInnerCellRanges, stream);
        stream.Write(StringTable.xjd(-301353930));
        string text = options.cfsw(outerInnerCellRanges);
        // The id is comment.ccwl. The note falls back to an empty string when null, and the third
        // property always holds the same fixed string.
        JsonWriterBase.byfr(StringTable.xjd(-301365881), false, comment.ccwl, true, text, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301362507), false, comment.Note ?? string.Empty, true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301362523), false, StringTable.xjd(-301362551), true, text, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerCellRanges + StringTable.xjd(-301353898));
    }

    // Saves defined name.
    private void WriteDefinedName(Name name, string elementName, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string outerInnerIndent) {
        // elementName is written under its own key. WriteToStream passes a fixed table string for
        // workbook names, and WriteSheet passes the sheet's name.
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301353930));
        string text = options.cfsw(outerInnerIndent);
        // The comment is the first property, and a null comment is written as an empty string.
        JsonWriterBase.byfr(StringTable.xjd(-301362555), false, name.Comment ?? string.Empty, true, text, false, boolWriteReturn, stream);
        // The id is the name text's GetHashCode reinterpreted as uint. A hash of -1 becomes
        // 4294967295, so the id never carries a minus sign.
        JsonWriterBase.byfr(StringTable.xjd(-301365881), false, ((uint)name.Text.GetHashCode()).ToString(), true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353906), false, name.Text, true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353574), false, elementName, true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353694), false, StringTable.xjd(-301362443), true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353699), false, name.RefersTo, true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301362464), false, name.IsVisible ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, text, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    // Saves worksheet protection info.
    private void WriteProtection(Worksheet worksheet, StreamWriter stream, bool boolWriteReturn, string innerIndent) {
        // Writes the password flag first. A nested object of Allow flags follows only when a
        // password protects the sheet; otherwise a single fixed string is written in its place.
        JsonWriterBase.byfr(true, boolWriteReturn, innerIndent, stream);
        stream.Write(StringTable.xjd(-301353623));
        string innerIndent2 = options.cfsw(innerIndent);
        Protection protection = worksheet.Protection;
        JsonWriterBase.byfr(StringTable.xjd(-301362480), false, protection.IsProtectedWithPassword ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent2, false, boolWriteReturn, stream);
        // Starts the second property at innerIndent2 with true as its separator flag. Its content
        // depends on the password check below.
        JsonWriterBase.byfr(true, boolWriteReturn, innerIndent2, stream);
        if (protection.IsProtectedWithPassword) {
            stream.Write(StringTable.xjd(-301362490));
            string innerIndent3 = options.cfsw(innerIndent2);
            JsonWriterBase.byfr(StringTable.xjd(-301362646), false, protection.AllowFiltering ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, false, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362670), false, protection.AllowDeletingColumn ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362561), false, protection.AllowDeletingRow ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362585), false, protection.AllowFormattingCell ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362610), false, protection.AllowFormattingColumn ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362261), false, protection.AllowFormattingRow ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362285), false, protection.AllowInsertingColumn ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362184), false, protection.AllowInsertingHyperlink ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362214), false, protection.AllowInsertingRow ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362238), false, protection.AllowUsingPivotTable ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362391), false, protection.AllowSorting ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent3, true, boolWriteReturn, stream);
            if (boolWriteReturn) {
                stream.WriteLine();
            }

            stream.Write(innerIndent2 + StringTable.xjd(-301353898));
        }
        else {
            // Sheets without password protection get one fixed string instead of the nested
            // permissions object.
            stream.Write(StringTable.xjd(-301362401));
        }

        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(innerIndent + StringTable.xjd(-301353898));
    }

    // Saves ListObject info
    internal void WriteTable(Worksheet sheet, Aspose.Cells.Tables.ListObject listObject, int lsIndex, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string outerInnerIndent) {
        // Writes a table object: id, name, cidk(), the style flags, an optional style name and
        // sorter, a columns array, and a rows array of data values.
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301353930));
        string innerIndent = options.cfsw(outerInnerIndent);
        // lsIndex is the table's position on its own sheet, so the same id can appear on more than
        // one sheet.
        JsonWriterBase.byfr(StringTable.xjd(-301365881), false, FormatId(2, lsIndex), true, innerIndent, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353906), false, listObject.cidy(), true, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301366133), false, NumberFormatter.aped(listObject.cidk()), true, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301366248), false, listObject.ShowTableStyleColumnStripes ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301366217), false, listObject.ShowTableStyleRowStripes ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301366025), false, listObject.HasAutoFilter ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301366050), false, listObject.ShowHeaderRow ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301366078), false, listObject.ShowTotals ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301366266), false, listObject.ShowTableStyleFirstColumn ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301366175), false, listObject.ShowTableStyleLastColumn ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolWriteReturn, stream);
        // Tables without a style name leave this property out entirely.
        if (!string.IsNullOrEmpty(listObject.TableStyleName)) {
            JsonWriterBase.byfr(StringTable.xjd(-301364681), false, listObject.TableStyleName, true, innerIndent, true, boolWriteReturn, stream);
        }

        // A sorter block is written only when the table has an autofilter and that filter's cbha()
        // returns a sorter.
        if (listObject.HasAutoFilter && listObject.AutoFilter.cbha() != null) {
            WriteSorter(listObject, listObject.AutoFilter.cbha(), stream, boolWriteReturn, innerIndent);
        }

        JsonWriterBase.byfr(true, boolWriteReturn, innerIndent, stream);
        stream.Write(StringTable.xjd(-301363721));
        string outerInnerCellRanges = options.cfsw(innerIndent);
        int num = 0;
        int columnIndex = 0;
        // columnIndex is the zero-based position in ListColumns. It also serves as the filter
        // field index, so GetColumnFilterJson matches filters by table column position.
        foreach (Aspose.Cells.Tables.ListColumn listColumn in listObject.ListColumns) {
            WriteTableColumn(sheet, listObject, listColumn, columnIndex, stream, num != 0, boolWriteReturn, outerInnerCellRanges);
            num++;
            columnIndex++;
        }

        if (num != 0 & boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(StringTable.xjd(-301353972));
        // Header and totals rows are kept out of the data. StartRow 4 and EndRow 10 with both
        // shown give rows 5 through 9: five entries, indexed 0 to 4.
        int firstDataRow = listObject.StartRow + (listObject.ShowHeaderRow ? 1 : 0);
        int lastDataRow = listObject.EndRow - (listObject.ShowTotals ? 1 : 0);
        JsonWriterBase.byfr(true, boolWriteReturn, innerIndent, stream);
        stream.Write(StringTable.xjd(-301364130));
        int num2 = 0;
        // A table holding only a header and a totals row has lastDataRow below firstDataRow, so
        // its rows array stays empty.
        for (int rowIndex = firstDataRow; rowIndex <= lastDataRow; rowIndex++) {
            JsonWriterBase.byfr(num2 != 0, boolWriteReturn, outerInnerCellRanges, stream);
            stream.Write(StringTable.xjd(-301353930));
            string text = options.cfsw(outerInnerCellRanges);
            // The row index is relative to the first data row, not to the sheet.
            JsonWriterBase.byfr(StringTable.xjd(-301364147), false, NumberFormatter.aped(rowIndex - firstDataRow), false, text, false, boolWriteReturn, stream);
            JsonWriterBase.byfr(true, boolWriteReturn, outerInnerCellRanges, stream);
            stream.Write(StringTable.xjd(-301362432));
            // valueType 0 makes CellToJson write raw values, so table rows never carry formulas.
            stream.Write(RowValuesToJson(sheet, rowIndex, listObject.StartColumn, listObject.EndColumn, 0));
            stream.Write(StringTable.xjd(-301353972));
            if (boolWriteReturn) {
                stream.WriteLine();
            }

            stream.Write(outerInnerCellRanges + StringTable.xjd(-301353898));
            num2++;
        }

        if (num2 != 0 & boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(StringTable.xjd(-301353972));
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    /// <summary>
    /// Writes one table column object. Its id is the 1-based position and its index property the
    /// 0-based one, so the third column gets id 3 and index 2.
    /// </summary>
    private void WriteTableColumn(Worksheet sheet, Aspose.Cells.Tables.ListObject listObject, Aspose.Cells.Tables.ListColumn column, int index, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string outerInnerIndent) {
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301353930));
        string innerIndent = options.cfsw(outerInnerIndent);
        JsonWriterBase.byfr(StringTable.xjd(-301365881), false, (index + 1).ToString(), true, innerIndent, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364147), false, NumberFormatter.aped(index), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353906), false, column.Name, true, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(true, boolWriteReturn, innerIndent, stream);
        stream.Write(StringTable.xjd(-301362315));
        // The filter JSON is inserted as ready-made text from GetColumnFilterJson, followed
        // directly by the object close string.
        stream.Write(GetColumnFilterJson(listObject, index));
        stream.Write(StringTable.xjd(-301353898));
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    // Gets JSON custom filters string in ListObject.
    private string GetColumnFilterJson(Aspose.Cells.Tables.ListObject listObject, int fieldIndex) {
        // Returns a fixed string when the table has no autofilter or no cbgt collection. The same
        // string is returned later when no filter exists for this field or the filter type is not
        // handled.
        if (!listObject.HasAutoFilter || listObject.AutoFilter.cbgt == null) {
            return StringTable.xjd(-301362347);
        }

        FilterColumnCollection filterColumns = listObject.AutoFilter.cbgt;
        FilterColumn filterColumn = null;
        // Takes the first filter column whose FieldIndex equals the table column position. Later
        // duplicates are ignored.
        for (int i = 0; i < filterColumns.Count; i++) {
            FilterColumn byIndex = filterColumns.GetByIndex(i);
            if (byIndex.FieldIndex == fieldIndex) {
                filterColumn = byIndex;
                break;
            }
        }

        if (filterColumn == null) {
            return StringTable.xjd(-301362347);
        }

        switch (filterColumn.FilterType) {
            case FilterType.CustomFilters: {
                    CustomFilterCollection customFilters = filterColumn.CustomFilters;
                    if (customFilters == null || customFilters.Count == 0) {
                        return StringTable.xjd(-301362347);
                    }

                    // Only the first custom filter's criteria and operator are written. The
                    // operator text gets an uppercased first letter, and AppendTail adds the rest
                    // from index 1. A missing operator leaves the operator part out.
                    CustomFilter customFilter = customFilters[0];
                    StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301362366));
                    stringBuilder.Append(JsonWriter.EscapeString(Aspose.Cells.AutoFilter.cbgy(customFilter.cdax())));
                    string text = EnumStringConverter.FilterOperatorToString(customFilter.cdaw());
                    if (!string.IsNullOrEmpty(text)) {
                        stringBuilder.Append(StringTable.xjd(-301363044));
                        stringBuilder.Append(char.ToUpperInvariant(text[0]));
                        StringBuilderExtensions.AppendTail(stringBuilder, text, 1);
                        stringBuilder.Append('"');
                    }

                    // A second filter adds only its criteria, not its operator. Filters beyond the
                    // second are not written.
                    if (customFilters.Count > 1) {
                        CustomFilter customFilter2 = customFilters[1];
                        stringBuilder.Append(StringTable.xjd(-301363067));
                        stringBuilder.Append(JsonWriter.EscapeString(Aspose.Cells.AutoFilter.cbgy(customFilter2.cdax())));
                    }

                    stringBuilder.Append('}');
                    return stringBuilder.ToString();
                }
            case FilterType.MultipleFilters: {
                    FilterValueCollection filterValues = filterColumn.FilterValues;
                    if (filterValues == null || filterValues.Count == 0) {
                        return StringTable.xjd(-301362347);
                    }

                    // Each filter value's cfdd goes through AutoFilter.cbgy and is escaped, and
                    // the results sit comma-separated in one array. An empty or missing collection
                    // gives the fixed string.
                    StringBuilder stringBuilder2 = new StringBuilder(StringTable.xjd(-301362963));
                    for (int j = 0; j < filterValues.Count; j++) {
                        if (j != 0) {
                            stringBuilder2.Append(',');
                        }

                        stringBuilder2.Append(JsonWriter.EscapeString(Aspose.Cells.AutoFilter.cbgy(filterValues[j].cfdd)));
                    }

                    stringBuilder2.Append(StringTable.xjd(-301363142));
                    return stringBuilder2.ToString();
                }
            case FilterType.ColorFilter: {
                    ColorFilter colorFilter = filterColumn.ColorFilter;
                    StringBuilder stringBuilder3 = new StringBuilder(StringTable.xjd(-301363151));
                    // Fill-color and font-color filters get different type strings. The color is
                    // added only when ccut() is not -1, and it is resolved against the worksheets
                    // of the table's owning workbook.
                    stringBuilder3.Append(colorFilter.FilterByFillColor ? StringTable.xjd(-301366848) : StringTable.xjd(-301366992));
                    stringBuilder3.Append('"');
                    if (colorFilter.ccut() != -1) {
                        stringBuilder3.Append(StringTable.xjd(-301363173));
                        // The output of ColorToJson is escaped again, so the color appears as a
                        // quoted string inside the hand-built filter text.
                        stringBuilder3.Append(JsonWriter.EscapeString(ColorToJson(colorFilter.GetColor(listObject.cidz().cigd().Workbook.Worksheets))));
                    }

                    stringBuilder3.Append('}');
                    return stringBuilder3.ToString();
                }
            case FilterType.IconFilter: {
                    IconFilter iconFilter = filterColumn.IconFilter;
                    StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301363192));
                    // An IconId of -1 becomes the placeholder string instead of a number. The set
                    // name goes through IconSetNameToJson.
                    stringBuilder.Append((iconFilter.IconId != -1) ? NumberFormatter.aped(iconFilter.IconId) : StringTable.xjd(-301355666));
                    stringBuilder.Append(StringTable.xjd(-301363105));
                    stringBuilder.Append(JsonWriter.EscapeString(IconSetNameToJson(EnumStringConverter.IconSetToText(iconFilter.IconSetType))));
                    stringBuilder.Append(StringTable.xjd(-301363122));
                    return stringBuilder.ToString();
                }
            case FilterType.DynamicFilter: {
                    string text2 = EnumStringConverter.DynamicFilterToString(filterColumn.DynamicFilter.DynamicFilterType);
                    StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301363131));
                    // An empty dynamic filter name gives a fixed table string; otherwise the
                    // name's first letter is uppercased.
                    stringBuilder.Append(JsonWriter.EscapeString(string.IsNullOrEmpty(text2) ? StringTable.xjd(-301362807) : (char.ToUpperInvariant(text2[0]).ToString() + text2.Substring(1))));
                    stringBuilder.Append('}');
                    return stringBuilder.ToString();
                }
            default:
                return StringTable.xjd(-301362347);
        }
    }

    private void WriteSorter(Aspose.Cells.Tables.ListObject listObject, DataSorter sorter, StreamWriter stream, bool boolWriteReturn, string innerCellRanges) {
        // Writes case sensitivity first, then an orientation only when cdcw is not zero, then one
        // object per sort key.
        JsonWriterBase.byfr(true, boolWriteReturn, innerCellRanges, stream);
        stream.Write(StringTable.xjd(-301367172));
        string innerIndent = options.cfsw(innerCellRanges);
        JsonWriterBase.byfr(StringTable.xjd(-301367197), false, sorter.CaseSensitive ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, false, boolWriteReturn, stream);
        if (sorter.cdcw != 0) {
            JsonWriterBase.byfr(StringTable.xjd(-301367227), false, SortOrientationToJson(sorter.cdcw), true, innerIndent, true, boolWriteReturn, stream);
        }

        JsonWriterBase.byfr(true, boolWriteReturn, innerIndent, stream);
        stream.Write(StringTable.xjd(-301362695));
        string outerInnerCellRanges = options.cfsw(innerIndent);
        int num = 0;
        // num drives the key separators. A sorter with no keys still writes an empty array.
        foreach (DataSorterKey key in sorter.Keys) {
            WriteSortKey(listObject, key, stream, num != 0, boolWriteReturn, outerInnerCellRanges);
            num++;
        }

        if (num != 0 & boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(StringTable.xjd(-301353972));
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(innerCellRanges + StringTable.xjd(-301353898));
    }

    private void WriteSortKey(Aspose.Cells.Tables.ListObject listObject, DataSorterKey key, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string outerInnerIndent) {
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301353930));
        string innerIndent = options.cfsw(outerInnerIndent);
        // Any order other than Descending writes the flag string that true values use elsewhere.
        JsonWriterBase.byfr(StringTable.xjd(-301362706), false, (key.Order != SortOrder.Descending) ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301362724), false, StringTable.xjd(-301362751), true, innerIndent, true, boolWriteReturn, stream);
        // The column is relative to the table: key Index 5 in a table starting at column 3 is
        // written as 2.
        JsonWriterBase.byfr(StringTable.xjd(-301362884), false, NumberFormatter.aped(key.Index - listObject.StartColumn), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301366821), false, SortOnTypeToJson(key.Type), true, innerIndent, true, boolWriteReturn, stream);
        // Color-based sorts add a color only when cdek() is not -1. Value sorts never get a color
        // property.
        if (key.Type == SortOnType.CellColor || key.Type == SortOnType.FontColor) {
            if (key.cdek() != -1) {
                JsonWriterBase.byfr(StringTable.xjd(-301364703), false, ColorToJson(key.Color), true, innerIndent, true, boolWriteReturn, stream);
            }
        }

        if (key.Type == SortOnType.Icon) {
            // Icon sorts add a nested object holding the icon id (the placeholder for -1) and the
            // set name mapped by IconSetNameToJson.
            JsonWriterBase.byfr(true, boolWriteReturn, innerIndent, stream);
            stream.Write(StringTable.xjd(-301362904));
            string text = options.cfsw(innerIndent);
            JsonWriterBase.byfr(StringTable.xjd(-301364147), false, (key.IconId != -1) ? NumberFormatter.aped(key.IconId) : StringTable.xjd(-301355666), false, text, false, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362913), false, IconSetNameToJson(EnumStringConverter.IconSetToText(key.IconSetType)), true, text, true, boolWriteReturn, stream);
            if (boolWriteReturn) {
                stream.WriteLine();
            }

            stream.Write(innerIndent + StringTable.xjd(-301353898));
        }

        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    /// <summary>
    /// Cell-color, font-color and icon sorts get their own strings. Every other sort type shares
    /// the default.
    /// </summary>
    private static string SortOnTypeToJson(SortOnType value) {
        switch (value) {
            case SortOnType.CellColor:
                return StringTable.xjd(-301366848);
            case SortOnType.FontColor:
                return StringTable.xjd(-301366992);
            case SortOnType.Icon:
                return StringTable.xjd(-301367008);
            default:
                return StringTable.xjd(-301366828);
        }
    }

    private static string SortOrientationToJson(FlagType value) {
        // Only FlagType value 2 maps to the first string, and every other value gets the second.
        // Zero never arrives from WriteSorter, which skips it.
        if (value == (FlagType)2) {
            return StringTable.xjd(-301362933);
        }

        return StringTable.xjd(-301362938);
    }

    // Converts an icon set name to JSON name.
    private static string IconSetNameToJson(string value) {
        // Null or empty names and one specific name give the default. Recognised names map to
        // their output names, and anything unmatched falls to the same default at the end.
        if (string.IsNullOrEmpty(value)) {
            return StringTable.xjd(-301362831);
        }
        if (value == StringTable.xjd(-301362841)) {
            return StringTable.xjd(-301362831);
        }
        if (value == StringTable.xjd(-301361511)) {
            return StringTable.xjd(-301361244);
        }
        if (value == StringTable.xjd(-301361455)) {
            return StringTable.xjd(-301361266);
        }
        if (value == StringTable.xjd(-301361627)) {
            return StringTable.xjd(-301361155);
        }
        if (value == StringTable.xjd(-301361649)) {
            return StringTable.xjd(-301361189);
        }
        if (value == StringTable.xjd(-301361460)) {
            return StringTable.xjd(-301361215);
        }
        if (value == StringTable.xjd(-301361551)) {
            return StringTable.xjd(-301361360);
        }
        if (value == StringTable.xjd(-301361566)) {
            return StringTable.xjd(-301361371);
        }
        if (value == StringTable.xjd(-301362863)) {
            return StringTable.xjd(-301361399);
        }
        if (value == StringTable.xjd(-301361521)) {
            return StringTable.xjd(-301361288);
        }
        if (value == StringTable.xjd(-301361411)) {
            return StringTable.xjd(-301361309);
        }
        if (value == StringTable.xjd(-301362877)) {
            return StringTable.xjd(-301361322);
        }
        if (value == StringTable.xjd(-301361598)) {
            return StringTable.xjd(-301361339);
        }
        if (value == StringTable.xjd(-301361475)) {
            return StringTable.xjd(-301362003);
        }
        if (value == StringTable.xjd(-301361437)) {
            return StringTable.xjd(-301362020);
        }
        if (value == StringTable.xjd(-301361489)) {
            return StringTable.xjd(-301362041);
        }
        if (value == StringTable.xjd(-301361582)) {
            return StringTable.xjd(-301361930);
        }
        if (value == StringTable.xjd(-301361601)) {
            return StringTable.xjd(-301361957);
        }
        if (value == StringTable.xjd(-301361622)) {
            return StringTable.xjd(-301361973);
        }
        if (value == StringTable.xjd(-301361227)) {
            return StringTable.xjd(-301361977);
        }
        return StringTable.xjd(-301362831);
    }

    private void WriteChart(Aspose.Cells.Charts.Chart chart, int chartIndex, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string outerInnerIndent) {
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301353930));
        string innerIndent = options.cfsw(outerInnerIndent);
        // Chart geometry comes from the chart area in pixels, cast to double so
        // NumberFormatter.apeg formats it. Height comes first, followed by the id FormatId(3,
        // chartIndex).
        JsonWriterBase.byfr(StringTable.xjd(-301362134), false, NumberFormatter.apeg((double)chart.ChartArea.HeightPixel), false, innerIndent, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301365881), false, FormatId(3, chartIndex), true, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301363288), false, NumberFormatter.apeg((double)chart.ChartArea.XPixel), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301363645), false, NumberFormatter.apeg((double)chart.ChartArea.YPixel), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301362149), false, NumberFormatter.apeg((double)chart.ChartArea.WidthPixel), false, innerIndent, true, boolWriteReturn, stream);
        // A title object is added only when the title exists and has non-empty text. Two of its
        // three properties are fixed strings.
        if (chart.Title != null && !string.IsNullOrEmpty(chart.Title.Text)) {
            JsonWriterBase.byfr(true, boolWriteReturn, innerIndent, stream);
            stream.Write(StringTable.xjd(-301362155));
            string outerInnerIndent2 = options.cfsw(innerIndent);
            JsonWriterBase.byfr(StringTable.xjd(-301362053), false, StringTable.xjd(-301353503), false, outerInnerIndent2, false, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301353602), false, chart.Title.Text, true, outerInnerIndent2, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301362464), false, StringTable.xjd(-301353507), false, outerInnerIndent2, true, boolWriteReturn, stream);
            if (boolWriteReturn) {
                stream.WriteLine();
            }

            stream.Write(innerIndent + StringTable.xjd(-301353898));
        }

        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    // Saves runs of cells sharing the same custom style.
    private void WriteCustomCellStyles(Worksheet worksheet, Range range, StreamWriter stream, bool boolWriteReturn, string innerCellRanges) {
        // Walks each row of the range and groups adjacent cells with the same cbkp() value into
        // runs, writing one object per run. Cells without a custom style break runs and are never
        // written themselves.
        int firstRow = range.FirstRow;
        int lastRow = range.chah();
        int firstColumn = range.FirstColumn;
        int lastColumn = range.chae();
        string str = QuoteSheetName(worksheet.Name) + StringTable.xjd(-301352893);
        bool written = false;
        string innerIndent = options.cfsw(innerCellRanges);
        string outerInnerIndent = options.cfsw(innerIndent);
        for (int i = firstRow; i <= lastRow; i++) {
            // Per-row state: num is the run's start column, num2 its style key (int.MinValue means
            // no styled run is open), and style the run's Style. All three reset at every row, so
            // runs never span rows.
            int num = -1;
            int num2 = int.MinValue;
            Style style = null;
            // Looping one column past lastColumn adds a step whose key is int.MinValue, which
            // forces the last open run out. For columns 0..3 keyed 5, 5, none, 7: j=2 writes 0..1,
            // j=3 opens a run at 3, and the extra step j=4 writes 3..3.
            for (int j = firstColumn; j <= lastColumn + 1; j++) {
                int num3 = int.MinValue;
                Style style2 = null;
                if (j <= lastColumn) {
                    Cell cell = worksheet.Cells[i, j];
                    if (cell.HasCustomStyle) {
                        num3 = cell.cbkp();
                        style2 = cell.cbkn();
                    }
                }

                // A key change ends the current run. The previous run is written only if it was
                // styled, and then the new run starts at column j.
                if (num3 != num2) {
                    if (num2 != int.MinValue) {
                        if (!written) {
                            // The key and opening are written just before the first run, so a
                            // range with no styled cells writes nothing.
                            JsonWriterBase.byfr(true, boolWriteReturn, innerCellRanges, stream);
                            stream.Write(StringTable.xjd(-301365427));
                        }

                        WriteStyledCellRun(worksheet, stream, i, num, j - 1, style, str, written, boolWriteReturn, outerInnerIndent);
                        written = true;
                    }

                    num2 = num3;
                    num = j;
                    style = style2;
                }
            }
        }

        if (written) {
            if (boolWriteReturn) {
                stream.WriteLine();
            }

            stream.Write(StringTable.xjd(-301353972));
        }
    }

    private void WriteStyledCellRun(Worksheet worksheet, StreamWriter stream, int row, int startCol, int endCol, Style style, string namePrefix, bool boolInserted, bool boolWriteReturn, string outerInnerIndent) {
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301353930));
        string innerIndent = options.cfsw(outerInnerIndent);
        // A run is named by its first cell, with the separator and the last cell added when it
        // covers more than one column.
        string value = CellsHelper.CellIndexToName(row, startCol);
        if (endCol != startCol) {
            value = value + StringTable.xjd(-301351153) + CellsHelper.CellIndexToName(row, endCol);
        }

        // namePrefix holds the quoted sheet name and separator built by the caller. The
        // sheet-qualified reference is written first and the bare reference second.
        JsonWriterBase.byfr(StringTable.xjd(-301364896), false, namePrefix + value, true, innerIndent, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301362069), false, value, true, innerIndent, true, boolWriteReturn, stream);
        // The column count is inclusive: columns 3..5 give 3. The row count is a fixed string,
        // since a run always lies in one row.
        JsonWriterBase.byfr(StringTable.xjd(-301363558), false, NumberFormatter.aped(endCol - startCol + 1), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364921), false, NumberFormatter.aped(startCol), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301363541), false, StringTable.xjd(-301362082), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364912), false, NumberFormatter.aped(row), false, innerIndent, true, boolWriteReturn, stream);
        // Width comes from the run's first column, and the height value is cbnc() divided by 20,
        // so 300 becomes 15.
        WriteRangeStyle(style, GetColumnWidth(worksheet, startCol), worksheet.Cells.cbnc() / 20.0, IsStandardRowHeight(worksheet, row), stream, boolWriteReturn, innerIndent);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    private void WriteUsedRange(Worksheet worksheet, StreamWriter stream, bool boolInserted, string innerCellRanges) {
        JsonWriterBase.byfr(true, boolInserted, innerCellRanges, stream);
        stream.Write(StringTable.xjd(-301362090));
        Range maxDisplayRange = worksheet.Cells.MaxDisplayRange;
        // A sheet whose MaxDisplayRange is null gets a fixed string in place of the range object,
        // and the method returns before opening an object.
        if (maxDisplayRange == null) {
            stream.Write(StringTable.xjd(-301362347));
            return;
        }

        stream.Write(StringTable.xjd(-301353930));
        // The object body is the same content WriteRange produces, taken from the corners of the
        // sheet's MaxDisplayRange.
        WriteRangeContent(worksheet, maxDisplayRange.FirstRow, maxDisplayRange.chah(), maxDisplayRange.FirstColumn, maxDisplayRange.chae(), stream, boolInserted, innerCellRanges);
        if (boolInserted) {
            stream.WriteLine();
        }

        stream.Write(innerCellRanges + StringTable.xjd(-301353898));
    }

    private void WriteRangeContent(Worksheet worksheet, int row1, int row2, int col1, int col2, StreamWriter stream, bool boolInserted, string innerCellRanges) {
        // Writes the range properties: references, cell and column counts, hidden flags, seven
        // cell matrices, and the style of the top-left cell.
        string innerIndent = options.cfsw(innerCellRanges);
        string value = CellsHelper.CellIndexToName(row1, col1);
        // A single cell is named on its own; anything larger adds the separator and the
        // bottom-right cell.
        if (row1 != row2 || col1 != col2) {
            value = value + StringTable.xjd(-301351153) + CellsHelper.CellIndexToName(row2, col2);
        }

        JsonWriterBase.byfr(StringTable.xjd(-301364896), false, QuoteSheetName(worksheet.Name) + StringTable.xjd(-301352893) + value, true, innerIndent, false, boolInserted, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301362069), false, value, true, innerIndent, true, boolInserted, stream);
        // The cell count is rows times columns, both inclusive: rows 0..9 with columns 0..2 give
        // 30.
        JsonWriterBase.byfr(StringTable.xjd(-301361735), false, NumberFormatter.aped((row2 - row1 + 1) * (col2 - col1 + 1)), false, innerIndent, true, boolInserted, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301363558), false, NumberFormatter.aped(col2 - col1 + 1), false, innerIndent, true, boolInserted, stream);
        int rowCount = row2 - row1 + 1;
        int columnCount = col2 - col1 + 1;
        int hiddenRows = 0;
        int rowsFound = 0;
        // Only rows with a stored entry are seen here. rowsFound counts how many of them fall
        // inside the range.
        foreach (Row row in worksheet.Cells.Rows) {
            if (row.Index >= row1 && row.Index <= row2) {
                rowsFound++;
                if (row.IsHidden) {
                    hiddenRows++;
                }
            }
        }

        // When rows are hidden by default, every row without an entry counts as hidden too. Rows
        // 0..9 with three stored rows, one of them hidden, give 1 + 7 = 8.
        if (worksheet.Cells.IsDefaultRowHidden) {
            hiddenRows += rowCount - rowsFound;
        }

        // flag is true only when every row counts as hidden; 8 of 10 leaves it false.
        bool flag = hiddenRows >= rowCount;
        int hiddenColumns = 0;
        int columnsFound = 0;
        foreach (Column column in worksheet.Cells.Columns) {
            if (column.Index >= col1 && column.Index <= col2) {
                columnsFound++;
                if (column.IsHidden) {
                    hiddenColumns++;
                }
            }
        }

        // Unlike rows, columns without entries never count as hidden, and at least one stored
        // column is required. A range with no stored columns is therefore never reported as
        // column-hidden.
        bool flag2 = hiddenColumns >= columnCount && columnsFound > 0;
        JsonWriterBase.byfr(StringTable.xjd(-301363749), false, flag2 ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolInserted, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364921), false, NumberFormatter.aped(col1), false, innerIndent, true, boolInserted, stream);
        // Seven matrices over the same rows and columns are written, with valueTypes 2, 3, 4, 5,
        // 1, 6 and 0. Each is a full rows-by-columns array, so the output grows with the cell
        // count seven times over.
        WriteCellMatrix(stream, StringTable.xjd(-301361745), worksheet, row1, col1, row2, col2, 2, boolInserted, innerIndent);
        WriteCellMatrix(stream, StringTable.xjd(-301361768), worksheet, row1, col1, row2, col2, 3, boolInserted, innerIndent);
        WriteCellMatrix(stream, StringTable.xjd(-301361780), worksheet, row1, col1, row2, col2, 4, boolInserted, innerIndent);
        // This flag is true when all rows or all columns count as hidden.
        JsonWriterBase.byfr(StringTable.xjd(-301353646), false, (flag | flag2) ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolInserted, stream);
        WriteCellMatrix(stream, StringTable.xjd(-301361679), worksheet, row1, col1, row2, col2, 5, boolInserted, innerIndent);
        JsonWriterBase.byfr(StringTable.xjd(-301363541), false, NumberFormatter.aped(rowCount), false, innerIndent, true, boolInserted, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301363795), false, flag ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolInserted, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364912), false, NumberFormatter.aped(row1), false, innerIndent, true, boolInserted, stream);
        WriteCellMatrix(stream, StringTable.xjd(-301361690), worksheet, row1, col1, row2, col2, 1, boolInserted, innerIndent);
        WriteCellMatrix(stream, StringTable.xjd(-301361709), worksheet, row1, col1, row2, col2, 6, boolInserted, innerIndent);
        WriteCellMatrix(stream, StringTable.xjd(-301361726), worksheet, row1, col1, row2, col2, 0, boolInserted, innerIndent);
        // The style comes from the top-left cell alone. Without a custom style there, the
        // workbook's DefaultStyle is used, so WriteRangeStyle always receives a style here.
        Style style = null;
        Cell cell = worksheet.Cells[row1, col1];
        if (cell.HasCustomStyle) {
            style = cell.cbkn();
        }

        if (style == null) {
            style = workbook.DefaultStyle;
        }

        WriteRangeStyle(style, GetColumnWidth(worksheet, col1), worksheet.Cells.cbnc() / 20.0, IsStandardRowHeight(worksheet, row1), stream, boolInserted, innerIndent);
    }

    internal void WriteConditionalFormats(Worksheet sheet, Range range, StreamWriter stream, bool boolWriteReturn, string innerCellRanges) {
        // Writes the sheet's supported conditional formats, filtered by range when one is given.
        // num counts the conditions written across all collections and becomes each one's id
        // number.
        FormatCondition formatCondition = null;
        bool flag = false;
        int num = 0;
        string innerIndent = options.cfsw(innerCellRanges);
        foreach (FormatConditionCollection formatConditionCollection in sheet.ConditionalFormattings) {
            if (formatConditionCollection.Count == 0) {
                continue;
            }

            // With no range, every non-empty collection is used. With a range, only collections
            // for which cfhz.amak(range.chad()) returns true are used.
            if (range == null || formatConditionCollection.cfhz.amak(range.chad())) {
                for (int i = 0; i < formatConditionCollection.Count; i++) {
                    formatCondition = formatConditionCollection[i];
                    // Only data bar, Top10, expression and text conditions are written. Other
                    // types in the same collection are skipped and do not advance num.
                    if (formatCondition.Type == FormatConditionType.DataBar || formatCondition.Type == FormatConditionType.Top10 || IsExpressionType(formatCondition.Type) || IsTextType(formatCondition.Type)) {
                        if (!flag) {
                            JsonWriterBase.byfr(true, boolWriteReturn, innerCellRanges, stream);
                            stream.Write(StringTable.xjd(-301366941));
                        }

                        // flag doubles as the separator flag, so the first condition written gets
                        // false.
                        WriteConditionalFormat(sheet, formatConditionCollection, formatCondition, num, stream, flag, boolWriteReturn, innerIndent);
                        flag = true;
                        num++;
                    }
                }
            }
        }

        if (flag) {
            if (boolWriteReturn) {
                stream.WriteLine();
            }

            stream.Write(StringTable.xjd(-301353972));
        }
    }

    // Saves conditional formatting object
    internal void WriteConditionalFormat(Worksheet sheet, FormatConditionCollection collection, FormatCondition fc, int index, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string outerInnerIndent) {
        // Writes one condition object: the id, a type-specific block, cfgy, StopIfTrue, and the
        // cell areas of the owning collection. Conditions that share a collection all repeat the
        // same areas.
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301353930));
        string text = options.cfsw(outerInnerIndent);
        JsonWriterBase.byfr(StringTable.xjd(-301365881), false, FormatId(4, index), true, text, false, boolWriteReturn, stream);
        if (fc.Type == FormatConditionType.DataBar) {
            WriteDataBar(fc.DataBar, stream, boolWriteReturn, text);
        }
        else if (fc.Type == FormatConditionType.IconSet) {
            WriteIconSet(fc.IconSet, stream, boolWriteReturn, text);
        }
        else if (fc.Type == FormatConditionType.Top10) {
            WriteTop10(fc, stream, boolWriteReturn, text);
        }
        else if (IsExpressionType(fc.Type)) {
            WriteExpressionCondition(fc, stream, boolWriteReturn, text);
        }
        else if (IsTextType(fc.Type)) {
            WriteTextCondition(fc, stream, boolWriteReturn, text);
        }

        // These properties follow the id, so they take true as their separator flag.
        JsonWriterBase.byfr(StringTable.xjd(-301365572), false, NumberFormatter.aped(fc.cfgy), false, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301365597), false, fc.StopIfTrue ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
        stream.Write(StringTable.xjd(-301365427));
        string outerInnerCellRanges = options.cfsw(text);
        // i != 0 separates the areas. The array then closes with a newline and the text indent
        // whatever RangeCount is.
        for (int i = 0; i < collection.RangeCount; i++) {
            WriteCellArea(sheet, collection.GetCellArea(i), stream, i != 0, boolWriteReturn, outerInnerCellRanges);
        }

        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(text + StringTable.xjd(-301353972));
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    // Saves cell area info.
    private void WriteCellArea(Worksheet worksheet, CellArea area, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string outerInnerCellRanges) {
        // Writes one area: the sheet-qualified reference, the bare reference, the start row and
        // column, and inclusive sizes.
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, outerInnerCellRanges, stream);
        stream.Write(StringTable.xjd(-301353930));
        string innerIndent = options.cfsw(outerInnerCellRanges);
        string value = CellsHelper.CellIndexToName(area.StartRow, area.StartColumn);
        if (area.StartRow != area.EndRow || area.StartColumn != area.EndColumn) {
            value = value + StringTable.xjd(-301351153) + CellsHelper.CellIndexToName(area.EndRow, area.EndColumn);
        }

        JsonWriterBase.byfr(StringTable.xjd(-301364896), false, QuoteSheetName(worksheet.Name) + StringTable.xjd(-301352893) + value, true, innerIndent, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301362069), false, value, true, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364912), false, NumberFormatter.aped(area.StartRow), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364921), false, NumberFormatter.aped(area.StartColumn), false, innerIndent, true, boolWriteReturn, stream);
        // Sizes are inclusive: StartRow 1 to EndRow 3 with StartColumn 2 to EndColumn 2 give 3
        // rows and 1 column.
        JsonWriterBase.byfr(StringTable.xjd(-301363541), false, NumberFormatter.aped(area.EndRow - area.StartRow + 1), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301363558), false, NumberFormatter.aped(area.EndColumn - area.StartColumn + 1), false, innerIndent, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerCellRanges + StringTable.xjd(-301353898));
    }

    // Saves data bar
    private void WriteDataBar(DataBar bar, StreamWriter stream, bool boolWriteReturn, string outerInnerIndent) {
        // Writes the minimum and maximum values (cdbf, then cdbg), the negative bar settings, the
        // axis color and position, the direction, and a value flag.
        JsonWriterBase.byfr(true, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301365627));
        string text = options.cfsw(outerInnerIndent);
        WriteConditionValue(bar.cdbf, StringTable.xjd(-301361859), stream, false, boolWriteReturn, text);
        WriteConditionValue(bar.cdbg, StringTable.xjd(-301361888), stream, true, boolWriteReturn, text);
        JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
        stream.Write(StringTable.xjd(-301361909));
        NegativeBarFormat negativeBarFormat = bar.NegativeBarFormat;
        // When a negative color is SameAsPositive, its color string is written empty and its
        // matching flag true. Otherwise the color is formatted by the byfr color overload.
        bool flag = negativeBarFormat.ColorType == DataBarNegativeColorType.SameAsPositive;
        bool flag2 = negativeBarFormat.BorderColorType == DataBarNegativeColorType.SameAsPositive;
        string innerIndent = options.cfsw(text);
        JsonWriterBase.byfr(StringTable.xjd(-301365527), false, flag2 ? string.Empty : JsonWriterBase.byfr(negativeBarFormat.BorderColor), true, innerIndent, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301361808), false, flag ? string.Empty : JsonWriterBase.byfr(negativeBarFormat.Color), true, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301361818), false, flag2 ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301361852), false, flag ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, innerIndent, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(text + StringTable.xjd(-301353898));
        JsonWriterBase.byfr(StringTable.xjd(-301365721), false, JsonWriterBase.byfr(bar.AxisColor), true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301339996), false, AxisPositionToJson(bar.AxisPosition), true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301340023), false, DirectionToJson(bar.Direction), true, text, true, boolWriteReturn, stream);
        // The two strings appear in the opposite order from the other flags, so this property
        // carries the negation of ShowValue.
        JsonWriterBase.byfr(StringTable.xjd(-301339908), false, bar.ShowValue ? StringTable.xjd(-301353503) : StringTable.xjd(-301353507), false, text, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    // Saves icon set
    private void WriteIconSet(IconSet iconSet, StreamWriter stream, bool boolWriteReturn, string outerInnerIndent) {
        // Icon set block: the mapped set name, cfql, and a value flag that, like the data bar's,
        // is the negation of ShowValue.
        JsonWriterBase.byfr(true, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301362904));
        string text = options.cfsw(outerInnerIndent);
        JsonWriterBase.byfr(StringTable.xjd(-301339932), false, IconSetNameToJson(EnumStringConverter.IconSetToText(iconSet.Type)), true, text, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301339960), false, iconSet.cfql ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301340105), false, iconSet.ShowValue ? StringTable.xjd(-301353503) : StringTable.xjd(-301353507), false, text, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    // Saves Top10
    private void WriteTop10(FormatCondition fc, StreamWriter stream, bool boolWriteReturn, string outerInnerIndent) {
        // Writes a nested object holding IsPercent, Rank and the operator from
        // Top10OperatorToJson, followed by the condition style.
        JsonWriterBase.byfr(true, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301340134));
        string text = options.cfsw(outerInnerIndent);
        JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
        stream.Write(StringTable.xjd(-301340148));
        string text2 = options.cfsw(text);
        Top10 top = fc.Top10;
        JsonWriterBase.byfr(StringTable.xjd(-301365393), false, top.IsPercent ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, text2, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301365380), false, NumberFormatter.aped(top.Rank), false, text2, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353694), false, Top10OperatorToJson(top), true, text2, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(text + StringTable.xjd(-301353898));
        // The style is passed only when cfho() is not -1. With null, WriteConditionStyle writes an
        // empty border list, the no-fill color and default font values.
        WriteConditionStyle((fc.cfho() != -1) ? fc.Style : null, stream, boolWriteReturn, text);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }

    // Saves the style of a conditional formatting
    private void WriteConditionStyle(Style style, StreamWriter stream, bool boolWriteReturn, string outerInnerCellRanges) {
        // Accepts a null style: the border, fill and font parts each handle null, so a condition
        // with no format still produces a complete object.
        JsonWriterBase.byfr(true, boolWriteReturn, outerInnerCellRanges, stream);
        stream.Write(StringTable.xjd(-301360826));
        string text = options.cfsw(outerInnerCellRanges);
        WriteStyleBorders(style, stream, boolWriteReturn, text);
        JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
        stream.Write(StringTable.xjd(-301359110));
        string text2 = options.cfsw(text);
        JsonWriterBase.byfr(StringTable.xjd(-301364703), false, BackgroundColorToJson(style), true, text2, false, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(text + StringTable.xjd(-301353898));
        WriteStyleFont(style, stream, boolWriteReturn, text);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerCellRanges + StringTable.xjd(-301353898));
    }

    // Saves Style's border info.
    private void WriteStyleBorders(Style style, StreamWriter stream, bool boolWriteReturn, string outerInnerCellRanges) {
        // Unlike WriteRangeStyle, which always writes eight entries, this writes only borders that
        // have a line and a recognised side, so the array can be empty.
        JsonWriterBase.byfr(true, boolWriteReturn, outerInnerCellRanges, stream);
        stream.Write(StringTable.xjd(-301359580));
        string innerIndent = options.cfsw(outerInnerCellRanges);
        int num = 0;
        if (style != null && style.Borders != null && style.Borders.cbii != null) {
            foreach (Border border in style.Borders.cbii) {
                if (border != null && border.LineStyle != CellBorderType.None) {
                    string typeName = BorderTypeToJson(border.cbie());
                    if (typeName != null) {
                        WriteBorder(typeName, border, stream, num != 0, boolWriteReturn, innerIndent);
                        num++;
                    }
                }
            }
        }

        if (num != 0 & boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(StringTable.xjd(-301353972));
    }

    // Saves Style's Font info.
    private void WriteStyleFont(Style style, StreamWriter stream, bool boolWriteReturn, string outerInnerCellRanges) {
        // A null style or font writes false flags, the default color from FontColorToJson and the
        // default underline string. Name and size are not written here.
        JsonWriterBase.byfr(true, boolWriteReturn, outerInnerCellRanges, stream);
        stream.Write(StringTable.xjd(-301364255));
        string text = options.cfsw(outerInnerCellRanges);
        Font font = ((style == null) ? null : style.Font);
        JsonWriterBase.byfr(StringTable.xjd(-301364272), false, (font != null && font.IsBold) ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, text, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364703), false, FontColorToJson(font), true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364285), false, (font != null && font.IsItalic) ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301364420), false, (font == null) ? StringTable.xjd(-301366022) : UnderlineToJson(font.Underline), true, text, true, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301359143), false, (font != null && font.IsStrikeout) ? StringTable.xjd(-301353507) : StringTable.xjd(-301353503), false, text, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerCellRanges + StringTable.xjd(-301353898));
    }

    // Gets Top10 operator.
    private static string Top10OperatorToJson(Top10 top10) {
        // Four results from IsBottom and IsPercent: bottom by count, bottom by percent, top by
        // count, top by percent.
        if (top10.IsBottom) {
            if (!top10.IsPercent) {
                return StringTable.xjd(-301340045);
            }

            return StringTable.xjd(-301340063);
        }

        if (!top10.IsPercent) {
            return StringTable.xjd(-301340075);
        }

        return StringTable.xjd(-301340090);
    }

    // Gets JSON border name by border type.
    private static string BorderTypeToJson(BorderType bdType) {
        // Returns null for any other type, and WriteStyleBorders skips a border whose side maps to
        // null.
        switch (bdType) {
            case BorderType.TopBorder:
                return StringTable.xjd(-301359608);
            case BorderType.BottomBorder:
                return StringTable.xjd(-301359494);
            case BorderType.LeftBorder:
                return StringTable.xjd(-301359511);
            case BorderType.RightBorder:
                return StringTable.xjd(-301359526);
            case BorderType.DiagonalDown:
                return StringTable.xjd(-301359194);
            case BorderType.DiagonalUp:
                return StringTable.xjd(-301359221);
            default:
                return null;
        }
    }

    // Checks whether conditional formatting type is written as an expression.
    private static bool IsExpressionType(FormatConditionType fct) {
        // These eight types are written by WriteExpressionCondition. In WriteConditionalFormat
        // this test comes before IsTextType.
        switch (fct) {
            case FormatConditionType.UniqueValues:
            case FormatConditionType.DuplicateValues:
            case FormatConditionType.ContainsBlanks:
            case FormatConditionType.NotContainsBlanks:
            case FormatConditionType.ContainsErrors:
            case FormatConditionType.NotContainsErrors:
            case FormatConditionType.TimePeriod:
            case FormatConditionType.AboveAverage:
                return true;
            default:
                return false;
        }
    }

    // Checks whether conditional formatting type is a text condition.
    private static bool IsTextType(FormatConditionType fct) {
        // These four types are routed to WriteTextCondition.
        switch (fct) {
            case FormatConditionType.ContainsText:
            case FormatConditionType.NotContainsText:
            case FormatConditionType.BeginsWith:
            case FormatConditionType.EndsWith:
                return true;
            default:
                return false;
        }
    }

    // Gets JSON operator name for text conditions.
    private static string TextOperatorToJson(FormatConditionType fct) {
        // ContainsText has no case of its own; it shares the default string with every other type.
        switch (fct) {
            case FormatConditionType.NotContainsText:
                return StringTable.xjd(-301339723);
            case FormatConditionType.BeginsWith:
                return StringTable.xjd(-301339749);
            case FormatConditionType.EndsWith:
                return StringTable.xjd(-301339766);
            default:
                return StringTable.xjd(-301339653);
        }
    }

    // Saves text condition related info
    private void WriteTextCondition(FormatCondition fc, StreamWriter stream, bool boolWriteReturn, string outerInnerCellRanges) {
        // Writes a nested object with the operator and the text (empty when Text is null), then
        // the condition style.
        JsonWriterBase.byfr(true, boolWriteReturn, outerInnerCellRanges, stream);
        stream.Write(StringTable.xjd(-301339660));
        string text = options.cfsw(outerInnerCellRanges);
        JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
        stream.Write(StringTable.xjd(-301340148));
        string text2 = options.cfsw(text);
        JsonWriterBase.byfr(StringTable.xjd(-301363879), false, TextOperatorToJson(fc.Type), true, text2, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353602), false, fc.Text ?? string.Empty, true, text2, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(text + StringTable.xjd(-301353898));
        WriteConditionStyle((fc.cfho() != -1) ? fc.Style : null, stream, boolWriteReturn, text);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerCellRanges + StringTable.xjd(-301353898));
    }

    // Saves expression condition info
    private void WriteExpressionCondition(FormatCondition fc, StreamWriter stream, bool boolWriteReturn, string outerInnerCellRanges) {
        // Writes a nested object holding one expression string from ExpressionTypeToJson, then the
        // condition style.
        JsonWriterBase.byfr(true, boolWriteReturn, outerInnerCellRanges, stream);
        stream.Write(StringTable.xjd(-301339695));
        string text = options.cfsw(outerInnerCellRanges);
        JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
        stream.Write(StringTable.xjd(-301340148));
        string text2 = options.cfsw(text);
        JsonWriterBase.byfr(StringTable.xjd(-301339706), false, ExpressionTypeToJson(fc), true, text2, false, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(text + StringTable.xjd(-301353898));
        WriteConditionStyle((fc.cfho() != -1) ? fc.Style : null, stream, boolWriteReturn, text);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerCellRanges + StringTable.xjd(-301353898));
    }

    // Gets JSON FormatConditionType name.
    private static string ExpressionTypeToJson(FormatCondition fc) {
        // Duplicate, unique, blank and error types get fixed strings. Time-period and
        // above-average rules get computed names, and anything else gets the default.
        switch (fc.Type) {
            case FormatConditionType.DuplicateValues:
                return StringTable.xjd(-301339852);
            case FormatConditionType.UniqueValues:
                return StringTable.xjd(-301339874);
            case FormatConditionType.ContainsBlanks:
                return StringTable.xjd(-301339901);
            case FormatConditionType.NotContainsBlanks:
                return StringTable.xjd(-301339778);
            case FormatConditionType.ContainsErrors:
                return StringTable.xjd(-301339794);
            case FormatConditionType.NotContainsErrors:
                return StringTable.xjd(-301339815);
            case FormatConditionType.TimePeriod:
                return TimePeriodToJson(EnumStringConverter.TimePeriodTypeToString(fc.TimePeriod));
            case FormatConditionType.AboveAverage:
                return AboveAverageToJson(fc.AboveAverage);
            default:
                return StringTable.xjd(-301339831);
        }
    }

    // Gets JSON time period name.
    private static string TimePeriodToJson(string type) {
        // Null gives the default. The text is lowercased before any comparison, and a lowercased
        // value 6 or 7 characters long returns the default before any comparison is tried.
        if (type == null) {
            return StringTable.xjd(-301340482);
        }

        string value = type.ToLowerInvariant();
        if (value.Length == 6 || value.Length == 7) {
            return StringTable.xjd(-301340482);
        }
        if (value == StringTable.xjd(-301340502)) {
            return StringTable.xjd(-301340666);
        }
        if (value == StringTable.xjd(-301340454)) {
            return StringTable.xjd(-301340482);
        }
        if (value == StringTable.xjd(-301340458)) {
            return StringTable.xjd(-301340554);
        }
        // Two inputs share one output here.
        if (value == StringTable.xjd(-301340518) || value == StringTable.xjd(-301340654)) {
            return StringTable.xjd(-301340569);
        }
        if (value == StringTable.xjd(-301340473)) {
            return StringTable.xjd(-301340597);
        }
        if (value == StringTable.xjd(-301340624)) {
            return StringTable.xjd(-301340604);
        }
        if (value == StringTable.xjd(-301340639)) {
            return StringTable.xjd(-301340235);
        }
        if (value == StringTable.xjd(-301340534)) {
            return StringTable.xjd(-301340250);
        }
        if (value == StringTable.xjd(-301340422)) {
            return StringTable.xjd(-301362807);
        }
        if (value == StringTable.xjd(-301340438)) {
            return StringTable.xjd(-301340266);
        }
        return StringTable.xjd(-301340482);
    }

    // Gets JSON AboveAverage info
    private static string AboveAverageToJson(AboveAverage aa) {
        // A null rule counts as above average, not equal, with StdDev 0, so it ends at the default
        // string.
        bool flag = aa == null || aa.IsAboveAverage;
        bool flag2 = aa != null && aa.IsEqualAverage;
        int num = ((aa == null) ? 0 : aa.StdDev);
        if (num > 0) {
            // A positive StdDev builds a three-part name. The prefix is one string for 3 or more,
            // another for 2 and a third for 1; then comes above or below; then a fixed suffix.
            // StdDev 5 uses the same prefix as 3.
            return (num >= 3 ? StringTable.xjd(-301340186) : (num == 2) ? StringTable.xjd(-301340170) : StringTable.xjd(-301340282)) + (flag ? StringTable.xjd(-301340224) : StringTable.xjd(-301340204)) + StringTable.xjd(-301340356);
        }

        // Without a StdDev, equal-average rules choose between two strings by direction.
        if (flag2) {
            if (!flag) {
                return StringTable.xjd(-301340370);
            }

            return StringTable.xjd(-301340396);
        }

        // Plain below-average gets its own string. Plain above-average falls to the default, which
        // it shares with unknown expression types.
        if (!flag) {
            return StringTable.xjd(-301340302);
        }

        return StringTable.xjd(-301339831);
    }

    // Saves ConditionalFormattingValue info
    private void WriteConditionValue(ConditionalFormattingValue cfv, string valueName, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string innerIndent) {
        // Writes one value object under a key built from valueName. A missing value is written as
        // a fixed string with false in the fourth argument; a present one is written as its
        // ToString() text with true.
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, innerIndent, stream);
        stream.Write(StringTable.xjd(-301352431) + valueName + StringTable.xjd(-301340313));
        string text = options.cfsw(innerIndent);
        // A null cfv reports AutomaticMin, which ValueTypeToJson maps to the default string.
        FormatConditionValueType type = FormatConditionValueType.AutomaticMin;
        if (cfv != null) {
            type = cfv.Type;
        }

        object value = ((cfv == null) ? null : cfv.Value);
        string text2 = ((value == null) ? null : value.ToString());
        JsonWriterBase.byfr(StringTable.xjd(-301353580), false, (text2 == null) ? StringTable.xjd(-301362347) : text2, text2 != null, text, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301353694), false, ValueTypeToJson(type), true, text, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(innerIndent + StringTable.xjd(-301353898));
    }

    // Gets JSON ConditionalFormattingValue type.
    private static string ValueTypeToJson(FormatConditionValueType fcvType) {
        // Six listed types get their own strings. Automatic types and anything else share the
        // default.
        switch (fcvType) {
            case FormatConditionValueType.Min:
                return StringTable.xjd(-301340333);
            case FormatConditionValueType.Max:
                return StringTable.xjd(-301340351);
            case FormatConditionValueType.Number:
                return StringTable.xjd(-301338954);
            case FormatConditionValueType.Percent:
                return StringTable.xjd(-301338975);
            case FormatConditionValueType.Percentile:
                return StringTable.xjd(-301338989);
            case FormatConditionValueType.Formula:
                return StringTable.xjd(-301339006);
            default:
                return StringTable.xjd(-301360328);
        }
    }

    /// <summary>
    /// Midpoint and None have their own strings; every other position uses the default.
    /// </summary>
    private static string AxisPositionToJson(DataBarAxisPosition position) {
        switch (position) {
            case DataBarAxisPosition.Midpoint:
                return StringTable.xjd(-301338884);
            case DataBarAxisPosition.None:
                return StringTable.xjd(-301366022);
            default:
                return StringTable.xjd(-301360328);
        }
    }

    /// <summary>
    /// Any value other than left-to-right or right-to-left gives the third string.
    /// </summary>
    private static string DirectionToJson(TextDirectionType value) {
        switch (value) {
            case TextDirectionType.LeftToRight:
                return StringTable.xjd(-301338911);
            case TextDirectionType.RightToLeft:
                return StringTable.xjd(-301338921);
            default:
                return StringTable.xjd(-301338939);
        }
    }

    // Converts a worksheet or a range to JSON.
    internal void WriteSheet(Worksheet worksheet, Range range, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string innerIndent, bool sheets) {
        // With a range, only the range body, the custom style runs and the matching conditional
        // formats are written. Without a range, the full sheet object is written: id, name,
        // position, visibility, charts, names, protection, tables, conditional formats and used
        // range.
        if (range == null) {
            // The separator is written only in the full-sheet form; a range object stands alone.
            JsonWriterBase.byfr(boolInserted, boolWriteReturn, innerIndent, stream);
        }

        // sheets picks one of two opening strings. Every call shown here passes false.
        if (sheets) {
            stream.Write(StringTable.xjd(-301364866));
        }
        else {
            stream.Write(StringTable.xjd(-301353930));
        }

        string text = options.cfsw(innerIndent);
        if (range != null) {
            WriteRangeContent(worksheet, range.FirstRow, range.chah(), range.FirstColumn, range.chae(), stream, boolWriteReturn, innerIndent);
        }
        else {
            int num = 0;
            // Finds the sheet's zero-based position by reference. A sheet not found in this
            // workbook keeps position 0.
            for (int i = 0; i < workbook.Worksheets.Count; i++) {
                if (workbook.Worksheets[i] == worksheet) {
                    num = i;
                    break;
                }
            }

            JsonWriterBase.byfr(StringTable.xjd(-301365881), false, FormatId(1, num), true, text, false, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301353906), false, worksheet.Name, true, text, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301339081), false, NumberFormatter.aped(num), false, text, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(StringTable.xjd(-301339098), false, worksheet.IsVisible ? StringTable.xjd(-301339130) : StringTable.xjd(-301339125), true, text, true, boolWriteReturn, stream);
            JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
            stream.Write(StringTable.xjd(-301339024));
            string innerCellRanges = options.cfsw(text);
            int num2 = 0;
            for (int j = 0; j < worksheet.Charts.Count; j++) {
                WriteChart(worksheet.Charts[j], j, stream, num2 != 0, boolWriteReturn, innerCellRanges);
                num2++;
            }

            if (num2 != 0 & boolWriteReturn) {
                stream.WriteLine();
            }

            stream.Write(StringTable.xjd(-301353972));
            JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
            stream.Write(StringTable.xjd(-301360514));
            string innerCellRanges2 = options.cfsw(text);
            int num3 = 0;
            for (int k = 0; k < workbook.Worksheets.Names.Count; k++) {
                Name name = workbook.Worksheets.Names[k];
                // Sheet-scoped names store the sheet position plus one, so the first sheet matches
                // SheetIndex 1.
                if (name.SheetIndex == num + 1) {
                    WriteDefinedName(name, worksheet.Name, stream, num3 != 0, boolWriteReturn, innerCellRanges2);
                    num3++;
                }
            }

            if (num3 != 0 & boolWriteReturn) {
                stream.WriteLine();
            }

            stream.Write(StringTable.xjd(-301353972));
            JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
            stream.Write(StringTable.xjd(-301339035));
            WriteProtection(worksheet, stream, boolWriteReturn, text);
            JsonWriterBase.byfr(true, boolWriteReturn, text, stream);
            stream.Write(StringTable.xjd(-301366094));
            string text3 = options.cfsw(text);
            int num5 = 0;
            int num6 = 0;
            foreach (Aspose.Cells.Tables.ListObject listObject in worksheet.ListObjects) {
                WriteTable(worksheet, listObject, num6, stream, num5 != 0, boolWriteReturn, text3);
                num5++;
                num6++;
            }

            if (num5 != 0 & boolWriteReturn) {
                stream.WriteLine();
            }

            stream.Write(StringTable.xjd(-301353972));
        }

        // Custom style runs are written only in the range form, and they cover the sheet's whole
        // MaxDisplayRange rather than the range passed in.
        Range maxDisplayRange = ((range == null) ? null : worksheet.Cells.MaxDisplayRange);
        if (maxDisplayRange != null) {
            WriteCustomCellStyles(worksheet, maxDisplayRange, stream, boolWriteReturn, text);
        }

        // In the full-sheet form range is null, so every supported conditional format of the sheet
        // is written.
        WriteConditionalFormats(worksheet, range, stream, boolWriteReturn, text);
        if (range == null) {
            WriteUsedRange(worksheet, stream, boolWriteReturn, text);
        }

        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(innerIndent + StringTable.xjd(-301353898));
    }

    // Saves worksheet hyperlink info.
    internal void WriteHyperlink(Worksheet worksheet, Hyperlink hl, StreamWriter stream, bool boolInserted, bool boolWriteReturn, string outerInnerIndent) {
        // boolInserted2 tracks whether a property has already been written, so the next one gets a
        // separator. The target key depends on LinkType.
        JsonWriterBase.byfr(boolInserted, boolWriteReturn, outerInnerIndent, stream);
        stream.Write(StringTable.xjd(-301353930));
        string text = options.cfsw(outerInnerIndent);
        bool boolInserted2 = false;
        // Cell references use one key. Other link types use a different key, and only when cfpr is
        // not null.
        if (hl.LinkType == TargetModeType.CellReference) {
            JsonWriterBase.byfr(StringTable.xjd(-301339060), false, hl.cfpr, true, text, boolInserted2, boolWriteReturn, stream);
            boolInserted2 = true;
        }
        else if (hl.cfpr != null) {
            JsonWriterBase.byfr(StringTable.xjd(-301364896), false, hl.cfpr, true, text, boolInserted2, boolWriteReturn, stream);
            boolInserted2 = true;
        }

        // ScreenTip and cfps are written only when they are not null.
        if (hl.ScreenTip != null) {
            JsonWriterBase.byfr(StringTable.xjd(-301366915), false, hl.ScreenTip, true, text, boolInserted2, boolWriteReturn, stream);
            boolInserted2 = true;
        }

        if (hl.cfps != null) {
            JsonWriterBase.byfr(StringTable.xjd(-301338710), false, hl.cfps, true, text, boolInserted2, boolWriteReturn, stream);
        }

        JsonWriterBase.byfr(boolInserted2, boolWriteReturn, text, stream);
        stream.Write(StringTable.xjd(-301360502));
        string text2 = options.cfsw(text);
        // The hyperlink's area is named from its corners, and the sheet-qualified and bare forms
        // go into a nested object.
        string value = CellsHelper.CellIndexToName(hl.cfpt.StartRow, hl.cfpt.StartColumn);
        if (hl.cfpt.StartRow != hl.cfpt.EndRow || hl.cfpt.StartColumn != hl.cfpt.EndColumn) {
            value = value + StringTable.xjd(-301351153) + CellsHelper.CellIndexToName(hl.cfpt.EndRow, hl.cfpt.EndColumn);
        }

        JsonWriterBase.byfr(StringTable.xjd(-301364896), false, QuoteSheetName(worksheet.Name) + StringTable.xjd(-301352893) + value, true, text2, false, boolWriteReturn, stream);
        JsonWriterBase.byfr(StringTable.xjd(-301362069), false, value, true, text2, true, boolWriteReturn, stream);
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(text + StringTable.xjd(-301353898));
        if (boolWriteReturn) {
            stream.WriteLine();
        }

        stream.Write(outerInnerIndent + StringTable.xjd(-301353898));
    }
}
