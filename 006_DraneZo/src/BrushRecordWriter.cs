using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Writes the brush object. Brush is one of the device independent graphics
/// objects, that describes how to fill areas.
/// </summary>
internal sealed class BrushRecordWriter : SessionHolder
{
    /// <summary>
    /// Writes the given brush with its operation type.
    /// </summary>
    /// <param name="source">Brush object to write.</param>
    public void WriteBrush(ScaledSource source)
    {
        GetSnapshot().WriteByte(1); // Brush operation type
        WriteBrushData(source);
    }

    /// <summary>
    /// Writes the data of the given brush.
    /// </summary>
    /// <param name="source">Brush object to write.</param>
    public void WriteBrushData(ScaledSource source)
    {
        switch (source.GetSource())
        {
            // Unknown kinds, radial gradients and path gradients are written as a transparent
            // solid brush, so the output always contains a readable brush.
            default:
            case BrushKind.RadialGradient:
            case BrushKind.PathGradient:
                // WriteSolid writes its own type byte, so the record stays complete.
                WriteSolid(new SolidFillBrush(ColorValue9.Transparent));
                break;
            case BrushKind.Solid:
                WriteSolid((SolidFillBrush)source);
                break;
            case BrushKind.Texture:
                WriteImage((ImageFill2)source);
                break;
            case BrushKind.Hatch:
                WriteHatch((HatchFill)source);
                break;
            case BrushKind.LinearGradient:
                WriteLinearGradient((LinearGradientSource)source);
                break;
        }
    }

    /// <summary>
    /// Writes the lack of the brush object.
    /// </summary>
    public void EndBrush()
    {
        GetSnapshot().WriteByte(0); // joBrushInkOperation
    }

    private void WriteSolid(SolidFillBrush brush)
    {
        GetSnapshot().WriteByte(0); // joBrushInkOperation
        GetSnapshot().WriteFlagsWithTrailer(brush.GetSource3());
    }

    private void WriteLinearGradient(LinearGradientSource brush)
    {
        GetSnapshot().WriteByte(16); // joBrushInkOperation
        // The brush's transform is copied by ffsu before it is modified, so the brush itself is
        // not changed. A missing transform starts from a new TransformMatrix4.
        TransformMatrix4 matrix = brush.GetTransform() != null ? brush.GetTransform().ffsu() : new TransformMatrix4();
        RectangleF rect = brush.fkil();
        // Both operations prepend, so the scale applies first and the translation second. A
        // 32768-unit gradient space is scaled to the rectangle size and then centred on it. For
        // example, a width of 65536 gives a scale of 2.
        matrix.ffsg(rect.X + rect.Width / 2, rect.Y + rect.Height / 2, MatrixOrder.Prepend);
        matrix.ffsf(rect.Width / 32768, rect.Height / 32768, MatrixOrder.Prepend);
        GetSnapshot().WriteTransform(matrix);
        PaletteEncoder2 synth = new PaletteEncoder2(GetInner());
        synth.WritePalette(brush);
    }

    private void WriteImage(ImageFill2 brush) {
        WriteTexture(brush.EncodeImage(), brush.GetTransform(), brush.GetWrapMode());
    }

    private void WriteHatch(HatchFill brush) {
        byte[] buffer = GlyphBitmapCache.GetBitmap(brush);
        WriteTexture(buffer, null, WrapMode.Tile);
    }

    private void WriteTexture(byte[] buffer, TransformMatrix4 transform, WrapMode wrapmode)
    {
        if (transform == null)
            transform = new TransformMatrix4();
        short index;
        // The image bytes are registered with the inner session, and the returned index is what
        // the record refers to.
        index = GetInner().eocu(buffer);

        // 65 marks a clamped texture, and 64 is used for every other wrap mode.
        GetSnapshot().WriteByte((byte)(wrapmode == WrapMode.Clamp ? 65 : 64)); // Texture brush operation type. joBrushInkOperation;
        GetSnapshot().WriteInt16(index);
        GetSnapshot().WriteTransform(transform);
    }
}
