/*
 * Writes a workbook's pivot tables as nested XML elements through an XmlStreamWriter.
 * ExportPivotTables scans the worksheets and passes each qualifying table to WritePivotTable.
 * WritePivotTable writes the table's attributes and a Connection element, then one PivotField
 * element for each field in a fixed order of groups. Each non-values field gets an Options element
 * holding subtotal, item, sort, outline and grouping children. Each element opened with
 * WriteSimpleElement is closed with WriteFullEndElement in reverse order, and _pivotTable is held
 * per table so WriteSort can resolve data-field indexes.
 */
using System;
using Aspose.Cells;

internal sealed class PivotReportWriter
{
    /// <summary>
    /// Supplies the workbook whose worksheets and defined names are read during export.
    /// </summary>
    readonly OdsExportContext _context;
    /// <summary>
    /// Holds the table being written; WritePivotTable sets it before its fields are written, and
    /// WriteSort reads it to look up a data field by index.
    /// </summary>
    Aspose.Cells.Pivot.PivotTable _pivotTable;

    internal PivotReportWriter(OdsExportContext context)
    {
        _context = context;
    }

    internal void ExportPivotTables(XmlStreamWriter writer)
    {
        // This first pass only checks whether any sheet has pivot tables, so no PivotTables
        // element is written at all when none do. If tables exist but none pass the filters below,
        // an empty wrapper is still written.
        bool found = false;
        foreach (Aspose.Cells.Worksheet ws in _context.Workbook.Worksheets)
        {
            if (ws.HasPivotTables())
            {
                found = true;
                break;
            }
        }
        if (!found)
        {
            return;
        }

        // Paired with the WriteFullEndElement after the loop.
        writer.WriteSimpleElement("PivotTables");
        foreach (Aspose.Cells.Worksheet ws in _context.Workbook.Worksheets)
        {
            if (ws.HasPivotTables())
            {
                foreach (Aspose.Cells.Pivot.PivotTable pt in ws.PivotTables)
                {
                    // Only sheet-sourced tables are exported, and only when the source data is not
                    // a PivotCacheSheetSource or its Formula is non-null.
                    if (pt.PivotSource.SourceType == Aspose.Cells.Pivot.PivotTableSourceType.Sheet)
                    {
                        PivotCacheSheetSource sheetSource = pt.PivotSource.SourceData as PivotCacheSheetSource;
                        if (sheetSource == null || sheetSource.Formula != null)
                        {
                            WritePivotTable(writer, ws, pt);
                        }
                    }
                }
            }
        }

        writer.WriteFullEndElement();
    }

    void WritePivotTable(XmlStreamWriter writer, Aspose.Cells.Worksheet ws, Aspose.Cells.Pivot.PivotTable pt)
    {
        // A table with no data source, or a null first entry, is skipped before anything is
        // written, so no partial element is left open. WriteConnection relies on this check when
        // it reads dataSource[0].
        string[] dataSource = pt.DataSource;
        if (dataSource == null || dataSource[0] == null)
        {
            return;
        }

        // Must be set before the field loops below, because WriteSort reads it.
        _pivotTable = pt;
        writer.WriteSimpleElement("PivotTable");
        writer.WriteEscapedAttribute("name", pt.Name);
        // When both grand totals are shown, no totals attribute is written. Otherwise column off
        // and row off give "No", column off and row on give "Columns", and column on and row off
        // give "Rows".
        string sz = null;
        if (!pt.ShowColumnGrandTotals)
        {
            sz = !pt.ShowRowGrandTotals ? "No" : "Columns";
        }
        else
        {
            if (!pt.ShowRowGrandTotals)
            {
                sz = "Rows";
            }
        }

        if (!string.IsNullOrEmpty(sz))
        {
            writer.WriteEscapedAttribute("totals", sz);
        }

        CellArea nn = pt.TableRange1;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // The reference attribute is the whole TableRange1 area, qualified with the sheet name.
        ConversionHelper.AppendAreaReference(sb, nn, ws.Name, true, true);
        writer.WriteEscapedAttribute("reference", sb.ToString());
        sb = new System.Text.StringBuilder();
        // Items holds up to two references separated by a space. With column fields it includes
        // the cell right of the range's top-left cell, and with row fields the cell below it. For
        // StartRow 4 and StartColumn 2 these are built from (4, 3) and (5, 2).
        if (pt.ColumnFields.Count >= 1)
        {
            sb.Append(ConversionHelper.FormatCellReference(nn.StartRow, nn.StartColumn + 1, ws.Name, true));
        }

        if (pt.RowFields.Count >= 1)
        {
            if (sb.Length != 0)
            {
                sb.Append(' ');
            }

            sb.Append(ConversionHelper.FormatCellReference(nn.StartRow + 1, nn.StartColumn, ws.Name, true));
        }

        if (sb.Length != 0)
        {
            writer.WriteEscapedAttribute("items", sb.ToString());
        }

        // Always written as "False".
        writer.WriteEscapedAttribute("fields", "False");
        WriteConnection(writer, pt);
        // Fields are written in a fixed order with these kinds: page fields as ServerPage, then
        // column fields as Columns, row fields as Rows, data fields as Sigma, and finally Helper
        // for base fields that are not slicers and have Undefined orientation.
        for (int i = 0; i < pt.PageFields.Count; i++)
        {
            Aspose.Cells.Pivot.PivotField fd = pt.PageFields[i];
            WritePivotTablePivotField(writer, fd, "ServerPage");
        }

        for (int i2 = 0; i2 < pt.ColumnFields.Count; i2++)
        {
            Aspose.Cells.Pivot.PivotField fd2 = pt.ColumnFields[i2];
            WritePivotTablePivotField(writer, fd2, "Columns");
        }

        for (int i3 = 0; i3 < pt.RowFields.Count; i3++)
        {
            Aspose.Cells.Pivot.PivotField fd3 = pt.RowFields[i3];
            WritePivotTablePivotField(writer, fd3, "Rows");
        }

        for (int i4 = 0; i4 < pt.DataFields.Count; i4++)
        {
            Aspose.Cells.Pivot.PivotField fd4 = pt.DataFields[i4];
            WritePivotTablePivotField(writer, fd4, "Sigma");
        }

        for (int i5 = 0; i5 < pt.BaseFields.Count; i5++)
        {
            Aspose.Cells.Pivot.PivotField fd5 = pt.BaseFields[i5];
            if (!fd5.IsSlicer && fd5.Orientation == Aspose.Cells.Pivot.PivotFieldType.Undefined)
            {
                WritePivotTablePivotField(writer, fd5, "Helper");
            }
        }

        writer.WriteFullEndElement();
    }

