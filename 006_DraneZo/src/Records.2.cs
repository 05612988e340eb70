/// <summary>
/// Plain record types with public mutable fields and no methods, carrying layout, glyph, image,
/// blip, drawing and shape values. Nothing checks or links field values, for example Width against
/// Right minus Left.
/// </summary>
internal sealed class LayoutMetrics
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int OffsetX;

    public int OffsetY;

    public int Width;

    public int Height;
}

/// <summary>
/// A struct, unlike the sealed classes here, so assignment copies all three fields.
/// </summary>
internal struct GlyphPosition2
{
    public int Offset;

    public int Advance;

    public byte Flags;
}

internal sealed class SizePair
{
    public int Width;

    public int Height;
}

internal sealed class ImageHeader2
{
    public int Version;

    public long Length;

    public int Width;

    public int Height;

    public int Depth;

    public long DataOffset;

    public long Size;
}

internal sealed class BlipHeader
{
    public string Name;

    public uint Size;

    public uint Flags;

    public uint Checksum;
}

internal sealed class DrawingRecord
{
    public int Version;

    public string Name;

    public string Tag;

    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int Width;

    public int Height;

    public int Flip;

    public int Rotation;

    public int Opacity;

    public int Fill;

    public int Stroke;

    public int Shadow;

    public int Blur;

    public int Offset;

    public int Count;
}

/// <summary>
/// Count is stored apart from Shapes, so nothing keeps it equal to Shapes.Length.
/// </summary>
internal sealed class ShapeRecord
{
    public ShapeItem[] Shapes;

    public ShapeBounds Bounds;

    public int Count;
}
