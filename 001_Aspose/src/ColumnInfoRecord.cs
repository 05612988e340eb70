/*
 * Builds the fixed 12-byte payload of a column-description block from a Column and a column span.
 * The tag and size are set in the constructor, so GetSize is already valid when WriteColumnRecord
 * allocates Data. That method packs the span, a scaled width, a style index and two flag bytes
 * into the buffer. Bytes 10 and 11 are never written and stay zero.
 */
using System;
using Aspose.Cells;

internal sealed class ColumnInfoRecord : TaggedBlock
{
    internal ColumnInfoRecord()
    {
        SetTag((short)125);
        SetSize((short)12);
    }

    internal void WriteColumnRecord(Column column, int idx, int height, int colfirst, int collast)
    {
        Data = new byte[GetSize()];
        // Only the first two bytes of each four-byte int are copied. On a little-endian host these
        // are the low 16 bits.
        byte[] buffer = BitConverter.GetBytes(colfirst);
        Array.Copy(buffer, 0, Data, 0, 2);
        buffer = BitConverter.GetBytes(collast);
        Array.Copy(buffer, 0, Data, 2, 2);

        double width = column.Width;
        if (width > 255.0)
        {
            width = 255.0;
        }

        int pixelWidth = 0;
        // Worked example with height 5. A width of 10 gives 10*256+5+0.5, which is 2565. A width
        // of 0.5 gives 0.5*261+0.5, which is 131.
        if (width >= 1)
        {
            pixelWidth = (ushort)((width * 256) + height + 0.5);
        }
        else
        {
            pixelWidth = (ushort)((width * (256 + height)) + 0.5);
        }

        buffer = BitConverter.GetBytes(pixelWidth);
        Array.Copy(buffer, 0, Data, 4, 2);

        // A style index of -1 falls back to 15.
        int idxxf = 15;
        if (column.GetStyleIndex() == -1)
        {
            idxxf = 15;
        }
        else
        {
            idxxf = column.GetStyleIndex();
        }

        buffer = BitConverter.GetBytes(idxxf);
        Array.Copy(buffer, 0, Data, 6, 2);

        // Flag bits in this byte are 1 for hidden, 2 for a non-default width and 4 for best fit.
        byte key1 = 0;
        if (column.IsHidden)
        {
            key1 |= 1;
        }

        if (!column.HasDefaultWidth())
        {
            key1 |= 2;
        }

        if (column.IsBestFit())
        {
            key1 |= 4;
        }

        Data[8] = key1;

        // The outline level is truncated to a byte and shares it with the collapsed bit 0x10.
        key1 = (byte)column.GetOutlineLevel();
        if (column.IsCollapsed)
        {
            key1 |= 0x10;
        }

        Data[9] = key1;
    }
}
