/*
 * Parses a spreadsheet styles part from an XmlTokenReader into the worksheet collection of the
 * context's source workbook. ReadStylesPart checks the root, then hands each top-level child to a
 * reader. Some readers fill the private lists (fonts, fills, borders, style xfs, cell xfs, named
 * styles). Others write straight into the workbook: number formats, differential styles, table
 * styles, and slicer and timeline styles. Only after the whole part has been read does BuildStyles
 * turn those lists into Style objects, linking each cell xf to the style built from its parent
 * style xf, and ApplyColumnDefaults then sets a column width on every sheet. Most child readers
 * share one pattern: skip an empty element, Read into its content, loop with AdvanceToStart, and
 * skip any element they do not recognise.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;

using Aspose.Cells;
using Aspose.Cells.Tables;

/// <summary>
/// Reads the styles part of a spreadsheet package.
/// </summary>
internal sealed class StylesReader
{
    /// <summary>
    /// Load context shared with the caller. It supplies the source workbook, the load settings and
    /// the data filter, and it receives the number-format map (shapeMap), the font index map, the
    /// pending font list and the xf-to-style index map built in BuildStyles.
    /// </summary>
    [FieldFlag]
    private WorkbookLoadContext context;
    /// <summary>
    /// The source workbook's worksheet collection, cached by the constructor. Every style, font,
    /// number-format record and differential style built here is added to it or to one of its
    /// sub-collections.
    /// </summary>
    [FieldFlag]
    private WorksheetCollection worksheets;

    /// <summary>
    /// Font entries in document order. An xf cites a font by its position (FormatState.Left), so
    /// entries are never reordered or removed. Stays null until ReadFonts runs.
    /// </summary>
    private ArrayList fonts;
    /// <summary>
    /// Fill definitions by position, cited by FormatState.Bottom. Empty or unusable fills are
    /// stored as null so that later positions still line up.
    /// </summary>
    private ArrayList fills;
    /// <summary>
    /// Border definitions by position, cited by FormatState.byxs. ReadBorders stores a default
    /// BorderDefinition for an empty element, so no position is skipped.
    /// </summary>
    private ArrayList borders;
    /// <summary>
    /// Master formats cited by position, both from named-style entries (ScanState.StartIndex) and
    /// from cell xfs (FormatState.byxt). Position 0 is always turned into the default style in
    /// BuildStyles.
    /// </summary>
    private ArrayList cellStyleXfs;
    /// <summary>
    /// The position of each entry here is the key BuildStyles passes to context.SetSheetIndex, so
    /// extension groups that append more xfs continue the same numbering.
    /// </summary>
    private ArrayList cellXfs; //cellXfs
    /// <summary>
    /// Named-style entries from ReadCellStyles, with the entry treated as the default style moved
    /// to slot 0.
    /// </summary>
    private ArrayList cellStyles;

    /// <summary>
    /// context.SourceWorkbook must already be set, because its Worksheets are read at once and
    /// cached.
    /// </summary>
    internal StylesReader(WorkbookLoadContext context)
    {
        this.context = context;
        this.worksheets = this.context.SourceWorkbook.Worksheets;
    }

    /// <summary>
    /// Reads a styles root whose only processed child goes to ReadColors; all other children are
    /// skipped whole. Returns false when ReadRootElement rejects the root, and true for an empty
    /// root.
    /// </summary>
    [BoolFlag(true)]
    internal bool ReadStyleSheet(XmlTokenReader reader)
    {
        // ReadRootElement must run first: it moves the reader onto the root and leaves it there,
        // so the IsEmptyElement check below applies to the root.
        if (!this.ReadRootElement(reader))
        {
            return false;
        }

        if (reader.IsEmptyElement())
        {
            return true;
        }
        // Moves past the root's start tag so that AdvanceToStart visits the root's children
        // instead of the root itself.
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301432167))
            {
                ReadColors(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return true;
    }

    /// <summary>
    /// Main entry for the styles part. Children may arrive in any order, because the collected
    /// lists are only combined after the loop. Returns false only when the root does not match; an
    /// empty root returns true without building anything.
    /// </summary>
    internal bool ReadStylesPart(XmlTokenReader reader)
    {
        if (!this.ReadRootElement(reader))
        {
            return false;
        }
        if (reader.IsEmptyElement())
        {
            return true;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            // Each branch compares against a fixed qualified name. Unrecognised children are
            // skipped whole, so the loop always moves forward.
            if (reader.GetQualifiedName() == aze.xjd(-301160743))
            {
                ReadNumberFormats(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301160940))
            {
                ReadFonts(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301160960))
            {
                ReadFills(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301160501))
            {
                ReadBorders(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301161294))
            {
                ReadCellStyleXfs(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301161305))
            {
                ReadCellXfs(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301160704))
            {
                ReadCellStyles(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301116396))
            {
                ReadDxfs(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301162231))
            {
                ReadTableStyles(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301125070))
            {
                ReadExtensionList(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }

        // BuildStyles reads every list collected above and context.shapeMap, so it must come after
        // the loop. ApplyColumnDefaults runs last, once the workbook's styles exist.
        BuildStyles();
        ApplyColumnDefaults();
        return true;
    }

    /// <summary>
    /// Sorts one extension element by its uri attribute. Four known uri values are parsed: one
    /// marks slicer differential formats, one marks timeline ones, and two are parsed with both
    /// flags false. For any other non-empty uri, the element's markup from ToXmlString is appended
    /// to unknownExtensions, which is created on first use, and its children are not walked. A
    /// missing or empty uri is parsed with both flags false. The list is returned so that the
    /// caller can pass it on to the next extension.
    /// </summary>
    private System.Collections.Generic.List<string> ReadExtension(XmlTokenReader reader, System.Collections.Generic.List<string> unknownExtensions)
    {
        string uri = reader.GetAttributeValue(aze.xjd(-301081109), (string)null);
        bool slicerDxfs = false;
        bool timelineDxfs = false;
        if (!string.IsNullOrEmpty(uri))
        {
            // Reached when the uri equals the first known value; the else branch then sets
            // slicerDxfs.
            if (!(uri == aze.xjd(-301162381)))
            {
                if (uri == aze.xjd(-301161617))
                {
                    timelineDxfs = true;
                }
                else
                {
                    // Two more known uri values fall through to the child loop below with neither
                    // flag set, so their differential formats are built but stored in no list.
                    if (uri != aze.xjd(-301162049) && uri != aze.xjd(-301162325))
                    {
                        if (unknownExtensions == null)
                        {
                            unknownExtensions = new System.Collections.Generic.List<string>();
                        }
                        // Returns at once, so the child loop below never sees an unknown
                        // extension.
                        unknownExtensions.Add(reader.ToXmlString());
                        return unknownExtensions;
                    }
                }
            }
            else
            {
                slicerDxfs = true;
            }
        }
        // An empty extension has no children; the list goes back unchanged.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return unknownExtensions;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301116396))
            {
                ReadExtensionDxfs(reader, slicerDxfs, timelineDxfs);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301149730))
            {
                // The default slicer style name is stored only when it is non-empty. The same
                // element's children are then read as slicer styles.
                string defaultSlicerStyle = reader.GetAttributeValue(aze.xjd(-301161997), (string)null);
                if (!string.IsNullOrEmpty(defaultSlicerStyle))
                {
                    worksheets.cjfx().bkvz(defaultSlicerStyle);
                }
                ReadSlicerStyles(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301149757))
            {
                // Same handling as the slicer branch, but for the timeline style collection
                // (cjft).
                string defaultTimelineStyle = reader.GetAttributeValue(aze.xjd(-301162259), (string)null);
                if (!string.IsNullOrEmpty(defaultTimelineStyle))
                {
                    worksheets.cjft().anuv(defaultTimelineStyle);
                }
                ReadTimelineStyles(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return unknownExtensions;
    }

    /// <summary>
    /// Walks a timeline style list; every child with the expected name becomes one timeline style
    /// through ReadTimelineStyle.
    /// </summary>
    private void ReadTimelineStyles(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301149898))
            {
                ReadTimelineStyle(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Creates a timeline style from the same name attribute key that ReadTableStyle uses. The
    /// style is registered with cjft before its children are read, so an empty element still leaves
    /// a named style behind. Its elements are added to the style's bglo() collection.
    /// </summary>
    private void ReadTimelineStyle(XmlTokenReader reader)
    {
        CellStyleFormat timelineStyle = new CellStyleFormat(reader.GetAttributeValue(aze.xjd(-301357850), (string)null), this.worksheets.cjft());
        this.worksheets.cjft().anuw(timelineStyle);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301149926))
            {
                ReadTimelineStyleElements(reader, timelineStyle.bglo());
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Walks the elements container of one timeline style and passes each matching child to
    /// ReadTimelineStyleElement.
    /// </summary>
    private void ReadTimelineStyleElements(XmlTokenReader reader, EntryCollection4 elements)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301149946))
            {
                ReadTimelineStyleElement(reader, elements);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads one timeline style element. The type text goes through
    /// TimelineConverters.ParsePeriodType. The integer attribute is an index into the timeline
    /// differential-format list (cjgj), where -1 means the attribute was absent.
    /// </summary>
    private void ReadTimelineStyleElement(XmlTokenReader reader, EntryCollection4 elements)
    {
        string text = null;
        int num = -1;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == aze.xjd(-301357884))
                {
                    text = reader.GetValue();
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301121054))
                {
                    num = reader.ReadValueInt(-1);
                }
            }
            // ResetToRoot moves the reader from the attributes back to the element, so that
            // SkipElementContent below skips the whole element.
            reader.ResetToRoot();
        }

        StyleItem item = new StyleItem(elements, TimelineConverters.ParsePeriodType(text));
        if (num != -1)
        {
            item.awws = num;
            // The lookup uses whatever cjgj holds when this line runs, which is what
            // ReadExtensionDxfs has added from extensions already read with the timeline flag.
            item.awwu = this.worksheets.cjgj()[num];
        }
        elements.AddItem(item);
        reader.SkipElementContent();
    }

    /// <summary>
    /// Converts each differential format inside an extension into a Style through
    /// SheetLoader3.ApplyDifferentialStyle. It appends that Style to the slicer list (cjgh), the
    /// timeline list (cjgj), or to neither when both flags are false. Document order becomes the
    /// index that slicer and timeline style elements cite.
    /// </summary>
    private void ReadExtensionDxfs(XmlTokenReader reader, bool slicerDxfs, bool timelineDxfs)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301117342))
            {
                CellStyleSpec spec = ReadDifferentialFormat(worksheets, reader);
                Style style = new Style(this.worksheets);
                SheetLoader3.ApplyDifferentialStyle(style, spec);
                if (slicerDxfs)
                {
                    this.worksheets.cjgh().ceyb(style);
                }
                if (timelineDxfs)
                {
                    this.worksheets.cjgj().ceyb(style);
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Walks the extension list nested inside one xf and forwards every extension child, with the
    /// uri the caller expects, to ReadXfExtension.
    /// </summary>
    private void ReadXfExtensions(XmlTokenReader reader, string uri, object target)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301125075))
            {
                ReadXfExtension(reader, uri, target);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Only an extension whose uri equals the expected one is read; any other is skipped whole. A
    /// matching child sets TypeId on the target, which must be a FormatState because it is cast.
    /// GetAttributeInt falls back to -1 when the attribute is missing.
    /// </summary>
    private void ReadXfExtension(XmlTokenReader reader, string uri, object target)
    {
        string text = reader.GetAttributeValue(aze.xjd(-301081109), (string)null);
        if (reader.IsEmptyElement() || text != uri)
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301149853))
            {
                ((FormatState)target).TypeId = reader.GetAttributeInt(aze.xjd(-301453147), (string)null, -1);
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// The whole extension list is skipped unless the Drawing bit is set in context.DataFilter. In
    /// that case no slicer or timeline styles, their differential formats or unknown extensions are
    /// loaded.
    /// </summary>
    private void ReadExtensionList(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement() || (context.DataFilter & Aspose.Cells.LoadDataFilterOptions.Drawing) == (Aspose.Cells.LoadDataFilterOptions)0)
        {
            reader.SkipElementContent();
            return;
        }
        System.Collections.Generic.List<string> list = null;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301125075))
            {
                list = ReadExtension(reader, list);
            }
            else
            {
                reader.SkipElementContent();
            }
        }

        // Unknown extension markup is handed to the workbook under XmlElementKind.ExtList only
        // when at least one was collected.
        if (list != null)
        {
            this.context.SourceWorkbook.ciru.bcjv.bayi(XmlElementKind.ExtList, list);
        }
    }

    /// <summary>
    /// Walks a slicer style list; each matching child becomes one slicer style through
    /// ReadSlicerStyle.
    /// </summary>
    private void ReadSlicerStyles(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301149872))
            {
                ReadSlicerStyle(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Mirrors ReadTimelineStyle for slicers. It builds a TableStyleWrapper bound to cjfx,
    /// registers it with bkwa before reading its children, and sends the elements container to the
    /// wrapper's rule set.
    /// </summary>
    private void ReadSlicerStyle(XmlTokenReader reader)
    {
        TableStyleWrapper slicerStyle = new TableStyleWrapper(reader.GetAttributeValue(aze.xjd(-301357850), (string)null), this.worksheets.cjfx());
        this.worksheets.cjfx().bkwa(slicerStyle);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301149882))
            {
                ReadSlicerStyleElements(reader, slicerStyle.GetRuleSet());
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Walks the elements container of one slicer style and passes each matching child to
    /// ReadSlicerStyleElement.
    /// </summary>
    private void ReadSlicerStyleElements(XmlTokenReader reader, ItemCollection elements)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301148500))
            {
                ReadSlicerStyleElement(reader, elements);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads one slicer style element. The type text goes through
    /// SpreadsheetConverter.ParseSlicerType, and the optional index (-1 when absent) selects a
    /// differential style from the slicer list cjgh.
    /// </summary>
    private void ReadSlicerStyleElement(XmlTokenReader reader, ItemCollection elements)
    {
        string text = null;
        int num = -1;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == aze.xjd(-301357884))
                {
                    text = reader.GetValue();
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301121054))
                {
                    num = reader.ReadValueInt(-1);
                }
            }
            reader.ResetToRoot();
        }

        SlicerItemStyle item = new SlicerItemStyle(elements, SpreadsheetConverter.ParseSlicerType(text));
        if (num != -1)
        {
            item.bubf = num;
            // As for timelines, the index must already be present in cjgh, which ReadExtensionDxfs
            // fills from extensions read with the slicer flag.
            item.bubh = this.worksheets.cjgh()[num];
        }
        elements.Add(item);
        reader.SkipElementContent();
    }

    /// <summary>
    /// The two default style names are assigned even when the attributes are missing, in which case
    /// they become null. After that, each matching child is read as one table style.
    /// </summary>
    [BoolFlag(true)]
    private void ReadTableStyles(XmlTokenReader reader)
    {
        TableStyleCollection ts = this.worksheets.TableStyles;
        ts.DefaultTableStyleName = reader.GetAttributeValue(aze.xjd(-301162113), (string)null);
        ts.DefaultPivotStyleName = reader.GetAttributeValue(aze.xjd(-301162137), (string)null);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301162161))
            {
                ReadTableStyle(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads a table style's name and two boolean flags in a single pass over the attributes, then
    /// finds the style's position with cigq(name) and updates the style at that position. Without a
    /// name attribute the element is skipped whole, and tableStyle stays null, so the second check
    /// must also test text to avoid using it.
    /// </summary>
    [BoolFlag(true)]
    private void ReadTableStyle(XmlTokenReader reader)
    {
        TableStyle tableStyle = null;
        string text = null;
        bool inputOptional = false;
        bool resizeAll = false;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == aze.xjd(-301357850))
                {
                    text = reader.ReadValueString();
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301144483))
                {
                    inputOptional = reader.ReadValueBool(false);
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301234788))
                {
                    resizeAll = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        if (text != null)
        {
            int idx = this.worksheets.TableStyles.cigq(text);
            tableStyle = (TableStyle)this.worksheets.TableStyles[idx];
            tableStyle.cigk(inputOptional);
            tableStyle.cigl(resizeAll);
        }
        if (text == null || reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        // A new TableStyleElementCollection bound to this style is passed to cigk before the
        // children are read. ReadTableStyleElement then adds to tableStyle.TableStyleElements.
        tableStyle.cigk(new TableStyleElementCollection(tableStyle));
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301160804))
            {
                ReadTableStyleElement(reader, tableStyle);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads one table style element: its type text, a differential-format index (stored in cigx)
    /// and a size, with -1 meaning absent for both numbers.
    /// </summary>
    [BoolFlag(true)]
    private void ReadTableStyleElement(XmlTokenReader reader, TableStyle tableStyle)
    {
        string text = null;
        int num = -1;
        int num2 = -1;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == aze.xjd(-301357884))
                {
                    text = reader.GetValue();
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301121054))
                {
                    num = reader.ReadValueInt(-1);
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301266055))
                {
                    num2 = reader.ReadValueInt(-1);
                }
            }
            reader.ResetToRoot();
        }
        if (text != null)
        {
            try
            {
                TableStyleElementType tableStyleElementType = EnumStringConverter.ParseTableStyleElementType(text);
                // When tableStyle.cigl() is true, two element types are renamed: LastColumn
                // becomes GrandTotalColumn and TotalRow becomes GrandTotalRow. All other types
                // pass through unchanged.
                if (tableStyle.cigl())
                {
                    if (tableStyleElementType == TableStyleElementType.LastColumn)
                    {
                        tableStyleElementType = TableStyleElementType.GrandTotalColumn;
                    }
                    else if (tableStyleElementType == TableStyleElementType.TotalRow)
                    {
                        tableStyleElementType = TableStyleElementType.GrandTotalRow;
                    }
                }
                TableStyleElement element = new TableStyleElement(tableStyle.TableStyleElements, tableStyleElementType);
                // Size and cigx are set only when their attributes were present, so the element's
                // own defaults stay in place otherwise.
                if (num2 != -1)
                {
                    element.Size = num2;
                }
                if (num != -1)
                {
                    element.cigx = num;
                }
                tableStyle.TableStyleElements.cihf(element);
            }
            catch
            {
            }
        }
        // Runs whether or not the element was added, so the reader always leaves this element.
        reader.SkipElementContent();
    }

    /// <summary>
    /// Turns index text into a differential style from worksheets.Dxfs. It returns null when adbk
    /// yields -1 or the index is not below Dxfs.Count.
    /// </summary>
    private Style GetDxf(string indexText)
    {
        int index = EnumStringConverter.adbk(indexText);
        if (index != -1 && index < this.worksheets.Dxfs.Count)
        {
            return this.worksheets.Dxfs[index];
        }
        return null;
    }

    /// <summary>
    /// Stores the result of cjef, given the load settings' WarningCallback or null when there are
    /// no settings, in context.IsStrict. It then computes one default column width and writes it to
    /// every sheet's columns. If cjdv and cjdu are integers, the inner division truncates; for
    /// example cjdv = 7 and cjdu = 5 give (61 / 8 + 1) * 8 − 5 = 59, and 59 / 7 ≈ 8.43.
    /// </summary>
    private void ApplyColumnDefaults()
    {
        WorksheetCollection sheets = this.context.SourceWorkbook.Worksheets;
        this.context.IsStrict = sheets.cjef(this.context.LoadSettings == null ? null : this.context.LoadSettings.WarningCallback);
        double width = (double)(((sheets.cjdv * 8 + sheets.cjdu) / 8 + 1) * 8 - sheets.cjdu) / (double)sheets.cjdv;
        for (int i = 0; i < sheets.Count; i++)
        {
            sheets[i].Cells.Columns.ccvw = width;
        }
    }

    /// <summary>
    /// Maps each style name already in the workbook's style table to its position, skipping unnamed
    /// entries. Hashtable.Add throws if two table entries share a name.
    /// </summary>
    private Hashtable BuildStyleNameMap()
    {
        StyleTable styleTable = this.worksheets.cjfi();
        int count = styleTable.yao();
        Hashtable hashtable = new Hashtable();
        for (int i = 0; i < count; i++)
        {
            Style style = styleTable.yan(i);
            if (style.chyt() != null)
            {
                hashtable.Add(style.chyt(), i);
            }
        }
        return hashtable;
    }

    /// <summary>
    /// Turns the collected lists into Style objects. Named styles mark the style xfs they use.
    /// Those style xfs, plus xf 0, become table styles, and styleIndices remembers where each one
    /// went. Every cell xf then becomes a style whose parent (chyb) is the mapped table position of
    /// its style xf, and the context records the table position for each cell xf index.
    /// </summary>
    private void BuildStyles()
    {
        // Fonts must be created first, because ApplyFormat looks each font up through the scheme
        // index that CreateFont stores on the entry.
        this.CreateFonts();
        Hashtable styleIndexByName = this.BuildStyleNameMap();
        int cellStyleCount = (this.cellStyles == null) ? 0 : this.cellStyles.Count;
        int styleXfCount = (this.cellStyleXfs == null) ? 0 : this.cellStyleXfs.Count;
        // Links each named-style entry to the style xf it cites and marks that xf as dirty. A
        // StartIndex beyond the list is ignored, and when two entries cite the same xf, the later
        // one wins.
        for (int i = 0; i < cellStyleCount; i++)
        {
            ScanState entry = (ScanState)this.cellStyles[i];
            if (entry.StartIndex < styleXfCount)
            {
                FormatState styleXf = (FormatState)this.cellStyleXfs[entry.StartIndex];
                styleXf.Formatter = entry;
                styleXf.IsDirty = true;
            }
        }
        // Without any cell xfs, the method returns before a single style, including the style xfs,
        // has been created.
        if (this.cellXfs == null)
        {
            return;
        }
        // Cell xfs whose parent index falls within the style xf list are marked dirty.
        for (int j = 0; j < this.cellXfs.Count; j++)
        {
            FormatState cellXf = (FormatState)this.cellXfs[j];
            if (cellXf.byxt >= 0 && cellXf.byxt < styleXfCount)
            {
                cellXf.IsDirty = true;
            }
        }
        // styleIndices[k] holds the table position built from style xf k, or -1 when none was
        // built. For example, with three style xfs where only 0 and 2 are named, it ends as [0,
        // -1, p] for some position p.
        int[] styleIndices = new int[styleXfCount];
        for (int k = 0; k < styleXfCount; k++)
        {
            styleIndices[k] = -1;
        }
        StyleCollection2 styles = (StyleCollection2)(object)this.worksheets.cjfi();
        for (int l = 0; l < styleXfCount; l++)
        {
            FormatState styleXf = (FormatState)this.cellStyleXfs[l];
            // Only style xf 0 and the style xfs marked dirty by the named-style loop are built.
            // Any other style xf leaves -1 in styleIndices, and cell xfs that cite it fall back to
            // parent 0.
            if (l == 0 || styleXf.IsDirty)
            {
                Style style = new Style(this.worksheets);
                this.ApplyFormat(styleXf, style, false);
                style.chyq(false);
                style.chyb = -1;
                string name = null;
                // Style xf 0 always receives the default style name and chxy 0, whether or not a
                // named style points at it.
                if (l == 0)
                {
                    name = aze.xjd(-301362751);
                    style.chxy = 0;
                }
                else if (styleXf.Formatter != null)
                {
                    name = styleXf.Formatter.Text;
                    // A second fixed name is folded into the same default name, matching the two
                    // names ReadCellStyles accepts for the default entry.
                    if (name != null && name.Equals(aze.xjd(-301383558)))
                    {
                        name = aze.xjd(-301362751);
                    }
                    if (styleXf.Formatter.IsMarked)
                    {
                        style.chys(true);
                    }
                    // A named entry with EndIndex other than -1 copies it into chxy. When the
                    // entry had no name, awfp builds one from chxy and the entry's Depth.
                    if (styleXf.Formatter.EndIndex != -1)
                    {
                        style.chxy = styleXf.Formatter.EndIndex;
                        if (name == null)
                        {
                            name = EnumText.awfp(style.chxy, styleXf.Formatter.Depth);
                        }
                    }
                }
                if (name != null)
                {
                    style.chyq(name);
                    // The default-named style overwrites table slot 0. If the format did not apply
                    // a font, it is given a copy of the workbook's first font (cjfg()[0]) and
                    // marked as font-applied.
                    if (name.Equals(aze.xjd(-301362751)))
                    {
                        styles.SetStyle(0, style);
                        styleIndices[l] = 0;
                        if (!style.IsFontApplied)
                        {
                            style.Font.cetl(this.worksheets.cjfg()[0], (CopyOptions)null);
                            style.IsFontApplied = true;
                        }
                    }
                    else
                    {
                        // A name already in the table overwrites that slot and keeps its position;
                        // a new name is added with AppendStyleRaw, and the returned position is
                        // kept.
                        object existing = styleIndexByName[name];
                        if (existing != null)
                        {
                            int existingIndex = (int)existing;
                            styleIndices[l] = existingIndex;
                            styles.SetStyle(existingIndex, style);
                        }
                        else
                        {
                            styleIndices[l] = styles.AppendStyleRaw(style);
                        }
                    }
                }
                else
                {
                    // A style xf that was built but ended with no name is passed to the worksheet
                    // collection's cjef, and its returned position is used.
                    styleIndices[l] = this.worksheets.cjef(style);
                }
            }
        }
        // When the document had no named styles, slot 15 gets a fresh style with chyq(true) and
        // parent 0.
        if (cellStyleCount == 0)
        {
            Style normalStyle = new Style(this.worksheets);
            normalStyle.chyq(true);
            normalStyle.chyb = 0;
            styles.SetStyle(15, normalStyle);
        }
        // cellXfs cannot be null here because of the early return above; the context's index map
        // is sized to the number of cell xfs.
        this.context.InitializeIndexMap(this.cellXfs.Count);
        int firstIndex = -1;
        for (int m = 0; m < this.cellXfs.Count; m++)
        {
            FormatState cellXf = (FormatState)this.cellXfs[m];
            // The parent defaults to table slot 0. Only an index above 0 that is in range and maps
            // to a built style changes it; index 0 keeps 0, which is also where style xf 0 was
            // placed under the default name.
            int parentIndex = 0;
            if (cellXf.byxt > 0 && cellXf.byxt < styleIndices.Length)
            {
                int mapped = styleIndices[cellXf.byxt];
                if (mapped != -1)
                {
                    parentIndex = mapped;
                }
            }
            Style style = new Style(this.worksheets);
            style.chyq(true);
            style.chyb = parentIndex;
            this.ApplyFormat(cellXf, style, true);
            if (m == 0)
            {
                // Cell xf 0 is put in slot 15 as the default cell style in two cases: when the
                // document has both style xfs and named styles, or when it has neither and this
                // xf's font index is 0. Otherwise it is appended like the others, firstIndex stays
                // -1, and no later xf is flagged.
                if ((styleXfCount > 0 && cellStyleCount > 0) || (styleXfCount + cellStyleCount == 0 && cellXf.Left == 0))
                {
                    firstIndex = 0;
                    styles.SetStyle(15, style);
                    style.chyb = 0;
                    this.context.SetSheetIndex(0, 15);
                    this.context.SetFlag(0, true);
                    continue;
                }
            }
            // Every remaining cell xf is appended. Its table position is recorded under its own
            // index m, and it is flagged when MatchesState finds it equal to the cell xf placed in
            // slot 15.
            int col = styles.AppendStyle(style);
            this.context.SetSheetIndex(m, col);
            if (firstIndex != -1 && cellXf.MatchesState((FormatState)this.cellXfs[firstIndex]))
            {
                this.context.SetFlag(m, true);
            }
        }
    }

    /// <summary>
    /// Copies one xf's parts onto a style. The font is found through the entry's scheme index. The
    /// number format comes from context.shapeMap when the id there was remapped, and otherwise is
    /// the raw id with an empty string. Border and fill are applied by index, followed by alignment
    /// and the FontFamilyInfo in Shading. Style xfs (isCellXf false) apply the number format and
    /// the alignment only when the flags that gate them are set, while cell xfs always apply them.
    /// </summary>
    private Style ApplyFormat(FormatState format, Style style, bool isCellXf)
    {
        if (format.Left > -1 && this.fonts != null && format.Left < this.fonts.Count)
        {
            StyleOverlay font = (StyleOverlay)this.fonts[format.Left];
            style.Font.cetl(this.worksheets.cjfg()[font.GetSchemeIndex()], (CopyOptions)null);
        }
        if (format.Top != -1 && (format.HasBorder || isCellXf))
        {
            DxfRef numberFormat = this.context.shapeMap[format.Top] as DxfRef;
            if (numberFormat != null)
            {
                style.chyr(numberFormat.blfe, numberFormat.blff);
            }
            else
            {
                style.chyr(format.Top, string.Empty);
            }
        }
        if (format.byxs >= 0)
        {
            this.ApplyBorder(format, style);
        }
        if (format.Bottom != -1)
        {
            this.ApplyFill(format, style);
        }
        // Set before the alignment block runs, so any vertical alignment that amlc writes comes
        // after this value.
        style.VerticalAlignment = TextAlignmentType.Bottom;
        if (format.Pattern != null && (format.HasProtection || isCellXf))
        {
            format.Pattern.amlc(style, false);
        }
        if (format.Shading != null)
        {
            format.Shading.aikw(style);
        }
        // The applied flags are copied in the pairing shown: the flag that gates the number format
        // above (HasBorder) becomes IsNumberFormatApplied, and the one that gates alignment
        // (HasProtection) becomes IsAlignmentApplied.
        style.IsAlignmentApplied = format.HasProtection;
        style.IsBorderApplied = format.HasAlignment;
        style.IsFontApplied = format.HasFill;
        style.IsNumberFormatApplied = format.HasBorder;
        style.IsFillApplied = format.HasNumberFormat;
        style.IsProtectionApplied = format.HasFont;
        style.chza(format.IsHidden);
        // TypeId stays -1 unless an xf extension with the expected uri set it in ReadXfExtension.
        style.chyp = format.TypeId;
        return style;
    }

    /// <summary>
    /// Does nothing when there are no fills or the index is out of range. A gradient part takes
    /// precedence, so the pattern part is used only when no gradient is present.
    /// </summary>
    private void ApplyFill(FormatState format, Style style)
    {
        if (format.Bottom == -1 || this.fills == null)
        {
            return;
        }
        if (this.fills.Count <= format.Bottom)
        {
            return;
        }
        FillDefinition fill = (FillDefinition)this.fills[format.Bottom];
        if (fill != null)
        {
            if (fill.bdaw != null)
            {
                GradientData.ApplyTo(fill.bdaw, style);
                return;
            }
            if (fill.bdav != null)
            {
                fill.bdav.ApplyTo(style, true);
                return;
            }
        }
    }

    /// <summary>
    /// A border is applied only when the index is not -1 and is below the number of borders read;
    /// otherwise the style keeps its border.
    /// </summary>
    private void ApplyBorder(FormatState format, Style style)
    {
        if (format.byxs == -1)
        {
            return;
        }
        if (this.borders == null || this.borders.Count == 0 || this.borders.Count <= format.byxs)
        {
            return;
        }
        ((BorderDefinition)this.borders[format.byxs]).accl(style);
    }

    /// <summary>
    /// Creates a workbook font for each entry and records, under the entry's position, the font's
    /// cfev() value in the context's local-name map, or 0 when no font was created.
    /// </summary>
    private void CreateFonts()
    {
        if (this.fonts == null)
        {
            return;
        }
        for (int i = 0; i < this.fonts.Count; i++)
        {
            StyleOverlay fontEntry = (StyleOverlay)this.fonts[i];
            Aspose.Cells.Font font = CreateFont(this.worksheets, fontEntry, i == 0);
            this.context.GetLocalNames().Add(i, (font == null) ? 0 : font.cfev());
        }
    }

    /// <summary>
    /// Converts one font entry. An entry marked IsEnabled, which ReadFontEntry sets for an empty
    /// font element, creates no font and points at scheme index 0, so xfs that cite it use font 0.
    /// The default entry replaces cjfg()[0]. Any other entry is appended, and its scheme index is
    /// the collection count read before ajdv runs.
    /// </summary>
    private static Aspose.Cells.Font CreateFont(WorksheetCollection sheets, StyleOverlay fontEntry, bool isDefault)
    {
        if (fontEntry.IsEnabled)
        {
            fontEntry.SetSchemeIndex(0);
            return null;
        }

        Aspose.Cells.Font font = new Aspose.Cells.Font(sheets, null, false, true);
        fontEntry.ApplyToFont(font);
        if (isDefault)
        {
            font.cfet(0);
            fontEntry.SetSchemeIndex(0);
            sheets.cjfg()[0] = font;
        }
        else
        {
            // Once more than three fonts exist, the id given to cfet skips one number: with 3
            // fonts the new id is 3, and with 4 fonts it is 5.
            if (sheets.cjfg().Count > 3)
            {
                font.cfet(sheets.cjfg().Count + 1);
            }
            else
            {
                font.cfet(sheets.cjfg().Count);
            }
            fontEntry.SetSchemeIndex(sheets.cjfg().Count);
            sheets.cjfg().ajdv(font);
        }
        return font;
    }

    /// <summary>
    /// Replaces palette entries in order. The counter advances once for each matching child, so
    /// other children do not shift positions. Each value is parsed as a hexadecimal int and passed
    /// to Color.FromArgb, which reads the top byte as alpha. An empty container throws a
    /// CellsException with ExceptionType.InvalidData.
    /// </summary>
    [BoolFlag(true)]
    private void ReadIndexedColors(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            throw new Aspose.Cells.CellsException(ExceptionType.InvalidData, aze.xjd(-301148533));
        }
        reader.Read();
        int num = 0;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301160728))
            {
                string hexa = reader.GetAttributeValue(aze.xjd(-301254818), string.Empty);
                if (hexa != null)
                {
                    int rgb = int.Parse(hexa, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    context.SourceWorkbook.cirt.ciww().buln(num, Color.FromArgb(rgb));
                }
                num++;
            }
            // Also runs after a matching child, which moves the reader past that child before the
            // next AdvanceToStart.
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Only a non-empty child with the expected name reaches ReadIndexedColors, so its
    /// empty-element exception is never triggered from here; everything else is skipped.
    /// </summary>
    [BoolFlag(true)]
    private void ReadColors(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301160828) && !reader.IsEmptyElement())
            {
                ReadIndexedColors(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Registers number formats. An id of 176 or more gets a new id from the worksheets' counter
    /// (cjfa), which is first raised to at least 176 and then advanced by one for each id assigned.
    /// For example, document ids 176 and 200, with the counter below 176, become 176 and 177. The
    /// document id stays the key in context.shapeMap, so an xf citing 200 finds the format now
    /// numbered 177. Ids below 176 keep their value.
    /// </summary>
    private void ReadNumberFormats(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301160757))
            {
                DxfRef numberFormat = ReadNamedStyleInfo(reader);
                if (numberFormat.blfd >= 176)
                {
                    if (this.worksheets.cjfa() < 176)
                    {
                        this.worksheets.cjef((ushort)176);
                    }
                    numberFormat.blfe = (int)this.worksheets.cjfa();
                    this.worksheets.cjef((ushort)(this.worksheets.cjfa() + 1));
                }
                // A record is added to cjfh only when a format string was present; a bare id still
                // goes into shapeMap.
                if (!string.IsNullOrEmpty(numberFormat.blff))
                {
                    ByteRecordHolder record = new ByteRecordHolder();
                    record.brhm(numberFormat.blff, (ushort)numberFormat.blfe);
                    this.worksheets.cjfh().Add(record);
                }
                this.context.shapeMap[numberFormat.blfd] = numberFormat;
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Both ids start as the attribute value, with 0 as the fallback, and the format string stays
    /// null when it is absent. ReadNumberFormats may later change blfe, but never blfd.
    /// </summary>
    internal static DxfRef ReadNamedStyleInfo(XmlTokenReader reader)
    {
        DxfRef numberFormat = new DxfRef();
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == aze.xjd(-301118764))
                {
                    numberFormat.blfe = numberFormat.blfd = reader.ReadValueInt(0);
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301126849))
                {
                    numberFormat.blff = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        return numberFormat;
    }

    /// <summary>
    /// Collects named-style entries and keeps one entry treated as the default at slot 0. An entry
    /// counts as default when it has one of two fixed names or EndIndex 0. The first default entry
    /// is inserted at 0. Later default entries replace slot 0 only until an entry with EndIndex 0
    /// has been seen, and after that they are dropped. For example, with default-named A (EndIndex
    /// 5), then B (EndIndex 0), then default-named C (EndIndex 3), slot 0 ends as B and C is kept
    /// nowhere.
    /// </summary>
    [BoolFlag(true)]
    private void ReadCellStyles(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        // The value from adaz is used only as the list's starting capacity.
        int num = EnumStringConverter.adaz(reader);
        this.cellStyles = new ArrayList(num);
        bool firstIsBuiltinZero = false;
        bool hasFirst = false;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301160585))
            {
                ScanState entry = ReadCellStyle(reader);
                bool isNormal = false;
                string name = entry.Text;
                if (name == aze.xjd(-301362751) || name == aze.xjd(-301383558))
                {
                    isNormal = true;
                }
                if (isNormal || entry.EndIndex == 0)
                {
                    if (hasFirst)
                    {
                        if (!firstIsBuiltinZero)
                        {
                            this.cellStyles[0] = (object)entry;
                        }
                    }
                    else
                    {
                        this.cellStyles.Insert(0, (object)entry);
                    }
                    firstIsBuiltinZero = firstIsBuiltinZero || (entry.EndIndex == 0);
                    hasFirst = true;
                }
                else
                {
                    this.cellStyles.Add((object)entry);
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads one named-style entry from its attributes: the name, the index of the style xf it uses
    /// (StartIndex), EndIndex, a boolean and a depth. Integers fall back to 0 and the boolean to
    /// false, and any attribute not present keeps ScanState's default.
    /// </summary>
    [BoolFlag(true)]
    private ScanState ReadCellStyle(XmlTokenReader reader)
    {
        ScanState entry = new ScanState();
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == aze.xjd(-301357850))
                {
                    entry.Text = reader.ReadValueString();
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301160601))
                {
                    entry.StartIndex = reader.ReadValueInt(0);
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301160638))
                {
                    entry.EndIndex = reader.ReadValueInt(0);
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301208464))
                {
                    entry.IsMarked = reader.ReadValueBool(false);
                }
                else if (reader.GetQualifiedName() == aze.xjd(-301148433))
                {
                    entry.Depth = reader.ReadValueInt(0);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        return entry;
    }

    /// <summary>
    /// Reads cell xfs in order, with every applied flag starting false and IsLocked cleared. A
    /// nested extension-group container appends more xfs to the same list, so they are numbered
    /// after the xfs already read.
    /// </summary>
    [BoolFlag(true)]
    private void ReadCellXfs(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        int num = EnumStringConverter.adaz(reader);
        this.cellXfs = new ArrayList(num);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == aze.xjd(-301161257))
            {
                FormatState xf = this.ReadXf(reader, false);
                xf.IsLocked = false;
                this.cellXfs.Add(xf);
            }
            else if (name == aze.xjd(-301139616))
            {
                ReadExtensionGroups(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Walks an extension-group container and forwards each group child to ReadExtensionGroup.
    /// </summary>
    private void ReadExtensionGroups(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301139639))
            {
                ReadExtensionGroup(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Adds xfs to the cellXfs field and font entries to the fonts field. Their positions continue
    /// each list, so xfs elsewhere can cite them the same way as ordinary entries.
    /// </summary>
    private void ReadExtensionGroup(XmlTokenReader reader)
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
            if (name == aze.xjd(-301161257))
            {
                FormatState xf = this.ReadXf(reader, false);
                xf.IsLocked = false;
                this.cellXfs.Add(xf);
            }
            else if (name == aze.xjd(-301207661))
            {
                StyleOverlay font = ReadFontEntry(reader, this.context.SourceWorkbook.Worksheets, aze.xjd(-301357850));
                this.fonts.Add(font);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Style xfs are read with applyAll true, so all six applied flags start true and only an
    /// explicit attribute turns one off.
    /// </summary>
    [BoolFlag(true)]
    private void ReadCellStyleXfs(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        int num = EnumStringConverter.adaz(reader);
        this.cellStyleXfs = new ArrayList(num);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301161257))
            {
                FormatState xf = ReadXf(reader, true);
                xf.IsLocked = false;
                cellStyleXfs.Add(xf);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Builds a FormatState. Index attributes fill Top, byxs, Left, Bottom and byxt, boolean
    /// attributes fill the applied flags and IsHidden, and the children supply the alignment
    /// (Pattern), the FontFamilyInfo (Shading) and the extension TypeId.
    /// </summary>
    private FormatState ReadXf(XmlTokenReader reader, bool applyAll)
    {
        FormatState xf = new FormatState();
        if (applyAll)
        {
            xf.HasBorder = true;
            xf.HasFill = true;
            xf.HasNumberFormat = true;
            xf.HasAlignment = true;
            xf.HasProtection = true;
            xf.HasFont = true;
        }

        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string text = reader.GetQualifiedName();
                if (text == aze.xjd(-301118764))
                {
                    int num = reader.ReadValueInt(0);
                    if (reader.IsNil())
                    {
                        xf.Top = num;
                    }
                }
                else if (text == aze.xjd(-301161415))
                {
                    xf.byxs = reader.ReadValueInt(0);
                }
                else if (text == aze.xjd(-301159377))
                {
                    xf.Left = reader.ReadValueInt(0);
                }
                else if (text == aze.xjd(-301161266))
                {
                    xf.Bottom = reader.ReadValueInt(0);
                }
                else if (text == aze.xjd(-301160601))
                {
                    xf.byxt = reader.ReadValueInt(0);
                }
                else if (text == aze.xjd(-301148454))
                {
                    xf.HasBorder = reader.ReadValueBool(false);
                }
                else if (text == aze.xjd(-301148478))
                {
                    xf.HasFill = reader.ReadValueBool(false);
                }
                else if (text == aze.xjd(-301148622))
                {
                    xf.HasNumberFormat = reader.ReadValueBool(false);
                }
                else if (text == aze.xjd(-301148638))
                {
                    xf.HasAlignment = reader.ReadValueBool(false);
                }
                else if (text == aze.xjd(-301148656))
                {
                    xf.HasProtection = reader.ReadValueBool(false);
                }
                else if (text == aze.xjd(-301148549))
                {
                    xf.HasFont = reader.ReadValueBool(false);
                }
                else if (text == aze.xjd(-301117356))
                {
                    xf.IsHidden = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string text = reader.GetQualifiedName();
                // The negated test sends the first fixed name to the else branch below, which
                // stores the alignment data; every other name is checked here.
                if (!(text == aze.xjd(-301321593)))
                {
                    if (text == aze.xjd(-301155715))
                    {
                        xf.Shading = ReadFontFamilyInfo(reader);
                    }
                    else if (text == aze.xjd(-301125070))
                    {
                        // The expected uri is fixed, so only one kind of xf extension can set
                        // TypeId; every other kind is skipped.
                        ReadXfExtensions(reader, aze.xjd(-301161099), xf);
                    }
                    else
                    {
                        reader.SkipElementContent();
                    }
                }
                else
                {
                    xf.Pattern = ReadFontInfo(reader);
                }
            }
        }
        return xf;
    }

    /// <summary>
    /// Builds AlignmentSettings2 from the attributes, or returns null and skips the element when
    /// there are none. One numeric attribute is accepted only when it is 255 or between 0 and 180,
    /// so values such as 190 or −1 are dropped. The boolean overloads of amlc and amle are called
    /// alongside their int overloads.
    /// </summary>
    internal static AlignmentSettings2 ReadFontInfo(XmlTokenReader reader)
    {
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return null;
        }
        AlignmentSettings2 alignment = new AlignmentSettings2(null);
        while (reader.MoveToNextAttribute())
        {
            string text = reader.GetQualifiedName();
            if (text == aze.xjd(-301364521))
            {
                alignment.amkr = reader.GetValue();
            }
            else if (text == aze.xjd(-301364538))
            {
                alignment.amkt = reader.GetValue();
            }
            else if (text == aze.xjd(-301155681))
            {
                int num = reader.ReadValueInt(0);
                if (num == 255 || (num >= 0 && num <= 180))
                {
                    alignment.amlc(num);
                }
            }
            else if (text == aze.xjd(-301155700))
            {
                alignment.amlc(reader.ReadValueBool(false));
            }
            else if (text == aze.xjd(-301113447))
            {
                alignment.amle(reader.ReadValueInt(0));
            }
            else if (text == aze.xjd(-301155587))
            {
                alignment.amkq = reader.ReadValueInt(0);
            }
            else if (text == aze.xjd(-301155616))
            {
                alignment.amle(reader.ReadValueBool(false));
            }
            else if (text == aze.xjd(-301155626))
            {
                alignment.amlc(EnumStringConverter.ParseTextDirection(reader.GetValue()));
            }
            else if (text == aze.xjd(-301148563))
            {
                alignment.amks = reader.ReadValueBool(false);
            }
        }
        reader.ResetToRoot();
        reader.SkipElementContent();
        return alignment;
    }

    /// <summary>
    /// Builds FontFamilyInfo from two boolean attributes, each falling back to false. Without
    /// attributes it returns null and skips the element.
    /// </summary>
    internal static FontFamilyInfo ReadFontFamilyInfo(XmlTokenReader reader)
    {
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return null;
        }
        FontFamilyInfo protection = new FontFamilyInfo();
        while (reader.MoveToNextAttribute())
        {
            string text = reader.GetQualifiedName();
            if (text != null)
            {
                if (text == aze.xjd(-301208464))
                {
                    protection.aikv = reader.ReadValueBool(false);
                }
                else if (text == aze.xjd(-301163811))
                {
                    protection.aiku = reader.ReadValueBool(false);
                }
            }
        }
        reader.ResetToRoot();
        reader.SkipElementContent();
        return protection;
    }

    /// <summary>
    /// Reads border definitions. An empty border element is stored as a new BorderDefinition rather
    /// than null, so xfs citing that position still find an entry.
    /// </summary>
    private void ReadBorders(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        int num = EnumStringConverter.adaz(reader);
        this.borders = new ArrayList(num);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301252881))
            {
                BorderDefinition value = null;
                if (!reader.IsEmptyElement())
                {
                    value = ReadBorderInfo(reader, false);
                }
                else
                {
                    value = new BorderDefinition();
                    reader.SkipElementContent();
                }
                borders.Add(value);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads the two flags once through GetAttributeBool and again in the loop, together with a
    /// third flag whose fallback is true, then passes every child to ReadBorderSide. An empty
    /// element returns null after its attributes have been read.
    /// </summary>
    internal static BorderDefinition ReadBorderInfo(XmlTokenReader reader, bool isDifferential)
    {
        BorderDefinition border = new BorderDefinition();
        border.acci = reader.GetAttributeBool(aze.xjd(-301364493), (string)null, false);
        border.accj = reader.GetAttributeBool(aze.xjd(-301364512), (string)null, false);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string text = reader.GetQualifiedName();
                if (text != null)
                {
                    if (text == aze.xjd(-301364493))
                    {
                        border.acci = reader.ReadValueBool(false);
                    }
                    else if (text == aze.xjd(-301364512))
                    {
                        border.accj = reader.ReadValueBool(false);
                    }
                    else if (text == aze.xjd(-301107862))
                    {
                        border.acck = reader.ReadValueBool(true);
                    }
                }
            }
            reader.ResetToRoot();
        }

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return null;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            ReadBorderSide(reader, border, isDifferential);
        }
        return border;
    }

    /// <summary>
    /// Attaches one side to the border according to the element name. Two fields (accc and acce)
    /// each accept either of two names. The last two fields, accg and acch, are set only when the
    /// side is not unset, meaning it has a style attribute or content. Unknown names are skipped
    /// whole. In a differential format, a side without a style gets a fixed style name.
    /// </summary>
    private static void ReadBorderSide(XmlTokenReader reader, BorderDefinition border, bool isDifferential)
    {
        FontSchemeDefinition side = new FontSchemeDefinition();
        string lineStyle = reader.GetAttributeValue(aze.xjd(-301208447), string.Empty);
        bool isUnset = lineStyle == null && reader.IsEmptyElement();
        string name = reader.GetQualifiedName();
        if (name == aze.xjd(-301364575) || name == aze.xjd(-301266941))
        {
            border.accc = side;
        }
        else if (name == aze.xjd(-301364588) || name == aze.xjd(-301292287))
        {
            border.acce = side;
        }
        else if (name == aze.xjd(-301364578))
        {
            border.accb = side;
        }
        else if (name == aze.xjd(-301364608))
        {
            border.accd = side;
        }
        else if (name == aze.xjd(-301160681))
        {
            border.accf = side;
        }
        else if (name == aze.xjd(-301364521))
        {
            if (!isUnset)
            {
                border.accg = side;
            }
        }
        else if (name == aze.xjd(-301364538))
        {
            if (!isUnset)
            {
                border.acch = side;
            }
        }
        else
        {
            reader.SkipElementContent();
            return;
        }

        if (lineStyle != null)
        {
            side.bniq = lineStyle;
        }
        else if (isDifferential)
        {
            side.bniq = aze.xjd(-301365065);
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301351487))
            {
                side.bnir = ReadColorInfo(reader, true);
                // A color child with indexed value 65 overrides the side's line style with the
                // same fixed name. ReadColorInfo is called with system indexes allowed, so 65 can
                // reach this check.
                if (side.bnir.GetColorType() == ColorType.IndexedColor && side.bnir.GetIndexedValue() == 65)
                {
                    side.bniq = aze.xjd(-301365065);
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads fills by position and then forces the first two entries. Fill 0 and fill 1 always end
    /// up with a pattern part carrying fixed pattern names, whatever the document said. A missing
    /// entry is created, and a fill with no pattern part gets one and loses its gradient. A fill
    /// that already has a pattern keeps its gradient, which ApplyFill then prefers.
    /// </summary>
    private void ReadFills(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        int num = EnumStringConverter.adaz(reader);
        this.fills = new ArrayList(num);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            // Empty fill elements are added as null, so every fill that follows keeps its index.
            if (reader.GetQualifiedName() == aze.xjd(-301252996))
            {
                FillDefinition fill = null;
                if (!reader.IsEmptyElement())
                {
                    fill = ReadFillInfo(reader);
                }
                else
                {
                    reader.SkipElementContent();
                }
                // ArrayList.Add returns the new entry's position, which is stored in the fill as
                // bdau.
                int index = fills.Add(fill);
                if (fill != null)
                {
                    fill.bdau = (int)index;
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // num is reused to hold the final number of fills, replacing the capacity hint it held
        // before.
        num = this.fills.Count;
        if (num > 0)
        {
            FillDefinition fill = (FillDefinition)this.fills[0];
            if (fill == null)
            {
                fill = new FillDefinition();
                fill.bdav = new StyleSnapshot();
                fill.bdav.Pattern = aze.xjd(-301365065);
                this.fills[0] = fill;
            }
            else
            {
                if (fill.bdav == null)
                {
                    fill.bdav = new StyleSnapshot();
                    fill.bdaw = null;
                }
                fill.bdav.Pattern = aze.xjd(-301365065);
            }
            if (num > 1)
            {
                fill = (FillDefinition)this.fills[1];
                if (fill == null)
                {
                    fill = new FillDefinition();
                    fill.bdav = new StyleSnapshot();
                    fill.bdav.Pattern = aze.xjd(-301359967);
                    this.fills[1] = fill;
                }
                else
                {
                    if (fill.bdav == null)
                    {
                        fill.bdav = new StyleSnapshot();
                        fill.bdaw = null;
                    }
                    fill.bdav.Pattern = aze.xjd(-301359967);
                }
            }
        }
    }

    /// <summary>
    /// Moves into the fill's content unconditionally and keeps the last pattern part and the last
    /// gradient part found. It returns null when neither is present, which ReadFills stores as a
    /// placeholder entry.
    /// </summary>
    internal static FillDefinition ReadFillInfo(XmlTokenReader reader)
    {
        FillDefinition fill = new FillDefinition();
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == aze.xjd(-301160836))
            {
                fill.bdav = ReadPatternFill(reader);
            }
            else if (name == aze.xjd(-301160469))
            {
                fill.bdaw = ReadGradientFill(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        if (fill.bdav == null && fill.bdaw == null)
        {
            return null;
        }
        return fill;
    }

    /// <summary>
    /// Builds a gradient from six attributes and its stops. Each color child inside a non-empty
    /// stop adds one position and color pair, so a stop with no color adds nothing and a stop with
    /// two colors adds two pairs at the same position. An automatic color is replaced with opaque
    /// white, and a missing position falls back to 0. For an empty gradient element, StopPositions
    /// and StopColors are never assigned.
    /// </summary>
    private static GradientData ReadGradientFill(XmlTokenReader reader)
    {
        GradientData gradient = new GradientData();
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string text = reader.GetQualifiedName();
                if (text == aze.xjd(-301364608))
                {
                    gradient.CenterY = reader.ReadValueDouble(0.0);
                }
                else if (text == aze.xjd(-301160488))
                {
                    gradient.Angle = reader.ReadValueInt(0);
                }
                else if (text == aze.xjd(-301364575))
                {
                    gradient.FocusX = reader.ReadValueDouble(0.0);
                }
                else if (text == aze.xjd(-301364588))
                {
                    gradient.FocusY = reader.ReadValueDouble(0.0);
                }
                else if (text == aze.xjd(-301364578))
                {
                    gradient.CenterX = reader.ReadValueDouble(0.0);
                }
                else if (text == aze.xjd(-301357884))
                {
                    gradient.ShapeType = reader.GetValue();
                }
            }
            reader.ResetToRoot();
        }

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            System.Collections.ArrayList positions = new ArrayList(4);
            System.Collections.ArrayList colors = new ArrayList(4);
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == aze.xjd(-301363937) && !reader.IsEmptyElement())
                {
                    double position = reader.GetAttributeDouble(aze.xjd(-301261223), (string)null, 0.0);

                    reader.Read();
                    while (DocumentHelpers.AdvanceToStart(reader))
                    {
                        if (reader.GetQualifiedName() == aze.xjd(-301351487))
                        {
                            CellColor2 color = StylesReader.ReadColor(reader);
                            if (color.IsAutomatic())
                            {
                                color.SetColor(ColorType.RGB, Color.White.ToArgb());
                            }
                            positions.Add(position);
                            colors.Add(color);
                        }
                        else
                        {
                            reader.SkipElementContent();
                        }
                    }
                }
                else
                {
                    reader.SkipElementContent();
                }
            }

            // The two lists grow together, so index i in both arrays always describes the same
            // stop.
            int count = positions.Count;
            double[] stopPositions = new double[count];
            CellColor2[] stopColors = new CellColor2[count];
            for (int i = 0; i < count; i++)
            {
                stopPositions[i] = (double)positions[i];
                stopColors[i] = (CellColor2)colors[i];
            }
            gradient.StopPositions = stopPositions;
            gradient.StopColors = stopColors;
        }
        return gradient;
    }

    /// <summary>
    /// Stores the pattern name, then reads up to two color children. The first name sets buic and
    /// fills buia, and the second fills buib; a repeated child overwrites the earlier value.
    /// </summary>
    private static StyleSnapshot ReadPatternFill(XmlTokenReader reader)
    {
        StyleSnapshot patternFill = new StyleSnapshot();
        string text = reader.GetAttributeValue(aze.xjd(-301160571), string.Empty);
        if (text != null)
        {
            EnumStringConverter.adbw(text);
            patternFill.Pattern = text;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == aze.xjd(-301160523))
                {
                    patternFill.buic = true;
                    patternFill.buia = StylesReader.ReadColor(reader);
                }
                else
                {
                    if (reader.GetQualifiedName() == aze.xjd(-301160537))
                    {
                        patternFill.buib = StylesReader.ReadColor(reader);
                    }
                    else
                    {
                        reader.SkipElementContent();
                    }
                }
            }
        }
        return patternFill;
    }

    /// <summary>
    /// Reads font entries in order. The same list object is also stored in context.pendingItems, so
    /// entries that extension groups add later are visible there too.
    /// </summary>
    private void ReadFonts(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        int num = EnumStringConverter.adaz(reader);
        this.fonts = new ArrayList(num);
        this.context.pendingItems = this.fonts;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == aze.xjd(-301207661))
            {
                StyleOverlay font = ReadFontEntry(reader, this.context.SourceWorkbook.Worksheets, aze.xjd(-301357850));
                this.fonts.Add(font);
            }
            else if (name == aze.xjd(-301139616))
            {
                ReadExtensionGroups(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads a font entry from its child elements. An empty element yields an entry with IsEnabled
    /// set, which CreateFont treats as an alias for font 0. Boolean children default to true when
    /// they have no value attribute, and an underline child without a value means Single.
    /// </summary>
    internal static StyleOverlay ReadFontEntry(XmlTokenReader reader, WorksheetCollection sheets, string nameElement)
    {
        if (reader.IsEmptyElement())
        {
            StyleOverlay emptyFont = new StyleOverlay();
            emptyFont.IsEnabled = true;
            reader.SkipElementContent();
            return emptyFont;
        }

        reader.Read();
        StyleOverlay font = new StyleOverlay();
        // When the workbook settings give a non-zero region, two font names for that region's LCID
        // are fetched from the theme's property bag before the children are read.
        bool hasRegion = (int)sheets.cjet().Settings.Region != 0;
        string key = null;
        string reg = null;
        if (hasRegion)
        {
            int lcid = LocaleCodeMapper.CountryToLcid(sheets.cjet().Settings.Region);
            ColorTheme theme = sheets.cjet().cisw();
            key = theme.propertyBag.aetp(lcid, true);
            reg = theme.propertyBag.aetp(lcid, false);
        }
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == aze.xjd(-301129556))
            {
                double size = reader.GetAttributeDouble(aze.xjd(-301377566), string.Empty, -1.0);
                if (size != -1.0)
                {
                    font.SetFontSize(size);
                }
                reader.SkipElementContent();
            }
            else if (name == nameElement)
            {
                string text = reader.GetAttributeValue(aze.xjd(-301377566), string.Empty);
                if (text != null)
                {
                    font.SetFontName(text);
                }
                reader.SkipElementContent();
            }
            else if (name == aze.xjd(-301330858))
            {
                int family = reader.GetAttributeInt(aze.xjd(-301377566), string.Empty, -1);
                if (family != -1)
                {
                    font.SetFontFamily(family);
                }
                reader.SkipElementContent();
            }
            else if (name == aze.xjd(-301371544))
            {
                font.SetBold(reader.GetAttributeBool(aze.xjd(-301377566), string.Empty, true));
                reader.SkipElementContent();
            }
            else if (name == aze.xjd(-301453147))
            {
                font.SetItalic(reader.GetAttributeBool(aze.xjd(-301377566), string.Empty, true));
                reader.SkipElementContent();
            }
            else if (name == aze.xjd(-301285214))
            {
                string underline = reader.GetAttributeValue(aze.xjd(-301377566), string.Empty);
                if (underline != null)
                {
                    font.SetUnderlineType(EnumStringConverter.ParseFontUnderlineName(underline));
                }
                else
                {
                    font.SetUnderlineType(Aspose.Cells.FontUnderlineType.Single);
                }
                reader.SkipElementContent();
            }
            else if (name == aze.xjd(-301351487))
            {
                font.SetFontColor(StylesReader.ReadColor(reader));
            }
            else if (name == aze.xjd(-301426256))
            {
                int charset = reader.GetAttributeInt(aze.xjd(-301377566), string.Empty, -1);
                if (charset != -1)
                {
                    font.SetCharset(charset);
                }
                reader.SkipElementContent();
            }
            else if (name == aze.xjd(-301242212))
            {
                font.SetStrikeout(reader.GetAttributeBool(aze.xjd(-301377566), string.Empty, true));
                reader.SkipElementContent();
            }
            else if (name == aze.xjd(-301160924))
            {
                string verticalAlign = reader.GetAttributeValue(aze.xjd(-301377566), string.Empty);
                // Only two fixed values switch on subscript or superscript; any other value leaves
                // both off.
                if (verticalAlign == aze.xjd(-301160762))
                {
                    font.SetSubscript(true);
                }
                else if (verticalAlign == aze.xjd(-301160906))
                {
                    font.SetSuperscript(true);
                }
                reader.SkipElementContent();
            }
            else if (name == aze.xjd(-301425645))
            {
                font.SetCustomFormat(reader.GetAttributeValue(aze.xjd(-301377566), string.Empty));
                reader.SkipElementContent();
                // With a region set, the name is overridden as soon as this child is read: the
                // first regional name is used unless the value matches a fixed string, in which
                // case the second is used. A name child read later still overwrites it.
                if (hasRegion)
                {
                    if (font.GetCustomFormat().ToLower() != aze.xjd(-301378373))
                    {
                        if (key != null)
                        {
                            font.SetFontName(key);
                        }
                    }
                    else if (reg != null)
                    {
                        font.SetFontName(reg);
                    }
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return font;
    }

    /// <summary>
    /// Collects all four attributes first, then picks the source in this order: indexed, rgb,
    /// theme, otherwise automatic. Indexes 0–63 become indexed colors and 64 becomes automatic.
    /// Index 65 stays indexed only when allowSystemIndex is true and is automatic otherwise, and
    /// every other index is automatic. An rgb value that stx rejects leaves the color as
    /// constructed. A theme is used only when it matches the aixp pattern. Tint is applied
    /// whichever source was chosen.
    /// </summary>
    internal static CellColor2 ReadColorInfo(XmlTokenReader reader, bool allowSystemIndex)
    {
        CellColor2 color = new CellColor2(false);
        string indexed = null;
        string rgb = null;
        string theme = null;
        string tint = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == aze.xjd(-301161343))
                {
                    indexed = reader.GetValue();
                }
                else if (name == aze.xjd(-301254818))
                {
                    rgb = reader.GetValue();
                }
                else if (name == aze.xjd(-301161229))
                {
                    theme = reader.GetValue();
                }
                else if (name == aze.xjd(-301160389))
                {
                    tint = reader.GetValue();
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        if (!string.IsNullOrEmpty(indexed))
        {
            int index = EnumStringConverter.adbk(indexed);
            if (index >= 0 && index < 64)
            {
                color.SetColor(ColorType.IndexedColor, index);
            }
            else if (index == 64)
            {
                color.SetAutomatic(true);
            }
            else if (index == 65)
            {
                if (allowSystemIndex)
                {
                    color.SetColor(ColorType.IndexedColor, 65);
                }
                else
                {
                    color.SetAutomatic(true);
                }
            }
            else
            {
                color.SetAutomatic(true);
            }
        }
        else if (!string.IsNullOrEmpty(rgb))
        {
            if (DoubleFormatter.stx(rgb))
            {
                Color value = EnumStringConverter.adbo(rgb);
                color.SetColor(ColorType.RGB, value.ToArgb());
            }
        }
        else if (theme != null && RegexPatterns.aixp.IsMatch(theme))
        {
            int themeIndex = EnumStringConverter.adbk(theme);
            color.SetColor(ColorType.Theme, themeIndex);
        }
        else
        {
            color.SetAutomatic(true);
        }
        if (tint != null)
        {
            color.SetTint(EnumStringConverter.adbd(tint));
        }
        return color;
    }

    /// <summary>
    /// Reads a color with system indexes disallowed, so indexed 65 comes back as automatic.
    /// </summary>
    internal static CellColor2 ReadColor(XmlTokenReader reader)
    {
        return StylesReader.ReadColorInfo(reader, false);
    }

    /// <summary>
    /// Accepts only an element with the expected qualified name as the root. Root attributes whose
    /// prefix is not one of two fixed prefixes are kept as prefix and value pairs and handed to the
    /// workbook under XmlElementKind.AttrList, but only when at least one is kept. ResetToRoot
    /// leaves the reader on the root element for the caller.
    /// </summary>
    [BoolFlag(true)]
    private bool ReadRootElement(XmlTokenReader reader)
    {
        reader.SetTextMode(default(ReaderFlag));
        reader.MoveToContent();
        if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != aze.xjd(-301161608))
        {
            return false;
        }
        if (reader.HasAttributes())
        {
            System.Collections.ArrayList attributes = new System.Collections.ArrayList();
            while (reader.MoveToNextAttribute())
            {
                string text = reader.GetPrefix();
                if (text != aze.xjd(-301380479) && text != aze.xjd(-301104747))
                {
                    attributes.Add(new AttributeEntry(reader.GetPrefix(), reader.ReadValueString()));
                }
            }
            reader.ResetToRoot();
            if (attributes.Count > 0)
            {
                this.context.SourceWorkbook.ciru.bcjv.bayi(XmlElementKind.AttrList, attributes);
            }
        }
        return true;
    }

    /// <summary>
    /// Converts each differential format into a Style and appends it to worksheets.Dxfs. Document
    /// order becomes the position that GetDxf looks up. The result of adaz is not used.
    /// </summary>
    private void ReadDxfs(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        EnumStringConverter.adaz(reader);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301117342))
            {
                CellStyleSpec spec = ReadDifferentialFormat(worksheets, reader);
                Style style = new Style(worksheets);
                SheetLoader3.ApplyDifferentialStyle(style, spec);
                worksheets.Dxfs.ceyb(style);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Fills a CellStyleSpec with up to six parts: font, fill, border, number format, alignment and
    /// FontFamilyInfo. An empty element returns the spec with no parts set. Borders are read in
    /// differential mode, so a side without a style gets the fixed style name, and a repeated child
    /// overwrites the earlier part.
    /// </summary>
    internal static CellStyleSpec ReadDifferentialFormat(WorksheetCollection sheets, XmlTokenReader reader)
    {
        CellStyleSpec spec = new CellStyleSpec();
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return spec;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == aze.xjd(-301207661))
            {
                spec.areq = ReadFontEntry(reader, sheets, aze.xjd(-301357850));
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301252996))
            {
                spec.arer = StylesReader.ReadFillInfo(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301252881))
            {
                spec.ares = StylesReader.ReadBorderInfo(reader, true);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301160757))
            {
                spec.aret = StylesReader.ReadNamedStyleInfo(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301321593))
            {
                spec.areu = StylesReader.ReadFontInfo(reader);
            }
            else if (reader.GetQualifiedName() == aze.xjd(-301155715))
            {
                spec.arev = StylesReader.ReadFontFamilyInfo(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return spec;
    }
}
