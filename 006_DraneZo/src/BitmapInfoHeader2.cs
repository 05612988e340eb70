/// <summary>
/// Holds the fields of a BMP bitmap info header, read with BinaryReader and written with
/// BinaryWriter in little-endian order. Read accepts the 12-byte core layout or the 40-byte layout,
/// and sets headerSize to 40 after the short and the longer layouts. Write always emits the 40-byte
/// layout. GetPaletteByteCount sizes the color table that follows the header.
/// </summary>
internal sealed class BitmapInfoHeader2
{
    internal int width;

    internal int height;

    internal ushort planes;

    internal ushort bitCount;

    internal uint compression;

    internal uint imageSize;

    internal int xPixelsPerMeter;

    internal int yPixelsPerMeter;

    internal uint colorsUsed;

    internal uint colorsImportant;

    /// <summary>
    /// Starts at 40. Read resets it to 40 after the 12-byte and the longer layouts, so the size
    /// Write puts first matches the 40 bytes it writes.
    /// </summary>
    internal int headerSize = 40;

    internal BitmapInfoHeader2()
    {
    }

    /// <summary>
    /// The size field is read first and picks the layout. A 12-byte header has 16-bit width and
    /// height and no fields after the bit count. Any other size is read as the 40-byte layout,
    /// and bytes beyond the first 40 are skipped.
    /// </summary>
    internal void Read(System.IO.BinaryReader reader)
    {
        headerSize = reader.ReadInt32();
        switch (headerSize)
        {
            case 40:
            default:
                width = reader.ReadInt32();
                height = reader.ReadInt32();
                planes = reader.ReadUInt16();
                bitCount = reader.ReadUInt16();
                compression = reader.ReadUInt32();
                imageSize = reader.ReadUInt32();
                xPixelsPerMeter = reader.ReadInt32();
                yPixelsPerMeter = reader.ReadInt32();
                colorsUsed = reader.ReadUInt32();
                colorsImportant = reader.ReadUInt32();
                if (headerSize > 40)
                {
                    // For example, a 108-byte header skips 68 extra bytes, which leaves the reader
                    // at the end of the header.
                    reader.ReadBytes(headerSize - 40);
                    headerSize = 40;
                }
                break;
            case 12:
                // The 12-byte layout has no fields after bitCount, so those fields keep their
                // previous values, which are zero on a new instance.
                headerSize = 40;
                width = reader.ReadUInt16();
                height = reader.ReadUInt16();
                planes = reader.ReadUInt16();
                bitCount = reader.ReadUInt16();
                break;
        }
    }

    internal void Write(System.IO.BinaryWriter writer)
    {
        writer.Write(headerSize);
        writer.Write(width);
        writer.Write(height);
        // Casting to short keeps the same 16 bits, so values above 32767 produce the same bytes.
        writer.Write((short)planes);
        writer.Write((short)bitCount);
        writer.Write((int)compression);
        writer.Write((int)imageSize);
        writer.Write(xPixelsPerMeter);
        writer.Write(yPixelsPerMeter);
        writer.Write((int)colorsUsed);
        writer.Write((int)colorsImportant);
    }

    internal int GetPaletteByteCount()
    {
        if (bitCount == 32 || bitCount == 16)
        {
            // In the BMP format, compression 3 (BI_BITFIELDS) stores three 4-byte color masks
            // here, 12 bytes in all.
            if (compression == 3)
            {
                return 12;
            }

            return 0;
        }

        if (bitCount == 24)
        {
            return 0;
        }

        // With colorsUsed at zero the table has 2^bitCount entries of 4 bytes each: 8 bits gives
        // 256 × 4 = 1024 bytes.
        int colorCount = ((colorsUsed != 0) ? ((int)colorsUsed) : (1 << bitCount));
        return colorCount * 4;
    }
}
