/*
 * Reads worksheet-level records from a binary record stream into the current sheet, its tables and
 * the workbook's views: named blobs, autofilter criteria and multi-value filters, multi-part
 * records, the sheet name, selections, book and custom views, and conditional formats. Each reader
 * loads a record body into the shared RecordData buffer through ReadRecordData, parses it at fixed
 * byte offsets, and writes the results into CurrentSheet, Worksheets or a view object. Many
 * readers peek at the next record id and, when it is not the expected child or continuation id,
 * seek back two bytes so the caller reads that id again. RecordData, RecordLength, CurrentRecordId
 * and ReadOffsets are shared fields, so each value must be used before the next read overwrites
 * it. The LoadFilter flags decide whether pivot tables, selections, conditional formats and page
 * setup are parsed or skipped.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Tables;

internal partial class SheetRecordLoader2 : BaseRecordReader
{
    /// <summary>
    /// Reads a named byte blob and stores it under its name in the sheet's named blob store. The
    /// body holds a 4-byte data length at offset 2, a one-byte ASCII name length at offset 6, the
    /// name from offset 7, then the data. When the data is longer than the rest of this record, it
    /// continues in the records that follow.
    /// </summary>
    private void ReadNamedBlob(BinaryStreamReader reader)
    {
        ReadRecordData(reader, 6);
        int offset;
        int dataLength = BitConverter.ToInt32(RecordData, 2);
        byte[] data;
        int nameLength = RecordData[6];
        // A negative data length, or a name running past the record, drops the record without
        // storing anything. For example, a name length of 10 needs a record of at least 17 bytes.
        if (dataLength < 0 || nameLength + 7 > RecordLength)
        {
            return;
        }
        int available;
        string name = Encoding.ASCII.GetString(RecordData, 7, nameLength);
        offset = 7 + nameLength;
        available = RecordLength - offset;
        // Example: a data length of 100, a record length of 50 and a 3-byte name give offset 10
        // and 40 available bytes. Those 40 bytes are kept, and continuation records supply the
        // other 60.
        if (dataLength > available)
        {
            ArrayList parts = new ArrayList();
            byte[] part = new byte[available];
            Array.Copy(RecordData, offset, part, 0, available);
            parts.Add(part);
            // From here on, offset counts the data bytes gathered so far rather than a position in
            // the record.
            offset = available;
            while (offset < dataLength)
            {
                // Only ids 1084 and 60 are accepted as continuations. Any other id is pushed back
                // for the caller, and the blob keeps the bytes gathered up to that point.
                CurrentRecordId = reader.ReadUInt16(ReadBuffer);
                if (CurrentRecordId != 1084 && CurrentRecordId != 60)
                {
                    reader.SeekRelative(-2);
                    break;
                }
                ReadRecordData(reader, 0);
                // The copy is clamped to the bytes still wanted, so any trailing bytes in the last
                // continuation record are not copied into the blob.
                int count = Math.Min((int)RecordLength, dataLength - offset);
                part = new byte[count];
                Array.Copy(RecordData, 0, part, 0, count);
                parts.Add(part);
                offset += count;
            }
            // The array is sized to the bytes actually gathered. This can be fewer than the
            // declared length if the chain of continuation records ended early.
            data = new byte[offset];
            int position = 0;
            for (int partIndex = 0; partIndex < parts.Count; partIndex++)
            {
                part = (byte[])parts[partIndex];
                Array.Copy(part, 0, data, position, part.Length);
                position += part.Length;
            }
        }
        else
        {
            // The whole payload fits in this record, so it is copied in a single step.
            data = new byte[dataLength];
            Buffer.BlockCopy(RecordData, offset, data, 0, dataLength);
        }
        CurrentSheet.GetNamedBlobs().SetBlob(name, data);
    }

    /// <summary>
    /// Parses one filter criteria block starting at offset and adds the result to filter as a
    /// column. The block holds a 2-byte field index, 2 flag bytes, then two 10-byte condition
    /// slots, each with a type byte, an operator byte and value bytes. Text values are stored after
    /// this 24-byte fixed part. The method returns the position just past any text that was read.
    /// </summary>
    private int ReadFilterCriteria(int offset, AutoFilter filter)
    {
        FilterColumnState criteria = null;
        byte code;
        bool isOperatorOnly;
        // end starts after the fixed part: 4 header bytes plus two 10-byte slots. Text values are
        // read from this point in slot order, so the second string follows the first.
        int end = offset + 24;
        try
        {
            criteria = new FilterColumnState((int)BitConverter.ToUInt16(RecordData, offset));
            criteria.Flags = BitConverter.ToUInt16(RecordData, offset + 2);
            offset += 4;
            bool isEmpty = false;
            isOperatorOnly = false;
            // Slot type codes: 0 means empty; 2 and 4 are numbers in two encodings; 6 is text; 8
            // is either a table string or a boolean. Codes 12 and 13 set an Equal or NotEqual
            // operator with no value. Any other code leaves the value unset.
            code = RecordData[offset];
            switch (code)
            {
                case 0:
                    isEmpty = true;
                    break;
                case 2:
                    // Code 2 is decoded by NumberCodec2 from the slot bytes, while code 4 is a raw
                    // 8-byte double. Both start at slot byte 2, so they fit inside the 10-byte
                    // slot.
                    criteria.FirstValue = NumberCodec2.DecodeDoubleAt(RecordData, offset + 2);
                    break;
                case 4:
                    criteria.FirstValue = BitConverter.ToDouble(RecordData, offset + 2);
                    break;
                case 6:
                    // Only the text length is kept in the slot, at byte 6. The characters
                    // themselves are read from end, and ReadOffsets[0] carries that position into
                    // the call and back out of it.
                    int firstLength = RecordData[offset + 6];
                    ReadOffsets[0] = end;
                    criteria.FirstValue = ReadStringOfLength(RecordData, ReadOffsets, firstLength);
                    end = ReadOffsets[0];
                    break;
                case 8:
                    // When slot byte 3 is 1, the code byte at slot byte 2 picks one of seven fixed
                    // table strings. A code not in the list leaves the value unset.
                    if (RecordData[offset + 3] == 1)
                    {
                        switch (RecordData[offset + 2])
                        {
                            case 0:
                                criteria.FirstValue = StringTable.Get(-301374352);
                                break;
                            case 7:
                                criteria.FirstValue = StringTable.Get(-301374453);
                                break;
                            case 15:
                                criteria.FirstValue = StringTable.Get(-301395481);
                                break;
                            case 23:
                                criteria.FirstValue = StringTable.Get(-301374369);
                                break;
                            case 29:
                                criteria.FirstValue = StringTable.Get(-301374459);
                                break;
                            case 36:
                                criteria.FirstValue = StringTable.Get(-301374365);
                                break;
                            case 42:
                                criteria.FirstValue = StringTable.Get(-301372023);
                                break;
                        }
                    }
                    else
                    {
                        // Otherwise slot byte 2 is read as a boolean, with 1 meaning true and any
                        // other value meaning false.
                        criteria.FirstValue = RecordData[offset + 2] == 1;
                    }
                    break;
                case 12:
                    // Codes 12 and 13 carry their own operator, so the operator byte below is not
                    // read for them.
                    criteria.FirstOperator = FilterOperatorType.Equal;
                    isOperatorOnly = true;
                    break;
                case 13:
                    criteria.FirstOperator = FilterOperatorType.NotEqual;
                    isOperatorOnly = true;
                    break;
            }
            // The operator byte at slot byte 1 is read only when the slot holds a value. Operator
            // codes outside 0 to 6 leave the operator at its default.
            if (!isEmpty && !isOperatorOnly)
            {
                code = RecordData[offset + 1];
                switch (code)
                {
                    case 0:
                        criteria.FirstOperator = FilterOperatorType.None;
                        break;
                    case 1:
                        criteria.FirstOperator = FilterOperatorType.LessThan;
                        break;
                    case 2:
                        criteria.FirstOperator = FilterOperatorType.Equal;
                        break;
                    case 3:
                        criteria.FirstOperator = FilterOperatorType.LessOrEqual;
                        break;
                    case 4:
                        criteria.FirstOperator = FilterOperatorType.GreaterThan;
                        break;
                    case 5:
                        criteria.FirstOperator = FilterOperatorType.NotEqual;
                        break;
                    case 6:
                        criteria.FirstOperator = FilterOperatorType.GreaterOrEqual;
                        break;
                }
            }
            // The flags are reset so that the outcome of the first slot does not affect how the
            // second slot is read.
            isEmpty = false;
            isOperatorOnly = false;
            // Moves to the second slot, which starts 14 bytes after the start of the block.
            offset += 10;
            code = RecordData[offset];
            // The second slot is decoded in the same way as the first, but into the second value
            // and operator.
            switch (code)
            {
                case 0:
                    isEmpty = true;
                    break;
                case 2:
                    criteria.SecondValue = NumberCodec2.DecodeDoubleAt(RecordData, offset + 2);
                    break;
                case 4:
                    criteria.SecondValue = BitConverter.ToDouble(RecordData, offset + 2);
                    break;
                case 6:
                    // A second text value is read from wherever the first one ended, because end
                    // was already moved past it.
                    int secondLength = RecordData[offset + 6];
                    ReadOffsets[0] = end;
                    criteria.SecondValue = ReadStringOfLength(RecordData, ReadOffsets, secondLength);
                    end = ReadOffsets[0];
                    break;
                case 8:
                    if (RecordData[offset + 3] == 1)
                    {
                        switch (RecordData[offset + 2])
                        {
                            case 0:
                                criteria.SecondValue = StringTable.Get(-301374352);
                                break;
                            case 7:
                                criteria.SecondValue = StringTable.Get(-301374453);
                                break;
                            case 15:
                                criteria.SecondValue = StringTable.Get(-301395481);
                                break;
                            case 23:
                                criteria.SecondValue = StringTable.Get(-301374369);
                                break;
                            case 29:
                                criteria.SecondValue = StringTable.Get(-301374459);
                                break;
                            case 36:
                                criteria.SecondValue = StringTable.Get(-301374365);
                                break;
                            case 42:
                                criteria.SecondValue = StringTable.Get(-301372023);
                                break;
                        }
                    }
                    else
                    {
                        criteria.SecondValue = RecordData[offset + 2] == 1;
                    }
                    break;
                case 12:
                    criteria.SecondOperator = FilterOperatorType.Equal;
                    isOperatorOnly = true;
                    break;
                case 13:
                    criteria.SecondOperator = FilterOperatorType.NotEqual;
                    isOperatorOnly = true;
                    break;
            }
            if (!isEmpty && !isOperatorOnly)
            {
                code = RecordData[offset + 1];
                switch (code)
                {
                    case 0:
                        criteria.SecondOperator = FilterOperatorType.None;
                        break;
                    case 1:
                        criteria.SecondOperator = FilterOperatorType.LessThan;
                        break;
                    case 2:
                        criteria.SecondOperator = FilterOperatorType.Equal;
                        break;
                    case 3:
                        criteria.SecondOperator = FilterOperatorType.LessOrEqual;
                        break;
                    case 4:
                        criteria.SecondOperator = FilterOperatorType.GreaterThan;
                        break;
                    case 5:
                        criteria.SecondOperator = FilterOperatorType.NotEqual;
                        break;
                    case 6:
                        criteria.SecondOperator = FilterOperatorType.GreaterOrEqual;
                        break;
                }
            }
        }
        finally
        {
            // This runs in finally, so the column is added even if a short record makes parsing
            // throw partway through. The exception still propagates afterwards.
            ApplyFilterCriteria(filter, criteria);
        }
        // Callers can continue parsing after the criteria, including any text values that were
        // read.
        return end;
    }

    /// <summary>
    /// Turns the parsed criteria into a FilterColumn bound to the filter's column collection, adds
    /// that column, and marks the filter as no longer default. It is static and internal so that
    /// other readers can reuse it.
    /// </summary>
    internal static void ApplyFilterCriteria(AutoFilter filter, FilterColumnState criteria)
    {
        FilterColumn column = criteria.ToFilterColumn(filter.filterColumns);
        filter.filterColumns.AddColumn(column);
        filter.isDefault = false;
    }

    /// <summary>
    /// Reads a multi-value filter for one field. The field index is at offset 12, the hide-button
    /// flag at 14, value and date counts at 26 and 30, and a table id at 40. The values and date
    /// items come in child records with id 2175, and the finished column is added to either the
    /// sheet's autofilter or a table's autofilter.
    /// </summary>
    private void ReadAutoFilter(BinaryStreamReader reader)
    {
        ReadRecordData(reader, 44);
        DateTimeGroupItem item;
        AutoFilter filter;
        FilterColumn column;
        FilterValueCollection values;
        int valueIndex, dateIndex, tableId;
        ListObject table;
        int fieldIndex = BitConverter.ToUInt16(RecordData, 12);
        filter = null;
        tableId = BitConverter.ToInt32(RecordData, 40);
        // A value of 8 in byte 34, or a table id of -1, targets the sheet's own autofilter. Any
        // other table id is looked up among the sheet's tables.
        if (RecordData[34] == 8 || tableId == -1)
        {
            filter = CurrentSheet.AutoFilter;
        }
        else
        {
            // If the sheet has no tables, or none matches the id, the record is ignored. Its child
            // records are not read here, so the caller's record loop meets them next.
            if (!CurrentSheet.HasListObjects())
            {
                return;
            }
            table = CurrentSheet.listObjects.FindById(tableId);
            if (table == null)
            {
                return;
            }
            filter = table.GetAutoFilter();
        }
        column = new FilterColumn(filter.FilterColumns, fieldIndex);
        column.SetHideButton(BitConverter.ToInt32(RecordData, 14) == 1);
        int startMarker = BitConverter.ToInt32(RecordData, 18);
        int endMarker = BitConverter.ToInt32(RecordData, 22);
        // If either 4-byte field at 18 or 22 is nonzero, the method returns before reading the
        // counts. The column is not added and the child records stay in the stream.
        if (startMarker != 0 || endMarker != 0)
        {
            return;
        }
        int valueCount = BitConverter.ToInt32(RecordData, 26);
        int dateCount = BitConverter.ToInt32(RecordData, 30);
        values = new FilterValueCollection(column);
        // In each value child record, byte 12 is the kind. Kind 6 with byte 13 equal to 2 adds a
        // text value whose length is in byte 14 and whose text starts at byte 22. Kind 12 turns on
        // blank matching. Other kinds are read but ignored.
        for (valueIndex = 0; valueIndex < valueCount; valueIndex++)
        {
            CurrentRecordId = reader.ReadUInt16(ReadBuffer);
            // An unexpected id ends parsing: the id is pushed back, and the column is never added,
            // so any values already read are discarded.
            if (CurrentRecordId != 2175)
            {
                reader.SeekRelative(-2);
                return;
            }
            ReadRecordData(reader, 13);
            switch (RecordData[12])
            {
                case 6:
                    if (RecordData[13] == 2)
                    {
                        ReadOffsets[0] = 22;
                        values.AddValue(ReadStringOfLength(RecordData, ReadOffsets, (int)RecordData[14]));
                    }
                    break;
                case 12:
                    values.MatchBlank = true;
                    break;
            }
        }
        for (dateIndex = 0; dateIndex < dateCount; dateIndex++)
        {
            CurrentRecordId = reader.ReadUInt16(ReadBuffer);
            if (CurrentRecordId != 2175)
            {
                reader.SeekRelative(-2);
                return;
            }
            ReadRecordData(reader, 33);
            // A date child record holds the year at 12, the month at 14, the day as a 4-byte value
            // at 16, the hour at 20, the minute at 22, the second at 24 and the grouping level at
            // byte 32. Levels outside 1 to 5 fall back to Year.
            item = new DateTimeGroupItem();
            item.Year = BitConverter.ToInt16(RecordData, 12);
            item.Month = BitConverter.ToInt16(RecordData, 14);
            item.Day = BitConverter.ToInt32(RecordData, 16);
            item.Hour = BitConverter.ToInt16(RecordData, 20);
            item.Minute = BitConverter.ToInt16(RecordData, 22);
            item.Second = BitConverter.ToInt16(RecordData, 24);
            switch (RecordData[32])
            {
                case 1:
                    item.DateTimeGroupingType = DateTimeGroupingType.Month;
                    break;
                case 2:
                    item.DateTimeGroupingType = DateTimeGroupingType.Day;
                    break;
                case 3:
                    item.DateTimeGroupingType = DateTimeGroupingType.Hour;
                    break;
                case 4:
                    item.DateTimeGroupingType = DateTimeGroupingType.Minute;
                    break;
                case 5:
                    item.DateTimeGroupingType = DateTimeGroupingType.Second;
                    break;
                default:
                    item.DateTimeGroupingType = DateTimeGroupingType.Year;
                    break;
            }
            values.AddDateItem(item);
        }
        // The column is attached only after both lists have been read in full.
        column.SetFilter(FilterType.MultipleFilters, values);
        filter.filterColumns.AddColumn(column);
    }

    /// <summary>
    /// Gathers a record and its follow-on records as whole buffers, each with a 4-byte id and
    /// length header in front, then hands them to the sheet. It first rewinds over the id the
    /// caller already read, so that ReadNextRecord can read it again. The total payload length is a
    /// 4-byte value at buffer offset 8.
    /// </summary>
    private void ReadMultiPartRecords(BinaryStreamReader reader)
    {
        ArrayList parts = new ArrayList();
        reader.SeekRelative(-2);
        ReadNextRecord(reader);
        parts.Add(RecordData);
        // The first buffer counts its length minus 12, which is the 4-byte header plus 8 leading
        // body bytes. Example: a declared total of 1000 and a first buffer of 500 bytes leave 512
        // bytes, so a next buffer of 516 bytes (512 plus its header) completes the set.
        int firstLength = RecordData.Length - 12;
        int remaining = BitConverter.ToInt32(RecordData, 8);
        remaining -= firstLength;
        while (remaining > 0)
        {
            ReadNextRecord(reader);
            // The id comes from the header that ReadNextRecord put at buffer bytes 0 and 1.
            int recordId = BitConverter.ToInt16(RecordData, 0);
            // Only ids 233 and 60 are accepted as follow-on records. Any other id raises an IO
            // warning through the workbook's warning callback and stores no parts.
            if (recordId != 233 && recordId != 60)
            {
                WarningInfo warning = new WarningInfo(ExceptionType.IO, StringTable.Get(-301338872));
                workbook.Settings.WarningCallback.Warning(warning);
                // RecordData.Length includes the 4-byte header, so this seek returns to the start
                // of the unexpected record.
                reader.SeekRelative(-RecordData.Length);
                return;
            }
            parts.Add(RecordData);
            // Each follow-on buffer counts its length minus its 4-byte header toward the total.
            remaining -= RecordData.Length - 4;
        }
        CurrentSheet.SetRecordParts(parts);
    }

    /// <summary>
    /// Reads the sheet title from the body starting at byte 3. Byte 2 chooses the decoding: 0 uses
    /// StringCodec, and any other value decodes the bytes as UTF-16 little-endian text.
    /// </summary>
    private void ReadSheetName(BinaryStreamReader reader)
    {
        ReadRecordData(reader, 3);
        if (RecordData[2] == 0)
        {
            CurrentSheet.sheetTitle = StringCodec.Decode(RecordData, 3, RecordData.Length - 3);
            return;
        }
        CurrentSheet.sheetTitle = Encoding.Unicode.GetString(RecordData, 3, RecordData.Length - 3);
    }

    /// <summary>
    /// HasDataValidation is set before the load filter is checked, so it is true even when the
    /// pivot table records are skipped. When pivot tables are wanted, PivotTableLoader reads them
    /// from the same reader, using this loader as context.
    /// </summary>
    private void ReadPivotTables(BinaryStreamReader reader)
    {
        HasDataValidation = true;
        if ((LoadFilter & LoadDataFilterOptions.PivotTable) == 0)
        {
            SkipRecord(reader);
            return;
        }
        PivotTableLoader loader = new PivotTableLoader();
        loader.Load(Worksheets, CurrentSheet, this, reader);
    }

    /// <summary>
    /// Reads one selection. Byte 0 gives the kind, the active row is at 1, the active column at 3
    /// (read as signed) and the area index at 5. Areas follow from offset 9 in 6-byte entries:
    /// start row, end row, then a one-byte start column and a one-byte end column.
    /// </summary>
    private void ReadSelectionAreas(BinaryStreamReader reader, bool replace, CellReferenceCollection selections)
    {
        if ((LoadFilter & LoadDataFilterOptions.SheetData) == 0)
        {
            SkipRecord(reader);
            return;
        }
        ReadRecordData(reader, 7);
        CellRangeSelection selection = new CellRangeSelection(RecordData[0]);
        selection.SetKind(RecordData[0]);
        selection.SetRow((int)BitConverter.ToUInt16(RecordData, 1));
        selection.SetColumn((int)BitConverter.ToInt16(RecordData, 3));
        selection.SetAreaIndex((int)BitConverter.ToUInt16(RecordData, 5));
        // The loop stops when fewer than 6 bytes remain, so the area count comes from the record
        // length rather than from any count field.
        for (int offset = 9; offset + 6 <= RecordData.Length; offset += 6)
        {
            CellArea area = default(CellArea);
            area.StartRow = BitConverter.ToUInt16(RecordData, offset);
            area.EndRow = BitConverter.ToUInt16(RecordData, offset + 2);
            area.StartColumn = RecordData[offset + 4];
            area.EndColumn = RecordData[offset + 5];
            selection.GetAreas().Add(area);
        }
        // With replace set, every selection is added. Otherwise only selections of kind 3 are
        // kept.
        if (replace)
        {
            selections.Add(selection);
            return;
        }
        if (selection.GetKind() == 3)
        {
            selections.Add(selection);
        }
    }

    /// <summary>
    /// Hands the reader to a QueryTableReader, which reads the records it handles directly from the
    /// stream. The chart type id is narrowed to a byte, and the external link count is passed
    /// through.
    /// </summary>
    private void ReadObjects(BinaryStreamReader reader)
    {
        QueryTableReader objectReader = new QueryTableReader(workbook, ActiveWorkbookHost.Instance, reader, ActiveWorkbookHost.Instance, (byte)ChartTypeId, ExternalLinkCount);
        objectReader.ReadAll();
    }

    /// <summary>
    /// Reads a book view into a new entry in the workbook's book views. The tab id is at offset 4,
    /// a Guid at 8 to 23, left, top, width and height as 4-byte values at 24 to 39, the tab ratio
    /// at 40, a 16-bit flag word at 42, update bits at 46, the merge interval at 48, and the name
    /// from 50.
    /// </summary>
    private void ReadBookView(BinaryStreamReader reader)
    {
        ReadRecordData(reader, 42);
        ObjectProperties view = new ObjectProperties();
        // The view is added before it is parsed, so if parsing fails partway, a partly filled view
        // remains in the collection.
        Worksheets.GetBookViews().Add(view);
        int offset = 4;
        view.TabId = BitConverter.ToInt16(RecordData, offset);
        offset += 4;
        short flags;
        int mode;
        byte[] guidBytes = new byte[16];
        Array.Copy(RecordData, offset, guidBytes, 0, 16);
        view.Id = new Guid(guidBytes);
        offset += 16;
        view.Left = BitConverter.ToInt32(RecordData, offset);
        view.Top = BitConverter.ToInt32(RecordData, offset + 4);
        view.Width = BitConverter.ToInt32(RecordData, offset + 8);
        view.Height = BitConverter.ToInt32(RecordData, offset + 12);
        offset += 16;
        view.TabRatio = BitConverter.ToInt16(RecordData, offset);
        offset += 2;
        flags = BitConverter.ToInt16(RecordData, offset);
        view.SetMinimized((flags & 1) != 0);
        view.SetMaximized((flags & 2) != 0);
        // Bits 2 and 3 select the image display mode: 0 is Full, 4 is Indicator and 8 is None. The
        // value 12 matches no case and leaves the mode at its default.
        mode = flags & 12;
        switch (mode)
        {
            case 0:
                view.SetImageDisplayMode(ImageDisplayMode.Full);
                break;
            case 4:
                view.SetImageDisplayMode(ImageDisplayMode.Indicator);
                break;
            case 8:
                view.SetImageDisplayMode(ImageDisplayMode.None);
                break;
        }
        view.SetShowHorizontalScroll((flags & 16) != 0);
        view.SetShowVerticalScroll((flags & 32) != 0);
        view.SetShowTabs((flags & 64) != 0);
        view.SetPersonalView((flags & 128) != 0);
        // Bits 8 and 9 select which shapes are shown. The value 768 matches no case and leaves the
        // type at its default.
        mode = flags & 768;
        switch (mode)
        {
            case 0:
                view.SetShapeDisplayType(ShapeDisplayType.All);
                break;
            case 256:
                view.SetShapeDisplayType(ShapeDisplayType.Placeholders);
                break;
            case 512:
                view.SetShapeDisplayType(ShapeDisplayType.None);
                break;
        }
        view.SetShowFormulaBar((flags & 1024) != 0);
        view.SetShowStatusBar((flags & 2048) != 0);
        view.SetIncludePrintSettings((flags & 4096) != 0);
        view.SetIncludeHiddenRowsColumns((flags & 8192) != 0);
        view.SetShowOutline((flags & 16384) != 0);
        view.SetShowPageBreaks((flags & 32768) != 0);
        // Steps past the flag word and the two bytes after it.
        offset += 4;
        view.SetTimedUpdate((RecordData[offset] & 1) != 0);
        view.SetAutoUpdate((RecordData[offset] & 2) != 0);
        offset += 2;
        view.MergeInterval = BitConverter.ToUInt16(RecordData, offset);
        offset += 2;
        view.Name = StringCodec.Decode(RecordData, offset);
    }

    /// <summary>
    /// Reads a custom sheet view, adds it to the sheet's custom views, then keeps reading the
    /// records that follow into that view until it reaches id 427. The fixed part holds a Guid at 0
    /// to 15, the tab index at 16, the zoom at 20, the view scale at 24, the active pane at 28, a
    /// 32-bit flag word at 32, the view area at 36 to 43 and two scroll doubles at 44 to 59.
    /// </summary>
    private void ReadWorksheetView(BinaryStreamReader reader)
    {
        ReadRecordData(reader, 60);
        AutoFilterEntry view = new AutoFilterEntry(CurrentSheet);
        CurrentSheet.GetCustomViews().Add(view);
        int offset, flags;
        ushort recordId;
        byte[] chunk;
        int total;
        ArrayList chunks;
        double leftMargin, rightMargin, topMargin, bottomMargin;
        int chunkIndex;
        byte[] guidBytes = new byte[16];
        Array.Copy(RecordData, 0, guidBytes, 0, 16);
        view.ViewId = new Guid(guidBytes);
        offset = 16;
        view.TabIndex = BitConverter.ToInt16(RecordData, offset);
        offset += 4;
        view.SetZoom((int)BitConverter.ToInt16(RecordData, offset));
        offset += 4;
        view.SetViewScale((int)BitConverter.ToInt16(RecordData, offset));
        offset += 4;
        view.GetPanes().SetActivePane(RecordData[offset]);
        offset += 4;
        flags = BitConverter.ToInt32(RecordData, offset);
        view.SetShowPageBreaks((flags & 1) != 0);
        view.SetShowFormulas((flags & 2) != 0);
        view.SetShowGridlines((flags & 4) != 0);
        view.SetShowHeadings((flags & 8) != 0);
        view.SetShowZeros((flags & 16) != 0);
        view.SetShowOutlineSymbols((flags & 32) != 0);
        view.GetPageSetup().CenterHorizontally = (flags & 64) != 0;
        view.GetPageSetup().CenterVertically = (flags & 128) != 0;
        view.GetPageSetup().PrintHeadings = (flags & 256) != 0;
        view.GetPageSetup().PrintGridlines = (flags & 512) != 0;
        view.GetPageSetup().IsPercentScale = (flags & 1024) != 0;
        view.SetHasAutoFilter((flags & 2048) != 0);
        view.SetFrozen((flags & 4096) != 0);
        view.SetSplit((flags & 8192) != 0);
        view.SetShowRuler((flags & 16384) != 0);
        view.SetRightToLeft((flags & 32768) != 0);
        // Bit 16 set means the view is hidden, which is why this test is inverted.
        view.SetVisible((flags & 65536) == 0);
        view.SetHiddenRows((flags & 131072) != 0);
        view.SetHiddenColumns((flags & 262144) != 0);
        view.SetFitToPage((flags & 524288) != 0);
        view.SetHasPrintArea((flags & 2097152) != 0);
        view.SetShowWhiteSpace((flags & 33554432) != 0);
        // Bit 26 selects page break preview, and bit 27 then overrides the view type with page
        // layout.
        view.SetViewType((flags & 67108864) == 0 ? ViewType.NormalView : ViewType.PageBreakPreview);
        if ((flags & 134217728) != 0)
        {
            view.SetViewType(ViewType.PageLayoutView);
        }
        view.SetIncludePrintArea((flags & 536870912) != 0);
        offset += 4;
        view.ViewArea.StartRow = BitConverter.ToUInt16(RecordData, offset);
        view.ViewArea.EndRow = BitConverter.ToUInt16(RecordData, offset + 2);
        view.ViewArea.StartColumn = BitConverter.ToInt16(RecordData, offset + 4);
        view.ViewArea.EndColumn = BitConverter.ToInt16(RecordData, offset + 6);
        offset += 8;
        view.ScrollLeft = BitConverter.ToDouble(RecordData, offset);
        view.ScrollTop = BitConverter.ToDouble(RecordData, offset + 8);
        offset += 16;
        // A body longer than 60 bytes also carries the pane origin as two 16-bit values.
        if (offset < RecordData.Length)
        {
            view.HasPaneOrigin = true;
            view.GetPanes().FirstVisibleColumnOfRightPane = BitConverter.ToUInt16(RecordData, offset);
            view.GetPanes().FirstVisibleRowOfBottomPane = BitConverter.ToUInt16(RecordData, offset + 2);
        }
        // Each case must read the whole body of its record, because the next pass reads the
        // following record id straight from the stream.
        while (true)
        {
            CurrentRecordId = reader.ReadUInt16(ReadBuffer);
            recordId = CurrentRecordId;
            byte[] printerSettings;
            Name rangeName;
            switch (recordId)
            {
                case 20:
                    ReadHeaderFooter(reader, view.GetPageSetup(), true);
                    continue;
                case 21:
                    ReadHeaderFooter(reader, view.GetPageSetup(), false);
                    continue;
                case 26:
                    ReadPageBreaks(reader, (HorizontalPageBreakCollection)null, view.GetVerticalPageBreaks());
                    continue;
                case 27:
                    ReadPageBreaks(reader, view.GetHorizontalPageBreaks(), (VerticalPageBreakCollection)null);
                    continue;
                case 29:
                    // Selections replace one another only while the view has active pane data.
                    // Once a pane record clears it (id 65 below), only kind 3 selections are
                    // added, so the order of records matters.
                    ReadSelectionAreas(reader, view.SheetView.ActivePaneData != null, view.GetSelections());
                    continue;
                case 38:
                    ReadRecordData(reader, 8);
                    leftMargin = BitConverter.ToDouble(RecordData, 0);
                    // A margin below 0 or above 49 inches is read as 0. The same rule applies to
                    // all four margins.
                    if (leftMargin < 0d || leftMargin > 49d)
                    {
                        leftMargin = 0d;
                    }
                    view.GetPageSetup().LeftMarginInch = leftMargin;
                    continue;
                case 39:
                    ReadRecordData(reader, 8);
                    rightMargin = BitConverter.ToDouble(RecordData, 0);
                    if (rightMargin < 0d || rightMargin > 49d)
                    {
                        rightMargin = 0d;
                    }
                    view.GetPageSetup().RightMarginInch = rightMargin;
                    continue;
                case 40:
                    ReadRecordData(reader, 8);
                    topMargin = BitConverter.ToDouble(RecordData, 0);
                    if (topMargin < 0d || topMargin > 49d)
                    {
                        topMargin = 0d;
                    }
                    view.GetPageSetup().TopMarginInch = topMargin;
                    continue;
                case 41:
                    ReadRecordData(reader, 8);
                    bottomMargin = BitConverter.ToDouble(RecordData, 0);
                    if (bottomMargin < 0d || bottomMargin > 49d)
                    {
                        bottomMargin = 0d;
                    }
                    view.GetPageSetup().BottomMarginInch = bottomMargin;
                    continue;
                case 42:
                    ReadRecordData(reader, 2);
                    // These 2-byte flag records read as true when either byte is nonzero.
                    view.GetPageSetup().PrintHeadings = !(RecordData[0] == 0 && RecordData[1] == 0);
                    continue;
                case 43:
                    ReadRecordData(reader, 2);
                    view.GetPageSetup().PrintGridlines = !(RecordData[0] == 0 && RecordData[1] == 0);
                    continue;
                // For printer settings, a nonzero 2-byte field after the length means the rest of
                // the record is skipped. When it is zero, this body is gathered together with any
                // following records of id 77 (their 2-byte field is ignored) and id 60, until
                // another id appears and is pushed back.
                case 77:
                    RecordLength = reader.ReadUInt16(ReadBuffer);
                    if (reader.ReadUInt16(ReadBuffer) != 0)
                    {
                        reader.SeekRelative(RecordLength - 2);
                        continue;
                    }
                    chunk = new byte[RecordLength - 2];
                    reader.ReadBytes(chunk);
                    chunks = new ArrayList();
                    chunks.Add(chunk);
                    total = chunk.Length;
                    while (true)
                    {
                        CurrentRecordId = reader.ReadUInt16(ReadBuffer);
                        if (CurrentRecordId == 77)
                        {
                            RecordLength = reader.ReadUInt16(ReadBuffer);
                            reader.ReadUInt16(ReadBuffer);
                            chunk = new byte[RecordLength - 2];
                            reader.ReadBytes(chunk);
                            chunks.Add(chunk);
                            total += chunk.Length;
                        }
                        else
                        {
                            if (CurrentRecordId != 60)
                            {
                                break;
                            }
                            ReadRecordData(reader, 0);
                            chunks.Add(RecordData);
                            total += RecordLength;
                        }
                    }
                    reader.SeekRelative(-2);
                    printerSettings = new byte[total];
                    total = 0;
                    for (chunkIndex = 0; chunkIndex < chunks.Count; chunkIndex++)
                    {
                        chunk = (byte[])chunks[chunkIndex];
                        Array.Copy(chunk, 0, printerSettings, total, chunk.Length);
                        total += chunk.Length;
                    }
                    view.GetPageSetup().PrinterSettings = printerSettings;
                    continue;
                case 129:
                    ReadRecordData(reader, 2);
                    short sheetFlags = BitConverter.ToInt16(RecordData, 0);
                    // A clear bit 8 means percent scaling. Clear bits 6 and 7 turn off
                    // summary-below and summary-right, while set bits leave the outline defaults
                    // untouched.
                    view.GetPageSetup().IsPercentScale = (sheetFlags & 256) == 0;
                    if ((sheetFlags & 64) == 0)
                    {
                        view.GetOutline().SummaryRowBelow = false;
                    }
                    if ((sheetFlags & 128) == 0)
                    {
                        view.GetOutline().SummaryColumnRight = false;
                    }
                    continue;
                case 131:
                    ReadRecordData(reader, 2);
                    view.GetPageSetup().CenterHorizontally = !(RecordData[0] == 0 && RecordData[1] == 0);
                    continue;
                case 132:
                    ReadRecordData(reader, 2);
                    view.GetPageSetup().CenterVertically = !(RecordData[0] == 0 && RecordData[1] == 0);
                    continue;
                case 160:
                    {
                        ReadRecordData(reader, 4);
                        ushort numerator = BitConverter.ToUInt16(RecordData, 0);
                        ushort denominator = BitConverter.ToUInt16(RecordData, 2);
                        // The zoom is a fraction turned into a percentage. For example, 3 over 4
                        // gives 300 / 4 = 75.
                        view.SetZoom(numerator * 100 / denominator);
                        continue;
                    }
                case 161:
                    // This page setup record is skipped when sheet settings are excluded. After it
                    // is loaded, a directly following record of id 2204 is read as header and
                    // footer data keyed by the view's Guid bytes. Any other id is pushed back.
                    if ((LoadFilter & LoadDataFilterOptions.SheetSettings) == 0)
                    {
                        SkipRecord(reader);
                        continue;
                    }
                    ReadRecordData(reader, 2);
                    view.GetPageSetup().LoadSetupData(RecordData);
                    CurrentRecordId = reader.ReadUInt16(ReadBuffer);
                    if (CurrentRecordId == 2204)
                    {
                        ReadHeaderFooter(view.GetPageSetup(), reader, view.ViewId.ToByteArray());
                        continue;
                    }
                    reader.SeekRelative(-2);
                    continue;
                case 2146:
                    ReadSheetInfo(reader, view);
                    continue;
                case 2150:
                    ReadDrawingObjects(reader, view.GetPageSetup());
                    continue;
                case 65:
                    if (ReadPane(reader, view.GetPanes()))
                    {
                        view.SheetView.ActivePaneData = null;
                    }
                    continue;
                case 2187:
                    ReadSheetView(reader, view.SheetView);
                    continue;
                case 157:
                    {
                        ReadRecordData(reader, 0);
                        // Builds a sheet-local name from two table strings around the view's Guid,
                        // with dashes replaced by underscores. If the current sheet has that name,
                        // its range becomes the view's autofilter range. If not, the record is
                        // consumed and ignored.
                        string filterRangeName = StringTable.Get(-301928167) + view.ViewId.ToString().Replace('-', '_') + StringTable.Get(-301928176);
                        rangeName = Worksheets.names.FindLocal(filterRangeName, CurrentSheet.Index);
                        if (rangeName == null)
                        {
                            continue;
                        }
                        view.GetAutoFilter().SetRange(rangeName.GetRange());
                        continue;
                    }
                case 158:
                    ReadRecordData(reader, 0);
                    // Criteria here start at body offset 0, and the position returned is not
                    // needed because the record has already been read in full.
                    ReadFilterCriteria(0, view.GetAutoFilter());
                    continue;
                case 427:
                    // Id 427 ends the view: its body is skipped and control returns to the caller,
                    // which goes on with the next record.
                    RecordLength = reader.ReadUInt16(ReadBuffer);
                    reader.SeekRelative((int)RecordLength);
                    return;
                default:
                    // Records this loop does not handle are skipped by their length, keeping the
                    // stream aligned on record boundaries.
                    RecordLength = reader.ReadUInt16(ReadBuffer);
                    reader.SeekRelative((int)RecordLength);
                    continue;
            }
        }
    }

    /// <summary>
    /// Reads the next record id and body, leaving RecordData holding the record with its 4-byte
    /// header in front.
    /// </summary>
    internal void ReadNextRecord(BinaryStreamReader reader)
    {
        CurrentRecordId = reader.ReadUInt16(ReadBuffer);
        PrependRecordHeader(reader, (int)CurrentRecordId);
    }

    /// <summary>
    /// Replaces RecordData with a buffer that begins with the record id and body length as 16-bit
    /// values. Example: id 233 with a 10-byte body gives a 14-byte buffer whose bytes 2 and 3 hold
    /// 10. An empty or null body gives a 4-byte buffer that holds the id and a length of zero.
    /// </summary>
    internal void PrependRecordHeader(BinaryStreamReader reader, int recordId)
    {
        ReadRecordData(reader, 0);
        if (RecordData != null && RecordData.Length != 0)
        {
            byte[] buffer = new byte[RecordData.Length + 4];
            Array.Copy(BitConverter.GetBytes((ushort)recordId), 0, buffer, 0, 2);
            Array.Copy(BitConverter.GetBytes((ushort)RecordData.Length), 0, buffer, 2, 2);
            Array.Copy(RecordData, 0, buffer, 4, RecordData.Length);
            RecordData = buffer;
            return;
        }
        RecordData = new byte[4];
        Array.Copy(BitConverter.GetBytes((ushort)recordId), 0, RecordData, 0, 2);
    }

    /// <summary>
    /// Reads a conditional format header into a new entry in the sheet's conditional formats, then
    /// reads the condition records that follow. The condition count is at offset 12, a
    /// recalculation flag and an id share the 16-bit value at 14, the area count is at 24, and
    /// 8-byte areas start at 26.
    /// </summary>
    private void ReadConditionalFormatting(BinaryStreamReader reader)
    {
        if ((LoadFilter & LoadDataFilterOptions.ConditionalFormatting) == 0)
        {
            SkipRecord(reader);
            return;
        }
        ReadRecordData(reader, 26);
        ConditionalFormattingCollection formattings = CurrentSheet.GetConditionalFormattings();
        int offset;
        FormatConditionCollection conditions = null;
        int areaIndex, conditionIndex;
        int index = formattings.Add();
        conditions = formattings[index];
        offset = 12;
        FormatCondition condition;
        int conditionCount = BitConverter.ToUInt16(RecordData, offset);
        conditions.needsRecalculation = (RecordData[14] & 1) != 0;
        // Bit 0 of this value is the recalculation flag read just above, so the id is the value
        // shifted right by one. Example: 0x000B gives flag 1 and id 5. ObjectTable maps that id to
        // the collection index.
        int id = BitConverter.ToUInt16(RecordData, offset + 2) >> 1;
        ObjectTable[id] = index;
        offset += 12;
        // The area count is capped by what fits in the record. Example: a record length of 50 at
        // offset 24 allows (50 - 24 - 2) / 8 = 3 areas, even if the count field says 10.
        int areaCount = Math.Min((int)BitConverter.ToUInt16(RecordData, offset), (RecordLength - offset - 2) / 8);
        offset += 2;
        for (areaIndex = 0; areaIndex < areaCount; areaIndex++)
        {
            CellArea area = default(CellArea);
            area.StartRow = BitConverter.ToUInt16(RecordData, offset);
            area.EndRow = BitConverter.ToUInt16(RecordData, offset + 2);
            area.StartColumn = BitConverter.ToUInt16(RecordData, offset + 4);
            area.EndColumn = BitConverter.ToUInt16(RecordData, offset + 6);
            conditions.areaList.AddArea(area);
            offset += 8;
        }
        for (conditionIndex = 0; conditionIndex < conditionCount; conditionIndex++)
        {
            CurrentRecordId = reader.ReadUInt16(ReadBuffer);
            // An unexpected id ends reading early. Conditions already added stay, and the id is
            // pushed back for the caller.
            if (CurrentRecordId != 2170)
            {
                reader.SeekRelative(-2);
                return;
            }
            // Each condition is added to the collection before it is parsed, so a condition that
            // fails partway still stays in the list.
            condition = new FormatCondition(conditions);
            conditions.AddCondition(condition);
            ReadFormatCondition(reader, condition);
        }
    }

    /// <summary>
    /// Reads a cell style at offset from RecordData and returns the position after it. If the bytes
    /// the style used match expectedLength, nothing more follows. Otherwise 6 bytes are skipped, a
    /// 16-bit length is read, and that many bytes of fill-stop extension data are applied to the
    /// style. An offset at or past the end is returned unchanged.
    /// </summary>
    private int ReadFormatSegment(int offset, Style style, int expectedLength)
    {
        if (offset >= RecordData.Length)
        {
            return offset;
        }
        int position = offset;
        int start = position;
        position = ReadCellStyle(RecordData, position, style, (int)RecordLength);
        int length = position - start;
        if (expectedLength == length)
        {
            return position;
        }
        position += 6;
        length = BitConverter.ToUInt16(RecordData, position);
        position += 2;
        CellExtensionData extension = new CellExtensionData();
        position = ReadFillStops(extension, RecordData, position, length);
        extension.ApplyTo(style, DefaultSheetName, DefaultSheetCode);
        return position;
    }

    /// <summary>
    /// Reads a length-prefixed style block. A 16-bit length starts a 4-byte header. A length of 0
    /// means there is no style, and 6 bytes are skipped. Otherwise the style is read, and any bytes
    /// left over hold a 6-byte gap, a 16-bit length and fill-stop extension data.
    /// </summary>
    private int ReadStyledBlock(int offset, Style style)
    {
        int position = offset;
        int remaining = BitConverter.ToUInt16(RecordData, position);
        int blockLength = remaining;
        int blockStart = position;
        position += 4;
        if (remaining == 0)
        {
            position += 2;
            return position;
        }
        int styleStart = position;
        position = ReadCellStyle(RecordData, position, style, (int)RecordLength);
        remaining -= position - styleStart;
        if (remaining == 0)
        {
            return position;
        }
        position += 6;
        remaining = BitConverter.ToUInt16(RecordData, position);
        position += 2;
        CellExtensionData extension = new CellExtensionData();
        position = ReadFillStops(extension, RecordData, position, remaining);
        extension.ApplyTo(style, DefaultSheetName, DefaultSheetCode);
        // If parsing did not end at the block's declared end, the position is reset from the block
        // length instead. Example: a block at 18 with length 40 should end at 62; any other end
        // sets the position to 64.
        if (blockStart + 4 + blockLength != position)
        {
            position = blockStart + 6 + blockLength;
        }
        return position;
    }

    /// <summary>
    /// Reads one conditional format rule. Byte 12 is the condition type, byte 13 the operator, the
    /// two formula lengths are at 14 and 16, and the style block starts at 18. After the block come
    /// the two formulas, a skipped length-prefixed field, a flag byte, the priority, and a record
    /// count for the condition's trailing data.
    /// </summary>
    private void ReadFormatCondition(BinaryStreamReader reader, FormatCondition condition)
    {
        ReadRecordData(reader, 18);
        condition.operatorType = AlignmentCode.FromByte(RecordData[13]);
        int offset = 18;
        offset = ReadStyledBlock(offset, condition.Style);
        int length = BitConverter.ToUInt16(RecordData, 14);
        byte[] firstFormula;
        if (length != 0)
        {
            // Each formula is stored with its 2-byte length in front, taken from the low bytes of
            // the length.
            firstFormula = new byte[length + 2];
            Array.Copy(BitConverter.GetBytes(length), 0, firstFormula, 0, 2);
            Array.Copy(RecordData, offset, firstFormula, 2, length);
            condition.SetFirstFormulaData(firstFormula);
        }
        // Both formulas lie back to back after the style block, so offset moves on by each length,
        // even when that length is zero.
        offset += length;
        length = BitConverter.ToUInt16(RecordData, 16);
        byte[] secondFormula;
        if (length != 0)
        {
            secondFormula = new byte[length + 2];
            Array.Copy(BitConverter.GetBytes(length), 0, secondFormula, 0, 2);
            Array.Copy(RecordData, offset, secondFormula, 2, length);
            condition.SetSecondFormulaData(secondFormula);
        }
        offset += length;
        // This length-prefixed field is skipped together with its bytes.
        length = BitConverter.ToUInt16(RecordData, offset);
        offset += 2 + length;
        // Bit 1 of the flag byte sets StopIfTrue.
        condition.StopIfTrue = (RecordData[offset] & 2) != 0;
        offset++;
        condition.priorityValue = BitConverter.ToUInt16(RecordData, offset);
        offset += 2;
        // The owner's maxPriority is kept at least one above every priority read so far.
        if (condition.priorityValue >= condition.collection.owner.maxPriority)
        {
            condition.collection.owner.maxPriority = condition.priorityValue + 1;
        }
        byte conditionType = RecordData[12];
        // Type 1 is a cell value test and type 2 an expression. Other types keep the condition's
        // default type.
        switch (conditionType)
        {
            case 1:
                condition.conditionType = FormatConditionType.CellValue;
                break;
            case 2:
                condition.conditionType = FormatConditionType.Expression;
                break;
        }
        int recordCount = BitConverter.ToUInt16(RecordData, offset);
        offset += 2;
        // The remaining data is handed to ReadConditionRecord, which starts at the current offset
        // and also receives the raw type byte.
        ReadConditionRecord(condition, recordCount, offset, true, (int)RecordData[12]);
    }
}
