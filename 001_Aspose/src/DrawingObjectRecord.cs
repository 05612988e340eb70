/*
 * Builds an 18-byte record with tag 61 from a WorksheetViewSettings. The record holds four 16-bit
 * values at offsets 0 to 7, a flag byte at 8, and 16-bit values at 10, 12 and 16. Setters later
 * overwrite offset 10 or 12 and single flag bits.
 */
using System;

internal sealed class DrawingObjectRecord : TaggedBlock
{
    internal DrawingObjectRecord(WorksheetViewSettings view)
    {
        SetTag((short)61);
        SetSize((short)18);
        Data = new byte[18];
        Array.Copy(BitConverter.GetBytes((ushort)view.Spacing), 0, Data, 0, 2);
        Array.Copy(BitConverter.GetBytes((ushort)view.Padding), 0, Data, 2, 2);
        Array.Copy(BitConverter.GetBytes((ushort)view.RowHeight), 0, Data, 4, 2);
        Array.Copy(BitConverter.GetBytes((ushort)view.ColumnWidth), 0, Data, 6, 2);
        Data[14] = 1;
        Data[16] = 88;
        Data[17] = 2;
        Array.Copy(BitConverter.GetBytes((ushort)view.Left), 0, Data, 10, 2);
        Array.Copy(BitConverter.GetBytes((ushort)view.Top), 0, Data, 12, 2);
        Array.Copy(BitConverter.GetBytes((ushort)view.ZoomScale), 0, Data, 16, 2);

        // Flag byte bits: 1 for nonzero visibility, 2 for hidden, 8 for headers, 16 for formulas,
        // 32 for gridlines. SetLocked, SetHiddenFlag and SetOffset later set or clear bits 8, 16
        // and 32.
        if (view.Visibility != 0)
        {
            Data[8] |= 1;
        }

        if (view.IsHidden)
        {
            Data[8] |= 2;
        }

        if (view.ShowHeaders)
        {
            Data[8] |= 8;
        }

        if (view.ShowFormulas)
        {
            Data[8] |= 16;
        }

        if (view.ShowGridlines)
        {
            Data[8] |= 32;
        }
    }

    internal void SetObjectId(ushort value)
    {
        Array.Copy(BitConverter.GetBytes(value), 0, Data, 10, 2);
    }

    internal void SetLocked(bool value)
    {
        if (value)
        {
            Data[8] |= 8;
            return;
        }
        // The masks 247, 239 and 223 each keep every bit except 8, 16 or 32, so only that one flag
        // is cleared.
        Data[8] &= 247;
    }

    internal void SetHiddenFlag(bool value)
    {
        if (value)
        {
            Data[8] |= 16;
            return;
        }
        Data[8] &= 239;
    }

    internal void SetOffset(bool value, int offset)
    {
        if (value)
        {
            Data[8] |= 32;
        }
        else
        {
            Data[8] &= 223;
        }

        // Only the first two bytes of the int's four-byte form are copied, into offsets 12 and 13.
        Array.Copy(BitConverter.GetBytes(offset), 0, Data, 12, 2);
    }
}
