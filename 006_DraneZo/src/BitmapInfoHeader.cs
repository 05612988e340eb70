/*
 * Holds the fields of a bitmap info header, fills them from a BinaryReader, writes them back, and
 * reports how many palette bytes follow the header. Read accepts the 12-byte core layout and
 * larger layouts, and it always leaves Size at 40. Write therefore always emits exactly 40 bytes,
 * whatever was read.
 */
using System.IO;

/// <summary>
/// Represent BITMAPINFOHEADER structure.
/// </summary>
internal sealed class BitmapInfoHeader
{
    internal int Width;
    internal int Height;
    internal ushort Planes;
    internal ushort BitCount;
    internal uint Compression;
    internal uint SizeImage;
    internal int XPelsPerMeter;
    internal int YPelsPerMeter;
    internal uint ClrUsed;
    internal uint ClrImportant;
    internal int Size = 40;

    internal BitmapInfoHeader()
    {
    }

    /// <summary>
    /// Initialize this structure from file.
    /// </summary>
    /// <param name="inStr">Imput stream.</param>
    internal void Read(BinaryReader inStr)
    {
        this.Size = inStr.ReadInt32();
        switch (this.Size)
        {
            // A 12-byte core header stores width and height as 16-bit values and has no
            // compression, resolution or color-count fields, so those keep their current values;
            // Size becomes 40 so Write produces the full layout.
            case 12:
                this.Size = 40;
                this.Width = inStr.ReadUInt16();
                this.Height = inStr.ReadUInt16();
                this.Planes = inStr.ReadUInt16();
                this.BitCount = inStr.ReadUInt16();
                return;
            // Any other size is read with the 40-byte layout; bytes beyond the first 40 are
            // skipped and Size becomes 40.
            case 40:
                break;
        }

        this.Width = inStr.ReadInt32();
        this.Height = inStr.ReadInt32();
        this.Planes = inStr.ReadUInt16();
        this.BitCount = inStr.ReadUInt16();
        this.Compression = inStr.ReadUInt32();
        this.SizeImage = inStr.ReadUInt32();
        this.XPelsPerMeter = inStr.ReadInt32();
        this.YPelsPerMeter = inStr.ReadInt32();
        this.ClrUsed = inStr.ReadUInt32();
        this.ClrImportant = inStr.ReadUInt32();
        // Example: a 124-byte header has 40 bytes consumed above and the remaining 84 skipped,
        // leaving the stream at the palette.
        if (this.Size > 40)
        {
            inStr.ReadBytes(this.Size - 40);
            this.Size = 40;
        }
    }

    /// <summary>
    /// Save this structure to stream.
    /// </summary>
    /// <param name="outStr">Output stream.</param>
    internal void Write(BinaryWriter outStr)
    {
        BinaryWriter returnvalue = outStr;
        returnvalue.Write(this.Size);
        outStr.Write(this.Width);
        outStr.Write(this.Height);
        outStr.Write((short)this.Planes);
        outStr.Write((short)this.BitCount);
        outStr.Write((int)this.Compression);
        outStr.Write((int)this.SizeImage);
        outStr.Write(this.XPelsPerMeter);
        outStr.Write(this.YPelsPerMeter);
        outStr.Write((int)this.ClrUsed);
        outStr.Write((int)this.ClrImportant);
    }

    /// <summary>
    /// Gets a byte for palette.
    /// </summary>
    /// <returns>Palette size.</returns>
    internal int GetPaletteSize()
    {
        // Sixteen- and 32-bit images have no palette; with Compression 3 the 12 bytes are three
        // 4-byte color masks.
        if (this.BitCount == 32 || this.BitCount == 16)
        {
            if (this.Compression == 3)
            {
                return 12;
            }

            return 0;
        }

        if (this.BitCount == 24)
        {
            return 0;
        }

        if (this.BitCount > 16)
        {
            throw new InvalidDataException("Unsupported bitmap bit count.");
        }

        // At 4 bytes per entry, 8 bits with ClrUsed 0 gives 256 * 4 = 1024, and ClrUsed 16 gives
        // 64.
        int maxColors = 1 << this.BitCount;
        if (this.ClrUsed > (uint)maxColors)
        {
            throw new InvalidDataException("Bitmap color count exceeds the palette size.");
        }

        return (this.ClrUsed != 0 ? (int)this.ClrUsed : maxColors) * 4;
    }
}
