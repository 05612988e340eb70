/// <summary>
/// Builds a record payload of a 4-byte field count followed by 4 bytes per field holding
/// SourceIndex. Three fields give 4 + 3·4 = 16 bytes. BitConverter uses the machine's byte order.
/// </summary>
internal sealed class PivotFieldBytes : RecordBase
{
internal PivotFieldBytes(int recordType, Aspose.Cells.Pivot.PivotFieldCollection fields)
{
    RecordType2 = recordType;
    int size = 4 + fields.Count * 4;
    Payload = new byte[size];
    System.Array.Copy((System.Array)System.BitConverter.GetBytes(fields.Count), 0, (System.Array)Payload, 0, 4);
    int offset = 4;
    foreach (Aspose.Cells.Pivot.PivotField field in fields)
    {
        System.Array.Copy(
            (System.Array)System.BitConverter.GetBytes(field.SourceIndex), 0,
            (System.Array)Payload, offset, 4);
        if (field.IsValuesField)
        {
            // For the values field the upper two bytes of its slot are set to 255. On a
            // little-endian machine SourceIndex 5 becomes 05 00 FF FF.
            Payload[offset + 2] = 255;
            Payload[offset + 3] = 255;
        }
        offset += 4;
    }
}
}
