/*
 * Holds the header fields of an uncompressed BMP image and writes them, followed by an optional
 * palette, through a BinaryWriter. Callers set dimensions and format through the setters, call
 * UpdateSizes so that imageSize and fileSize match them, and then call WriteHeader. WriteHeader
 * also computes dataOffset and returns it as the position where pixel data begins. The defaults
 * describe a one-plane, one-bit, uncompressed image with a two-entry palette.
 */
using System.IO;

#nullable disable

internal sealed class BitmapFile2
{
    private int fileSize;

    private int width;

    private int height;

    private int planes = 1;

    private int bitsPerPixel = 1;

    private int compression = 0;

    private int imageSize;

    private int xPixelsPerMeter = 0;

    private int yPixelsPerMeter = 0;

    private int paletteSize = 2;

    private int importantColors = 0;

    private int dataOffset;

    /// <summary>
    /// Palette object whose WriteColors output follows the 54 header bytes. When it is null,
    /// nothing is written after the header, but paletteSize still counts toward dataOffset.
    /// </summary>
    private ColorPaletteBase extraInfo;

    public BitmapFile2()
    {
        InitializeExtraInfo();
    }

    private void InitializeExtraInfo()
    {
        extraInfo = new ColorPalette6();
    }

    public int GetFileSize()
    {
        return fileSize;
    }

    public int GetWidth()
    {
        return width;
    }

    public void SetWidth(int value)
    {
        width = value;
    }

    public int GetHeight()
    {
        return height;
    }

    public void SetHeight(int value)
    {
        height = value;
    }

    public int GetBitsPerPixel()
    {
        return bitsPerPixel;
    }

    public void SetBitsPerPixel(int value)
    {
        bitsPerPixel = value;
    }

    public int GetCompression()
    {
        return compression;
    }

    public void SetCompression(int value)
    {
        compression = value;
    }

    public int GetImageSize()
    {
        return imageSize;
    }

    public int GetPaletteSize()
    {
        return paletteSize;
    }

    public void SetPaletteSize(int value)
    {
        paletteSize = value;
    }

    public int GetImportantColors()
    {
        return importantColors;
    }

    public void SetImportantColors(int value)
    {
        importantColors = value;
    }

    /// <summary>
    /// Returns 0 until WriteHeader has run once, because only WriteHeader sets it.
    /// </summary>
    public int GetDataOffset()
    {
        return dataOffset;
    }

    public ColorPaletteBase GetExtraInfo()
    {
        return extraInfo;
    }

    public void SetExtraInfo(ColorPaletteBase value)
    {
        extraInfo = value;
    }

    public int GetPlanes()
    {
        return planes;
    }

    public void SetPlanes(int value)
    {
        planes = value;
    }

    internal int WriteHeader(BinaryWriter writer)
    {
        // 54 is the 14-byte file header plus the 40-byte info header, and each palette entry takes
        // 4 bytes, so the default two-entry palette gives 62.
        dataOffset = 54 + paletteSize * 4;
        // The bytes 66 and 77 are the ASCII signature "BM". BinaryWriter writes the integers that
        // follow in little-endian order.
        writer.Write((byte)66);
        writer.Write((byte)77);
        writer.Write(fileSize);
        writer.Write((ushort)0);
        writer.Write((ushort)0);
        writer.Write(dataOffset);
        writer.Write(40);
        writer.Write(width);
        writer.Write(height);
        // Planes and bits per pixel are stored as 16-bit fields, so values above 65535 lose their
        // high bits.
        writer.Write((ushort)planes);
        writer.Write((ushort)bitsPerPixel);
        writer.Write(compression);
        writer.Write(imageSize);
        writer.Write(xPixelsPerMeter);
        writer.Write(yPixelsPerMeter);
        writer.Write(paletteSize);
        writer.Write(importantColors);
        if (extraInfo != null)
        {
            extraInfo.WriteColors(writer);
        }
        return dataOffset;
    }

    /// <summary>
    /// Must run before WriteHeader, or both sizes are written as 0. The row size uses integer
    /// division: width 100 at 1 bit per pixel gives 100 / 8 = 12 bytes, times height 10 gives
    /// imageSize 120, and fileSize = 54 + 2 * 4 + 120 = 182.
    /// </summary>
    public void UpdateSizes()
    {
        imageSize = bitsPerPixel * width / 8 * height;
        fileSize = 54 + paletteSize * 4 + imageSize;
    }

    public int GetXPixelsPerMeter()
    {
        return xPixelsPerMeter;
    }

    public void SetXPixelsPerMeter(int value)
    {
        xPixelsPerMeter = value;
    }

    public int GetYPixelsPerMeter()
    {
        return yPixelsPerMeter;
    }

    public void SetYPixelsPerMeter(int value)
    {
        yPixelsPerMeter = value;
    }
}
