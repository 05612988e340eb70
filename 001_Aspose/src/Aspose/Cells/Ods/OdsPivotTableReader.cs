/*
 * Builds pivot tables from the data-pilot-table elements of an OpenDocument spreadsheet's XML and
 * attaches them to worksheets of the workbook being imported. ReadTables walks the table list, and
 * ReadTable, ReadField and ReadPivotLevel descend through each table's fields and levels. The leaf
 * readers then copy subtotals, sorting, layout and member visibility onto the current PivotField.
 * The fields _table and _dataField hold the table and data-layout field being built, and _sortMap
 * collects sort references to data fields by name. DoAfterTable must run after each ReadTable to
 * turn those names into data-field indexes and empty the map.
 */
using Aspose.Cells.Pivot;
using Aspose.Cells.Ods.DataInfo;
using Aspose.Cells.Xml;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.Ods
{
    /// <exclude />
    /// <clsexclude />
    internal class OdsPivotTableReader
    {
        /// <summary>
        /// Workbook being imported; it is passed to ODSHelper.ToRanges to resolve range addresses
        /// and supplies the load options.
        /// </summary>
        ODSDataImpWorkbook _impWorkbook;
        /// <summary>
        /// Pivot table currently being built, or null when the current table's source range was
        /// rejected; ReadField and ReadTable's child loop test it before touching fields.
        /// </summary>
        PivotTable _table;
        /// <summary>
        /// Maps each PivotField with automatic sorting to the name of the data field it sorts by;
        /// filled by ReadSortInfo and emptied by DoAfterTable after every table.
        /// </summary>
        Hashtable _sortMap;
        /// <summary>
        /// Field created for an is-data-layout-field element, kept so ReadTable can apply its
        /// orientation, name and show-empty setting to the table's DataField once all fields are
        /// read.
        /// </summary>
        PivotField _dataField;
        internal OdsPivotTableReader(ODSDataImpWorkbook _impWorkbook)
        {
            this._impWorkbook = _impWorkbook;
            _sortMap = new Hashtable();
        }

        /// <summary>
        /// Resolves the sort references gathered while reading one table, which is only possible
        /// once all its data fields exist. For each field it finds the first data field whose Name
        /// equals the stored name and stores that position as AutoSortField. For example, "Sum of
        /// Sales" with DataFields [Count of Id, Sum of Sales] gives AutoSortField = 1. If no name
        /// matches, AutoSortField is left unchanged.
        /// </summary>
        private void DoAfterTable()
        {
            foreach (PivotField f in _sortMap.Keys)
            {
                string name = (string)_sortMap[f];
                for (int i = 0; i < _table.DataFields.Count; i++)
                {
                    if (_table.DataFields[i].Name == name)
                    {
                        f.AutoSortField = i;
                        break;
                    }
                }
            }
            // Clearing here keeps references from one table out of the next table's resolution.
            _sortMap.Clear();
        }

        /// <summary>
        /// Reads the container of data-pilot-table elements, building one pivot table per child and
        /// skipping any other child element.
        /// </summary>
        internal void ReadTables(XmlTextReader rdr)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            // Steps from the container's start tag to its content so the loop visits its children.
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "data-pilot-table")
                {
                    ReadTable(rdr);
                    // Runs after each table, because _sortMap refers to data fields of the table
                    // just read.
                    DoAfterTable();
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Reads one data-pilot-table. Its attributes are gathered first, then the children:
        /// source-cell-range creates the table and data-pilot-field elements populate it. A table
        /// is only created when both ranges parse, the source has more than one row, its last
        /// column does not exceed the sheet's data columns, and every first-row header cell holds a
        /// non-empty string. Fields seen while _table is null are skipped.
        /// </summary>
        private void ReadTable(XmlTextReader rdr)
        {
            // Reset per table so the table or data-layout field of the previous table is not
            // reused.
            _table = null;
            _dataField = null;
            string name = null;
            string address = null;
            bool btn = false;
            string btns = null;
            string grandTotal = null;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "name":
                            name = rdr.GetStringValue();
                            break;
                        case "target-range-address":
                            address = rdr.GetStringValue();
                            break;
                        case "show-filter-button":
                            btn = rdr.GetBooleanValue(false);
                            break;
                        case "buttons":
                            btns = rdr.GetStringValue();
                            break;
                        case "grand-total":
                            grandTotal = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                string localName2 = rdr.LocalName;
                if (localName2 != null)
                {
                    if (localName2 == "source-cell-range")
                    {
                        // The attribute must be read before Skip, which moves the reader past this
                        // element.
                        string attribute = rdr.GetAttribute("cell-range-address", null);
                        rdr.Skip();
                        if (string.IsNullOrEmpty(attribute))
                        {
                            _table = null;
                            continue;
                        }
                        else
                        {
                            // The source range gives the pivot's data, and the
                            // target-range-address read earlier gives where the pivot is placed.
                            Range[] ranges = ODSHelper.ToRanges(attribute, _impWorkbook, (Dictionary<string, Worksheet>)null, (OdsParser)null);
                            Range[] targetRanges = ODSHelper.ToRanges(address, _impWorkbook, (Dictionary<string, Worksheet>)null, (OdsParser)null);
                            if (ranges == null || targetRanges == null)
                            {
                                _table = null;
                                continue;
                            }
                            else
                            {
                                CellArea ca = ranges[0].m_Area;
                                Worksheet worksheet = targetRanges[0].Worksheet;
                                // Rejects a source that reaches past the last column holding data,
                                // or that is a single row and so has headers but no records.
                                if (ca.EndColumn > ranges[0].cells.MaxDataColumn
                                     || ca.StartRow == ca.EndRow)
                                {
                                    _table = null;
                                    continue;
                                }
                                else
                                {
                                    // Every cell of the source's first row must be a non-empty
                                    // header; for example A1:C10 with C1 blank fails, and no table
                                    // is created.
                                    Row row = ranges[0].cells.Rows[ca.StartRow];
                                    bool flag = true;
                                    for (int i = ca.StartColumn; i <= ca.EndColumn; i++)
                                    {
                                        Cell cell = row.GetCellOrNull(i);
                                        if (cell == null || string.IsNullOrEmpty(cell.StringValue))
                                        {
                                            flag = false;
                                            break;
                                        }
                                    }
                                    if (!flag)
                                    {
                                        _table = null;
                                        continue;
                                    }
                                    else
                                    {
                                        // The table is anchored at the target's top-left cell, and
                                        // its recorded last row and column come from the target's
                                        // end, so the stored extent matches the document.
                                        int idx = worksheet.InitPivotTables().Add(ranges[0].RefersTo, targetRanges[0].FirstRow, targetRanges[0].FirstColumn, name);
                                        _table = worksheet.m_PivotTables[idx];
                                        _table._lastRow = targetRanges[0].m_Area.EndRow;
                                        _table._lastColumn = targetRanges[0].m_Area.EndColumn;
                                        if (_impWorkbook.LoadOptions.IsClassicPivotTable)
                                        {
                                            _table.IsGridDropZones = true;
                                        }
                                        // Refresh on open is turned off for the imported table.
                                        _table.RefreshDataOnOpeningFile = false;
                                        // "none" turns off both grand totals; "row" keeps only row
                                        // totals and "column" keeps only column totals. Any other
                                        // value, or no attribute, leaves the table's defaults.
                                        if (grandTotal == "none")
                                        {
                                            _table.ShowRowGrandTotals = false;
                                            _table.ShowColumnGrandTotals = false;
                                            continue;
                                        }
                                        if (grandTotal == "row")
                                        {
                                            _table.ShowColumnGrandTotals = false;
                                            continue;
                                        }
                                        if (grandTotal == "column")
                                        {
                                            _table.ShowRowGrandTotals = false;
                                            continue;
                                        }
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                    if (localName2 == "data-pilot-field"
                       && _table != null)
                    {
                        ReadField(rdr);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
            // The data-layout field is only applied when one was read and the table has a
            // DataField to receive it.
            if (_table == null || _dataField == null || _table.DataField == null)
            {
                return;
            }
            // Places the table's DataField in the area that the data-layout field's orientation
            // named, then copies its name and show-empty setting.
            _table.AddFieldToArea(_dataField._fieldType, _table.DataField);
            _table.DataField.DisplayName = _dataField.Name;
            _table.DataField.ShowAllItems = _dataField.ShowAllItems;
        }

        /// <summary>
        /// Reads one data-pilot-field and adds the field it names to the current table. The field
        /// is looked up in BaseFields by source-field-name, or created as the data-layout field
        /// when is-data-layout-field is true. Elements that resolve to no field are skipped whole.
        /// Its data-pilot-level children then set display options on that field.
        /// </summary>
        private void ReadField(XmlTextReader rdr)
        {
            if (_table == null)
            {
                rdr.Skip();
                return;
            }
            // Undefined stays when orientation is missing or unknown, so the field is not placed
            // in any area.
            PivotFieldType pos = PivotFieldType.Undefined;
            PivotField field = null;
            string func = null;
            bool flag = false;
            string baseFieldName = null;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "orientation":
                            pos = ToFieldType(rdr.Value0);
                            break;
                        case "function":
                            func = rdr.GetStringValue();
                            break;
                        case "source-field-name":
                            baseFieldName = rdr.GetStringValue();
                            field = _table.BaseFields[baseFieldName];
                            break;
                        case "is-data-layout-field":
                            flag = rdr.GetBooleanValue(false);
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (flag)
            {
                // A data-layout field replaces any field found by name. Index -2 marks it as not
                // being a source column, and the source-field-name is kept only as its display
                // name.
                field = _dataField = new PivotField(_table, _table.DataFields);
                field._IndexInSourceFields = -2;
                field.DisplayName = baseFieldName;
            }
            if (field == null)
            {
                rdr.Skip();
                return;
            }
            if (field == _dataField)
            {
                // The data-layout field is not added here; ReadTable places the table's DataField
                // in this area after all fields are read.
                _dataField._fieldType = pos;
            }
            else if (pos != PivotFieldType.Undefined)
            {
                int idx = _table.AddFieldToArea(pos, field);
                if (pos == PivotFieldType.Data)
                {
                    // For a data area, field is rebound to DataFields[idx], so the function and
                    // level settings below go to that data field rather than to the base field.
                    field = _table.DataFields[idx];
                }
            }
            // "auto", "none" and a missing function leave Function as it is; any unrecognized name
            // becomes Sum in ToFunction.
            if (func != null && func != "auto" && func != "none")
            {
                field.Function = ToFunction(func);
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (!(rdr.LocalName == "data-pilot-level"))
                {
                    rdr.Skip();
                }
                else
                {
                    ReadPivotLevel(rdr, field);
                }
            }
        }

        /// <summary>
        /// Applies one data-pilot-level to the field. The show-empty attribute sets ShowAllItems,
        /// and the child elements are sent to the subtotal, sort, layout and member readers, with
        /// other elements skipped.
        /// </summary>
        private void ReadPivotLevel(XmlTextReader rdr, PivotField field)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (!(rdr.LocalName == "show-empty"))
                    {
                        continue;
                    }
                    field.ShowAllItems = rdr.GetBooleanValue(true);
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                string localName = rdr.LocalName;
                if (localName != null)
                {
                    if (localName == "data-pilot-subtotals")
                    {
                        ReadSubtotals(rdr, field);
                    }
                    else if (localName == "data-pilot-sort-info")
                    {
                        ReadSortInfo(rdr, field);
                    }
                    else if (localName == "data-pilot-layout-info")
                    {
                        ReadLayoutInfo(rdr, field);
                    }
                    else if (localName == "data-pilot-members")
                    {
                        ReadPilotMembers(rdr, field);
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Copies member visibility onto the field's existing pivot items by position: the first
        /// member goes to item 0, the next to item 1, and so on. Members beyond the item count are
        /// ignored, and a field without items skips the whole element.
        /// </summary>
        private void ReadPilotMembers(XmlTextReader rdr, PivotField field)
        {
            if (rdr.IsEmptyElement || field._pivotItems == null || field._pivotItems.Count == 0)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            int cnt = 0;
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "data-pilot-member" && cnt < field.PivotItems.Count)
                {
                    PivotItem item = field.PivotItems[cnt++];
                    if (rdr.HasAttributes)
                    {
                        while (rdr.MoveToNextAttribute())
                        {
                            switch (rdr.LocalName)
                            {
                                case "display":
                                    // The document says whether an item is shown, while the item
                                    // stores whether it is hidden, hence the negation;
                                    // show-details is handled the same way.
                                    item.IsHidden0 = !rdr.GetBooleanValue(false);
                                    break;
                                case "show-details":
                                    item.IsDetailHidden0 = !rdr.GetBooleanValue(false);
                                    break;
                            }
                        }
                        rdr.MoveToElement();
                    }
                }
                // Runs for every child, matched or not, so the reader moves past each member
                // element including any content it has.
                rdr.Skip();
            }
        }

        /// <summary>
        /// Reads sorting for a field. "manual" turns automatic sorting off. Any other mode,
        /// including a missing one, turns it on, with the direction taken from order when present.
        /// A data-field name is stored in _sortMap for DoAfterTable to turn into an index.
        /// </summary>
        private void ReadSortInfo(XmlTextReader rdr, PivotField field)
        {
            string mode = null;
            string order = null;
            string f = null;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "sort-mode":
                            mode = rdr.GetStringValue();
                            break;
                        case "order":
                            order = rdr.GetStringValue();
                            break;
                        case "data-field":
                            f = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (mode == "manual")
            {
                field.IsAutoSort = false;
            }
            else
            {
                field.IsAutoSort = true;
                if (order != null)
                {
                    // Any order other than "ascending" sorts descending.
                    field.IsAscendSort = order == "ascending";
                }
                if (f != null)
                {
                    // Hashtable.Add throws if the same field is already a key, so a field may add
                    // a sort reference only once per table.
                    _sortMap.Add(field, f);
                }
            }
            rdr.Skip();
        }

        /// <summary>
        /// Maps layout-mode to outline or tabular form and subtotal position, and add-empty-lines
        /// to InsertBlankRow. An unknown layout mode leaves the field's settings unchanged.
        /// </summary>
        private void ReadLayoutInfo(XmlTextReader rdr, PivotField field)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "layout-mode":
                            switch (rdr.Value0)
                            {
                                case "outline-subtotals-top":
                                    field.ShowInOutlineForm = true;
                                    field.ShowSubtotalAtTop = true;
                                    break;
                                case "outline-subtotals-bottom":
                                    field.ShowInOutlineForm = true;
                                    field.ShowSubtotalAtTop = false;
                                    break;
                                case "tabular-layout":
                                    field.ShowInOutlineForm = false;
                                    break;
                            }
                            break;
                        case "add-empty-lines":
                            field.InsertBlankRow = rdr.GetBooleanValue(true);
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            rdr.Skip();
        }

        /// <summary>
        /// Enables one subtotal on the field for each data-pilot-subtotal child with a recognized
        /// function name, so several can be switched on together. "auto" and unknown names map to
        /// Automatic and change nothing.
        /// </summary>
        private void ReadSubtotals(XmlTextReader rdr, PivotField field)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                string localName = rdr.LocalName;
                if (localName != null && localName == "data-pilot-subtotal")
                {
                    string attribute = rdr.GetAttribute("function", null);
                    if (attribute != null && attribute != "auto")
                    {
                        PivotFieldSubtotalType pivotFieldSubtotalType = ToPivotFieldSubtotalType(attribute);
                        if (pivotFieldSubtotalType != PivotFieldSubtotalType.Automatic)
                        {
                            field.SetSubtotals(pivotFieldSubtotalType, true);
                        }
                    }
                }
                rdr.Skip();
            }
        }

        /// <summary>
        /// Maps an ODF function name to a consolidation function; unrecognized names become Sum.
        /// </summary>
        private static ConsolidationFunction ToFunction(string func)
        {
            switch (func)
            {
                case "average": return ConsolidationFunction.Average;
                case "sum": return ConsolidationFunction.Sum;
                case "count": return ConsolidationFunction.Count;
                case "countnums": return ConsolidationFunction.CountNums;
                case "max": return ConsolidationFunction.Max;
                case "min": return ConsolidationFunction.Min;
                case "product": return ConsolidationFunction.Product;
                case "stdev": return ConsolidationFunction.StdDev;
                case "stdevp": return ConsolidationFunction.StdDevp;
                case "var": return ConsolidationFunction.Var;
                case "varp": return ConsolidationFunction.Varp;
                default:
                    return ConsolidationFunction.Sum;
            }
        }

        /// <summary>
        /// Maps an ODF subtotal function name to a subtotal type; unrecognized names become
        /// Automatic, which ReadSubtotals treats as no subtotal.
        /// </summary>
        private static PivotFieldSubtotalType ToPivotFieldSubtotalType(string func)
        {
            switch (func)
            {
                case "average": return PivotFieldSubtotalType.Average;
                case "sum": return PivotFieldSubtotalType.Sum;
                case "count": return PivotFieldSubtotalType.Count;
                case "countnums": return PivotFieldSubtotalType.CountNums;
                case "max": return PivotFieldSubtotalType.Max;
                case "min": return PivotFieldSubtotalType.Min;
                case "product": return PivotFieldSubtotalType.Product;
                case "stdev": return PivotFieldSubtotalType.Stdev;
                case "stdevp": return PivotFieldSubtotalType.Stdevp;
                case "var": return PivotFieldSubtotalType.Var;
                case "varp": return PivotFieldSubtotalType.Varp;
                default:
                    return PivotFieldSubtotalType.Automatic;
            }
        }

        /// <summary>
        /// Maps an orientation value to a pivot area; any value other than the four listed,
        /// "hidden" for example, becomes Undefined, which places the field in no area.
        /// </summary>
        private static PivotFieldType ToFieldType(string type)
        {
            switch (type)
            {
                case "column": return PivotFieldType.Column;
                case "row": return PivotFieldType.Row;
                case "data": return PivotFieldType.Data;
                case "page": return PivotFieldType.Page;
                default:
                    return PivotFieldType.Undefined;
            }
        }
    }
}
