/// <summary>
/// Builds a record of type 187 from a CellAreaReference. The payload holds 3 header bytes, plus 4
/// bytes and two per character for each present string, or 16 for a cell area, so sheet name "Ab"
/// with address "A1" gives 3+8+8 = 19. Byte 2 marks which strings are present: 2 for the sheet
/// name, 1 for the display text.
/// </summary>
internal sealed class DocumentStringRecord : RecordBase
{
    internal DocumentStringRecord(CellAreaReference other)
    {
        RecordType2 = 187;
        int num = 3;
        if (other.SheetName != null)
        {
            num += 4 + other.SheetName.Length * 2;
        }

        if (other.Display != null)
        {
            num += 4 + other.Display.Length * 2;
        }

        if (other.UsesCellArea)
        {
            num += 16;
        }
        else if (!string.IsNullOrEmpty(other.Address))
        {
            num += 4 + other.Address.Length * 2;
        }

        Payload = new byte[num];
        int num2 = 3;
        if (other.SheetName != null)
        {
            Payload[2] |= 2;
            num2 = BinaryRecordCodec.WriteEmptyableString(Payload, num2, other.SheetName);
        }

        if (other.Display != null)
        {
            Payload[2] |= 1;
            num2 = BinaryRecordCodec.WriteNullableString(Payload, num2, other.Display);
        }

        if (other.UsesCellArea)
        {
            BinaryRecordCodec.WriteCellArea(other.Area, Payload, num2);
            return;
        }

        // Reached only when there is no cell area; the cell area path returns before bytes 0 and 1
        // are set.
        Payload[0] = 1;
        if (other.IsFlagged)
        {
            Payload[1] = 1;
        }

        if (!string.IsNullOrEmpty(other.Address))
        {
            num2 = BinaryRecordCodec.WriteEmptyableString(Payload, num2, other.Address);
        }
    }
}
