/*
 * Writes pen, brush and image drawing into a PDF content stream held by the canvas. Colors pass
 * through optional grayscale conversion. When blockStore.avod().asep() is true, translucent colors
 * are then blended onto opaque white before graphicsWriter emits them. Pattern brushes and images
 * are registered in resourceRegistry and also added to pageResources before their names are
 * written, so both registries must belong to the page being drawn. Image placement saves state,
 * applies a matrix and restores state around each draw.
 */
namespace Aspose.Cells;

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class PathPainter
{
    private bool grayscale;

    [FieldFlag]
    private readonly BlockStore blockStore;

    [FieldFlag]
    private readonly Canvas2 canvas;

    [FieldFlag]
    private readonly PdfResourceRegistry resourceRegistry;

    private readonly ResourceRegistry pageResources;

    private readonly PdfGraphicsWriter graphicsWriter;

    internal PathPainter(BlockStore blockStore, PdfResourceRegistry resourceRegistry, ResourceRegistry pageResources, PdfGraphicsWriter graphicsWriter, Canvas2 canvas)
    {
        this.blockStore = blockStore;
        this.resourceRegistry = resourceRegistry;
        this.pageResources = pageResources;
        this.graphicsWriter = graphicsWriter;
        this.canvas = canvas;
    }

    /// <summary>
    /// Dash arrays are in units of line width. GetDashPattern clones them, so scaling never changes
    /// these shared arrays.
    /// </summary>
    private static readonly float[] SolidPattern = new float[0];

    private static readonly float[] DashPattern = new float[2] { 3f, 1f };

    private static readonly float[] DotPattern = new float[2] { 1f, 1f };

    private static readonly float[] DashDotPattern = new float[4] { 3f, 1f, 1f, 1f };

    private static readonly float[] DashDotDotPattern = new float[6] { 3f, 1f, 1f, 1f, 1f, 1f };

    internal bool IsGrayscale()
    {
        return grayscale;
    }

    internal void SetGrayscale(bool value)
    {
        grayscale = value;
    }

    internal void WriteStroke(StrokePen pen)
    {
        // A bgea() of 0 takes the pen's own color, and any other value paints through the pen's
        // brush.
        if ((int)pen.bgea() == 0)
        {
            Color color = pen.bgds();
            if (grayscale)
            {
                color = ToGrayscale(color);
            }
            // Grayscale runs first, so blending works on the gray value.
            if (blockStore.avod().asep() && color.A < 255)
            {
                color = BlendWithBackground(color, Color.FromArgb(255, 255, 255, 255));
            }
            graphicsWriter.WriteColor(color, true, canvas);
        }
        else
        {
            this.WriteBrush(pen.bgeb(), true);
        }
        // Negative values are clamped to 0.
        graphicsWriter.WriteFlatness(((pen.bgdt() < 0f) ? 0f : pen.bgdt()), canvas);
        int lineCap = GetLineCap(pen);
        graphicsWriter.WriteLineJoin(lineCap, canvas);
        int lineJoin = GetLineJoin(pen);
        graphicsWriter.WriteRenderingIntent(lineJoin, canvas);
        // The miter limit is written for both miter joins.
        if (pen.bgdx() == LineJoin.Miter || pen.bgdx() == LineJoin.MiterClipped)
        {
            graphicsWriter.WriteDashPhase(pen.bgdz(), canvas);
        }
        if (pen.bgdy() != DashStyle.Solid)
        {
            int dashCap = 0;
            // A dash cap is written only when the line cap is 0. A nonzero value from either one
            // makes the pattern scaled with cap compensation.
            if (lineCap == 0)
            {
                dashCap = GetDashCap(pen);
                graphicsWriter.WriteLineJoin(dashCap, canvas);
            }
            // No dash array is written when bgeg() is null or empty, even for the built-in styles.
            if (pen.bgeg() != null && 0 < pen.bgeg().Length)
            {
                float[] data = GetScaledDashPattern(pen, lineCap != 0 || dashCap != 0);
                graphicsWriter.WriteDash(data, pen.bged(), canvas);
            }
        }
    }

    internal void WriteBrush(Brush brush, bool stroking)
    {
        if (brush is SolidBrush solidBrush)
        {
            Color color = solidBrush.Color;
            if (grayscale)
            {
                color = ToGrayscale(color);
            }
            if (blockStore.avod().asep() && color.A < 255)
            {
                color = BlendWithBackground(color, Color.FromArgb(255, 255, 255, 255));
            }
            graphicsWriter.WriteColor(color, stroking, canvas);
        }
        else if (brush is HatchBrushWrapper || brush is TextureBrush)
        {
            PatternPaintBase pattern = resourceRegistry.GetPattern(brush);
            pageResources.AddPattern(pattern);
            graphicsWriter.WritePattern(guy.besu(), stroking, canvas);
            canvas.almi(new System.Text.StringBuilder(32).Append('/').Append(pattern.byzy()).Append(' ').Append(stroking ? StringTable.xjd(-301290643) : StringTable.xjd(-301290633))
                .ToString());
        }
    }

    internal void WriteImageBytes(byte[] data, PointF location, SizeF size, string name)
    {
        // The image is decoded only to read its pixel size. The stream and image are disposed
        // before the drawable receives the raw bytes.
        Size imageSize;
        using (MemoryStream stream = new MemoryStream(data))
        {
            using Image image = Image.FromStream(stream);
            imageSize = image.Size;
        }
        irj drawable = new irj(data, imageSize);
        this.WriteDrawableNamed(drawable, location, size, name);
    }

    internal void WriteBitmap(Bitmap bitmap, PointF location, SizeF size, string name)
    {
        ifu drawable = new ifu(bitmap, blockStore.avod().asep());
        this.WriteDrawableNamed(drawable, location, size, name);
    }

    internal void WriteDrawable(Drawable drawable, PointF location, SizeF size)
    {
        graphicsWriter.SaveState(canvas);
        // Maps the unit square onto the target box with the y axis flipped. For location (10,20)
        // and size (100,50), unit (0,0) goes to (10,70) and (0,1) goes to (10,20).
        Matrix matrix = new Matrix(size.Width, 0f, 0f, 0f - size.Height, location.X, location.Y + size.Height);
        graphicsWriter.ApplyMatrix(matrix, canvas);
        // Drawables whose aesa() is true and whose aerv() differs from guy.best() are written
        // inline. All others are registered as XObjects and referenced by name.
        if (drawable.aesa() && drawable.aerv() != guy.best())
        {
            XObjectResource.buyl(canvas, drawable);
        }
        else
        {
            XObjectResource resource = resourceRegistry.AddXObject(drawable);
            pageResources.AddXObject(resource);
            canvas.almi(StringTable.xjd(-301357307) + resource.byzy() + StringTable.xjd(-301290661));
        }
        graphicsWriter.RestoreState(canvas);
    }

    /// <summary>
    /// Works the same as WriteDrawable, except the XObject is registered under the given name.
    /// </summary>
    internal void WriteDrawableNamed(Drawable drawable, PointF location, SizeF size, string name)
    {
        graphicsWriter.SaveState(canvas);
        Matrix matrix = new Matrix(size.Width, 0f, 0f, 0f - size.Height, location.X, location.Y + size.Height);
        graphicsWriter.ApplyMatrix(matrix, canvas);
        if (drawable.aesa() && drawable.aerv() != guy.best())
        {
            XObjectResource.buyl(canvas, drawable);
        }
        else
        {
            XObjectResource resource = resourceRegistry.AddNamedXObject(drawable, name);
            pageResources.AddXObject(resource);
            canvas.almi(StringTable.xjd(-301357307) + resource.byzy() + StringTable.xjd(-301290661));
        }
        graphicsWriter.RestoreState(canvas);
    }

    internal void WriteResource(XObjectNode node, PointF location, SizeF size)
    {
        graphicsWriter.SaveState(canvas);
        // Form XObjects are scaled by the ratio of the target size to their own carf() size,
        // without flipping. Other nodes use the same unit-square mapping as WriteDrawable.
        Matrix m = ((node is FormXObjectResource form) ? new Matrix(size.Width / form.carf().Width, 0f, 0f, size.Height / form.carf().Height, location.X, location.Y) : new Matrix(size.Width, 0f, 0f, 0f - size.Height, location.X, location.Y + size.Height));
        graphicsWriter.ApplyMatrix(m, canvas);
        pageResources.AddXObject(node);
        canvas.almi(StringTable.xjd(-301357307) + node.byzy() + StringTable.xjd(-301290661));
        graphicsWriter.RestoreState(canvas);
    }

    internal void WriteVectorImage(FormXObjectResource form)
    {
        // Writes no matrix and no save/restore, so the form is drawn in the current transform.
        pageResources.AddXObject(form);
        canvas.almi(StringTable.xjd(-301357307) + form.byzy() + StringTable.xjd(-301290661));
    }

    /// <summary>
    /// Square gives 2, Round gives 1, otherwise 0. bgdu() is checked first, and bgdv() is consulted
    /// only when bgdu() is neither Square nor Round.
    /// </summary>
    private static int GetLineCap(StrokePen pen)
    {
        switch (pen.bgdu())
        {
            case LineCap.Square:
                return 2;
            case LineCap.Round:
                return 1;
        }
        switch (pen.bgdv())
        {
            case LineCap.Square:
                return 2;
            case LineCap.Round:
                return 1;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Bevel gives 2 and Round gives 1, while both miter joins fall through to 0.
    /// </summary>
    private static int GetLineJoin(StrokePen pen)
    {
        return pen.bgdx() switch
        {
            LineJoin.Bevel => 2,
            LineJoin.Round => 1,
            _ => 0,
        };
    }

    private static int GetDashCap(StrokePen pen)
    {
        DashCap dashCap = pen.bgdw();
        if (dashCap == DashCap.Round)
        {
            return 1;
        }
        return 0;
    }

    [BoolFlag(true)]
    internal static float[] GetDashPattern(StrokePen pen)
    {
        float[] array;
        switch (pen.bgdy())
        {
            case DashStyle.Solid:
                array = SolidPattern;
                break;
            case DashStyle.Dash:
                array = DashPattern;
                break;
            case DashStyle.Dot:
                array = DotPattern;
                break;
            case DashStyle.DashDot:
                array = DashDotPattern;
                break;
            case DashStyle.DashDotDot:
                array = DashDotDotPattern;
                break;
            case DashStyle.Custom:
                array = pen.bgeg();
                break;
            default:
                // Any other dash style throws an InvalidData exception.
                throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, StringTable.xjd(-301251394));
        }

        return (float[])array.Clone();
    }

    [BoolFlag(true)]
    internal static float[] GetScaledDashPattern(StrokePen pen, bool hasCaps)
    {
        float[] array = GetDashPattern(pen);
        ScaleDashPattern(pen, array, hasCaps);
        return array;
    }

    private static void ScaleDashPattern(StrokePen pen, float[] pattern, bool hasCaps)
    {
        // Widths below 1 scale as 1. Even indices are dashes and odd ones are gaps. With caps,
        // each dash loses 1 and each gap gains 1 before scaling, so Dash {3,1} at width 2 becomes
        // {4,4}, or {6,2} without caps.
        float scale = Math.Max(pen.bgdt(), 1f);
        for (int i = 0; i < pattern.Length; i++)
        {
            if (BinaryHelpers.IsOdd(i))
            {
                float gap = pattern[i];
                if (hasCaps)
                {
                    gap += 1f;
                }
                pattern[i] = gap * scale;
            }
            else
            {
                float dash = pattern[i];
                if (hasCaps)
                {
                    dash -= 1f;
                }
                pattern[i] = dash * scale;
            }
        }
    }

    internal static Color BlendWithBackground(Color color, Color background)
    {
        // The result is always opaque. For example, A=128 and R=0 on white give alpha 0.502, and
        // red becomes round(255*0.498)=127.
        double alpha = (double)(int)color.A / 255.0;
        double inverse = 1.0 - alpha;
        int red = (int)Math.Round((double)(int)color.R * alpha + (double)(int)background.R * inverse);
        int green = (int)Math.Round((double)(int)color.G * alpha + (double)(int)background.G * inverse);
        int blue = (int)Math.Round((double)(int)color.B * alpha + (double)(int)background.B * inverse);
        return Color.FromArgb(255, red, green, blue);
    }

    internal static Color ToGrayscale(Color color)
    {
        // The weighted sum is truncated to int and alpha is kept, so pure red (255,0,0) gives gray
        // 76.
        int gray = (int)(0.3 * (double)(int)color.R + 0.59 * (double)(int)color.G + 0.11 * (double)(int)color.B);
        return Color.FromArgb((int)color.A, gray, gray, gray);
    }
}
