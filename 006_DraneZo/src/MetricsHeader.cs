/*
 * Reads a fixed 22-byte header of nine fields through a little-endian BinaryReader and rejects it
 * when its XOR checksum does not match. Its edges then give an area test and a zero-origin bounds
 * rectangle.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class MetricsHeader
{
    uint key;
    short handle;
    short left;
    short top;
    short right;
    short bottom;
    short unitsPerInch;
    uint reserved;
    short checksum;

    internal void ReadFrom(BinaryReader ug)
    {
        key = ug.ReadUInt32();
        handle = ug.ReadInt16();
        left = ug.ReadInt16();
        top = ug.ReadInt16();
        right = ug.ReadInt16();
        bottom = ug.ReadInt16();
        unitsPerInch = ug.ReadInt16();
        reserved = ug.ReadUInt32();
        checksum = ug.ReadInt16();
        Validate();
    }

    private void Validate()
    {
        // The checksum is the XOR of both 16-bit halves of each 32-bit field and of every 16-bit
        // field except the checksum itself.
        short caMM = 0;
        caMM = (short)(caMM ^ (ushort)(key));
        caMM = (short)(caMM ^ ((ushort)(key >> 16)));
        caMM = (short)(caMM ^ handle ^ left ^ top ^ right ^ bottom ^ unitsPerInch ^ (ushort)(reserved) ^ (ushort)((reserved >> 16)));
        if (caMM != checksum)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580866396));
        }
    }

    internal bool HasArea()
    {
        // Area exists only when both width and height are strictly positive.
        return right - left > 0 ? (bottom - top > 0) : false;
    }

    internal RectangleF GetBounds()
    {
        float x = 0;
        float y = 0;
        // The rectangle always starts at 0,0; only the size comes from the edges.
        return new RectangleF(x, y, right - left, bottom - top);
    }

    internal int GetAdvanceWidth()
    {
        // The advance width returned is the unitsPerInch field as read.
        return unitsPerInch;
    }
}
