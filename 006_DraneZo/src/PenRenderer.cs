/*
 * Turns stroke, brush and image requests into content-stream operators written to one EntryWriter.
 * Graphics state such as line width, caps, colour and transforms is set through the session from
 * the GenerationContext. Patterns and images come from the FontCache7 resource cache, and each
 * call writes the resource's name. WriteStroke sets the paint first, then width, cap, join, miter
 * limit and dash, so a later dash cap can replace the line cap chosen just before it. Each image
 * method wraps its transform in a save/restore pair so the matrix does not leak into later
 * drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PenRenderer
{
    internal PenRenderer(GenerationContext context, FontCache7 cache, EntryWriter writer)
    {
        generationContext = context;
        resourceCache = cache;
        contentWriter = writer;
    }

    /// <summary>
    /// The built-in dash patterns are expressed in units of line width; ScaleDashPattern multiplies
    /// a copy of them by the actual width.
    /// </summary>
    static PenRenderer()
    {
        solidPattern = new float[0];
        dashPattern = new float[]{3, 1};
        dotPattern = new float[]{1, 1};
        dashDotPattern = new float[]{3, 1, 1, 1};
        dashDotDotPattern = new float[]{3, 1, 1, 1, 1, 1};
    }

    /// <summary>
    /// Strokes always use the stroking colour, so the paint is written with fill set to false and
    /// no pattern transform.
    /// </summary>
    internal void WriteStroke(StrokeStyle5 stroke)
    {
        WritePaint(stroke.Brush(), true, null);
        generationContext.GetSession().SetLineWidth(stroke.Width(), contentWriter);
        int lineCap = GetLineCap(stroke);
        generationContext.GetSession().SetLineCap(lineCap, contentWriter);
        int lineJoin = GetLineJoin(stroke);
        generationContext.GetSession().SetLineJoin(lineJoin, contentWriter);
        // The miter limit is emitted only for MiterClipped; GetLineJoin maps both Miter and
        // MiterClipped to 0.
        if (stroke.LineJoin() == LineJoin.MiterClipped)
            generationContext.GetSession().SetMiterLimit(stroke.MiterLimit(), contentWriter);
        if (stroke.DashStyle() != DashStyle.Solid)
        {
            int dashCapStyle = 0;
            // A dash cap is considered only when neither end cap gave a round or square cap, and
            // only a Round dash cap (1) changes the line cap.
            if (lineCap == 0)
            {
                dashCapStyle = GetDashCap(stroke);
                generationContext.GetSession().SetLineCap(dashCapStyle, contentWriter);
            }
            // The pattern is shrunk for caps whenever the effective cap is round or square,
            // because in PDF such caps stretch each dash by half a line width at both ends.
            WriteDash(GetDashPattern(stroke, lineCap != 0 || dashCapStyle != 0), stroke.DashOffset(), contentWriter);
        }
    }

    /// <summary>
    /// Writes the scaled pattern values and then the unscaled phase, formatted by
    /// PdfWriter2.FloatToString.
    /// </summary>
    private static void WriteDash(float[] dashPattern, float dashPhase, EntryWriter writer)
    {
        var drawingOperators = writer;
        drawingOperators.WriteFloats(dashPattern);
        drawingOperators.WriteString("d");
        drawingOperators.WriteString(PdfWriter2.FloatToString(dashPhase));
        drawingOperators.WriteString("d0");
    }

    internal void WritePaint(ScaledSource brush, bool fill, TransformMatrix4 transform)
    {
        // Source value 0 is treated as a solid brush and takes the colour path; every other brush
        // becomes a cached pattern.
        if ((int)brush.GetSource() == 0)
        {
            WriteSolidBrush((SolidFillBrush)(object)brush, fill);
            return;
        }

        // The cache key includes the transform, so the same brush under different transforms can
        // give different pattern entries.
        var pattern = resourceCache.GetOrCreateEntry(brush, transform);
        generationContext.GetSession().SetColorSpace(EncodingMode.GetNone(), fill, contentWriter);
        // PDF uses scn for the non-stroking (fill) colour and SCN for the stroking colour.
        contentWriter.WriteStringLine("d", pattern.GetName(), fill ? "scn" : "SCN");
    }

    private void WriteSolidBrush(SolidFillBrush brush, bool fill)
    {
        var color = brush.GetSource3();
        // When the context reports enabled, any colour with alpha below 255 is blended with opaque
        // white, giving an opaque colour in place of transparency.
        if (generationContext.IsEnabled())
        {
            if (brush.GetSource3().GetAlpha() < 255)
                color = ColorValue9.Blend(color, new ColorValue9(255, 255, 255, 255));
        }

        generationContext.GetSession().SetColor(color, fill, contentWriter);
    }

    /// <summary>
    /// Maps the unit square onto boundsMask. For example, bounds (10, 20, 100, 50) flipped gives
    /// [100 0 0 -50 10 70], so image row y=0 lands at 70 and y=1 at 20.
    /// </summary>
    internal void WriteImage(byte[] bytes, CropMargins metadata, RectangleF boundsMask, ColorRange pageSize, bool flipVertically, EditableImage maskData)
    {
        generationContext.GetSession().SaveState(contentWriter);

        TransformMatrix4 matrix;
        if (flipVertically)
            matrix = new TransformMatrix4(boundsMask.Width, 0, 0, -boundsMask.Height, boundsMask.X,
                boundsMask.Y + boundsMask.Height);
        else
            matrix = new TransformMatrix4(boundsMask.Width, 0, 0, boundsMask.Height, boundsMask.X,
                boundsMask.Y);

        generationContext.GetSession().ConcatMatrix(matrix, contentWriter);
        var document = resourceCache.GetOrCreateBitmap(bytes, metadata, pageSize, maskData);
        contentWriter.WriteStringLine("d", document.GetName());

        generationContext.GetSession().RestoreState(contentWriter);
    }

    /// <summary>
    /// Same placement as the single-buffer overload, but the channel arrays are bundled into one
    /// resource through GetOrCreateBitmapSet.
    /// </summary>
    internal void WriteImage(byte[][] grayBytesForCMKY, CropMargins metadata, RectangleF boundsMask, ColorRange pageSize, bool flipVertically, EditableImage maskData)
    {
        generationContext.GetSession().SaveState(contentWriter);

        TransformMatrix4 matrix;
        if (flipVertically)
            matrix = new TransformMatrix4(boundsMask.Width, 0, 0, -boundsMask.Height, boundsMask.X,
                boundsMask.Y + boundsMask.Height);
        else
            matrix = new TransformMatrix4(boundsMask.Width, 0, 0, boundsMask.Height, boundsMask.X,
                boundsMask.Y);

        generationContext.GetSession().ConcatMatrix(matrix, contentWriter);
        var tiffDocument = resourceCache.GetOrCreateBitmapSet(grayBytesForCMKY, metadata, pageSize, maskData);
        contentWriter.WriteStringLine("d", tiffDocument.GetName());

        generationContext.GetSession().RestoreState(contentWriter);
    }

    /// <summary>
    /// Only the size of boundsMask is used and the image is always flipped, so its position comes
    /// from the transform already in effect when this is called.
    /// </summary>
    internal void WriteStreamImage(int countOfColorComponents, Size size, SizeF boundsMask, Action<System.IO.Stream> logicalData, Action<System.IO.Stream> physicalData)
    {
        generationContext.GetSession().SaveState(contentWriter);

        var matrix = new TransformMatrix4(boundsMask.Width, 0, 0, -boundsMask.Height, 0, boundsMask.Height);
        generationContext.GetSession().ConcatMatrix(matrix, contentWriter);
        var image = resourceCache.GetOrCreateRecording(countOfColorComponents, size, logicalData, physicalData);
        contentWriter.WriteStringLine("d", image.GetName());

        generationContext.GetSession().RestoreState(contentWriter);
    }

    /// <summary>
    /// PDF has one cap for both ends. The start cap wins when it is Round or Square, so a Flat
    /// start with a Round end gives 1, and any other cap combination gives 0.
    /// </summary>
    private static int GetLineCap(StrokeStyle5 stroke)
    {
        switch (stroke.StartCap())
        {
            case LineCap.Round:
                return 1;
            case LineCap.Square:
                return 2;
        }

        switch (stroke.EndCap())
        {
            case LineCap.Round:
                return 1;
            case LineCap.Square:
                return 2;
        }

        return 0;
    }

    /// <summary>
    /// Round gives 1 and Bevel gives 2; every other join, including both miter kinds, gives 0.
    /// </summary>
    private static int GetLineJoin(StrokeStyle5 stroke)
    {
        switch (stroke.LineJoin())
        {
            case LineJoin.Round:
                return 1;
            case LineJoin.Bevel:
                return 2;
        }
        return 0;
    }

    /// <summary>
    /// Only DashCap.Round maps to the round cap (1); Flat and Triangle both give 0.
    /// </summary>
    private static int GetDashCap(StrokeStyle5 stroke) => stroke.DashCap() == DashCap.Round ? 1 : 0;

    private static float[] GetDashPattern(StrokeStyle5 stroke, bool useDashCapOffset)
    {
        // A DashStyle outside the listed cases throws. Solid yields an empty array, though
        // WriteStroke never asks for it.
        float[] pattern;
        switch (stroke.DashStyle())
        {
            default:
                throw new InvalidOperationException("Unknown DashStyle!");
            case DashStyle.Solid:
                pattern = solidPattern;
                break;
            case DashStyle.Dash:
                pattern = dashPattern;
                break;
            case DashStyle.Dot:
                pattern = dotPattern;
                break;
            case DashStyle.DashDot:
                pattern = dashDotPattern;
                break;
            case DashStyle.DashDotDot:
                pattern = dashDotDotPattern;
                break;
            case DashStyle.Custom:
                pattern = stroke.DashPattern();
                break;
        }
        // The copy keeps the shared static arrays and the stroke's own custom pattern from being
        // scaled in place, which would compound on every call.
        var result = (float[])pattern.Clone();
        ScaleDashPattern(stroke, result, useDashCapOffset);
        return result;
    }

    private static void ScaleDashPattern(StrokeStyle5 stroke, float[] dashPattern, bool useDashCapOffset)
    {
        // Widths below 1 scale by 1, so a 0.5-wide dash line uses the unscaled pattern.
        float scale = Math.Max(stroke.Width(), 1);
        for (int i = 0; i < dashPattern.Length; i++)
        {
            // Odd indices are gaps and even indices are dashes. With caps, Dash {3,1} at width 2
            // becomes {(3-1)*2, (1+1)*2} = {4,4}; without caps it becomes {6,2}.
            if (UtilityHelpers.IsOdd(i))
            {
                float gap = dashPattern[i];
                if (useDashCapOffset) gap += 1;
                dashPattern[i] = gap * scale;
            }
            else
            {
                float dash = dashPattern[i];
                // Dashes under 0.001 become 0 and others lose 1 unit, clamped at 0. Dot {1,1} with
                // caps thus becomes {0, 2w}, which the caps render as dots.
                if (useDashCapOffset)
                    if (dash - 0.001f < 0)
                        dash = 0;
                    else
                        dash = Math.Max(dash - 1, 0);
                dashPattern[i] = dash * scale;
            }
        }
    }

    /// <summary>
    /// Supplies the session that emits every graphics-state operator.
    /// </summary>
    private readonly GenerationContext generationContext;
    private readonly EntryWriter contentWriter;
    /// <summary>
    /// Shared resource cache that names patterns and images; repeated requests can return existing
    /// entries.
    /// </summary>
    private readonly FontCache7 resourceCache;
    private static readonly float[] solidPattern;
    private static readonly float[] dashPattern;
    private static readonly float[] dotPattern;
    private static readonly float[] dashDotPattern;
    private static readonly float[] dashDotDotPattern;
}
