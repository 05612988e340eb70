/*
 * Builds a record tagged 2146 for one palette entry: bytes 0 and 1 repeat the tag little-endian
 * (98 + 8 * 256 = 2146), byte 12 holds the body length and bytes 16 to 19 the index. Theme colours
 * get a 40-byte body with the index byte at 20 and the colour written from 24; others get 20
 * bytes. The second constructor always uses the 40-byte form.
 */
using System;
using System.Text;

internal sealed class PaletteRecord : TaggedBlock
{
    public PaletteRecord(int index, CellColor2 color)
    {
        SetTag((short)2146);
        if (color.GetColorType() == Aspose.Cells.ColorType.Theme)
        {
            SetSize((short)40);
            Data = new byte[40];
            Data[12] = 40;
            Data[20] = (byte)index;
        }
        else
        {
            SetSize((short)20);
            Data = new byte[20];
            Data[12] = 20;
        }
        Data[0] = 98;
        Data[1] = 8;
        Array.Copy(BitConverter.GetBytes(index), 0, Data, 16, 4);
        if (color.GetColorType() == Aspose.Cells.ColorType.Theme)
        {
            ConditionalFormatWriter3.WriteColor(color, Data, 24);
        }
    }

    public PaletteRecord(int index, int reserved, CellColor2 color)
    {
        SetTag((short)2146);
        SetSize((short)40);
        Data = new byte[40];
        Data[0] = 98;
        Data[1] = 8;
        Data[12] = 40;
        Array.Copy(BitConverter.GetBytes(index), 0, Data, 16, 4);
        Data[20] = (byte)index;
        ConditionalFormatWriter3.WriteColor(color, Data, 24);
    }
}
