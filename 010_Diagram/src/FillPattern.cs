/*
 * Holds one shape's fill settings: the fill kind, fore and back colors, hatch style, and bitmap
 * bytes with a wrap mode. Several readers fill these fields from different record layouts. The
 * header and record readers set the kind, fore color and hatch style. The bitmap readers force the
 * Bitmap kind with tiled wrapping and store image bytes. CreateFill then switches on the stored
 * kind to build a fill node. If no reader has run, the constructor defaults apply and give a solid
 * white fill.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

internal sealed class FillPattern : IIndexedValue
{
    private int length;
    private FillKind2 fillType;
    private ArgbColor foreColor;
    private ArgbColor backColor;
    private HatchKind hatchStyle;
    private MarkupNode fill;
    private byte[] imageData;
    private System.Drawing.Drawing2D.WrapMode wrapMode;
    /// <summary>
    /// With these defaults, CreateFill returns a SolidFillShape even if no reader has run.
    /// </summary>
    internal FillPattern()
    {
        fillType = FillKind2.Solid;
        foreColor = ArgbColor.White;
        backColor = ArgbColor.Empty;
        hatchStyle = HatchKind.Horizontal;
    }

    /// <summary>
    /// Reads a 16-bit kind, a color and a 16-bit hatch style in that order. The back color and
    /// length are left unchanged.
    /// </summary>
    internal void ReadHeader(BinaryShapeReader reader)
    {
        fillType = (FillKind2) reader.ReadInt16();
        foreColor = reader.ReadColor();
        hatchStyle = (HatchKind) reader.ReadInt16();
    }

    /// <summary>
    /// Asks for as many bytes as the whole stream length, counting from the stream's start rather
    /// than from the current position.
    /// </summary>
    internal void ReadPatternBytes(BinaryShapeReader reader)
    {
        fillType = FillKind2.Bitmap;
        wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
        imageData = reader.ReadBytes((int) reader.BaseStream.Length);
    }

    internal void ReadTrailingBytes(BinaryShapeReader reader)
    {
        fillType = FillKind2.Bitmap;
        wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
        // Only the bytes after the current position are counted. For example, length 100 at
        // position 30 gives 70 bytes, which are passed to the header-wrapping helper.
        int remaining = (int) (reader.BaseStream.Length - reader.BaseStream.Position);
        imageData = ImageFormatDetector.WrapWithPlaceableHeader(reader, remaining);
    }

    internal void ReadRecord(BinaryStreamReader2 reader)
    {
        length = reader.ReadInt32();
        fillType = (FillKind2) reader.ReadUInt32();
        foreColor = reader.ReadRgb();
        hatchStyle = (HatchKind) reader.ReadInt32();
    }

    /// <summary>
    /// Assumes the reader stands 8 bytes past the record start, so recordStart points back to it
    /// and dataOffset is measured from there. For example, position 108 gives start 100, and a
    /// dataOffset of 40 seeks to 140 before the image is built. The two unused Int32 reads only
    /// move the stream forward.
    /// </summary>
    internal void ReadBitmapRecord(BinaryStreamReader2 reader)
    {
        int recordStart = (int) reader.BaseStream.Position - 8;
        length = reader.ReadInt32();
        fillType = FillKind2.Bitmap;
        wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
        reader.ReadInt32();
        int dataOffset = reader.ReadInt32();
        int width = reader.ReadInt32();
        reader.ReadInt32();
        int height = reader.ReadInt32();
        reader.BaseStream.Position = recordStart + dataOffset;
        imageData = ImageFormatDetector.BuildWmfWithData(reader, width, height);
    }

    /// <summary>
    /// None returns null. Solid, Hatch and Bitmap each build a new node and store it in the fill
    /// field. The remaining kinds build nothing and return whatever the field already holds, which
    /// is null unless an earlier call set it.
    /// </summary>
    internal MarkupNode CreateFill(TransformMatrix matrix)
    {
        switch (fillType)
        {
            case FillKind2.None:
            {
                return null;
            }

            case FillKind2.Solid:
            {
                fill = new SolidFillShape(foreColor);
                break;
            }

            case FillKind2.Hatch:
            {
                // HatchKind is cast straight to the GDI+ HatchStyle, so the numeric values of the
                // two enums must line up.
                fill = new HatchBrushInfo(((HatchStyle) hatchStyle), foreColor, backColor);
                break;
            }

            case FillKind2.Bitmap:
            {
                TextureBrushSettings texture = new TextureBrushSettings(imageData, wrapMode);
                texture.SetFillSettings(matrix);
                fill = texture;
                break;
            }

            case FillKind2.Gradient:
            {
                break;
            }

            case FillKind2.Image:
            {
                break;
            }

            case FillKind2.None3D:
            {
                break;
            }

            case FillKind2.Text:
            {
                break;
            }

            case FillKind2.PatternLine:
            {
                break;
            }
        }

        return fill;
    }

    RecordKind3 IIndexedValue.GetKind()
    {
        return RecordKind3.Format1;
    }

    /// <summary>
    /// The record length set by ReadRecord, ReadBitmapRecord or SetLength. The other readers leave
    /// it untouched.
    /// </summary>
    public int Length()
    {
        return length;
    }

    public void SetLength(int value)
    {
        length = value;
    }

    internal FillKind2 GetFillType()
    {
        return fillType;
    }

    internal void SetFillType(FillKind2 value)
    {
        fillType = value;
    }

    internal ArgbColor GetForeColor()
    {
        return foreColor;
    }

    internal void SetForeColor(ArgbColor value)
    {
        foreColor = value;
    }

    internal ArgbColor GetBackColor()
    {
        return backColor;
    }

    internal void SetBackColor(ArgbColor value)
    {
        backColor = value;
    }

    internal HatchKind GetHatchStyle()
    {
        return hatchStyle;
    }

    internal void SetHatchStyle(HatchKind value)
    {
        hatchStyle = value;
    }
}
