/*
 * Holds brush settings for a page-indexed object and turns them into a brush with CreateBrush. The
 * GeometryReader2 methods read 16-bit fields or raw bitmap bytes. The FontBinaryReader methods
 * read 32-bit fields or a bitmap located by offsets. The accessor pairs read or replace single
 * settings, and the constructor's defaults describe a solid white brush.
 */
using System.Drawing.Drawing2D;

internal sealed class ShapeFillRecord : IPageIndex
{
    private int pageNumber;
    private FillKind3 kind;
    private ColorValue9 primaryColor;
    private ColorValue9 secondaryColor;
    private FillModeValue spreadMode;
    private ScaledSource brush;
    private byte[] imageData;
    private WrapMode wrapMode;

    internal ShapeFillRecord()
    {
        kind = FillKind3.Solid;
        primaryColor = ColorValue9.White;
        secondaryColor = ColorValue9.Transparent;
        spreadMode = FillModeValue.Horizontal;
    }

    internal void ReadGradientHeader(GeometryReader2 reader)
    {
        // Reads kind and spread mode as 16-bit values, unlike the 32-bit fields in ReadHeader.
        kind = (FillKind3)reader.ReadInt16();
        primaryColor = reader.ReadColorTriple();
        spreadMode = (FillModeValue)reader.ReadInt16();
    }

    internal void ReadBitmapData(GeometryReader2 reader)
    {
        kind = FillKind3.Bitmap;
        wrapMode = WrapMode.Tile;
        // The kind becomes Bitmap with tiled wrapping whatever was set before, and up to the
        // stream's full length is read.
        imageData = reader.ReadBytes((int)reader.BaseStream.Length);
    }

    internal void ReadStreamData(GeometryReader2 reader)
    {
        kind = FillKind3.Bitmap;
        wrapMode = WrapMode.Tile;
        // Only the bytes after the current position are passed on to be wrapped.
        int remaining = (int)(reader.BaseStream.Length - reader.BaseStream.Position);
        imageData = ImageUtilities.WrapBitmapPayload(reader, remaining);
    }

    internal void ReadHeader(FontBinaryReader reader)
    {
        pageNumber = reader.ReadInt32();
        kind = (FillKind3)(int)reader.ReadUInt32();
        primaryColor = reader.ReadColor();
        spreadMode = (FillModeValue)reader.ReadInt32();
    }

    internal void ReadExtendedHeader(FontBinaryReader reader)
    {
        // Offsets in this record count from 8 bytes before the current position, so the record
        // start is recovered first; for example, at position 108 with dataOffset 40 the reader
        // seeks to 140.
        int start = (int)reader.BaseStream.Position - 8;
        pageNumber = reader.ReadInt32();
        kind = FillKind3.Bitmap;
        wrapMode = WrapMode.Tile;
        reader.ReadInt32();
        int dataOffset = reader.ReadInt32();
        int headerSize = reader.ReadInt32();
        reader.ReadInt32();
        int dataSize = reader.ReadInt32();
        reader.BaseStream.Position = start + dataOffset;
        imageData = ImageUtilities.WrapBitmapPayload(reader, headerSize, dataSize);
    }

    internal ScaledSource CreateBrush(TransformMatrix4 transform)
    {
        // A Null kind returns null and leaves the last built brush stored. Any other listed kind
        // replaces the stored brush. A kind outside these four returns whatever brush was built
        // before, which may be null.
        switch (kind)
        {
            case FillKind3.Null:
                return null;
            case FillKind3.Solid:
                brush = new SolidFillBrush(primaryColor);
                break;
            case FillKind3.Hatched:
                // Hatched fills take the spread mode as their first argument and use both colors.
                brush = new HatchFill(spreadMode, primaryColor, secondaryColor);
                break;
            case FillKind3.Bitmap:
                ImageFill2 fill = new ImageFill2(imageData, wrapMode);
                // Only bitmap fills use the transform.
                fill.SetTransform(transform);
                brush = fill;
                break;
        }
        return brush;
    }

    ObjectKind IPageIndex.GetPageNode()
    {
        return ObjectKind.Brush;
    }

    public int GetPageNumber()
    {
        return pageNumber;
    }

    public void SetPageNumber(int pageNumber)
    {
        this.pageNumber = pageNumber;
    }

    internal FillKind3 Kind()
    {
        return kind;
    }

    internal void Kind(FillKind3 kind)
    {
        this.kind = kind;
    }

    internal ColorValue9 PrimaryColor()
    {
        return primaryColor;
    }

    internal void PrimaryColor(ColorValue9 color)
    {
        primaryColor = color;
    }

    internal ColorValue9 SecondaryColor()
    {
        return secondaryColor;
    }

    internal void SecondaryColor(ColorValue9 color)
    {
        secondaryColor = color;
    }

    internal FillModeValue SpreadMode()
    {
        return spreadMode;
    }

    internal void SpreadMode(FillModeValue mode)
    {
        spreadMode = mode;
    }
}