    void WriteConnection(XmlStreamWriter writer, Aspose.Cells.Pivot.PivotTable pt)
    {
        writer.WriteSimpleElement("Connection");
        string[] dataSource = pt.DataSource;
        // The first data-source entry is first looked up as a defined name. When found, the
        // element gets the name plus a reference built from its range, and the reference is
        // omitted if the range is null. When not found, the raw entry goes through
        // ResolveSheetReference instead.
        Aspose.Cells.Name name = _context.Workbook.Worksheets.Names[dataSource[0]];
        if (name != null)
        {
            writer.WriteEscapedAttribute("name", dataSource[0]);
            Aspose.Cells.Range range = name.GetRange();
            if (range != null)
            {
                string value = ConversionHelper.FormatAreaReference(range.Area, range.Worksheet.Name, true, true);
                writer.WriteEscapedAttribute("reference", value);
            }
        }
        else
        {
            writer.WriteEscapedAttribute("reference", ChartXmlWriter2.ResolveSheetReference("" + dataSource[0]));
        }

        writer.WriteFullEndElement();
    }

    void WritePivotTablePivotField(XmlStreamWriter writer, Aspose.Cells.Pivot.PivotField f, string kind)
    {
        writer.WriteSimpleElement("PivotField");
        // The values field is written with its DisplayName and a valueCount flag. Other fields use
        // Name and, when data-oriented, a function attribute.
        writer.WriteEscapedAttribute("name", f.IsValuesField ? f.DisplayName : f.Name);
        writer.WriteEscapedAttribute("kind", kind);
        if (f.IsValuesField)
        {
            writer.WriteEscapedAttribute("valueCount", "True");
        }
        else
        {
            if (f.Orientation == Aspose.Cells.Pivot.PivotFieldType.Data)
            {
                writer.WriteEscapedAttribute("function", GetFunctionForFunction(f.Function));
            }
        }

        // Options is closed by the first of the two WriteFullEndElement calls below and PivotField
        // by the second, so every child element must be written between them.
        writer.WriteSimpleElement("Options");
        writer.WriteEscapedAttribute("expand", f.ShowAllItems ? "True" : "False");
        // A values field gets only the expand attribute inside Options.
        if (!f.IsValuesField)
        {
            WriteSubtotalOptions(writer, f);
            WritePivotItems(writer, f);
            WriteSort(writer, f);
            WriteOutlineOptions(writer, f);
            WriteGrouping(writer, f);
        }

        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Determines whether the specified pivot field has hidden or collapsed items that must be written.
    /// </summary>
    /// <param name="f">The pivot field to examine.</param>
    /// <returns>true if the field has at least one hidden or collapsed item; otherwise, false.</returns>
    bool HasCustomization(Aspose.Cells.Pivot.PivotField f)
    {
        // Returns false when there are no items, and also for Undefined or Data orientation even
        // if items are hidden. Otherwise it returns true at the first item that is initially
        // hidden or collapsed.
        if (f.Items == null || f.Items.Count == 0)
        {
            return false;
        }

        if (f.Orientation == Aspose.Cells.Pivot.PivotFieldType.Undefined ||
            f.Orientation == Aspose.Cells.Pivot.PivotFieldType.Data)
        {
            return false;
        }

        foreach (Aspose.Cells.Pivot.PivotItem item in f.Items)
        {
            if (item.IsInitHidden() || item.IsInitCollapsedInParent())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Once any item is customized, every non-missing item is written, including unhidden ones,
    /// each with both flags.
    /// </summary>
    void WritePivotItems(XmlStreamWriter writer, Aspose.Cells.Pivot.PivotField f)
    {
        if (!HasCustomization(f))
        {
            return;
        }

        writer.WriteSimpleElement("Items");

        foreach (Aspose.Cells.Pivot.PivotItem item in f.Items)
        {
            if (!item.IsMissing)
            {
                writer.WriteSimpleElement("Item");
                writer.WriteEscapedAttribute("name", item.Name);
                writer.WriteEscapedAttribute("isHidden", item.IsInitHidden() ? "True" : "False");
                writer.WriteEscapedAttribute("isCollapsed", item.IsInitCollapsedInParent() ? "True" : "False");
                writer.WriteFullEndElement();
            }
        }

        writer.WriteFullEndElement();
    }

    void WriteSubtotalOptions(XmlStreamWriter writer, Aspose.Cells.Pivot.PivotField f)
    {
        // Page fields get no SubtotalOptions element at all.
        if (f.Orientation == Aspose.Cells.Pivot.PivotFieldType.Page)
        {
            return;
        }

        writer.WriteSimpleElement("SubtotalOptions");
        // Data and Undefined fields always get a single "Click" subtotal, whatever their settings.
        // Other fields get one Subtotal per enabled type in this fixed order, and an empty
        // SubtotalOptions element if none is enabled.
        if (f.Orientation == Aspose.Cells.Pivot.PivotFieldType.Data || f.Orientation == Aspose.Cells.Pivot.PivotFieldType.Undefined)
        {
            WriteSubtotal(writer, "Click");
        }
        else
        {
            // Automatic is written as "Click", the same value used for Data and Undefined fields.
            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Automatic))
            {
                WriteSubtotal(writer, "Click");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Average))
            {
                WriteSubtotal(writer, "Avg");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Count))
            {
                WriteSubtotal(writer, "Count");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.CountNums))
            {
                WriteSubtotal(writer, "CountA");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Max))
            {
                WriteSubtotal(writer, "Max");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Min))
            {
                WriteSubtotal(writer, "Min");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Product))
            {
                WriteSubtotal(writer, "Prod");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Stdev))
            {
                WriteSubtotal(writer, "StDev");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Stdevp))
            {
                WriteSubtotal(writer, "StDevP");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Sum))
            {
                WriteSubtotal(writer, "Sum");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Var))
            {
                WriteSubtotal(writer, "Var");
            }

            if (f.GetSubtotals(Aspose.Cells.Pivot.PivotFieldSubtotalType.Varp))
            {
                WriteSubtotal(writer, "VarP");
            }
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one empty Subtotal element carrying the given function name.
    /// </summary>
    void WriteSubtotal(XmlStreamWriter writer, string functionName)
    {
        writer.WriteSimpleElement("Subtotal");
        writer.WriteEscapedAttribute("function", functionName);
        writer.WriteFullEndElement();
    }

    void WriteSort(XmlStreamWriter writer, Aspose.Cells.Pivot.PivotField f)
    {
        writer.WriteSimpleElement("Sort");
        Aspose.Cells.Pivot.PivotFieldSortSetting sortSetting = f.SortSetting;
        // A field without a sort setting is written as a Manual, Ascending sort.
        if (!sortSetting.HasSort())
        {
            writer.WriteEscapedAttribute("type", "Manual");
            writer.WriteEscapedAttribute("order", "Ascending");
        }
        else
        {
            // A data-field index of -1 marks a label sort. Any other value indexes
            // _pivotTable.DataFields, and that field's Name is written as refsigma.
            if (sortSetting.GetDataFieldIndex() == -1)
            {
                writer.WriteEscapedAttribute("type", "Label");
            }
            else
            {
                writer.WriteEscapedAttribute("type", "Sigma");
                Aspose.Cells.Pivot.PivotField pivotField = _pivotTable.DataFields[sortSetting.GetDataFieldIndex()];
                writer.WriteEscapedAttribute("refsigma", pivotField.Name);
            }

            writer.WriteEscapedAttribute("order", sortSetting.IsDescending() ? "Descending" : "Ascending");
        }

        writer.WriteFullEndElement();
    }

    void WriteGrouping(XmlStreamWriter writer, Aspose.Cells.Pivot.PivotField f)
    {
        CacheField cacheField = f.CacheField;
        // Only range-style grouping is written. The method returns early when grouping or its
        // range settings are null, or when the group kind is None or Discrete.
        if (cacheField.Grouping == null || cacheField.Grouping.RangeSettings == null ||
            cacheField.Grouping.GetGroupKind() == FilterType2.None ||
            cacheField.Grouping.GetGroupKind() == FilterType2.Discrete)
        {
            return;
        }

        PivotGroupingState grouping = cacheField.Grouping;
        writer.WriteSimpleElement("Grouping");
        // The name comes from the pivot cache field at BaseFieldIndex only when that index is not
        // -1 and differs from this field's own BaseIndex. Otherwise it is an empty string.
        if (grouping.BaseFieldIndex != -1 && grouping.BaseFieldIndex != f.BaseIndex)
        {
            writer.WriteEscapedAttribute("name", f.CacheField.GetPivotCache().Fields[grouping.BaseFieldIndex].Name);
        }
        else
        {
            writer.WriteEscapedAttribute("name", string.Empty);
        }

        // With the range flag, date bounds and a groupedBy unit are written. Without it, numeric
        // bounds and a step formatted by NumberFormatter are written. The bounds are "Click" in
        // both branches.
        if (grouping.HasRangeFlag())
        {
            writer.WriteEscapedAttribute("dateStart", "Click");
            writer.WriteEscapedAttribute("dateEnd", "Click");
            writer.WriteEscapedAttribute("groupedBy", EnumStringConverter.FormatGroupByType(grouping.RangeSettings.GetGroupByType()));
        }
        else
        {
            writer.WriteEscapedAttribute("start", "Click");
            writer.WriteEscapedAttribute("end", "Click");
            writer.WriteEscapedAttribute("step", NumberFormatter.Format(grouping.RangeSettings.GetStep()));
        }

        writer.WriteFullEndElement();
    }

    void WriteOutlineOptions(XmlStreamWriter writer, Aspose.Cells.Pivot.PivotField f)
    {
        writer.WriteSimpleElement("OutlineOptions");
        // Data fields are always Tabular. Other fields are Tabular unless ShowInOutlineForm is
        // set, and then Outline or OutlineSubtotalTop depending on ShowSubtotalAtTop.
        string zd = "Tabular";
        if (f.Orientation != Aspose.Cells.Pivot.PivotFieldType.Data && f.ShowInOutlineForm)
        {
            zd = ((!f.ShowSubtotalAtTop) ? "Outline" : "OutlineSubtotalTop");
        }

        writer.WriteEscapedAttribute("layout", zd);
        // Data fields always write "False" here, whatever their InsertBlankRow value.
        writer.WriteEscapedAttribute("insertBlankRow", f.Orientation != Aspose.Cells.Pivot.PivotFieldType.Data && f.InsertBlankRow ? "True" : "False");
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Uses the same names as WriteSubtotalOptions; for example, CountNums maps to "CountA" in both
    /// places. Any function not listed falls back to "Sum".
    /// </summary>
    static string GetFunctionForFunction(Aspose.Cells.ConsolidationFunction function)
    {
        switch (function)
        {
            case Aspose.Cells.ConsolidationFunction.Average:
                return "Avg";
            case Aspose.Cells.ConsolidationFunction.Count:
                return "Count";
            case Aspose.Cells.ConsolidationFunction.CountNums:
                return "CountA";
            case Aspose.Cells.ConsolidationFunction.Max:
                return "Max";
            case Aspose.Cells.ConsolidationFunction.Min:
                return "Min";
            case Aspose.Cells.ConsolidationFunction.Product:
                return "Prod";
            case Aspose.Cells.ConsolidationFunction.StdDev:
                return "StDev";
            case Aspose.Cells.ConsolidationFunction.StdDevp:
                return "StDevP";
            case Aspose.Cells.ConsolidationFunction.Sum:
                return "Sum";
            case Aspose.Cells.ConsolidationFunction.Var:
                return "Var";
            case Aspose.Cells.ConsolidationFunction.Varp:
                return "VarP";
            default:
                return "Sum";
        }
    }
}
