/*
 * Builds a PivotTable from an XML pivot-table definition read through an XmlTokenReader, and
 * registers it with the sheet context before any content is read. ReadPivotTable checks the root
 * element and applies its attributes, then walks the children, sending each known element to a
 * dedicated reader and skipping the rest. Every nested reader follows the same shape: scan the
 * attributes, call ResetToRoot, then loop over the children with AdvanceToStart. Instance fields
 * carry state between readers: areaFilters is resolved in FinishRead, autoFormatId links the
 * definition attributes to ReadStyleInfo, and chartFormat and currentFilter let extension elements
 * reach the chart format or filter read most recently. Row, column, page, data and filter sections
 * look fields up by index in BaseFields, so the field list has to be read before them.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Pivot;

/// <summary>
/// Holds per-read state in its fields. areaFilters is never cleared, so a second ReadPivotTable
/// call on the same instance would still hold, and resolve again, the filters gathered by the first
/// call.
/// </summary>
internal sealed class PivotTableReader2
{
    /// <summary>
    /// Only used for FindShape lookups, which turn a style index from a data field or pivot field
    /// attribute into the values stored on that field.
    /// </summary>
    private WorkbookLoadContext loadContext;
    /// <summary>
    /// Supplies the mac object that both creates the PivotTable and receives it in ReadPivotTable.
    /// </summary>
    private SheetContext3 sheetContext;
    /// <summary>
    /// The table being filled; it is created at the start of ReadPivotTable and every other reader
    /// writes into it.
    /// </summary>
    private PivotTable pivotTable;

    /// <summary>
    /// Every PivotAreaFilter made by ReadAreaReference, whether it sits under a format, an
    /// auto-sort scope or a conditional format. Their field bindings wait until FinishRead, once
    /// all axis collections are complete.
    /// </summary>
    private List<PivotAreaFilter> areaFilters = new List<PivotAreaFilter>();
    /// <summary>
    /// -1 means no auto format id attribute was seen. ReadDefinitionAttributes sets it, and
    /// ReadStyleInfo checks it to decide whether to skip one particular style name.
    /// </summary>
    private int autoFormatId;
    /// <summary>
    /// The chart format most recently created by ReadChartFormat. ReadChartFormatExtension writes
    /// its Hidden value here, so it only reaches the chart format whose extension list is being
    /// read.
    /// </summary>
    private StyleRecord3 chartFormat;

    /// <summary>
    /// The filter most recently created by ReadFilter. It is never reset, so a filter-extension
    /// element met later by ReadExtension always applies to the last filter read.
    /// </summary>
    private PivotFilter currentFilter;

    /// <summary>
    /// The path argument is not stored. autoFormatId starts at -1 so that ReadStyleInfo can tell
    /// "no auto format id" apart from an id of 0.
    /// </summary>
    internal PivotTableReader2(WorkbookLoadContext loadContext, SheetContext3 sheetContext, string path)
    {
        this.loadContext = loadContext;
        this.sheetContext = sheetContext;
        this.autoFormatId = -1;
    }

    /// <summary>
    /// Entry point. Creates and registers the table, validates the root, applies the root
    /// attributes and dispatches each child element by name. Unknown children are skipped whole, so
    /// the reader stays aligned with the next sibling. FinishRead runs only when the root has
    /// content.
    /// </summary>
    internal void ReadPivotTable(XmlTokenReader reader)
    {
        // The table is built from the cizz result and handed to cixz.cgsa before CheckRoot runs. A
        // root that fails the check still leaves a registered, empty table behind the thrown
        // exception.
        this.pivotTable = new PivotTable(this.sheetContext.mac.cizz());
        this.pivotTable.IsExcel2003Compatible = false;
        // cgpx starts false and only ReadAxisItems sets it true. After the read it shows whether a
        // row or column item list was present.
        this.pivotTable.cgpx = false;
        this.sheetContext.mac.cixz.cgsa(this.pivotTable);
        CheckRoot(reader);
        // An empty root returns here without reaching FinishRead. No values field is synthesized
        // and there are no area filters to resolve.
        if (reader.IsEmptyElement())
        {
            return;
        }
        // This is the same name CheckRoot has just required, so after a successful check the
        // definition attributes are always applied.
        if (reader.GetQualifiedName() == StringTable.xjd(-301117498) && reader.GetNodeType() == NodeKind2.Element)
        {
            this.ReadDefinitionAttributes(reader);
        }
        // Moves from the root start tag into its content. Each pass of the loop then lands on the
        // next child start element until AdvanceToStart reports none remain.
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301119535))
            {
                // Fills BaseFields in document order. The row, column, page, data and filter
                // readers below index into that list, so it must appear before them.
                this.ReadPivotFields(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301114563))
            {
                this.ReadLocation(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301118131))
            {
                this.ReadRowFields(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301120851))
            {
                // Row and column item lists share ReadAxisItems. The collection passed in decides
                // which table list receives the paths, and its Count sets how many index slots
                // each path holds.
                this.ReadAxisItems(reader, this.pivotTable.RowFields);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301120835))
            {
                this.ReadColumnFields(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301120866))
            {
                this.ReadAxisItems(reader, this.pivotTable.ColumnFields);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301117999))
            {
                this.ReadDataFields(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301118095))
            {
                this.ReadPageFields(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301121058))
            {
                this.ReadStyleInfo(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301121147))
            {
                this.ReadFormats(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301120881))
            {
                this.ReadFilters(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301125070))
            {
                this.ReadExtensionList(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301121413))
            {
                this.ReadConditionalFormats(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301118294))
            {
                this.ReadChartFormats(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301117661))
            {
                this.ReadRowHierarchyUsage(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301117596))
            {
                this.ReadColumnHierarchyUsage(reader);
            }
            else
            {
                // Unrecognised children are skipped with all their descendants, so new or
                // unsupported elements cannot derail the loop.
                reader.SkipElementContent();
            }
        }
        // Runs only after every child has been read, so the bindings and the values-field fallback
        // see the final field collections.
        this.FinishRead();
    }

    /// <summary>
    /// Completes the table after the child walk: resolves the deferred area-filter bindings, and
    /// adds a values field on the column axis when several data fields exist but none of the row or
    /// column entries created one.
    /// </summary>
    private void FinishRead()
    {
        // Resolution waits until now because a filter's field index points into BaseFields, and
        // the axis collections it is bound against are only complete once the whole document has
        // been read.
        if (this.areaFilters.Count > 0)
        {
            PivotTableReader2.ResolveAreaFilters(this.pivotTable, this.areaFilters);
        }
        // Example: two data fields and no -2 entry in either row or column fields leaves cgpl
        // null. A values field of Column type is created and appended to ColumnFields. With one
        // data field, nothing is added.
        if (this.pivotTable.cgpl == null && this.pivotTable.DataFields.Count > 1)
        {
            this.pivotTable.cgpl = PivotField.cgkv(this.pivotTable, PivotFieldType.Column);
            this.pivotTable.ColumnFields.cglr(this.pivotTable.ValuesField);
        }
    }

    /// <summary>
    /// Gives each collected filter its axis type and position from its field index (cghs). Index
    /// 65534 goes to ValuesField with Data type. Any index inside BaseFields is bound through
    /// BindFilterToField. Every other index leaves the filter unbound.
    /// </summary>
    internal static void ResolveAreaFilters(PivotTable table, List<PivotAreaFilter> filters)
    {
        foreach (PivotAreaFilter filter in filters)
        {
            // For this index the Data type is set even when ValuesField is null; only the
            // positional binding is skipped then.
            if (filter.cghs() == 65534)
            {
                filter.cghn(PivotFieldType.Data);
                PivotField pf = table.ValuesField;
                if (pf != null)
                {
                    PivotTableReader2.BindFilterToField(table, filter, pf);
                }
            }
            else if (filter.cghs() >= 0 && filter.cghs() < table.BaseFields.Count)
            {
                PivotField pf = table.BaseFields[(int)filter.cghs()];
                PivotTableReader2.BindFilterToField(table, filter, pf);
            }
        }
    }

    /// <summary>
    /// Collects the integer attribute of each matching child into cgqb, keeping document order.
    /// Non-matching children are skipped without adding anything.
    /// </summary>
    private void ReadRowHierarchyUsage(XmlTokenReader reader)
    {
        IndexList list = new IndexList();
        // On an empty element cgqb is left as it was, whereas ReadColumnHierarchyUsage assigns an
        // empty array in the same case.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301117687))
            {
                // A child without the attribute contributes 0, so the array length always equals
                // the number of matching children.
                int val = reader.GetAttributeInt(StringTable.xjd(-301117583), null, 0);
                list.lxu(val);
            }
            reader.SkipElementContent();
        }
        // IndexList is copied into a plain array sized by lxt, so cgqb holds exactly the values
        // read.
        this.pivotTable.cgqb = new int[list.lxt()];
        for (int i = 0; i < list.lxt(); i++)
        {
            this.pivotTable.cgqb[i] = list[i];
        }
    }

    /// <summary>
    /// Column counterpart of ReadRowHierarchyUsage. It collects into a List and stores the array in
    /// cgqc, which is set even for an empty element.
    /// </summary>
    private void ReadColumnHierarchyUsage(XmlTokenReader reader)
    {
        List<int> values = new List<int>();
        if (reader.IsEmptyElement())
        {
            this.pivotTable.cgqc = values.ToArray();
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301117630))
            {
                int val2 = reader.GetAttributeInt(StringTable.xjd(-301117583), null, 0);
                values.Add(val2);
            }
            reader.SkipElementContent();
        }
        this.pivotTable.cgqc = values.ToArray();
    }

    /// <summary>
    /// Replaces cgqa with a new list on every call, so a second chart-formats section would discard
    /// the chart formats read by the first.
    /// </summary>
    private void ReadChartFormats(XmlTokenReader reader)
    {
        this.pivotTable.cgqa = new List<StyleRecord3>();
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301118317))
            {
                this.ReadChartFormat(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Creates one chart format and appends it to cgqa before reading anything, so a chart format
    /// with no attributes still takes its place in the list. It also becomes this.chartFormat for
    /// extension elements nested inside it.
    /// </summary>
    private void ReadChartFormat(XmlTokenReader reader)
    {
        this.chartFormat = new StyleRecord3();
        this.pivotTable.cgqa.Add(this.chartFormat);
        string key;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                key = reader.GetQualifiedName();
                if (key != null)
                {
                    if (key == StringTable.xjd(-301107862))
                    {
                        // The boolean passed to ReadValueBool is its fallback and differs between
                        // attributes. Each attribute maps to one SetFlag call on the record.
                        this.chartFormat.SetFlag1(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301118351))
                    {
                        this.chartFormat.SetFlag128(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301241433))
                    {
                        this.chartFormat.Name = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301118413))
                    {
                        this.chartFormat.SetFlag16(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301118429))
                    {
                        this.chartFormat.SetFlag32(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301118445))
                    {
                        this.chartFormat.SetFlag64(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301118462))
                    {
                        this.chartFormat.SetFlag256(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301118330))
                    {
                        this.chartFormat.SetFlag2(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301118245))
                    {
                        this.chartFormat.SetFlag4(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301118263))
                    {
                        this.chartFormat.SetFlag8(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301118365))
                    {
                        // This attribute is stored inverted: a true value clears Flag512 and a
                        // false one sets it.
                        this.chartFormat.SetFlag512(!reader.ReadValueBool(false));
                    }
                }
            }
            // Returns the reader from the attribute list to the element itself, so the
            // IsEmptyElement check below tests the element and not its last attribute.
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            key = reader.GetQualifiedName();
            // Children supply the index list, the label list and an extension list. The extension
            // list can reach ReadChartFormatExtension, which writes to this.chartFormat.
            if (key == StringTable.xjd(-301118073))
            {
                this.ReadChartFormatIndexes(reader, this.chartFormat);
            }
            else if (key == StringTable.xjd(-301117964))
            {
                this.ReadChartFormatLabels(reader, this.chartFormat);
            }
            else if (key == StringTable.xjd(-301125070))
            {
                this.ReadExtensionList(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads the integer attribute of each matching child into format.Indexes. An empty element or
    /// no matches gives an empty array, never null, and a missing attribute adds 0.
    /// </summary>
    private void ReadChartFormatIndexes(XmlTokenReader reader, StyleRecord3 format)
    {
        List<int> indexes = new List<int>();
        if (reader.IsEmptyElement())
        {
            format.Indexes = indexes.ToArray();
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301117955))
            {
                int val2 = reader.GetAttributeInt(StringTable.xjd(-301328534), null, 0);
                indexes.Add(val2);
            }
            reader.SkipElementContent();
        }
        format.Indexes = indexes.ToArray();
    }

    /// <summary>
    /// LinkIndex is read before the empty-element check, so it is set even when there are no
    /// labels, and it falls back to -1 when the attribute is absent.
    /// </summary>
    private void ReadChartFormatLabels(XmlTokenReader reader, StyleRecord3 format)
    {
        format.LinkIndex = reader.GetAttributeInt(StringTable.xjd(-301118779), null, -1);
        // Labels end up as an array in document order; an empty element stores a zero-length
        // array.
        List<string> labels = new List<string>();
        if (reader.IsEmptyElement())
        {
            format.Labels = labels.ToArray();
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301117978))
            {
                string val2 = reader.GetAttributeValue(StringTable.xjd(-301357850), null);
                labels.Add(val2);
            }
            reader.SkipElementContent();
        }
        format.Labels = labels.ToArray();
    }

    /// <summary>
    /// Applies the root element's attributes to the table's formatting object, plus a few values
    /// held on the table itself. Called from ReadPivotTable while the reader still sits on the root
    /// start tag.
    /// </summary>
    private void ReadDefinitionAttributes(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        PivotTableFormatting formatting = this.pivotTable.cgpd;
        // Baseline values are set before the scan. When an attribute is missing from the document,
        // these values stand in its place and not whatever the formatting object held before.
        formatting.ayjq(false);
        formatting.ayjy(false);
        formatting.SetOptionBits(1);
        formatting.ClearBreaks();
        formatting.aykv(false);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key != null)
                {
                    if (key == StringTable.xjd(-301357850))
                    {
                        formatting.ayhr = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301115231))
                    {
                        int version = reader.ReadValueInt(0);
                        // The integer attribute goes straight to cgpf on the table, not to the
                        // formatting object, with 0 as the fallback.
                        this.pivotTable.cgpf = version;
                    }
                    else if (key == StringTable.xjd(-301121197))
                    {
                        formatting.aykm(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301107862))
                    {
                        formatting.aykn(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113750))
                    {
                        formatting.ayjx(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113628))
                    {
                        // Print order changes only for a true value; a false or missing value
                        // keeps whatever print order the formatting object already had.
                        if (reader.ReadValueBool(false))
                        {
                            formatting.SetPrintOrder(PrintOrderType.OverThenDown);
                        }
                    }
                    else if (key == StringTable.xjd(-301113546))
                    {
                        formatting.ayia = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301113569))
                    {
                        formatting.Suffix = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301113855))
                    {
                        formatting.ayiw(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301115178))
                    {
                        formatting.aykg(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113826))
                    {
                        formatting.ayjv(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113813))
                    {
                        formatting.ayjw(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301114978))
                    {
                        formatting.Header = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301114899))
                    {
                        formatting.ayio = reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301117858))
                    {
                        formatting.ayip = reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301115022))
                    {
                        formatting.ayky(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113651))
                    {
                        formatting.ayju(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301115329))
                    {
                        formatting.aykj(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113725))
                    {
                        formatting.ayjq(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301115311))
                    {
                        formatting.Caption = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301113692))
                    {
                        formatting.ayjp(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301115264))
                    {
                        formatting.aykf(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301115153))
                    {
                        formatting.ayki(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301115062))
                    {
                        formatting.ayjn(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301115007))
                    {
                        formatting.ayjs(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301115124))
                    {
                        formatting.ayjh(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301115293))
                    {
                        formatting.ayhs = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301113362))
                    {
                        formatting.aykp(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113380))
                    {
                        formatting.ayko(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301114928))
                    {
                        formatting.ayjc(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301115101))
                    {
                        formatting.ayiu(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301114962))
                    {
                        formatting.ayjr(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113787))
                    {
                        formatting.ayjz(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301114951))
                    {
                        formatting.Footer = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301115245))
                    {
                        // The id is kept in autoFormatId for ReadStyleInfo, and is also converted
                        // with PivotAutoFormatFromId and passed to cgqs.
                        this.autoFormatId = reader.ReadValueInt(0);
                        this.pivotTable.cgqs(EnumStringConverter.PivotAutoFormatFromId(this.autoFormatId));
                    }
                    else if (key == StringTable.xjd(-301115035))
                    {
                        formatting.ayjm(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301113491))
                    {
                        formatting.ayjf(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301113452))
                    {
                        formatting.ayjl(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301113351))
                    {
                        formatting.ayjk(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301122211))
                    {
                        formatting.IndentA = reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301113672))
                    {
                        formatting.ayjo(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301115355))
                    {
                        formatting.aykh(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113621))
                    {
                        formatting.ayig = reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301115117))
                    {
                        formatting.ayiv(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301114889))
                    {
                        formatting.ayhy = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301151669))
                    {
                        Guid guid = reader.ReadValueGuid();
                        // The GUID value is stored as its 16-byte ToByteArray form, which uses the
                        // .NET mixed-endian layout rather than the textual digit order.
                        this.pivotTable.cgpy = guid.ToByteArray();
                    }
                    else if (key == StringTable.xjd(-301114944))
                    {
                        formatting.ayje(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301113518))
                    {
                        formatting.aykz(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113406))
                    {
                        formatting.aykq(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113773))
                    {
                        formatting.ayjy(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301113447))
                    {
                        // The fallback of 1 matches the baseline set by SetOptionBits(1) above.
                        formatting.SetOptionBits(reader.ReadValueInt(1));
                    }
                    else if (key == StringTable.xjd(-301113600))
                    {
                        // Stored inverted: a true attribute value ends in aykv(false), matching
                        // the false baseline set before the loop.
                        formatting.aykv(!reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301114179))
                    {
                        formatting.ayjd(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301115391))
                    {
                        formatting.aykk(reader.ReadValueBool(false));
                    }
                }
            }
            // Moves the reader back to the root element so that ReadPivotTable's following Read
            // enters the children.
            reader.ResetToRoot();
        }
    }

    /// <summary>
    /// Reads the location element's attributes. The range attribute sets the four corner values,
    /// and three offset attributes are turned into absolute rows or a column by adding the start
    /// row (cgpo) or start column (cgpq). The element's content is always skipped.
    /// </summary>
    [BoolFlag(true)]
    private void ReadLocation(XmlTokenReader reader)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key == StringTable.xjd(-301281865))
                {
                    // The range text is parsed by CellArea.cbll and split into start row, start
                    // column, end row and end column.
                    CellArea area = (CellArea)CellArea.cbll(reader.GetValue(), true);
                    this.pivotTable.cgpo = area.StartRow;
                    this.pivotTable.cgpq = area.StartColumn;
                    this.pivotTable.cgpp = area.EndRow;
                    this.pivotTable.cgpr = area.EndColumn;
                }
                else if (key == StringTable.xjd(-301114578))
                {
                    // Example: a range starting on row 4 with an offset of 1 gives cgps = 5. The
                    // sum uses whatever cgpo holds at that moment, so it relies on the range
                    // attribute coming earlier in the attribute order.
                    this.pivotTable.cgps = reader.ReadValueInt(0) + this.pivotTable.cgpo;
                }
                else if (key == StringTable.xjd(-301114607))
                {
                    this.pivotTable.cgpt = reader.ReadValueInt(0) + this.pivotTable.cgpo;
                }
                else if (key == StringTable.xjd(-301114618))
                {
                    // This offset is column-based and adds the start column cgpq, unlike the two
                    // offsets above, which add the start row.
                    this.pivotTable.cgpu = reader.ReadValueInt(0) + this.pivotTable.cgpq;
                }
                else if (key == StringTable.xjd(-301114517))
                {
                    // These two integers are stored as they are, with no base added.
                    this.pivotTable.cgpv = reader.ReadValueInt(0);
                }
                else if (key == StringTable.xjd(-301114536))
                {
                    this.pivotTable.cgpw = reader.ReadValueInt(0);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Creates one base field per matching child, in document order. Its position in BaseFields is
    /// the index that later sections use to refer to it.
    /// </summary>
    private void ReadPivotFields(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301119545))
            {
                this.ReadPivotField(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Fills RowFields from the index children. The index -2 creates the values field on the row
    /// axis and appends ValuesField; any other value appends that BaseFields entry and records the
    /// index on it in cgkq.
    /// </summary>
    [BoolFlag(true)]
    private void ReadRowFields(XmlTokenReader reader)
    {
        PivotFieldCollection pivotFieldCollection = this.pivotTable.RowFields;
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301328534))
            {
                int val = reader.GetAttributeInt(StringTable.xjd(-301208323), null, 0);
                // -2 selects the values field rather than a base field, and sets cgpl, so
                // FinishRead will not add another one to ColumnFields.
                if (val == -2)
                {
                    this.pivotTable.cgpl = PivotField.cgkv(this.pivotTable, PivotFieldType.Row);
                    pivotFieldCollection.cglr(this.pivotTable.ValuesField);
                }
                else
                {
                    // Unlike ReadPageField and ReadDataField, the index is used without a range
                    // check.
                    PivotField pivotField = this.pivotTable.BaseFields[val];
                    pivotField.cgkq = val;
                    pivotFieldCollection.cglr(pivotField);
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
    /// Builds the list of item paths for the row or column axis. Each path is an int array: slot 0
    /// holds the repeat count, slot 1 the entry kind, slot 2 the filled index count, slot 3 bit
    /// flags, and slots from 4 on one item index per field in the axis collection.
    /// </summary>
    [BoolFlag(true)]
    private void ReadAxisItems(XmlTokenReader reader, PivotFieldCollection fields)
    {
        // Marks that an axis item list was present, even if it is empty.
        this.pivotTable.cgpx = true;
        List<PivotItemPath> list = new List<PivotItemPath>();
        if (fields.Type == PivotFieldType.Row)
        {
            // The list is attached to the table before parsing, so an empty element still leaves
            // an empty list in cgpm or cgpn.
            this.pivotTable.cgpm = list;
        }
        else
        {
            this.pivotTable.cgpn = list;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301453147))
            {
                int i;
                int j;
                int k;
                // Example: an axis with 3 fields gives arrays of length 7, with slots 4 to 6
                // preset to 32767 until they are cleared or overwritten below.
                int num = 4 + fields.Count;
                int[] array = new int[num];
                for (j = 4; j < num; j++)
                {
                    array[j] = 32767;
                }
                // Bit 4096 marks paths on the axis that holds the values field, found by comparing
                // ValuesField's cgkp with the collection type.
                if (this.pivotTable.ValuesField != null && this.pivotTable.ValuesField.cgkp == fields.Type)
                {
                    array[3] |= 4096;
                }
                int val = reader.GetAttributeInt(StringTable.xjd(-301453147), null, 0);
                // The integer attribute is shifted left one bit before being OR-ed in. Example: a
                // value of 2 adds 4, sitting beside the 512, 2560 and 4096 flags.
                array[3] |= val << 1;
                string itemType = reader.GetAttributeValue(StringTable.xjd(-301371552), null);
                if (itemType != null)
                {
                    AxisEntryKind entryKind = EnumStringConverter.ParseAlignment(itemType);
                    array[1] = (int)entryKind;
                    // Grand adds bits 2560 to slot 3; kinds 1 to 12 add 512.
                    if (entryKind == AxisEntryKind.Grand)
                    {
                        array[3] |= 2560;
                    }
                    else if (entryKind == AxisEntryKind.Blank)
                    {
                        // Blank replaces the whole of slot 3 with 8192, dropping the 4096 and
                        // shifted bits set above.
                        array[3] = 8192;
                    }
                    else if (array[1] >= 1 && array[1] <= 12)
                    {
                        array[3] |= 512;
                    }
                    // For any type other than the one compared here, the field slots are reset
                    // from 32767 to 0 before the indexes are read.
                    if (itemType != StringTable.xjd(-301237466))
                    {
                        for (k = 4; k < num; k++)
                        {
                            array[k] = 0;
                        }
                    }
                }
                // A positive repeat count copies that many leading field indexes from the previous
                // path. Example: r = 1 after a path whose slot 4 is 7 puts 7 in slot 4, and
                // reading continues at slot 5.
                int val2 = reader.GetAttributeInt(StringTable.xjd(-301432573), null, 0);
                array[0] = val2;
                if (val2 > 0)
                {
                    int[] array2 = null;
                    int num2 = list.Count;
                    if (num2 > 0)
                    {
                        array2 = list[num2 - 1].Slots;
                    }
                    else
                    {
                        array2 = list[0].Slots;
                    }
                    for (i = 0; i < val2; i++)
                    {
                        array[4 + i] = array2[4 + i];
                    }
                }
                this.ReadItemIndexes(reader, array, val2);
                // Paths are appended in document order, so a later path's repeat count always
                // refers back to the path added just before it.
                list.Add(new PivotItemPath(array, false, (List<ChunkBatch>)null));
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Writes the value of each matching child into slots, starting just after the repeated prefix
    /// (4 + slots[0]). Values beyond the array are read but dropped, and slots[2] ends up as the
    /// total of copied and written indexes.
    /// </summary>
    [BoolFlag(true)]
    private void ReadItemIndexes(XmlTokenReader reader, int[] slots, int repeatCount)
    {
        int num = 4;
        int num2 = 0;
        int num3 = slots[0];
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        int num4 = slots.Length;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301208323))
            {
                num2++;
                int val = reader.GetAttributeInt(StringTable.xjd(-301452720), null, 0);
                // Example: length 7 and slots[0] = 1 give room for two values, in slots 5 and 6. A
                // third child finds 4 + 1 + 2 = 7, is not written, and its count is taken back.
                if (num + num3 >= num4)
                {
                    num2--;
                    reader.SkipElementContent();
                }
                else
                {
                    slots[num + num3] = val;
                    num++;
                    reader.SkipElementContent();
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // Example: two values written after one repeated index give slots[2] = 3. For an empty
        // element this line is not reached and slots[2] keeps its earlier value.
        slots[2] = num2 + num3;
    }

    /// <summary>
    /// Column counterpart of ReadRowFields. -2 creates the values field with Column type and
    /// appends ValuesField to ColumnFields; any other index appends that base field and records the
    /// index in cgkq, again with no range check.
    /// </summary>
    [BoolFlag(true)]
    private void ReadColumnFields(XmlTokenReader reader)
    {
        PivotFieldCollection pivotFieldCollection = this.pivotTable.ColumnFields;
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301328534))
            {
                int val = reader.GetAttributeInt(StringTable.xjd(-301208323), null, 0);
                if (val == -2)
                {
                    this.pivotTable.cgpl = PivotField.cgkv(this.pivotTable, PivotFieldType.Column);
                    pivotFieldCollection.cglr(this.pivotTable.ValuesField);
                }
                else
                {
                    PivotField pivotField = this.pivotTable.BaseFields[val];
                    pivotField.cgkq = val;
                    pivotFieldCollection.cglr(pivotField);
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
    /// Reads each page field child through ReadPageField and skips any other element.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPageFields(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301118112))
            {
                this.ReadPageField(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Adds one base field to PageFields, gives it a fresh filter state (cgko), and copies the
    /// selected item, the hierarchy number and two strings into that state. Attributes are read in
    /// document order, so every attribute that relies on the field being known is ignored when it
    /// comes before the field-index attribute.
    /// </summary>
    [BoolFlag(true)]
    private void ReadPageField(XmlTokenReader reader)
    {
        PivotField pivotField = null;
        bool flag = false;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                // flag records that a selected-item attribute was seen for a known field, even
                // when its index turns out to be out of range.
                if (key == StringTable.xjd(-301425545))
                {
                    if (pivotField == null)
                    {
                        continue;
                    }
                    flag = true;
                    int val = reader.ReadValueInt(0);
                    // Out-of-range item indexes are ignored, leaving bhts and bhtt at whatever the
                    // new filter state starts with.
                    if (val >= pivotField.cgkm.Count)
                    {
                        continue;
                    }
                    pivotField.cgko.bhts = (short)val;
                    // Both the item's position and that item's cgns value are kept, the position
                    // narrowed to short.
                    pivotField.cgko.bhtt = pivotField.cgkm[val].cgns;
                }
                else if (key == StringTable.xjd(-301129542))
                {
                    int num = reader.ReadValueInt(0);
                    // Negative or too-large field indexes are skipped, so no page field is added
                    // for them.
                    if (num < 0 || num >= this.pivotTable.BaseFields.Count)
                    {
                        continue;
                    }
                    pivotField = this.pivotTable.BaseFields[num];
                    this.pivotTable.PageFields.cglr(pivotField);
                    // A new PivotFieldFilterState replaces any earlier one, so a field listed
                    // twice keeps only the state from its last entry.
                    pivotField.cgko = new PivotFieldFilterState(pivotField);
                    pivotField.cgkq = num;
                }
                else if (key == StringTable.xjd(-301118128))
                {
                    if (pivotField == null)
                    {
                        continue;
                    }
                    pivotField.cgko.bhtu = reader.ReadValueInt(0);
                }
                else if (key == StringTable.xjd(-301357850))
                {
                    if (pivotField == null)
                    {
                        continue;
                    }
                    pivotField.cgko.bhtv = reader.ReadValueString();
                }
                else if (key == StringTable.xjd(-301318955))
                {
                    if (pivotField != null)
                    {
                        pivotField.cgko.bhtw = reader.ReadValueString();
                    }
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
        // With no selected-item attribute, a CurrentPageItem of 32765 and more than one item, the
        // hidden items are counted to decide on ExtFlag19.
        if (!flag && pivotField != null && pivotField.CurrentPageItem == 32765 && pivotField.cgkm.Count > 1)
        {
            int num2 = 0;
            foreach (PivotItem item in pivotField.cgkm)
            {
                if (item.IsHidden)
                {
                    num2++;
                }
            }
            // Example: 5 items with 2 hidden leave 3 visible, so the flag is set; 3 items with 2
            // hidden leave 1 visible and no hidden items at all also leave it unset.
            if (num2 != 0 && pivotField.cgkm.Count - num2 > 1)
            {
                pivotField.cgkl.SetExtFlag19(true);
            }
        }
    }

    /// <summary>
    /// Reads each data field child through ReadDataField and skips any other element.
    /// </summary>
    private void ReadDataFields(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301118016))
            {
                this.ReadDataField(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Creates a data-field PivotField through cgkx and appends it to DataFields, then fills its
    /// settings (cgkn) from the attributes. When a values field exists, one PivotItem is also added
    /// to cgpl's items for this data field. An extension list under the element goes to
    /// ReadFieldExtensionList.
    /// </summary>
    private void ReadDataField(XmlTokenReader reader)
    {
        PivotFieldCollection dataFields = this.pivotTable.DataFields;
        PivotField pivotField = null;
        string text = null;
        DataFieldSettings settings = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key != null)
                {
                    // The name may come before or after the field index. It is kept in text and
                    // applied either at once, if settings exist, or when the field is created.
                    if (key == StringTable.xjd(-301357850))
                    {
                        text = reader.ReadValueString();
                        if (settings != null)
                        {
                            settings.arfu = text;
                        }
                    }
                    else if (key == StringTable.xjd(-301129542))
                    {
                        int num = reader.ReadValueInt(0);
                        // An index at or above the base-field count creates nothing, so settings
                        // stays null and every later attribute of this element is ignored.
                        if (num < this.pivotTable.BaseFields.Count)
                        {
                            pivotField = PivotField.cgkx(this.pivotTable, num, false);
                            dataFields.cglr(pivotField);
                            settings = pivotField.cgkn;
                            if (text != null)
                            {
                                settings.arfu = text;
                            }
                        }
                    }
                    else if (key == StringTable.xjd(-301118192))
                    {
                        if (settings != null)
                        {
                            settings.arfq = reader.ReadValueInt(0);
                        }
                    }
                    else if (key == StringTable.xjd(-301118208))
                    {
                        if (settings != null)
                        {
                            int value = reader.ReadValueInt(0);
                            // The value -3 is stored as 0; every other value is kept as it is.
                            settings.arfr = value == -3 ? 0 : value;
                        }
                    }
                    else if (key == StringTable.xjd(-301118764))
                    {
                        if (settings != null)
                        {
                            int styleIndex = reader.ReadValueInt(0);
                            // When FindShape finds an entry, its blfd value and blff replace the
                            // raw index; otherwise the raw index is stored narrowed to short.
                            // ReadPivotField uses blfe from the same lookup.
                            DxfRef dxf = this.loadContext.FindShape(styleIndex);
                            if (dxf == null)
                            {
                                settings.arfs = (short)styleIndex;
                            }
                            else
                            {
                                settings.arfs = (short)dxf.blfd;
                                settings.arft = dxf.blff;
                            }
                        }
                    }
                    else if (key == StringTable.xjd(-301118160))
                    {
                        if (settings != null)
                        {
                            settings.arfo = EnumStringConverter.ParseConsolidationFunction(reader.GetValue());
                        }
                    }
                    else if (key == StringTable.xjd(-301118175))
                    {
                        if (settings != null)
                        {
                            settings.arfp = EnumStringConverter.ParseShowValuesAs(reader.GetValue());
                        }
                    }
                }
            }
            reader.ResetToRoot();
        }
        if (this.pivotTable.ValuesField != null)
        {
            // The new item's cgns is the zero-based position of the last data field. Example: the
            // third data field read gives cgns = 2.
            PivotItem pivotItem = new PivotItem(this.pivotTable.cgpl.cgkm);
            this.pivotTable.cgpl.cgkm.cgom(pivotItem);
            pivotItem.cgns = this.pivotTable.DataFields.Count - 1;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301125070))
            {
                this.ReadFieldExtensionList(reader, pivotField);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Applies the style-info attributes: the style name through cgqt, and the five header and
    /// stripe switches, each falling back to false.
    /// </summary>
    [BoolFlag(true)]
    private void ReadStyleInfo(XmlTokenReader reader)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key == StringTable.xjd(-301357850))
                {
                    string text = reader.ReadValueString();
                    // When the definition carried an auto format id, the one style name compared
                    // here is skipped, so it does not replace the style chosen through cgqs.
                    if (this.autoFormatId != -1 && text == StringTable.xjd(-301366022))
                    {
                        continue;
                    }
                    this.pivotTable.cgqt(reader.ReadValueString());
                }
                else if (key == StringTable.xjd(-301121084))
                {
                    this.pivotTable.ShowPivotStyleRowHeader = reader.ReadValueBool(false);
                }
                else if (key == StringTable.xjd(-301121233))
                {
                    this.pivotTable.ShowPivotStyleColumnHeader = reader.ReadValueBool(false);
                }
                else if (key == StringTable.xjd(-301121262))
                {
                    this.pivotTable.ShowPivotStyleRowStripes = reader.ReadValueBool(false);
                }
                else if (key == StringTable.xjd(-301121275))
                {
                    this.pivotTable.ShowPivotStyleColumnStripes = reader.ReadValueBool(false);
                }
                else if (key == StringTable.xjd(-301121176))
                {
                    this.pivotTable.ShowPivotStyleLastColumn = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Appends a new base field at the end of BaseFields and reads its attributes into the field
    /// and its state (cgkl). Children may supply the item list, an auto-sort scope and an extension
    /// list.
    /// </summary>
    private void ReadPivotField(XmlTokenReader reader)
    {
        // The position passed to cgkv is the current count, so the field's index equals its place
        // in document order; the row, column, page, data and filter sections refer to fields by
        // that index.
        PivotField pivotField = PivotField.cgkv(this.pivotTable, this.pivotTable.BaseFields.Count, false);
        PivotFieldState state = pivotField.cgkl;
        // These four flags start true and can each be cleared by their own attribute below.
        state.SetExtFlag7(true);
        state.SetFlag5(true);
        state.SetExtFlag9(true);
        state.SetExtFlag6(true);
        this.pivotTable.BaseFields.cglr(pivotField);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key != null)
                {
                    // Only the three values compared here change cgkp; any other axis value leaves
                    // the type cgkv assigned.
                    if (key == StringTable.xjd(-301333052))
                    {
                        if (reader.ValueEquals(StringTable.xjd(-301121116)))
                        {
                            pivotField.cgkp = PivotFieldType.Row;
                        }
                        else if (reader.ValueEquals(StringTable.xjd(-301121095)))
                        {
                            pivotField.cgkp = PivotFieldType.Column;
                        }
                        else if (reader.ValueEquals(StringTable.xjd(-301121109)))
                        {
                            pivotField.cgkp = PivotFieldType.Page;
                        }
                    }
                    else if (key == StringTable.xjd(-301357850))
                    {
                        state.apls = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301118016))
                    {
                        pivotField.cgks = reader.ReadValueBool(false);
                    }
                    else if (key == StringTable.xjd(-301118413))
                    {
                        state.SetExtFlag1(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301118429))
                    {
                        state.SetExtFlag2(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301107862))
                    {
                        state.SetExtFlag7(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301121197))
                    {
                        state.SetFlag5(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301128377))
                    {
                        state.SetExtFlag6(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301118351))
                    {
                        state.SetExtFlag4(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301118245))
                    {
                        state.SetExtFlag9(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119956))
                    {
                        state.SetExtFlag15(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119932))
                    {
                        state.SetExtFlag22(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120723))
                    {
                        // Only a false value writes 0 to aplr; true or a missing value leaves it
                        // as it was.
                        if (!reader.ReadValueBool(false))
                        {
                            state.aplr = 0;
                        }
                    }
                    else if (key == StringTable.xjd(-301119799))
                    {
                        state.SetExtFlag11(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119812))
                    {
                        state.aplw = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301119949))
                    {
                        state.SetExtFlag14(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119993))
                    {
                        // The attribute's presence alone sets ExtFlag12, and ExtFlag13 is true
                        // only when the value equals the string compared here.
                        state.SetExtFlag12(true);
                        state.SetExtFlag13(reader.ValueEquals(StringTable.xjd(-301096931)));
                    }
                    else if (key == StringTable.xjd(-301118764))
                    {
                        int styleIndex = reader.ReadValueInt(0);
                        // Same lookup as in ReadDataField, but the found entry's blfe is stored
                        // together with blff, and a miss stores the raw index narrowed to short.
                        DxfRef dxf = this.loadContext.FindShape(styleIndex);
                        if (dxf == null)
                        {
                            state.aplu = (short)styleIndex;
                        }
                        else
                        {
                            state.aplu = (short)dxf.blfe;
                            state.aplv = dxf.blff;
                        }
                    }
                    else if (key == StringTable.xjd(-301119863))
                    {
                        state.SetFlag8(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119834))
                    {
                        state.SetExtFlag8(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301118445))
                    {
                        state.SetExtFlag3(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301118462))
                    {
                        state.SetExtFlag5(reader.ReadValueBool(true));
                    }
                    else if (key == StringTable.xjd(-301121203))
                    {
                        state.SetFlag1(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119913))
                    {
                        state.SetExtFlag21(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119982))
                    {
                        state.SetExtFlag16(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119888))
                    {
                        // Narrowed to byte with the default unchecked cast, so only the low 8 bits
                        // remain: 300 becomes 44.
                        state.aplz = (byte)reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301119748))
                    {
                        state.SetExtFlag20(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119900))
                    {
                        state.apma = (short)reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301118330))
                    {
                        state.SetExtFlag19(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301118365))
                    {
                        state.SetExtFlag18Clear(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119574))
                    {
                        state.SetExtFlag23(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301119598))
                    {
                        state.SetExtFlag24(reader.ReadValueBool(false));
                    }
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        // Items are read after all attributes, so ReadItems sees the field's final settings and
        // appends to its PivotItems in document order.
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301119515))
            {
                this.ReadItems(reader, pivotField);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301119503))
            {
                this.ReadAutoSortScope(reader, pivotField);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301125070))
            {
                this.ReadFieldExtensionList(reader, pivotField);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Sends each extension child to ReadExtension and skips any other element. It serves the root,
    /// chart formats and filters alike, so the shared fields decide which object an extension
    /// updates.
    /// </summary>
    [BoolFlag(true)]
    private void ReadExtensionList(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301125075))
            {
                this.ReadExtension(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Dispatches the content of one extension: a table-definition extension, a rule snapshot,
    /// table flags, a chart-format extension, or a filter extension that writes cgna on
    /// currentFilter. Anything else is skipped.
    /// </summary>
    [BoolFlag(true)]
    private void ReadExtension(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301117498))
            {
                this.ReadTableDefinitionExtension(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301147698))
            {
                this.ReadRuleSnapshot(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301147861))
            {
                this.ReadTableFlagsExtension(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301118317))
            {
                this.ReadChartFormatExtension(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301147882))
            {
                // Without a filter read so far, the value is not stored; with one, it goes to the
                // most recent filter whatever element the extension sits under.
                if (this.currentFilter != null)
                {
                    this.currentFilter.cgna = reader.GetAttributeBool(StringTable.xjd(-301120937), null, false);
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
    /// Maps the string to an AxisKind2, and returns Row for anything not matched, including null.
    /// </summary>
    private static AxisKind2 ParseAxisKind(string value)
    {
        if (value == StringTable.xjd(-301120407))
        {
            return AxisKind2.Row;
        }
        if (value == StringTable.xjd(-301120429))
        {
            return AxisKind2.Column;
        }
        if (value == StringTable.xjd(-301120442))
        {
            return AxisKind2.Page;
        }
        if (value == StringTable.xjd(-301120083))
        {
            return AxisKind2.Data;
        }
        return AxisKind2.Row;
    }

    /// <summary>
    /// Reads extra table attributes into the formatting object, with Owner taken through
    /// ParseAxisKind, and sends a nested conditional-formats child to ReadConditionalFormats, which
    /// adds to the same collection as the top-level section.
    /// </summary>
    private void ReadTableDefinitionExtension(XmlTokenReader reader)
    {
        PivotTableFormatting formatting = this.pivotTable.cgpd;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key != null)
                {
                    if (key == StringTable.xjd(-301120173))
                    {
                        formatting.Owner = PivotTableReader2.ParseAxisKind(reader.ReadValueString());
                    }
                    else if (key == StringTable.xjd(-301120188))
                    {
                        formatting.ayin = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301120010))
                    {
                        formatting.ayla(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120046))
                    {
                        formatting.aylb(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120200))
                    {
                        formatting.aylf(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120132))
                    {
                        formatting.aylc(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120157))
                    {
                        formatting.ayld(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120225))
                    {
                        formatting.ayil = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301120247))
                    {
                        formatting.ayim = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301114707))
                    {
                        formatting.ayle(reader.ReadValueBool(false));
                    }
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301121413))
            {
                this.ReadConditionalFormats(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Sets Hidden on the chart format most recently created by ReadChartFormat; a missing
    /// attribute gives false.
    /// </summary>
    private void ReadChartFormatExtension(XmlTokenReader reader)
    {
        this.chartFormat.Hidden = reader.GetAttributeBool(StringTable.xjd(-301108761), null, false);
        reader.SkipElementContent();
    }

    /// <summary>
    /// Reads three table-level flags into the formatting object. The first two fall back to true
    /// and the third to false; the content is skipped.
    /// </summary>
    private void ReadTableFlagsExtension(XmlTokenReader reader)
    {
        PivotTableFormatting formatting = this.pivotTable.cgpd;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key == StringTable.xjd(-301120341))
                {
                    formatting.aylg(reader.ReadValueBool(true));
                }
                else if (key == StringTable.xjd(-301120363))
                {
                    formatting.aylh(reader.ReadValueBool(true));
                }
                else if (key == StringTable.xjd(-301120271))
                {
                    formatting.ayli(reader.ReadValueBool(false));
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Creates a RuleSnapshot and stores it in cgpz, replacing any earlier one, then reads two
    /// attributes and one ValueTag per matching child.
    /// </summary>
    private void ReadRuleSnapshot(XmlTokenReader reader)
    {
        RuleSnapshot snapshot = new RuleSnapshot();
        this.pivotTable.cgpz = snapshot;
        snapshot.aoas = reader.GetAttributeValue(StringTable.xjd(-301120450), null);
        snapshot.aoat = reader.GetAttributeBool(StringTable.xjd(-301120479), null, false);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301147900))
            {
                ValueTag tag = new ValueTag();
                // Items is created only when the first matching child is met, so a snapshot
                // without such children keeps Items null.
                if (snapshot.Items == null)
                {
                    snapshot.Items = new List<ValueTag>();
                }
                tag.acms = reader.GetAttributeValue(StringTable.xjd(-301357850), null);
                // The tag value is narrowed to byte, keeping only its low 8 bits.
                tag.Tag = (byte)reader.GetAttributeInt(StringTable.xjd(-301357884), null, 0);
                snapshot.Items.Add(tag);
            }
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Sends each extension child to ReadFieldExtension with the field it belongs to, and skips any
    /// other element.
    /// </summary>
    [BoolFlag(true)]
    private void ReadFieldExtensionList(XmlTokenReader reader, PivotField field)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301125075))
            {
                this.ReadFieldExtension(reader, field);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Applies field-level extension attributes: two state flags, data-field settings, and two
    /// table formatting values taken from the table-definition child.
    /// </summary>
    [BoolFlag(true)]
    private void ReadFieldExtension(XmlTokenReader reader, PivotField field)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301119545))
            {
                // The current IsRepeatItemLabels value is the fallback, so a missing attribute
                // keeps the field's setting unchanged.
                field.cgkl.SetFlag9(reader.GetAttributeBool(StringTable.xjd(-301114422), null, field.IsRepeatItemLabels));
                field.cgkl.SetFlag10(reader.GetAttributeBool(StringTable.xjd(-301108761), null, false));
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301118016))
            {
                string showAs = reader.GetAttributeValue(StringTable.xjd(-301114865), null);
                if (showAs != null)
                {
                    field.cgkn.arfp = EnumStringConverter.ParseShowValuesAs(showAs);
                }
                // Only a true value changes the function, forcing DistinctCount over whatever the
                // data field's own attribute set; false leaves it alone.
                if (reader.GetAttributeBool(StringTable.xjd(-301114462), null, false))
                {
                    field.cgkn.arfo = ConsolidationFunction.DistinctCount;
                }
                // Falls back to -2 when the attribute is absent; arfy keeps the raw attribute
                // text.
                field.cgkn.arfx = reader.GetAttributeInt(StringTable.xjd(-301114755), null, -2);
                field.cgkn.arfy = reader.GetAttributeValue(StringTable.xjd(-301108382), null);
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301117498))
            {
                // The fallback is the current FlagBitC13 value, and the result is negated before
                // it is passed to ayle.
                this.pivotTable.cgpd.ayle(!reader.GetAttributeBool(StringTable.xjd(-301147802), null, this.pivotTable.cgpd.FlagBitC13()));
                this.pivotTable.cgpd.ayiv(reader.GetAttributeBool(StringTable.xjd(-301120132), null, this.pivotTable.cgpd.FlagBitA2()));
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads each area child into the field state's aply; when more than one appears, the last one
    /// read is kept.
    /// </summary>
    [BoolFlag(true)]
    private void ReadAutoSortScope(XmlTokenReader reader, PivotField field)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301107957))
            {
                field.cgkl.aply = this.ReadPivotArea(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Maps a type string to a PivotAreaType, and returns None for anything not matched.
    /// </summary>
    private static PivotAreaType ParseAreaType(string value)
    {
        if (value == StringTable.xjd(-301075034))
        {
            return PivotAreaType.TopRight;
        }
        if (value == StringTable.xjd(-301241565))
        {
            return PivotAreaType.Button;
        }
        if (value == StringTable.xjd(-301120523))
        {
            return PivotAreaType.Origin;
        }
        if (value == StringTable.xjd(-301401191))
        {
            return PivotAreaType.All;
        }
        if (value == StringTable.xjd(-301356396))
        {
            return PivotAreaType.Data;
        }
        if (value == StringTable.xjd(-301354286))
        {
            return PivotAreaType.Normal;
        }
        return PivotAreaType.None;
    }

    /// <summary>
    /// Sets AxisType for the four values compared here; any other value leaves the area's axis as
    /// it was.
    /// </summary>
    private static void SetAreaAxis(PivotArea area, string value)
    {
        if (value == StringTable.xjd(-301121095))
        {
            area.AxisType = PivotFieldType.Column;
            return;
        }
        if (value == StringTable.xjd(-301121109))
        {
            area.AxisType = PivotFieldType.Page;
            return;
        }
        if (value == StringTable.xjd(-301121116))
        {
            area.AxisType = PivotFieldType.Row;
            return;
        }
        if (value == StringTable.xjd(-301121130))
        {
            area.AxisType = PivotFieldType.Data;
        }
    }

    /// <summary>
    /// Builds one PivotArea from its attributes and its reference children. IsOutline and OnlyData
    /// start true, so only an attribute can clear them. Used by formats, auto-sort scopes and
    /// conditional formats alike.
    /// </summary>
    [BoolFlag(true)]
    private PivotArea ReadPivotArea(XmlTokenReader reader)
    {
        PivotArea pivotArea = new PivotArea(this.pivotTable);
        pivotArea.IsOutline = true;
        pivotArea.OnlyData = true;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key != null)
                {
                    if (key == StringTable.xjd(-301333052))
                    {
                        PivotTableReader2.SetAreaAxis(pivotArea, reader.ReadValueString());
                    }
                    else if (key == StringTable.xjd(-301357884))
                    {
                        pivotArea.RuleType = PivotTableReader2.ParseAreaType(reader.ReadValueString());
                    }
                    else if (key == StringTable.xjd(-301128644))
                    {
                        pivotArea.OnlyData = reader.ReadValueBool(false);
                    }
                    else if (key == StringTable.xjd(-301120587))
                    {
                        pivotArea.IsColumnGrandIncluded = reader.ReadValueBool(false);
                    }
                    else if (key == StringTable.xjd(-301120602))
                    {
                        pivotArea.IsRowGrandIncluded = reader.ReadValueBool(false);
                    }
                    else if (key == StringTable.xjd(-301107862))
                    {
                        pivotArea.IsOutline = reader.ReadValueBool(false);
                    }
                    else if (key == StringTable.xjd(-301107868))
                    {
                        // cggo and cggp are narrowed to byte, so only the low 8 bits of the
                        // integer remain.
                        pivotArea.cggo = (byte)reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301120617))
                    {
                        pivotArea.cggy(reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301328534))
                    {
                        pivotArea.cggp = (byte)reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301120955))
                    {
                        pivotArea.OnlyLabel = reader.ReadValueBool(false);
                    }
                    else if (key == StringTable.xjd(-301288750))
                    {
                        // An empty range value is skipped, so the range fields stay unset and cggz
                        // is not called.
                        if (reader.IsValueEmpty())
                        {
                            continue;
                        }
                        CellArea cellArea = (CellArea)CellArea.cbll(reader.GetValue(), true);
                        // Each bound is narrowed to byte, so only its low 8 bits remain. Example:
                        // start row 300 is stored as 44.
                        pivotArea.cggt = (byte)cellArea.StartRow;
                        pivotArea.cggu = (byte)cellArea.EndRow;
                        pivotArea.cggv = (byte)cellArea.StartColumn;
                        pivotArea.cggw = (byte)cellArea.EndColumn;
                        pivotArea.cggz(true);
                    }
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return pivotArea;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301107896))
            {
                this.ReadAreaReferences(reader, pivotArea);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        return pivotArea;
    }

    /// <summary>
    /// Sends each reference child to ReadAreaReference, which adds one filter per child to the
    /// area.
    /// </summary>
    [BoolFlag(true)]
    private void ReadAreaReferences(XmlTokenReader reader, PivotArea area)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301425515))
            {
                this.ReadAreaReference(reader, area);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Sets the filter's axis type and position from the field's own axis type. Position is the
    /// value cglo returns for the field in the matching collection, narrowed to byte. Fields of any
    /// other type leave the filter unchanged.
    /// </summary>
    private static void BindFilterToField(PivotTable table, PivotAreaFilter filter, PivotField field)
    {
        if (field.cgkp == PivotFieldType.Row)
        {
            filter.cghn(PivotFieldType.Row);
            filter.cghn((byte)table.RowFields.cglo(field));
            return;
        }
        if (field.cgkp == PivotFieldType.Column)
        {
            filter.cghn(PivotFieldType.Column);
            filter.cghn((byte)table.ColumnFields.cglo(field));
            return;
        }
        if (field.cgkp == PivotFieldType.Page)
        {
            filter.cghn(PivotFieldType.Page);
            filter.cghn((byte)table.PageFields.cglo(field));
        }
    }

    /// <summary>
    /// Creates one PivotAreaFilter, adds it to the area's cggs and to areaFilters for FinishRead,
    /// then reads its field index, subtotal switches, Selected and the list of item values.
    /// </summary>
    [BoolFlag(true)]
    private void ReadAreaReference(XmlTokenReader reader, PivotArea area)
    {
        PivotAreaFilter item = new PivotAreaFilter();
        area.cggs.cghw(item);
        // The field index read below is only turned into an axis binding later, by
        // ResolveAreaFilters.
        this.areaFilters.Add(item);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key != null)
                {
                    if (key == StringTable.xjd(-301328534))
                    {
                        // The index is narrowed to ushort. The value 65534 is the one
                        // ResolveAreaFilters routes to the values field.
                        item.cgho((ushort)reader.ReadValueInt(0));
                    }
                    else if (key == StringTable.xjd(-301120544))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Average, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120554))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Count, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120711))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.CountNums, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120723))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Automatic, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120745))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Max, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120763))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Min, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120661))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Product, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120675))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Stdevp, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301120697))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Stdev, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301121366))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Sum, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301121384))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Varp, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301121395))
                    {
                        item.SetSubtotals(PivotFieldSubtotalType.Var, reader.ReadValueBool(false));
                    }
                    else if (key == StringTable.xjd(-301121293))
                    {
                        // Selected falls back to true, unlike the subtotal attributes, which fall
                        // back to false.
                        item.Selected = reader.ReadValueBool(true);
                    }
                }
            }
            reader.ResetToRoot();
        }
        // When cghq returns 0 after all attributes, the ushort overload of cghn is called with 1.
        if (item.cghq() == 0)
        {
            item.cghn((ushort)1);
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301208323))
            {
                int val = reader.GetAttributeInt(StringTable.xjd(-301452720), null, 0);
                // The index list is created on the first value, so a reference without item
                // children keeps cghl null.
                if (item.cghl == null)
                {
                    item.cghl = new IndexList();
                }
                item.cghl.lxu(val);
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Splits the item children of a field: items with no type, or with the type compared here,
    /// become PivotItems. Other types only switch on the matching subtotal of the field.
    /// </summary>
    [BoolFlag(true)]
    private void ReadItems(XmlTokenReader reader, PivotField field)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301425545))
            {
                string text = reader.GetAttributeValue(StringTable.xjd(-301371552), null);

                if (string.IsNullOrEmpty(text) || text == StringTable.xjd(-301356396))
                {
                    this.ReadItem(reader, field);
                }
                else
                {
                    // The one type string compared here neither creates an item nor sets a
                    // subtotal; it is skipped.
                    if (text != StringTable.xjd(-301237466))
                    {
                        field.SetSubtotals(EnumStringConverter.ParsePivotSubtotal(text), true);
                    }
                    reader.SkipElementContent();
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Creates a PivotItem, appends it to the field's PivotItems, then reads its attributes; each
    /// attribute maps to one setter or field.
    /// </summary>
    [BoolFlag(true)]
    private void ReadItem(XmlTokenReader reader, PivotField field)
    {
        PivotItem item = new PivotItem(field.PivotItems);
        field.PivotItems.cgom(item);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301208323))
                {
                    item.cgns = reader.ReadValueInt(0);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301110655))
                {
                    item.cgnq = reader.ReadValueString();
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301377944))
                {
                    item.cgnv(reader.ReadValueBool(false));
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301411107))
                {
                    // Stored inverted: a true value calls cgnz(false).
                    item.cgnz(!reader.ReadValueBool(false));
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301457268))
                {
                    item.cgob(reader.ReadValueBool(false));
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301285976))
                {
                    // Either branch calls cgoa, so it receives the attribute's value, with false
                    // as the fallback.
                    if (reader.ReadValueBool(false))
                    {
                        item.cgoa(true);
                    }
                    else
                    {
                        item.cgoa(false);
                    }
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301371552))
                {
                    // A type attribute on the item also turns on the matching field subtotal,
                    // unless it equals the one string excluded here.
                    if (!reader.ValueEquals(StringTable.xjd(-301237466)))
                    {
                        field.SetSubtotals(EnumStringConverter.ParsePivotSubtotal(reader.GetValue()), true);
                    }
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301284523))
                {
                    item.cgod(reader.ReadValueBool(false));
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301457252))
                {
                    item.cgoc(reader.ReadValueBool(false));
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301457276))
                {
                    item.cgof(reader.ReadValueBool(false));
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301416139))
                {
                    item.cgoe(reader.ReadValueBool(true));
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Reads each format child through ReadFormat and skips any other element.
    /// </summary>
    [BoolFlag(true)]
    private void ReadFormats(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301424820))
            {
                this.ReadFormat(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Adds a PivotTableFormat to cgqi before reading, then sets its action and style index and
    /// reads its pivot area into cgsj; when several areas appear, the last one is kept.
    /// </summary>
    [BoolFlag(true)]
    private void ReadFormat(XmlTokenReader reader)
    {
        PivotTableFormat format = new PivotTableFormat(this.pivotTable.cgqi);
        this.pivotTable.cgqi.cgsp(format);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key == StringTable.xjd(-301121033))
                {
                    // Only this value changes cgsh, to Blank; other values keep the format's
                    // initial setting.
                    if (reader.ValueEquals(StringTable.xjd(-301254961)))
                    {
                        format.cgsh = PivotAxisType.Blank;
                    }
                }
                else if (key == StringTable.xjd(-301121054))
                {
                    format.cgsi = reader.ReadValueInt(0);
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301107957))
            {
                format.cgsj = this.ReadPivotArea(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads each filter child through ReadFilter and skips any other element.
    /// </summary>
    [BoolFlag(true)]
    private void ReadFilters(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301333727))
            {
                this.ReadFilter(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Creates a PivotFilter in cgqk, stores it as currentFilter for extension readers, reads its
    /// attributes, then its auto-filter and extension children.
    /// </summary>
    [BoolFlag(true)]
    private void ReadFilter(XmlTokenReader reader)
    {
        PivotFilterCollection pivotFilterCollection = this.pivotTable.cgqk;
        this.currentFilter = new PivotFilter(pivotFilterCollection);
        pivotFilterCollection.cgnk(this.currentFilter);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key != null)
                {
                    if (key == StringTable.xjd(-301120801))
                    {
                        this.currentFilter.cgmt = reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301120820))
                    {
                        this.currentFilter.cgmw = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301120975))
                    {
                        this.currentFilter.cgmx = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301357884))
                    {
                        this.currentFilter.cgmq = PivotValueConverter.ParsePivotFilterType(reader.GetValue());
                    }
                    else if (key == StringTable.xjd(-301357850))
                    {
                        this.currentFilter.cgmz = reader.ReadValueString();
                    }
                    else if (key == StringTable.xjd(-301129542))
                    {
                        this.currentFilter.cgmp = reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301120775))
                    {
                        this.currentFilter.cgmu = reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301379500))
                    {
                        this.currentFilter.cgmr = reader.ReadValueInt(0);
                        // cgni keeps the highest value of this attribute across the collection's
                        // filters. Example: values 3, 7 and 5 leave cgni at 7, if it started
                        // lower.
                        if (this.currentFilter.cgmr > pivotFilterCollection.cgni)
                        {
                            pivotFilterCollection.cgni = this.currentFilter.cgmr;
                        }
                    }
                    else if (key == StringTable.xjd(-301120791))
                    {
                        this.currentFilter.cgms = reader.ReadValueInt(0);
                    }
                    else if (key == StringTable.xjd(-301120986))
                    {
                        this.currentFilter.cgmy = reader.ReadValueInt(0);
                    }
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301142509))
            {
                // The auto-filter is parsed into cgmv. Because attributes are handled first, cgmp
                // already holds the field index used below.
                SheetLoader3.ReadAutoFilter(reader, this.currentFilter.cgmv, this.currentFilter.FilterCategory);
                for (int i = 0; i < this.currentFilter.cgmv.FilterColumns.Count; i++)
                {
                    FilterColumn filterColumn = this.currentFilter.cgmv.FilterColumns[i];
                    if (filterColumn.FilterType == FilterType.Top10)
                    {
                        // For each Top10 column, its item count is copied onto the filtered base
                        // field's state (aplz), chosen by cgmp, with no range check.
                        this.pivotTable.BaseFields[this.currentFilter.cgmp].cgkl.aplz = filterColumn.Top10Filter.Items;
                    }
                }
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301125070))
            {
                this.ReadExtensionList(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads each conditional-format child into the table's ConditionalFormats and skips any other
    /// element.
    /// </summary>
    [BoolFlag(true)]
    private void ReadConditionalFormats(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        PivotConditionalFormatCollection pivotConditionalFormatCollection = this.pivotTable.ConditionalFormats;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301121438))
            {
                this.ReadConditionalFormat(reader, pivotConditionalFormatCollection);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Uses the int returned by cgkd as the position of the format to fill, then reads its
    /// priority, scope and type attributes and its area list.
    /// </summary>
    [BoolFlag(true)]
    private void ReadConditionalFormat(XmlTokenReader reader, PivotConditionalFormatCollection formats)
    {
        int num = formats.cgkd();
        PivotConditionalFormat pivotConditionalFormat = formats[num];
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string key = reader.GetQualifiedName();
                if (key == StringTable.xjd(-301121493))
                {
                    pivotConditionalFormat.cgjv = reader.ReadValueInt(0);
                }
                else if (key == StringTable.xjd(-301121500))
                {
                    pivotConditionalFormat.cgjw = PivotValueConverter.ParseConditionFormatScope(reader.GetValue());
                }
                else if (key == StringTable.xjd(-301357884))
                {
                    pivotConditionalFormat.cgjx = PivotValueConverter.ParseConditionFormatRuleType(reader.GetValue());
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301121462))
            {
                this.ReadConditionalFormatAreas(reader, pivotConditionalFormat);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads each area child through ReadPivotArea and adds it to the format's cgju with cghh.
    /// </summary>
    private void ReadConditionalFormatAreas(XmlTokenReader reader, PivotConditionalFormat format)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            reader.MoveToContent();
            if (reader.GetQualifiedName() == StringTable.xjd(-301107957))
            {
                format.cgju.cghh(this.ReadPivotArea(reader));
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Skips to the first content node and throws a CellsException of type InvalidData unless it is
    /// an element whose name matches the expected root.
    /// </summary>
    private void CheckRoot(XmlTokenReader reader)
    {
        reader.MoveToContent();
        if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.xjd(-301117498))
        {
            throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301147830));
        }
    }
}
