/*
 * Builds a binary record of type 289 from a pivot field's filter state. The record has a 13-byte
 * fixed header holding the cache index, the selected item, the flags and a presence mask, followed
 * by the primary and secondary texts when they are non-null.
 */
using System;
using Aspose.Cells.Pivot;

internal sealed class PivotFieldRecord4 : RecordBase
{
    internal PivotFieldRecord4(PivotField field)
    {
        base.RecordType = 289;
        int num = 13;
        byte b = 0;
        PivotFieldFilterState pivotItem = field.FilterState;
        string text = pivotItem.PrimaryText;
        if (text != null)
        {
            // Each present text adds twice its length plus 4 bytes; for example, a 3-character
            // primary text grows the record from 13 to 23 bytes.
            num = (int)((uint)(num + (text.Length * 2 + 4)));
            // Bit 0 marks primary text and bit 1 marks secondary text; the mask lands in byte 12.
            b |= 1;
        }
        text = pivotItem.SecondaryText;
        if (text != null)
        {
            num = (int)((uint)(num + (text.Length * 2 + 4)));
            b |= 2;
        }
        Data = new byte[num];
        Array.Copy(BitConverter.GetBytes(field.CacheIndex), 0, Data, 0, 4);
        // A selected item of 32765, or multiple-selection mode, writes a fixed four-byte value in
        // place of the item index.
        if (field.FilterState.SelectedItem == 32765 || field.IsMultipleItemSelectionAllowed)
        {
            Data[4] = 254;
            Data[5] = 0;
            Data[6] = 16;
            Data[7] = 0;
        }
        else
        {
            Array.Copy(BitConverter.GetBytes((uint)field.FilterState.SelectedItem), 0, Data, 4, 4);
        }
        Array.Copy(BitConverter.GetBytes(field.FilterState.Flags), 0, Data, 8, 4);
        Data[12] = b;
        // num2 is the write offset; each WriteEmptyableString call returns the next one, so the
        // texts follow in the same order the size pass counted them.
        int num2 = 13;
        text = pivotItem.PrimaryText;
        if (text != null)
        {
            num2 = (int)((uint)BinaryRecordCodec.WriteEmptyableString(Data, num2, text));
        }
        text = pivotItem.SecondaryText;
        if (text != null)
        {
            num2 = (int)((uint)BinaryRecordCodec.WriteEmptyableString(Data, num2, text));
        }
    }
}
