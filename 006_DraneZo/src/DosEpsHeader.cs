/*
 * Holds the offsets and lengths of the sections that follow a DOS EPS binary header, and writes
 * that 30-byte header to a stream with BinaryWriter's little-endian integers.
 */
using System.IO;

internal struct DosEpsHeader
{
    internal int psOffset;
    internal int psLength;
    internal int wmfOffset;
    internal int wmfLength;
    internal int tiffOffset;
    internal int tiffLength;
    internal short Checksum;

    public void ShiftOffsets(int delta)
    {
        // Only acts when there is a PostScript section. The delta then goes to psLength and to the
        // first positive offset, TIFF before WMF. For example, psLength 1000, tiffOffset 1030 and
        // delta 50 give 1050 and 1080, and wmfOffset stays unchanged.
        if (psLength > 0)
        {
            psLength += delta;
            if (tiffOffset > 0)
            {
                tiffOffset += delta;
            }
            else if (wmfOffset > 0)
            {
                wmfOffset += delta;
            }
        }
    }

    public void WriteTo(Stream stream)
    {
        Stream output = stream;
        BinaryWriter writer = new BinaryWriter(output);
        // A four-byte signature, then six 32-bit values, then two 255 bytes, for 4 + 24 + 2 = 30
        // bytes in all.
        writer.Write((byte)197);
        writer.Write((byte)208);
        writer.Write((byte)211);
        writer.Write((byte)198);
        writer.Write(psOffset);
        writer.Write(psLength);
        writer.Write(wmfOffset);
        writer.Write(wmfLength);
        writer.Write(tiffOffset);
        writer.Write(tiffLength);
        writer.Write((byte)255);
        writer.Write((byte)255);
    }
}
