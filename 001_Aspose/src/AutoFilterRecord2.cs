/*
 * Fills a fixed 60-byte tagged block for one filter column and builds one criteria record per
 * filter value. LoadFilter writes the range header, the field index, the hidden-button flag, the
 * text and date counts, an owner flag and a table id into Data. It also fills the criteria array:
 * text values first, then one blank entry, then date items. Serialize writes the base block and
 * then each criteria record in that order. LoadFilter must run before Serialize for any criteria
 * to be written.
 */
using System;

internal sealed class AutoFilterRecord2 : TaggedBlock
{
    /// <summary>
    /// Null until LoadFilter runs, and reset by each LoadFilter call. Its order (text, blank,
    /// dates) is the order Serialize writes them.
    /// </summary>
    private TaggedBlock[] criteria;
    internal AutoFilterRecord2()
    {
        SetTag(2174);
    }
    internal override void Serialize(BinaryStreamWriter writer)
    {
        // The base block and its Data go out first; the criteria records follow directly behind
        // it.
        base.Serialize(writer);
        if (criteria != null)
        {
            foreach (TaggedBlock block in criteria)
            {
                block.Serialize(writer);
            }
        }
    }
    internal void LoadFilter(Aspose.Cells.FilterColumn column)
    {
        // Drops records from an earlier call, so a reload never carries over stale criteria.
        criteria = null;
        int offset;
        Aspose.Cells.FilterValueCollection values = column.FilterValues;
        // Every offset used below indexes into this fixed 60-byte payload. Bytes that are never
        // written stay zero.
        SetSize((short)60);
        Data = new byte[GetSize()];
        // The header fills bytes 0–11, so the field index lands at byte 12.
        offset = WriteRangeHeader(column);
        // Only the low byte of the field index is stored, and the two-byte slot 12–13 is then
        // skipped.
        Data[offset] = (byte)column.FieldIndex;
        offset += 2;
        // Byte 14 becomes 1 only when the column has a hidden button; otherwise it keeps the zero
        // from the new array.
        if (column.HasHiddenButton())
        {
            Data[offset] = 1;
        }
        // Skips bytes 14–25, which stay zero apart from the flag above. The text count then starts
        // at byte 26.
        offset += 4;
        offset += 8;
        // Text count is all values minus dates, plus one for a blank match. Example: 5 values with
        // 2 dates and MatchBlank gives text 4 and date 2.
        int textCount = values.Count;
        int index;
        int dateCount = 0;
        foreach (Aspose.Cells.FilterValue value in values)
        {
            if (value.ValueType == Aspose.Cells.FilterValueType.IsDateTime)
            {
                dateCount++;
            }
        }
        textCount -= dateCount;
        if (values.MatchBlank)
        {
            textCount++;
        }
        // Text count goes to bytes 26–29 and date count to bytes 30–33, each as four bytes in the
        // platform's byte order.
        System.Array.Copy(System.BitConverter.GetBytes(textCount), 0, Data, offset, 4);
        offset += 4;
        System.Array.Copy(System.BitConverter.GetBytes(dateCount), 0, Data, offset, 4);
        offset += 4;
        {
            {
                Aspose.Cells.AutoFilter filter = column.GetColumns().GetAutoFilter();
                // Byte 34 is 8 for a sheet-level or ownerless filter and stays 0 when a table owns
                // it.
                if (filter.Owner == null || filter.Owner is Aspose.Cells.Worksheet)
                {
                    Data[offset] = 8;
                }
                offset++;
                // Skips bytes 35–39, so the table id occupies bytes 40–43.
                offset += 5;
                {
                    // The id stays -1 unless the filter's owner is a ListObject.
                    int tableId = -1;
                    if (filter.Owner != null && filter.Owner is Aspose.Cells.Tables.ListObject)
                    {
                        tableId = ((Aspose.Cells.Tables.ListObject)filter.Owner).GetTableId();
                    }
                    System.Array.Copy(System.BitConverter.GetBytes(tableId), 0, Data, offset, 4);
                    // The array is sized to the combined counts. In the date loop below, dates are
                    // picked by RawValue being a DateTimeGroupItem rather than by ValueType.
                    criteria = new TaggedBlock[textCount + dateCount];
                    index = 0;
                    foreach (Aspose.Cells.FilterValue item in values)
                    {
                        if (item.ValueType != Aspose.Cells.FilterValueType.IsDateTime)
                        {
                            FilterCriteriaRecord textRecord = new FilterCriteriaRecord();
                            textRecord.WriteTextCriteria(column, item.RawValue);
                            criteria[index++] = textRecord;
                        }
                    }
                    if (values.MatchBlank)
                    {
                        FilterCriteriaRecord blankRecord = new FilterCriteriaRecord();
                        blankRecord.WriteBlankCriteria(column);
                        criteria[index++] = blankRecord;
                    }
                    foreach (Aspose.Cells.FilterValue entry in values)
                    {
                        Aspose.Cells.DateTimeGroupItem dateItem = entry.RawValue as Aspose.Cells.DateTimeGroupItem;
                        if (dateItem != null)
                        {
                            FilterCriteriaRecord dateRecord = new FilterCriteriaRecord();
                            dateRecord.WriteDateCriteria(column, dateItem);
                            criteria[index++] = dateRecord;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Bytes 0–2 get fixed values and byte 3 stays zero. Start row, end row, start column and end
    /// column fill bytes 4–11, using the first two bytes of each int. Returns 12, the next free
    /// offset.
    /// </summary>
    private int WriteRangeHeader(Aspose.Cells.FilterColumn column)
    {
        Data[0] = 126;
        Data[1] = 8;
        Data[2] = 1;
        Aspose.Cells.CellArea area = column.GetColumns().GetAutoFilter().GetRange();
        System.Array.Copy(System.BitConverter.GetBytes(area.StartRow), 0, Data, 4, 2);
        System.Array.Copy(System.BitConverter.GetBytes(area.EndRow), 0, Data, 6, 2);
        System.Array.Copy(System.BitConverter.GetBytes(area.StartColumn), 0, Data, 8, 2);
        System.Array.Copy(System.BitConverter.GetBytes(area.EndColumn), 0, Data, 10, 2);
        return 12;
    }
}
