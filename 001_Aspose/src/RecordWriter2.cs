/*
 * Serializes a formula record into a data block tagged 0x23. The block holds two bytes of option
 * flags, four bytes of column or row index, a length byte, an encoding byte, the text bytes and
 * any raw bytes.
 */
using System;

internal sealed class RecordWriter2 : TaggedBlock {
    internal RecordWriter2() {
        SetTag(0x23);
    }

    internal void WriteRecord(CellFormulaRecord record) {
        byte[] textBytes = null;
        if (record.GetFlagBit1()) {
            textBytes = new byte[]{(byte)record.SharedIndex};
        } else {
            textBytes = StringCodec.acha(record.GetText());
        }
        // Example: two text bytes and no raw bytes, with awkw() returning 0, give a size of 8 + 2
        // + 2 = 12, and those last two bytes stay zero.
        SetSize((short)(8 + textBytes.Length));
        if (record.GetRawBytes() != null) {
            SetSize((short)(GetSize() + (short)record.GetRawBytes().Length));
        } else if (record.bjga().awkw() == 0) {
            SetSize((short)(GetSize() + 2));
        }
        Data = new byte[(int)GetSize()];
        Array.Copy(BitConverter.GetBytes(record.GetOptionFlags()), 0, Data, 0, 2);
        if (record.bjga().awkw() == 0) {
            Array.Copy(BitConverter.GetBytes(record.GetColumnIndex()), 0, Data, 2, 4);
        } else {
            Array.Copy(BitConverter.GetBytes(record.GetRowIndex()), 0, Data, 2, 4);
        }
        if (record.GetFlagBit1()) {
            Data[6] = 1;
        } else {
            Data[6] = (byte)record.GetText().Length;
            // Set to 1 when the encoded byte count differs from the character count.
            Data[7] = (byte)(!(textBytes.Length == record.GetText().Length) ? 1 : 0);
        }
        Array.Copy(textBytes, 0, Data, 8, textBytes.Length);
        if (record.GetRawBytes() != null) {
            Array.Copy(record.GetRawBytes(), 0, Data, 8 + textBytes.Length, record.GetRawBytes().Length);
        }
    }
}
