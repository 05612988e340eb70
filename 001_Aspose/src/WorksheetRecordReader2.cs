/// <summary>
/// Reads records from a RecordStream until one of type 342 arrives, and attaches what it finds to
/// the worksheet's range references. Type 343 starts a new RangeReference and adds it to the
/// worksheet. It reads the area from the first 16 bytes, Position from the int at byte 20 and
/// Ordinal2 from the int at byte 60. Types 347 and 349 fill the current range's Criteria slot,
/// creating it on first use. Type 347 sets the index from the first int and the label from the
/// string at byte 24, while 349 sets only the label from the whole record. A 347 or 349 arriving
/// before any 343 finds no current range and throws. Other types are skipped by their length.
/// </summary>
internal sealed class WorksheetRecordReader2
{
    private int recordType;

    private byte[] data;

    private int recordLength;

    [FieldFlag]
    private RecordStream stream;

    [FieldFlag]
    private Aspose.Cells.Worksheet worksheet;

    private RangeReference currentRange;

    internal WorksheetRecordReader2(Aspose.Cells.Worksheet worksheet)
    {
        this.worksheet = worksheet;
    }

    internal void ReadRecords(RecordStream stream)
    {
        this.stream = stream;
        while (true)
        {
            recordType = stream.ReadRecordType();
            switch (recordType)
            {
                default:
                    recordLength = stream.ReadLength();
                    stream.Skip(recordLength);
                    continue;
                case 342:
                    break;
                case 343:
                    ReadRangeRecord();
                    continue;
                case 347:
                    ReadFilterRecord();
                    continue;
                case 349:
                    ReadLabelRecord();
                    continue;
            }
            break;
        }
    }

    private void ReadFilterRecord()
    {
        data = stream.ReadData();
        if (currentRange.Criteria() == null)
        {
            currentRange.Criteria(new ValueSlot());
        }
        ValueSlot slot = currentRange.Criteria();
        int offset = 0;
        slot.SetIndex(System.BitConverter.ToInt32(data, offset));
        offset += 24;
        slot.SetLabel(BinaryRecordCodec.ReadStringAt(data, offset));
    }

    private void ReadRangeRecord()
    {
        data = stream.ReadData();
        currentRange = new RangeReference(worksheet);
        worksheet.GetRangeReferences().Add(currentRange);
        int offset = 0;
        currentRange.Area = BinaryRecordCodec.ReadCellArea(data, offset);
        offset += 16;
        offset += 4;
        currentRange.Position(System.BitConverter.ToInt32(data, offset));
        offset += 40;
        currentRange.Ordinal2(System.BitConverter.ToInt32(data, offset));
    }

    private void ReadLabelRecord()
    {
        data = stream.ReadData();
        if (currentRange.Criteria() == null)
        {
            currentRange.Criteria(new ValueSlot());
        }
        currentRange.Criteria().SetLabel(StringReader2.ReadString(data));
    }
}
