/// <summary>
/// Builds a record of type 1035 from an optional PivotCellRecord. A null record gives a 1-byte
/// Data. Otherwise Data holds 4 leading bytes left zero, a flags byte at index 4 (1 = name present,
/// 2 = caption present), and then each present string, name first, taking 4 bytes plus 2 per
/// character. Example: name "ab" and no caption gives size 1 + 4 + 4 + 4 = 13 and flags 1.
/// </summary>
internal sealed class ExtensionHeader : RecordBase
{
    internal ExtensionHeader(PivotCellRecord record)
    {
        RecordType = 1035;
        int size = 1;
        int flags = 0;
        if (record != null)
        {
            size += 4;
            if (record.Name != null)
            {
                size += 4 + record.Name.Length * 2;
                flags |= 1;
            }
            if (record.Caption != null)
            {
                size += 4 + record.Caption.Length * 2;
                flags |= 2;
            }
        }
        Data = new byte[size];
        if (size != 1)
        {
            Data[4] = (byte)flags;
            int offset = 5;
            if (record.Name != null)
            {
                offset = BinaryRecordCodec.WriteEmptyableString(Data, offset, record.Name);
            }
            if (record.Caption != null)
            {
                offset = BinaryRecordCodec.WriteEmptyableString(Data, offset, record.Caption);
            }
        }
    }
}
