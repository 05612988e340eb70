/*
 * Reads pivot table definitions from an XML token stream into worksheet pivot tables, comparing
 * element and attribute names against StringTable entries. ReadPivotTables walks the children and,
 * for each table element, calls ReadPivotTable and then ApplyPendingSorts. ReadPivotTable gathers
 * the table attributes, creates the table from its source-reference child after checking the
 * source range and headers, and passes each field child to ReadPivotField. ReadPivotField places
 * the field in an area and hands nested layout, subtotal, sort and item elements to their readers.
 * The current table, its values field and the pending sorts are shared through fields across these
 * calls.
 */
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotTableReader
{
    private WorkbookContext2 context;
    /// <summary>
    /// The table being filled. It is null when no table was created or the last source-reference
    /// element was rejected, and then later field elements are skipped.
    /// </summary>
    private PivotTable pivotTable;
    /// <summary>
    /// Maps a PivotField to the name of the data field it sorts by. ReadSortInfo fills it, and the
    /// names are resolved to indexes only after the whole table is read, because the named data
    /// field may appear later in the document.
    /// </summary>
    private Hashtable pendingSorts;
    /// <summary>
    /// The values field created for the current table, if any; its area is applied at the end of
    /// ReadPivotTable.
    /// </summary>
    private Aspose.Cells.Pivot.PivotField valuesField;

    internal PivotTableReader(WorkbookContext2 workbookContext)
    {
        this.context = workbookContext;
        this.pendingSorts = new Hashtable();
    }

    /// <summary>
    /// Looks for each pending field's name among the table's DataFields by exact Name match, and
    /// stores the first matching index as the sort field index. A name with no match leaves that
    /// setting as it was. The map is then cleared, so the next table starts with no pending sorts.
    /// </summary>
    private void ApplyPendingSorts()
    {
        int index;
        
        foreach (Aspose.Cells.Pivot.PivotField field in this.pendingSorts.Keys)
        {
            string dataFieldName = (string)this.pendingSorts[field];

            for (index = 0; index < this.pivotTable.DataFields.Count; index++)
            {
                if (this.pivotTable.DataFields[index].Name == dataFieldName)
                {
                    field.SortSetting.SetFieldIndex(index);
                    break;
                }
            }
        }

        this.pendingSorts.Clear();
    }

    /// <summary>
    /// An empty container element is skipped whole. Otherwise Read steps into its children,
    /// AdvanceToStart stops at each child's start, and children other than table elements are
    /// skipped with their content.
    /// </summary>
    internal void ReadPivotTables(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        
        reader.Read();
        
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301096361))
            {
                this.ReadPivotTable(reader);
                // Sorts are applied right after each table, so their names resolve against that
                // table's data fields.
                this.ApplyPendingSorts();
            }
            else
                reader.SkipElementContent();
        }
    }

    private void ReadPivotTable(XmlTokenReader reader)
    {
        // Both are cleared first, so the previous table's state never carries over, even when this
        // element turns out to be empty.
        this.pivotTable = null;
        this.valuesField = null;
        string attributeName;
        Aspose.Cells.Range[] locationRanges;
        Aspose.Cells.CellArea sourceArea;
        string grandTotals;
        Aspose.Cells.Range[] sourceRanges;
        int column;
        string tableName = null;
        string location = null;

        grandTotals = null;
        
        // An empty element is skipped before its attributes are read, so an empty table element
        // creates nothing.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        
        if (reader.HasAttributes())
        {
            // The loop keeps the name, location and grand-totals values; two other attributes are
            // read and their values dropped.
            while (reader.MoveToNextAttribute())
            {
                attributeName = reader.GetQualifiedName();
                
                if (attributeName == StringTable.GetString(-301357850))
                {
                    tableName = reader.ReadValueString();
                    continue;
                }
                else if (attributeName == StringTable.GetString(-301334171))
                {
                    location = reader.ReadValueString();
                    continue;
                }
                else if (attributeName == StringTable.GetString(-301096008))
                {
                    reader.ReadValueBool(false);
                    continue;
                }
                else if (attributeName == StringTable.GetString(-301096025))
                {
                    reader.ReadValueString();
                    continue;
                }
                else if (attributeName == StringTable.GetString(-301096047))
                {
                    grandTotals = reader.ReadValueString();
                }
            }
            
            // ResetToRoot moves the reader from the attributes back to the element, so the empty
            // check and Read below act on the element itself.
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
            attributeName = reader.GetQualifiedName();
            
            if (attributeName == StringTable.GetString(-301096057))
            {
                // The reference attribute is read before SkipElementContent moves past this
                // element. A missing or empty reference leaves no table, so later field elements
                // are skipped.
                string reference = reader.GetAttributeValue(StringTable.GetString(-301333398), null);
                reader.SkipElementContent();

                if (string.IsNullOrEmpty(reference))
                {
                    this.pivotTable = null;
                    continue;
                }
                
                sourceRanges = ConversionHelper.ResolveRanges(reference, this.context, null, null);
                locationRanges = ConversionHelper.ResolveRanges(location, this.context, null, null);
                
                // If either reference fails to resolve, no table is made; only the first range of
                // each reference is used.
                if (sourceRanges == null || locationRanges == null)
                {
                    this.pivotTable = null;
                    continue;
                }
                
                sourceArea = sourceRanges[0].Area;
                Worksheet targetSheet = locationRanges[0].Worksheet;
                
                // The source is rejected when it ends right of the last column holding data, or
                // when it has only one row, which leaves a header and no data rows.
                if (sourceArea.EndColumn > sourceRanges[0].OwnerCells.MaxDataColumn || sourceArea.StartRow == sourceArea.EndRow)
                {
                    this.pivotTable = null;
                    continue;
                }
                
                bool hasHeaders;
                Aspose.Cells.Cell headerCell;
                Aspose.Cells.Row headerRow = sourceRanges[0].OwnerCells.Rows[sourceArea.StartRow];
                hasHeaders = true;
                
                // Every column of the source's first row must hold a cell with a non-empty string
                // value, to serve as a field name; one blank header cancels the table. E.g. with
                // headers in A and C and B empty, the loop stops at B.
                for (column = sourceArea.StartColumn; column <= sourceArea.EndColumn; column++)
                {
                    headerCell = headerRow.GetCellOrNull(column);
                    
                    if (headerCell == null || string.IsNullOrEmpty(headerCell.StringValue))
                    {
                        hasHeaders = false;
                        break;
                    }
                }
                
                if (!hasHeaders)
                {
                    this.pivotTable = null;
                    continue;
                }
                
                // The table is added at the location's top-left cell, then given the location's
                // last row and column.
                int tableIndex = targetSheet.GetPivotTables().Add(sourceRanges[0].RefersTo, locationRanges[0].FirstRow, locationRanges[0].FirstColumn, tableName);
                this.pivotTable = targetSheet.PivotTableList[tableIndex];
                this.pivotTable.LastRow = locationRanges[0].Area.EndRow;
                this.pivotTable.LastColumn = locationRanges[0].Area.EndColumn;
                
                if (this.context.Settings.IsClassicPivotTable)
                {
                    this.pivotTable.IsGridDropZones = true;
                }
                
                // Refresh on open is turned off for the table being read.
                this.pivotTable.RefreshDataOnOpeningFile = false;
                
                // Without a grand-totals attribute, both grand totals keep their defaults. The
                // values compared are the StringTable entries that ParseFieldType maps to Row and
                // Column, each turning off only that kind of grand total, plus one value that
                // turns off both; any other value changes nothing.
                if (grandTotals == null)
                {
                    continue;
                }
                
                if (grandTotals == StringTable.GetString(-301365065))
                {
                    this.pivotTable.ShowRowGrandTotals = false;
                    this.pivotTable.ShowColumnGrandTotals = false;
                }
                else if (grandTotals == StringTable.GetString(-301261382))
                {
                    this.pivotTable.ShowRowGrandTotals = false;
                }
                else if (grandTotals == StringTable.GetString(-301261820))
                {
                    this.pivotTable.ShowColumnGrandTotals = false;
                }
                
                continue;
            }
            
            if (attributeName == StringTable.GetString(-301095953))
            {
                // Field elements are read only while a table exists; otherwise their content is
                // skipped.
                if (this.pivotTable != null)
                {
                    this.ReadPivotField(reader);
                }
                else
                {
                    reader.SkipElementContent();
                }
                
                continue;
            }
            
            reader.SkipElementContent();
        }
        
        // After all children are read, the values field created by ReadPivotField is placed into
        // the area it recorded, and its ShowAllItems is copied to the table's ValuesField. This
        // needs both the created values field and the table's ValuesField to exist.
        if (this.pivotTable != null && this.valuesField != null && this.pivotTable.ValuesField != null)
        {
            this.pivotTable.AddFieldToArea(this.valuesField.AreaType, this.pivotTable.ValuesField);
            this.pivotTable.ValuesField.ShowAllItems = this.valuesField.ShowAllItems;
        }
    }

    private void ReadPivotField(XmlTokenReader reader)
    {
        // With no current table, the field element is skipped whole.
        if (this.pivotTable == null)
        {
            reader.SkipElementContent();
            return;
        }
        
        Aspose.Cells.Pivot.PivotField field;
        PivotFieldType fieldType = PivotFieldType.Undefined;
        field = null;
        string function = null;
        string attributeName, fieldName;
        bool isValuesField = false;

        fieldName = null;
        
        if (reader.HasAttributes())
        {
            // The name attribute looks the field up in BaseFields at once. The type attribute goes
            // through ParseFieldType, so an unknown type gives Undefined. The function string is
            // kept and parsed later.
            while (reader.MoveToNextAttribute())
            {
                attributeName = reader.GetQualifiedName();
                
                if (attributeName == StringTable.GetString(-301095984))
                {
                    fieldName = reader.ReadValueString();
                    field = this.pivotTable.BaseFields[fieldName];
                    continue;
                }
                else if (attributeName == StringTable.GetString(-301237488))
                {
                    fieldType = ParseFieldType(reader.GetValue());
                    continue;
                }
                else if (attributeName == StringTable.GetString(-301096136))
                {
                    function = reader.ReadValueString();
                    continue;
                }
                else if (attributeName == StringTable.GetString(-301096151))
                {
                    isValuesField = reader.ReadValueBool(false);
                }
            }
            
            reader.ResetToRoot();
        }
        
        // A values-field attribute read as true replaces any field found by name with a new values
        // field of the parsed type, and the name read is stored as the table's values field name.
        if (isValuesField)
        {
            field = this.valuesField = Aspose.Cells.Pivot.PivotField.CreateValuesField(this.pivotTable, fieldType);
            field.FieldState = new PivotFieldState(field);
            this.pivotTable.Definition.ValuesFieldName = fieldName;
        }
        
        // A name that matched no base field, without the values flag, leaves field null, and the
        // element is skipped together with its children.
        if (field == null)
        {
            reader.SkipElementContent();
            return;
        }
        
        // The values field is not added to an area here; only its area type is kept, for the end
        // of ReadPivotTable. Other fields with a known type are added now; an Undefined type adds
        // nothing.
        if (field == this.valuesField)
        {
            this.valuesField.AreaType = fieldType;
        }
        else if (fieldType != PivotFieldType.Undefined)
        {
            int dataIndex = this.pivotTable.AddFieldToArea(fieldType, field);
            
            // For a data field, the returned index selects the DataFields entry, so the function
            // and nested settings below go to that data field instead of the base field.
            if (fieldType == PivotFieldType.Data)
            {
                field = this.pivotTable.DataFields[dataIndex];
            }
        }

        // The function is applied unless it is missing or equal to one of two StringTable values;
        // ParseFunction returns Sum for names it does not know.
        if (function != null && function != StringTable.GetString(-301210936) && function != StringTable.GetString(-301365065))
        {
            field.Function = ParseFunction(function);
        }
        
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        
        reader.Read();

        // Only the layout child is read; every other child is skipped.
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301096170))
            {
                this.ReadFieldLayout(reader, field);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads the show-all-items attribute, then sends subtotal, sort, layout-option and item
    /// children to their readers. ResetToRoot must follow the attribute walk so the empty check and
    /// Read act on the element.
    /// </summary>
    private void ReadFieldLayout(XmlTokenReader reader, Aspose.Cells.Pivot.PivotField field)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301096065))
                {
                    field.ShowAllItems = reader.ReadValueBool(true);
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
            string elementName = reader.GetQualifiedName();
            
            if (elementName == StringTable.GetString(-301096082))
            {
                this.ReadSubtotals(reader, field);
            }
            else if (elementName == StringTable.GetString(-301096117))
            {
                this.ReadSortInfo(reader, field);
            }
            else if (elementName == StringTable.GetString(-301096784))
            {
                this.ReadLayoutOptions(reader, field);
            }
            else if (elementName == StringTable.GetString(-301096813))
            {
                this.ReadItems(reader, field);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Item elements are matched to PivotItems by position: the n-th matching child sets the n-th
    /// item, and matching children beyond the item count are skipped. The whole element is skipped
    /// when the field's item list is missing or empty.
    /// </summary>
    private void ReadItems(XmlTokenReader reader, Aspose.Cells.Pivot.PivotField field)
    {
        if (reader.IsEmptyElement() || field.ItemList == null || field.ItemList.Count == 0)
        {
            reader.SkipElementContent();
            return;
        }
        
        reader.Read();
        int itemIndex = 0;
        
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301096710) && itemIndex < field.PivotItems.Count)
            {
                Aspose.Cells.Pivot.PivotItem item = field.PivotItems[itemIndex++];

                if (reader.HasAttributes())
                {
                    while (reader.MoveToNextAttribute())
                    {
                        string attributeName = reader.GetQualifiedName();
                        
                        // The name attribute is passed over; items are matched only by position.
                        if (attributeName == StringTable.GetString(-301357850))
                        {
                            continue;
                        }
                        else if (attributeName == StringTable.GetString(-301255878))
                        {
                            // Both flags are inverted: a true attribute hides the item or turns
                            // its details off.
                            item.SetIsVisible(!reader.ReadValueBool(false));
                            continue;
                        }
                        else if (attributeName == StringTable.GetString(-301096734))
                        {
                            item.SetShowDetail(!reader.ReadValueBool(false));
                        }
                    }
                    
                    reader.ResetToRoot();
                }
            }
            
            // Runs for every child, matched or not, to move past its content.
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// One sort-type value turns auto sort off and ignores the order and field attributes; any
    /// other value, or no type attribute, turns it on. The order is ascending only for one
    /// StringTable value, so any other given order sets descending, and a missing order leaves it
    /// unchanged.
    /// </summary>
    private void ReadSortInfo(XmlTokenReader reader, Aspose.Cells.Pivot.PivotField field)
    {
        string sortType = null;
        string sortOrder = null;
        string sortField = null;
        
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attributeName = reader.GetQualifiedName();
                
                if (attributeName == StringTable.GetString(-301096745))
                {
                    sortType = reader.ReadValueString();
                    continue;
                }
                else if (attributeName == StringTable.GetString(-301096761))
                {
                    sortOrder = reader.ReadValueString();
                    continue;
                }
                else if (attributeName == StringTable.GetString(-301096909))
                {
                    sortField = reader.ReadValueString();
                }
            }
            
            reader.ResetToRoot();
        }
        
        if (sortType == StringTable.GetString(-301096926))
        {
            field.SortSetting.SetAutoSort(false);
        }
        else
        {
            field.SortSetting.SetAutoSort(true);
            
            if (sortOrder != null)
            {
                field.SortSetting.SetAscending(sortOrder == StringTable.GetString(-301096931));
            }
            
            if (sortField != null)
            {
                // ApplyPendingSorts resolves the named data field later; Hashtable.Add throws if
                // this field already has a pending entry.
                this.pendingSorts.Add(field, sortField);
            }
        }
        
        reader.SkipElementContent();
    }

    /// <summary>
    /// Two layout values set outline form with subtotals at the top or at the bottom. A third
    /// clears outline form and leaves the subtotal position as it was, and other values change
    /// nothing. The blank-row attribute is read separately.
    /// </summary>
    private void ReadLayoutOptions(XmlTokenReader reader, Aspose.Cells.Pivot.PivotField field)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attributeName = reader.GetQualifiedName();
                
                if (attributeName == StringTable.GetString(-301096947))
                {
                    string layout = reader.GetValue();
                    
                    if (layout == StringTable.GetString(-301096859))
                    {
                        field.ShowInOutlineForm = true;
                        field.ShowSubtotalAtTop = true;
                        continue;
                    }
                    else if (layout == StringTable.GetString(-301096895))
                    {
                        field.ShowInOutlineForm = true;
                        field.ShowSubtotalAtTop = false;
                        continue;
                    }
                    else if (layout == StringTable.GetString(-301096542))
                    {
                        field.ShowInOutlineForm = false;
                    }
                }
                else if (attributeName == StringTable.GetString(-301096845))
                {
                    field.InsertBlankRow = reader.ReadValueBool(true);
                }
            }
            
            reader.ResetToRoot();
        }
        
        reader.SkipElementContent();
    }

    /// <summary>
    /// Each subtotal child is parsed unless its function is one excluded StringTable value.
    /// Automatic, which is also returned for unknown names, is never set, so only recognised
    /// functions are turned on, and subtotals already set are not cleared.
    /// </summary>
    private void ReadSubtotals(XmlTokenReader reader, Aspose.Cells.Pivot.PivotField field)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        
        reader.Read();
        
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301096555))
            {
                string function = reader.GetAttributeValue(StringTable.GetString(-301096136), null);
                
                if (function != null && function != StringTable.GetString(-301210936))
                {
                    PivotFieldSubtotalType subtotalType = ParseSubtotalType(function);
                    
                    if (subtotalType != PivotFieldSubtotalType.Automatic)
                    {
                        field.SetSubtotals(subtotalType, true);
                    }
                }
            }
            
            // Every child is skipped after its attribute is read, whether it was a subtotal
            // element or not.
            reader.SkipElementContent();
        }
    }

    /// <summary>
    /// Narrows by length and then one character before comparing the full string, so a value
    /// matches only if both its length and that character lead to its case. A null or unmatched
    /// value gives Sum.
    /// </summary>
    private static Aspose.Cells.ConsolidationFunction ParseFunction(string value)
    {
        if (value != null)
        {
            int length = value.Length;

            switch (length)
            {
                case 7:
                    
                    switch (value[0])
                    {
                        case 'a':
                            if (value == StringTable.GetString(-301096461))
                            {
                                return Aspose.Cells.ConsolidationFunction.Average;
                            }
                            
                            break;
                        case 'p':
                            if (value == StringTable.GetString(-301096467))
                            {
                                return Aspose.Cells.ConsolidationFunction.Product;
                            }
                            
                            break;
                    }
                    
                    break;
                case 3:
                    
                    switch (value[2])
                    {
                        case 'm':
                            if (value == StringTable.GetString(-301096481))
                            {
                                return Aspose.Cells.ConsolidationFunction.Sum;
                            }
                            
                            break;
                        case 'x':
                            if (value == StringTable.GetString(-301377626))
                            {
                                return Aspose.Cells.ConsolidationFunction.Max;
                            }
                            
                            break;
                        case 'n':
                            if (value == StringTable.GetString(-301377636))
                            {
                                return Aspose.Cells.ConsolidationFunction.Min;
                            }
                            
                            break;
                        case 'r':
                            if (value == StringTable.GetString(-301351633))
                            {
                                return Aspose.Cells.ConsolidationFunction.Var;
                            }
                            
                            break;
                    }
                    
                    break;
                case 5:
                    
                    switch (value[0])
                    {
                        case 'c':
                            if (value == StringTable.GetString(-301096491))
                            {
                                return Aspose.Cells.ConsolidationFunction.Count;
                            }
                            
                            break;
                        case 's':
                            if (value == StringTable.GetString(-301096511))
                            {
                                return Aspose.Cells.ConsolidationFunction.StdDev;
                            }
                            
                            break;
                    }
                    
                    break;
                case 9:
                    if (value == StringTable.GetString(-301096643))
                    {
                        return Aspose.Cells.ConsolidationFunction.CountNums;
                    }
                    
                    break;
                case 6:
                    if (value == StringTable.GetString(-301096659))
                    {
                        return Aspose.Cells.ConsolidationFunction.StdDevp;
                    }
                    
                    break;
                case 4:
                    if (value == StringTable.GetString(-301096680))
                    {
                        return Aspose.Cells.ConsolidationFunction.Varp;
                    }
                    
                    break;
            }
        }
        
        return Aspose.Cells.ConsolidationFunction.Sum;
    }

    /// <summary>
    /// Uses the same StringTable names and dispatch as ParseFunction, mapped to subtotal types. A
    /// null or unmatched value gives Automatic, which ReadSubtotals treats as no subtotal.
    /// </summary>
    private static PivotFieldSubtotalType ParseSubtotalType(string value)
    {
        if (value != null)
        {
            int length = value.Length;

            switch (length)
            {
                case 7:
                    
                    switch (value[0])
                    {
                        case 'a':
                            if (value == StringTable.GetString(-301096461))
                            {
                                return PivotFieldSubtotalType.Average;
                            }
                            
                            break;
                        case 'p':
                            if (value == StringTable.GetString(-301096467))
                            {
                                return PivotFieldSubtotalType.Product;
                            }
                            
                            break;
                    }
                    
                    break;
                case 3:
                    
                    switch (value[2])
                    {
                        case 'm':
                            if (value == StringTable.GetString(-301096481))
                            {
                                return PivotFieldSubtotalType.Sum;
                            }
                            
                            break;
                        case 'x':
                            if (value == StringTable.GetString(-301377626))
                            {
                                return PivotFieldSubtotalType.Max;
                            }
                            
                            break;
                        case 'n':
                            if (value == StringTable.GetString(-301377636))
                            {
                                return PivotFieldSubtotalType.Min;
                            }
                            
                            break;
                        case 'r':
                            if (value == StringTable.GetString(-301351633))
                            {
                                return PivotFieldSubtotalType.Var;
                            }
                            
                            break;
                    }
                    
                    break;
                case 5:
                    
                    switch (value[0])
                    {
                        case 'c':
                            if (value == StringTable.GetString(-301096491))
                            {
                                return PivotFieldSubtotalType.Count;
                            }
                            
                            break;
                        case 's':
                            if (value == StringTable.GetString(-301096511))
                            {
                                return PivotFieldSubtotalType.Stdev;
                            }
                            
                            break;
                    }
                    
                    break;
                case 9:
                    if (value == StringTable.GetString(-301096643))
                    {
                        return PivotFieldSubtotalType.CountNums;
                    }
                    
                    break;
                case 6:
                    if (value == StringTable.GetString(-301096659))
                    {
                        return PivotFieldSubtotalType.Stdevp;
                    }
                    
                    break;
                case 4:
                    if (value == StringTable.GetString(-301096680))
                    {
                        return PivotFieldSubtotalType.Varp;
                    }
                    
                    break;
            }
        }
        
        return PivotFieldSubtotalType.Automatic;
    }

    /// <summary>
    /// Four StringTable values map to Column, Row, Data and Page. Anything else, including null,
    /// gives Undefined, which ReadPivotField treats as no area.
    /// </summary>
    private static PivotFieldType ParseFieldType(string value)
    {
        if (value == StringTable.GetString(-301261820))
        {
            return PivotFieldType.Column;
        }
        else if (value == StringTable.GetString(-301261382))
        {
            return PivotFieldType.Row;
        }
        else if (value == StringTable.GetString(-301356396))
        {
            return PivotFieldType.Data;
        }
        else if (value == StringTable.GetString(-301306619))
        {
            return PivotFieldType.Page;
        }
        
        return PivotFieldType.Undefined;
    }
}
