/*
 * Parses a fixed-layout binary frame header and answers geometry queries from it. Read must run
 * first: until then both rectangles are Rectangle.Empty and the size and resolution fields are
 * zero. Read keeps the thumbnail and page rectangles plus pixel size and resolution, discards the
 * other fields, and leaves the stream at the bitmap section.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class FrameHeader
{
    private Rectangle Thumbnail { get; set; } = Rectangle.Empty;

    private Rectangle PageBBox { get; set; } = Rectangle.Empty;        
    
    private int HorizontalResolution { get; set; }
    private int VerticalResolution { get; set; }
    private int XSize { get; set; }
    private int YSize { get; set; }

    internal FrameHeader()
    {
    }

    /// <summary>
    /// Fields are consumed strictly in layout order, 88 bytes in all, as little-endian BinaryReader
    /// reads. Values that are not kept are still read so that later fields line up. Each rectangle
    /// arrives as left, top, right, bottom.
    /// </summary>
    internal void Read(BinaryReader objReader)
    {
        int i, j, k, l;
        UInt32 DIB_HeaderSize = objReader.ReadUInt32();
        UInt32 BMP_SectionOffset = objReader.ReadUInt32();
        i = objReader.ReadInt32();
        j = objReader.ReadInt32();
        k = objReader.ReadInt32();
        l = objReader.ReadInt32();
        Thumbnail = Rectangle.FromLTRB(i, j, k, l);

        i = objReader.ReadInt32();
        j = objReader.ReadInt32();
        k = objReader.ReadInt32();
        l = objReader.ReadInt32();
        PageBBox = Rectangle.FromLTRB(i, j, k, l);

        UInt32 MedPgEnv_VP_WorldSize = objReader.ReadUInt32();
        UInt32 MedPgEnv_View = objReader.ReadUInt32();
        UInt32 MedPgEnv_FontSubSIze = objReader.ReadUInt32();
        UInt32 MedPgEnv_FontSetSize = objReader.ReadUInt32();

        UInt16 Compression = objReader.ReadUInt16();
        UInt16 BitsPerPixel = objReader.ReadUInt16();

        UInt32 docEnv_FontUsage = objReader.ReadUInt32();
        UInt32 docEnv_FontDict = objReader.ReadUInt32();
        UInt32 docEnv_ResDict = objReader.ReadUInt32();

        XSize = objReader.ReadInt32();
        YSize = objReader.ReadInt32();
        HorizontalResolution = objReader.ReadInt32();
        VerticalResolution = objReader.ReadInt32();

        // The offset is applied as an absolute stream position, so the caller's next read starts
        // at the bitmap section whatever the header length.
        objReader.BaseStream.Position = BMP_SectionOffset;
    }

    internal Rectangle GetBounds()
    {
        return Thumbnail;
    }

    internal Rectangle GetFrame()
    {
        return PageBBox;
    }

    internal RectangleF GetScaledFrame()
    {
        // Each value is scaled with its own axis's size and resolution and rounded separately, so
        // width and height are not computed from rounded edges.
        RectangleF rectOutline = new RectangleF(convert(PageBBox.X, XSize, HorizontalResolution)
            , convert(PageBBox.Y, YSize, VerticalResolution), convert(PageBBox.Width, XSize, HorizontalResolution), convert(PageBBox.Height, YSize, VerticalResolution));
        return rectOutline;
    }

    private int convert(float a, int nSize, int nResolution)
    {
        // For example, a=200, nSize=1000, nResolution=20 gives 200*1000/2000 = 100.
        var b = a * nSize / (nResolution * 100f);
        int result = (int)Math.Round(b);
        return result;
    }

    internal float GetWidthMillimeters()
    {
        // Pixels divided by pixels per millimetre: XSize 300 at resolution 300 gives 300 / 11.811
        // = 25.4 mm. The division is floating point, so a zero resolution gives a non-finite
        // result rather than an exception.
        return (float)(XSize / (HorizontalResolution / 25.4));
    }

    internal float GetHeightMillimeters()
    {
        return (float)(YSize / (VerticalResolution / 25.4));
    }
}
