/// <summary>
/// Builds the payload of a record of type 1062 from a pivot table's formatting: a flag byte, an
/// owner byte and three nullable strings.
/// </summary>
internal sealed class PivotTableRecord2 : RecordBase {
    internal PivotTableRecord2(Aspose.Cells.Pivot.PivotTable pivotTable) {
        recordType = 1062;
        // The base 21 bytes cover the 9 bytes before the strings plus 4 bytes for each of the
        // three strings. Each character adds two more bytes.
        int size = 21;
        PivotTableFormatting formatting = pivotTable.formatting;
        if (formatting.FirstName != null) {
            size += formatting.FirstName.Length * 2;
        }
        if (formatting.SecondName != null) {
            size += formatting.SecondName.Length * 2;
        }
        if (formatting.ThirdName != null) {
            size += formatting.ThirdName.Length * 2;
        }
        data = new byte[size];
        byte flags = 0;
        if (formatting.FlagBitC9()) {
            flags |= 1;
        }
        if (formatting.FlagBitC10()) {
            flags |= 2;
        }
        if (formatting.FlagBitC11()) {
            flags |= 4;
        }
        if (formatting.FlagBitC12()) {
            flags |= 8;
        }
        // Unlike the other bits, bit 16 is set when FlagBitC13 is false.
        if (!formatting.FlagBitC13()) {
            flags |= 16;
        }
        if (formatting.FlagBitC14()) {
            flags |= 32;
        }
        data[4] = flags;
        data[5] = (byte)formatting.Owner;
        // Each string starts 4 bytes plus two bytes per character after the previous one. A
        // 3-character first name puts the second string at offset 19.
        int offset = 9;
        BinaryRecordCodec.WriteNullableString(data, offset, formatting.FirstName);
        offset += 4;
        if (formatting.FirstName != null) {
            offset += formatting.FirstName.Length * 2;
        }
        BinaryRecordCodec.WriteNullableString(data, offset, formatting.SecondName);
        offset += 4;
        if (formatting.SecondName != null) {
            offset += formatting.SecondName.Length * 2;
        }
        BinaryRecordCodec.WriteNullableString(data, offset, formatting.ThirdName);
    }
}
