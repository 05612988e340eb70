/*
 * Builds record type 280 for a pivot table in two passes over string properties. The first pass
 * sums the payload size and sets a presence flag bit for each string. The second pass fills a
 * 32-byte fixed header and writes each non-null string after it. Payload is allocated once from
 * the first pass's total, so every string written later must fit within the counted size.
 */
using System;
using Aspose.Cells.Pivot;

internal sealed class PivotTableHeaderBuilder :
    RecordBase {
    /// <summary>
    /// e is written as a 4-byte integer at offset 28.
    /// </summary>
    internal PivotTableHeaderBuilder(PivotTable c, int e) {

        this.RecordType2 = 280;

        string text;
        int size = 32;
        PivotTableFormatting formatting = c.cgpd;
        text = formatting.ayhr;
        // ayhr is counted but, unlike the strings after it, sets no flag bit.
        if (text != null) {
            // Each string costs two bytes per char plus four bytes of overhead, so a 5-character
            // caption adds 14.
            size += text.Length * 2 + 4;
        }

        text = formatting.ayhs;
        if (text != null) {
            size += text.Length * 2 + 4;
            
            formatting.FlagBitB12(true);
        }
        else {
            
            formatting.FlagBitB12(false);
        }

        text = formatting.Caption;
        if (text != null) {
            size += text.Length * 2 + 4;
            
            formatting.FlagBitB13(true);
        }
        else {
            
            formatting.FlagBitB13(false);
        }

        text = formatting.Footer;
        if (text != null) {
            size += text.Length * 2 + 4;
            
            formatting.FlagBitB31(true);
        }
        else {
            
            formatting.FlagBitB31(false);
        }

        text = formatting.Header;
        if (text != null) {
            size += text.Length * 2 + 4;
            
            formatting.FlagBitB32(true);
        }
        else {
            
            formatting.FlagBitB32(false);
        }

        text = c.cgqp;
        if (text != null) {
            size += text.Length * 2 + 4;
            
            formatting.FlagBitB14(true);
        }
        else {
            
            formatting.FlagBitB14(false);
        }

        text = c.PivotTableStyleName;
        // The style name counts only when cgqm is true, and the write pass applies the same test.
        if (c.cgqm && text != null) {
            size += text.Length * 2 + 4;
            
            formatting.FlagBitB15(true);
        }
        else {
            
            formatting.FlagBitB15(false);
        }

        text = c.cgqo;
        if (text != null) {
            size += text.Length * 2 + 4;
            
            formatting.FlagBitB16(true);
        }
        else {
            
            formatting.FlagBitB16(false);
        }

        text = formatting.ayhy;
        if (text != null) {
            size += text.Length * 2 + 4;
            
            formatting.FlagBitB23(true);
        }
        else {
            
            formatting.FlagBitB23(false);
        }

        text = formatting.Suffix;
        if (text != null) {
            size += text.Length * 2 + 4;
            
            formatting.FlagBitC4(true);
        }
        else {
            
            formatting.FlagBitC4(false);
        }

        text = formatting.ayia;
        if (text != null) {
            size += text.Length * 2 + 4;
            
            formatting.FlagBitC3(true);
        }
        else {
            
            formatting.FlagBitC3(false);
        }

        this.Payload = new byte[size];

        int optionsA = formatting.OptionsA;
        int optionsB = formatting.OptionsB;
        int optionsC = formatting.OptionsC;
        // Header layout: byte 0 is the column-break value, bytes 1-4 OptionsA, 5-8 OptionsB, 9 the
        // low byte of OptionsC, 12 the values-field position, 13-15 the wrap count and the sheet
        // and row breaks, 16-19 all 0xFF, 20-21 the format id, and 28-31 e. Bytes 10-11 and 22-27
        // stay zero.
        this.Payload[0] = (byte)formatting.ResolveColumnBreaks(false);
        Array.Copy(BitConverter.GetBytes(optionsA), 0, this.Payload, 1, 4);
        Array.Copy(BitConverter.GetBytes(optionsB), 0, this.Payload, 5, 4);
        int autoFormatId = EnumStringConverter.PivotAutoFormatToId(c.AutoFormatType);
        // Byte 7 lies inside the OptionsB bytes, so this ORs 0x20 into OptionsB's third byte. The
        // copy of OptionsB must come first, or it would overwrite the bit.
        if (autoFormatId == 4117 && !c.cgqg) {
            this.Payload[7] = (byte)(this.Payload[7] | 32);
        }

        this.Payload[9] = (byte)optionsC;
        // Stores 1 for a row values field, and 2 for a column field or when there is no values
        // field; any other field type leaves 0.
        if (c.ValuesField != null) {
            if (c.ValuesField.cgkp == PivotFieldType.Row) {
                this.Payload[12] = 1;
            }
            else {
                if (c.ValuesField.cgkp == PivotFieldType.Column) {
                    this.Payload[12] = 2;
                }
            }
        }
        else {
            this.Payload[12] = 2;
        }

        this.Payload[13] = (byte)c.PageFieldWrapCount;
        this.Payload[14] = (byte)formatting.ResolveSheetBreaks(false);
        this.Payload[15] = (byte)formatting.ResolveRowBreaks(false);
        Array.Copy(BitConverter.GetBytes(-1), 0, this.Payload, 16, 4);
        // Format id 4117 is stored as 1; other ids keep their low two bytes.
        if (autoFormatId == 4117) {
            Array.Copy(BitConverter.GetBytes(1), 0, this.Payload, 20, 2);
        }
        else {
            Array.Copy(BitConverter.GetBytes(autoFormatId), 0, this.Payload, 20, 2);
        }

        Array.Copy(BitConverter.GetBytes(e), 0, this.Payload, 28, 4);
        // Strings start right after the fixed header, and each write returns the offset for the
        // next one.
        int offset = 32;
        text = formatting.ayhr;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }

        text = formatting.ayhs;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }

        text = formatting.Caption;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }

        text = formatting.Footer;
        // An empty footer or header is still written, matching its counted size and flag.
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }

        text = formatting.Header;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }

        text = formatting.ayic;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }

        text = c.PivotTableStyleName;
        if (c.cgqm && text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }

        text = formatting.ayie;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }

        text = formatting.ayhy;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }

        text = formatting.Suffix;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }

        text = formatting.ayia;
        if (text != null) {
            offset = BinaryRecordCodec.WriteEmptyableString(this.Payload, offset, text);
        }
    }
}
