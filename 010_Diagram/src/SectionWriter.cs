/*
 * Writes brush fills as elements through an XmlOutputWriter. WriteFill picks a writer by fill
 * kind. Solid and gradient fills become color and gradient-stop elements. Hatch and texture fills
 * are first turned into image bytes and then written by WriteImageFill, which takes the image name
 * and size from the NameResolver's ResolveEntry. Each WriteString that starts an element is paired
 * with an EndElement. Only static methods are used, and the private constructor blocks instances.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

sealed class SectionWriter
{
    private SectionWriter()
    {
    }

    internal static void WriteFill(XmlOutputWriter writer, NameResolver resolver, MarkupNode fill)
    {
        // The node is cast to the concrete type for its kind. Any other kind throws
        // NotSupportedException.
        switch (fill.GetSource())
        {
            case FillKind.Solid:
                WriteSolidFill(writer, (SolidFillShape)fill);
                return;
            case FillKind.Texture:
                WriteTextureFill(writer, resolver, (TextureBrushSettings)fill);
                return;
            case FillKind.Hatch:
                WriteHatchFill(writer, resolver, (HatchBrushInfo)fill);
                return;
            case FillKind.LinearGradient:
                WriteGradientFill(writer, (GradientBrush)fill);
                return;
            case FillKind.PathGradient:
                // Path gradients are written by the linear-gradient code, using the GradientBrush
                // returned by GetTransform().
                WriteGradientFill(writer, (GradientBrush)(object)((PathGradientBrushModel)fill).GetTransform());
                return;
            default:
                throw new NotSupportedException(StringTable.GetString2(-231342495));
        }
    }

    internal static void WriteImageFill(XmlOutputWriter writer, NameResolver resolver, byte[] imageBytes, ImageCrop crop, RectangleF bounds, WrapMode wrapMode, TransformMatrix matrix)
    {
        ResolvedEntry data = resolver.ResolveEntry(imageBytes, crop);
        writer.WriteString(StringTable.GetString2(-231349275));
        writer.WriteNamedAttribute(StringTable.GetString2(-231349258), data.GetName());
        ShapeBounds imageInfo = data.GetDescriptor();
        // The image box is in pixels, converted by InchesToPixels from the descriptor's scaled
        // size.
        RectangleF box = new RectangleF(0f, 0f, (float)PenStyleLookup.InchesToPixels(imageInfo.GetScaledWidth()), (float)PenStyleLookup.InchesToPixels(imageInfo.GetScaledHeight()));
        writer.WriteRectangle(StringTable.GetString2(-231349312), box);
        // A non-empty crop widens bounds through Uncrop before the matrix rectangle is built.
        if (!ImageCrop.IsNullOrZero(crop))
        {
            bounds = crop.Uncrop(bounds);
        }
        // A non-positive width or height falls back to the scaled size, which is not converted to
        // pixels here. For example, bounds (5,5,0,0) with a scaled size of 2 x 3 give (5,5,2,3).
        // Hatch fills rely on this, since they pass RectangleF.Empty.
        RectangleF matrixBounds = new RectangleF(bounds.X, bounds.Y, (bounds.Width > 0f) ? bounds.Width : ((float)imageInfo.GetScaledWidth()), (bounds.Height > 0f) ? bounds.Height : ((float)imageInfo.GetScaledHeight()));
        writer.WriteRectangle(StringTable.GetString2(-231349290), matrixBounds);
        writer.WriteNamedAttribute(StringTable.GetString2(-231349339), StringTable.GetString2(-231349328));
        writer.WriteNamedAttribute(StringTable.GetString2(-231349369), StringTable.GetString2(-231349328));
        // The matrix attribute is written only when a matrix is given. Hatch fills pass null.
        if (matrix != null)
        {
            writer.WriteMatrix(StringTable.GetString2(-231349357), matrix);
        }
        writer.WriteNamedAttribute(StringTable.GetString2(-231349661), PenStyleLookup.WrapModeName(wrapMode));
        writer.EndElement();
    }

    private static void WriteSolidFill(XmlOutputWriter writer, SolidFillShape fill)
    {
        writer.WriteString(StringTable.GetString2(-231349646));
        writer.WriteColor(StringTable.GetString2(-231422051), fill.GetShape());
        writer.EndElement();
    }

    private static void WriteGradientFill(XmlOutputWriter writer, GradientBrush brush)
    {
        writer.WriteString(StringTable.GetString2(-231349672));
        writer.WriteNamedAttribute(StringTable.GetString2(-231446579), StringTable.GetString2(-231349328));
        // The start point is the bounds' (X, Y) and the end point is (Right, Top), so both lie on
        // the top edge.
        writer.WriteFloatPair(StringTable.GetString2(-231349726), brush.Bounds().X, brush.Bounds().Y);
        writer.WriteFloatPair(StringTable.GetString2(-231349709), brush.Bounds().Right, brush.Bounds().Top);
        // TileFlipX selects one spread value, and every other wrap mode selects the other.
        if (brush.acdd() == WrapMode.TileFlipX)
        {
            writer.WriteNamedAttribute(StringTable.GetString2(-231349758), StringTable.GetString2(-231349523));
        }
        else
        {
            writer.WriteNamedAttribute(StringTable.GetString2(-231349758), StringTable.GetString2(-231349533));
        }
        if (brush.acdc() != null)
        {
            writer.WriteMatrix(StringTable.GetString2(-231349357), brush.acdc());
        }
        writer.WriteString(StringTable.GetString2(-231349520));
        // Without segments, two stops are written: EndColor at offset 0 and StartColor at offset
        // 1.
        if (brush.GetSegments() == null)
        {
            WriteGradientStop(writer, brush.EndColor(), 0f);
            WriteGradientStop(writer, brush.StartColor(), 1f);
        }
        else
        {
            foreach (UnitValue stop in brush.GetSegments())
            {
                WriteGradientStop(writer, stop.Unit(), stop.Amount());
            }
        }
        // The first EndElement closes the stops container, and the second closes the gradient.
        writer.EndElement();
        writer.EndElement();
    }

    private static void WriteGradientStop(XmlOutputWriter writer, ArgbColor color, float offset)
    {
        writer.WriteString(StringTable.GetString2(-231349592));
        writer.WriteColor(StringTable.GetString2(-231422051), color);
        writer.WriteFloat(StringTable.GetString2(-231349573), offset);
        writer.EndElement();
    }

    private static void WriteHatchFill(XmlOutputWriter writer, NameResolver resolver, HatchBrushInfo hatch)
    {
        // The hatch image is tiled with no crop, empty bounds and no matrix.
        byte[] image = HatchPatterns.GetPatternImage(hatch);
        WriteImageFill(writer, resolver, image, null, RectangleF.Empty, WrapMode.Tile, null);
    }

    private static void WriteTextureFill(XmlOutputWriter writer, NameResolver resolver, TextureBrushSettings texture)
    {
        // PixelImage is disposed once its bytes are extracted. The bounds use the image's width
        // and height, and the texture's wrap mode and the ymm of its acdc matrix are passed on.
        using (PixelImage info = new PixelImage(texture))
        {
            byte[] array = ImageBytes.ToBytes(info);
            ShapeBounds imageInfo = ImageFormatDetector.GetImageInfo(array);
            RectangleF bounds = new RectangleF(0f, 0f, (float)imageInfo.GetWidth(), (float)imageInfo.GetHeight());
            WriteImageFill(writer, resolver, array, null, bounds, texture.acdd(), texture.acdc().ymm());
        }
    }
}
