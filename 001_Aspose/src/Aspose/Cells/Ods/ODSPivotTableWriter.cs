/*
 * Writes the workbook's pivot tables into ODS content XML as data-pilot elements. Write checks
 * every worksheet first and emits the container element only when at least one sheet reports a
 * pivot table, then hands each table to WriteTable. WriteTable writes the table's attributes and
 * its source range, then one field element for each page, column, row and data field, and for each
 * leftover base field. WriteField nests a level element whose subtotal, member, sort, layout and
 * group children come from the helper methods. The table being written is kept in _table so that
 * WriteFieldSort can turn a data field index into a name.
 */
using System;
using System.Text;
using Aspose.Cells.Xml;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Pivot;
using Aspose.Cells.Ods.DataInfo;
using Aspose.Cells.Ods.XmlMapping;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Ods
{
    //
    // ODF: 9.6 Pivot Tables
    // 
    internal class OdsPivotTableWriter
    {
        /// <summary>
        /// Wrapper around the workbook being exported; its Workbook supplies the worksheets and the
        /// defined names used to resolve pivot sources.
        /// </summary>
        ODSDataExpWorkbook _expWorkbook;

        /// <summary>
        /// Set by WriteTable before any field is written and overwritten for each table;
        /// WriteFieldSort reads it, so the field writers are only meaningful when called from
        /// WriteTable.
        /// </summary>
        PivotTable _table;

        internal OdsPivotTableWriter(ODSDataExpWorkbook expWorkbook)
        {
            _expWorkbook = expWorkbook;
        }
        internal void Write(XmlTextWriter writer)
        {
            // A first pass over the sheets, so that a workbook without pivot tables gets no empty
            // data-pilot-tables element.
            bool hasTable = false;
            foreach (Worksheet sheet in _expWorkbook.Workbook.Worksheets)
            {
                if (sheet.HasPivotTable)
                {
                    hasTable = true;
                    break;
                }
            }
            if (hasTable == false)
                return;

            writer.WriteStartElement("table:data-pilot-tables");
            // A second pass writes the tables in sheet order, and within a sheet in the order of
            // its pivot table collection.
            foreach (Worksheet sheet in _expWorkbook.Workbook.Worksheets)
            {
                if (sheet.HasPivotTable == false)
                    continue;
                foreach (PivotTable table in sheet.m_PivotTables)
                {
                    WriteTable(writer, sheet, table);
                }
            }
            writer.WriteEndElement();
        }

        private void WriteTable(XmlTextWriter writer, Worksheet sheet, PivotTable table)
        {
            string[] source = table.DataSource;
            // A table whose first DataSource entry is null is skipped entirely: no element is
            // written and _table keeps its previous value. WriteSource reads the same first entry.
            if (source == null || source[0] == null)
                return;

            // Must be assigned before WriteField runs, because WriteFieldSort resolves
            // AutoSortField against this table's DataFields.
            _table = table;
            writer.WriteStartElement("table:data-pilot-table");
            writer.WriteAttributeString("table:name", table.Name);
            string grandTotalMode = null;
            // When both grand totals are shown the attribute is omitted. When both are hidden,
            // "none" is written. The value names the totals still shown: "row" when only column
            // totals are hidden, and "column" when only row totals are hidden.
            if (!table.ShowColumnGrandTotals)
            {
                // Hiding only the column totals leaves the row totals, so "row" is written; hiding
                // both gives "none".
                grandTotalMode = !table.ShowRowGrandTotals ? "none" : "row";
            }
            else if (!table.ShowRowGrandTotals)
            {
                grandTotalMode = "column";
            }
            if (!string.IsNullOrEmpty(grandTotalMode))
                writer.WriteAttributeString("table:grand-total", grandTotalMode);

            CellArea area = table.TableRange1;
            StringBuilder sb = new StringBuilder();
            // The output range is TableRange1, qualified with the sheet name.
            ODSHelper.AreaToString(sb, area, sheet.Name, true, true);
            writer.WriteAttributeString("table:target-range-address", sb.ToString());

            // The button cells are derived from the top-left corner of the output range. For an
            // area starting at row 3, column 0, the column button goes one cell to the right at
            // (3,1) and the row button one row down at (4,0). Both are joined by a single space,
            // and the attribute is omitted when the table has neither column nor row fields.
            sb = new StringBuilder();
            if (table.ColumnFields.Count >= 1)
            {
                sb.Append(ODSHelper.ToCellAddress(area.StartRow, area.StartColumn + 1, sheet.Name, true));
            }
            if (table.RowFields.Count >= 1)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" ");
                }
                sb.Append(ODSHelper.ToCellAddress(area.StartRow + 1, area.StartColumn, sheet.Name, true));
            }
            if (sb.Length > 0)
            {
                writer.WriteAttributeString("table:buttons", sb.ToString());
            }
            writer.WriteAttributeString("table:show-filter-button", "false");

            // The source range element comes before all field elements.
            WriteSource(writer, table);
            for (int i = 0; i < table.PageFields.Count; i++)
            {
                PivotField field = table.PageFields[i];
                WriteField(writer, field, "page");
            }
            for (int i = 0; i < table.ColumnFields.Count; i++)
            {
                PivotField field = table.ColumnFields[i];
                WriteField(writer, field, "column");
            }
            for (int i = 0; i < table.RowFields.Count; i++)
            {
                PivotField field = table.RowFields[i];
                WriteField(writer, field, "row");
            }
            for (int i = 0; i < table.DataFields.Count; i++)
            {
                PivotField field = table.DataFields[i];
                WriteField(writer, field, "data");
            }
            // Base fields that are not data fields and sit in no area (type Undefined) are written
            // as hidden. That way every source field appears in the output, even if no area uses
            // it.
            for (int i = 0; i < table.BaseFields.Count; i++)
            {
                PivotField field = table.BaseFields[i];
                if (field.IsData)
                    continue;
                if (field._fieldType != PivotFieldType.Undefined)
                    continue;
                WriteField(writer, field, "hidden");
            }
            writer.WriteEndElement();
        }

        void WriteSource(XmlTextWriter writer, PivotTable table)
        {
            writer.WriteStartElement("table:source-cell-range");
            string[] source = table.DataSource;
            // DataSource[0] is first looked up as a defined name. If it matches, the name is
            // written together with the range it resolves to, and the address is left out when it
            // resolves to no range. Otherwise the text is treated as a reference: "=" is prepended
            // and ODSChartWriter.ParseRange converts it to an ODS address.
            Name name = _expWorkbook.Workbook.Worksheets.m_Names[source[0]];
            if (name != null)
            {
                writer.WriteAttributeString("table:name", source[0]);
                Range rg = name.GetRange();
                if (rg != null)
                {
                    string range = ODSHelper.ToString(rg.m_Area, rg.Worksheet.Name, true, true);
                    writer.WriteAttributeString("table:cell-range-address", range);
                }
            }
            else
            {
                writer.WriteAttributeString("table:cell-range-address", ODSChartWriter.ParseRange("=" + source[0]));
            }
            writer.WriteEndElement();
        }
        void WriteField(XmlTextWriter writer, PivotField field, string orientation)
        {
            writer.WriteStartElement("table:data-pilot-field");
            // The data-layout field (the one that holds the data values) is identified by its
            // DisplayName, and ordinary fields by their Name.
            writer.WriteAttributeString("table:source-field-name", field.IsPivotDataField ? field.DisplayName : field.Name);
            writer.WriteAttributeString("table:orientation", orientation);
            if (field.IsPivotDataField)
            {
                writer.WriteAttributeString("table:is-data-layout-field", "true");
            }
            else if (field._u_pivotFields.Type == PivotFieldType.Data)
            {
                // The aggregate function is written only when the underlying pivot field's type is
                // Data. It is mapped through ToFuncName, which falls back to "sum".
                writer.WriteAttributeString("table:function", ToFuncName(field.Function));
            }

            writer.WriteStartElement("table:data-pilot-level");
            writer.WriteAttributeString("table:show-empty", field.ShowAllItems ? "true" : "false");
            // The data-layout field's level carries only show-empty. Other fields get their
            // children in this fixed order: subtotals, members, sort, layout, groups.
            if (!field.IsPivotDataField)
            {
                WriteFieldSubtotals(writer, field);
                WritePivotItems(writer, field);
                WriteFieldSort(writer, field);
                WriteFieldLayout(writer, field);
                WriteFieldGroup(writer, field);
            }
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
        /// <summary>
        /// True only for a field placed in a row, column or page area that has items, at least one
        /// of which is hidden or has its details hidden. Hidden (Undefined) fields and data fields
        /// never get a member list.
        /// </summary>
        bool NeedPivotItems(PivotField field)
        {
            if (field._pivotItems == null || field._pivotItems.Count == 0)
                return false;
            if (field._fieldType == PivotFieldType.Undefined)
                return false;
            if (field._fieldType == PivotFieldType.Data)
                return false;

            foreach (PivotItem item in field._pivotItems)
            {
                if (item.IsHidden0 || item.IsDetailHidden0)
                    return true;
            }
            return false;
        }
        void WritePivotItems(XmlTextWriter writer, PivotField field)
        {
            if (!NeedPivotItems(field))
                return;
            writer.WriteStartElement("table:data-pilot-members");
            foreach (PivotItem item in field._pivotItems)
            {
                // Items marked missing are left out of the member list. Each remaining item
                // records whether it is displayed and whether its details are shown.
                if (item.IsMissing)
                    continue;
                writer.WriteStartElement("table:data-pilot-member");
                writer.WriteAttributeString("table:name", item.Name);
                writer.WriteAttributeString("table:display", item.IsHidden0 ? "false" : "true");
                writer.WriteAttributeString("table:show-details", item.IsDetailHidden0 ? "false" : "true");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        //  ODF1.1.pdf
        //  9.6.4 Subtotals
        void WriteFieldSubtotals(XmlTextWriter writer, PivotField field)
        {
            // Page fields get no subtotals element at all.
            if (field._fieldType == PivotFieldType.Page)
                return;

            writer.WriteStartElement("table:data-pilot-subtotals");
            // Data and Undefined fields always get a single "auto" subtotal. Other fields get one
            // entry for each subtotal flag that is set, in the order listed below. If no flag is
            // set, the subtotals element is written empty.
            if (field._fieldType == PivotFieldType.Data || field._fieldType == PivotFieldType.Undefined)
            {
                WriteFieldSubtotal(writer, "auto");
            }
            else
            {
                if (field.GetSubtotals(PivotFieldSubtotalType.Automatic))
                    WriteFieldSubtotal(writer, "auto");
                if (field.GetSubtotals(PivotFieldSubtotalType.Average))
                    WriteFieldSubtotal(writer, "average");
                if (field.GetSubtotals(PivotFieldSubtotalType.Count))
                    WriteFieldSubtotal(writer, "count");
                if (field.GetSubtotals(PivotFieldSubtotalType.CountNums))
                    WriteFieldSubtotal(writer, "countnums");
                if (field.GetSubtotals(PivotFieldSubtotalType.Max))
                    WriteFieldSubtotal(writer, "max");
                if (field.GetSubtotals(PivotFieldSubtotalType.Min))
                    WriteFieldSubtotal(writer, "min");
                if (field.GetSubtotals(PivotFieldSubtotalType.Product))
                    WriteFieldSubtotal(writer, "product");
                if (field.GetSubtotals(PivotFieldSubtotalType.Stdev))
                    WriteFieldSubtotal(writer, "stdev");
                if (field.GetSubtotals(PivotFieldSubtotalType.Stdevp))
                    WriteFieldSubtotal(writer, "stdevp");
                if (field.GetSubtotals(PivotFieldSubtotalType.Sum))
                    WriteFieldSubtotal(writer, "sum");
                if (field.GetSubtotals(PivotFieldSubtotalType.Var))
                    WriteFieldSubtotal(writer, "var");
                if (field.GetSubtotals(PivotFieldSubtotalType.Varp))
                    WriteFieldSubtotal(writer, "varp");
            }
            writer.WriteEndElement();
        }
        void WriteFieldSubtotal(XmlTextWriter writer, string subtotal)
        {
            writer.WriteStartElement("table:data-pilot-subtotal");
            writer.WriteAttributeString("table:function", subtotal);
            writer.WriteEndElement();
        }

        //  ODF1.1.pdf
        //  9.6.7 Sorting
        void WriteFieldSort(XmlTextWriter writer, PivotField field)
        {
            writer.WriteStartElement("table:data-pilot-sort-info");

            // Without auto sort the field is written as manual with descending order; IsAscendSort
            // is not consulted in this branch.
            if (field.IsAutoSort == false)
            {
                writer.WriteAttributeString("table:sort-mode", "manual");
                writer.WriteAttributeString("table:order", "descending");
            }
            else
            {
                // AutoSortField -1 means sort by member name. Any other value is an index into the
                // current table's DataFields: 0, for example, sorts by the first data field, whose
                // Name is written as table:data-field.
                if (field.AutoSortField == -1)
                {
                    writer.WriteAttributeString("table:sort-mode", "name");
                }
                else
                {
                    writer.WriteAttributeString("table:sort-mode", "data");
                    PivotField dataField = _table.DataFields[field.AutoSortField];
                    writer.WriteAttributeString("table:data-field", dataField.Name);
                }
                writer.WriteAttributeString("table:order", field.IsAscendSort ? "ascending" : "descending");
            }
            writer.WriteEndElement();
        }

        //  ODF1.1.pdf
        //  9.6.6 Groups
        void WriteFieldGroup(XmlTextWriter writer, PivotField field)
        {
            // Groups are written only for range groups whose properties exist. Fields with no
            // group, with group type None, or with a discrete group produce nothing here.
            PivotCacheField cacheField = (PivotCacheField)field._sourceField._PivotCacheField;
            if (cacheField._group == null || cacheField._group._RangeGroupProperties == null)
                return;
            if (cacheField._group.GroupType == CacheFieldGroupType.None)
                return;
            if (cacheField._group.GroupType == CacheFieldGroupType.DiscreteGroup)
                return;

            CacheFieldGroupPr group = cacheField._group;
            writer.WriteStartElement("table:data-pilot-groups");
            // When the group's base index points to a different cache field than this field's own
            // source index, that cache field's name is written. For example, base 2 and own index
            // 5 give the name of cache field 2. Otherwise the attribute is an empty string.
            if (group._baseIndex != -1 && group._baseIndex != field._sourceField._IndexInSourceFields)
            {
                writer.WriteAttributeString("table:source-field-name", ((PivotCacheField)field._PivotCacheField.PivotCache._PivotCacheFields[group._baseIndex])._name);
            }
            else
            {
                writer.WriteAttributeString("table:source-field-name", "");
            }

            // Date groups write automatic start and end and a grouped-by unit converted from
            // ByType. Numeric groups write automatic start and end and the interval as the step,
            // formatted by DoubleToStrG.
            if (group.IsDateRangeGroup)
            {
                writer.WriteAttributeString("table:date-start", "auto");
                writer.WriteAttributeString("table:date-end", "auto");
                writer.WriteAttributeString("table:grouped-by", OpenXMLUtil.PivotGroupByTypeToString(group._RangeGroupProperties.ByType));
            }
            else
            {
                writer.WriteAttributeString("table:start", "auto");
                writer.WriteAttributeString("table:end", "auto");
                writer.WriteAttributeString("table:step", PalFormatter.DoubleToStrG(group._RangeGroupProperties.Interval));
            }
            writer.WriteEndElement();
        }

        //  ODF1.1.pdf
        //  9.6.5 Layout Information
        void WriteFieldLayout(XmlTextWriter writer, PivotField field)
        {
            writer.WriteStartElement("table:data-pilot-layout-info");

            string mode = "tabular-layout";
            // Outline modes apply only to non-data fields shown in outline form, and
            // ShowSubtotalAtTop picks top or bottom. Everything else is tabular.
            if (field._fieldType != PivotFieldType.Data && field.ShowInOutlineForm)
            {
                mode = field.ShowSubtotalAtTop ? "outline-subtotals-top" : "outline-subtotals-bottom";
            }
            writer.WriteAttributeString("table:layout-mode", mode);
            // Data fields never get blank lines, whatever InsertBlankRow says.
            writer.WriteAttributeString("table:add-empty-lines", field._fieldType == PivotFieldType.Data || !field.InsertBlankRow ? "false" : "true");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Maps a consolidation function to the ODS function name. Any value not listed, including
        /// ones with no ODS counterpart, becomes "sum".
        /// </summary>
        static string ToFuncName(ConsolidationFunction func)
        {
            switch (func)
            {
                case ConsolidationFunction.Average:
                    return "average";
                case ConsolidationFunction.Count:
                    return "count";
                case ConsolidationFunction.CountNums:
                    return "countnums";
                case ConsolidationFunction.Max:
                    return "max";
                case ConsolidationFunction.Min:
                    return "min";
                case ConsolidationFunction.Product:
                    return "product";
                case ConsolidationFunction.StdDev:
                    return "stdev";
                case ConsolidationFunction.StdDevp:
                    return "stdevp";
                case ConsolidationFunction.Sum:
                    return "sum";
                case ConsolidationFunction.Var:
                    return "var";
                case ConsolidationFunction.Varp:
                    return "varp";
                default:
                    return "sum";
            }
        }
    }
}
