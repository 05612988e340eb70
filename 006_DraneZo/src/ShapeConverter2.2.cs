/*
 * Converts arrays between System.Drawing types and their wrappers one element at a time, so each
 * output is as long as its input, and wraps a Brush in the wrapper for its concrete kind. A null
 * array throws when its Length is read.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapeConverter2
{
    internal static PointF[] ToPointFs(PointWrapper[] points)
    {
        PointF[] pts = new PointF[points.Length];
        int i = 0;
        foreach (PointWrapper p in points)
        {
            // Indexes by the counter rather than the loop variable; both refer to the same
            // element.
            pts[i] = points[i].GetPoint();
            i++;
        }
        return pts;
    }
    internal static PointWrapper[] ToPointWrappers(PointF[] points)
    {
        PointWrapper[] pts = new PointWrapper[points.Length];
        int i = 0;
        foreach (PointF p in points)
        {
            pts[i] = new PointWrapper(points[i]);
            i++;
        }
        return pts;
    }

    internal static Color[] ToColors(DrawingColor[] colors)
    {
        Color[] cols = new Color[colors.Length];
        for (int i = 0; i < cols.Length; i++)
        {
            cols[i] = colors[i].ToColor();
        }
        return cols;
    }

    internal static DrawingColor[] ToColorWrappers(Color[] colors)
    {
        DrawingColor[] cols = new DrawingColor[colors.Length];
        for (int i = 0; i < cols.Length; i++)
        {
            cols[i] = new DrawingColor(colors[i]);
        }
        return cols;
    }

    internal static RectangleF[] ToRectangles(FloatRectangle[] rectangles)
    {
        RectangleF[] rects = new RectangleF[rectangles.Length];
        int i = 0;
        foreach (FloatRectangle rect in rectangles)
        {
            rects[i] = rectangles[i].ToRectangleF();
            i++;
        }
        return rects;
    }

    internal static BrushBase WrapBrush(Brush brush)
    {
        // The checks run in order and the first match wins; a null brush passes none of them.
        if (brush is SolidBrush)
        {
            return new SolidBrushWrapper((SolidBrush)brush);
        }
        if (brush is TextureBrush)
        {
            return new TexturedBrush((TextureBrush)brush);
        }
        if (brush is HatchBrush)
        {
            return new HatchBrushWrapper((HatchBrush)brush);
        }
        if (brush is PathGradientBrush)
        {
            return new GradientBrush2((PathGradientBrush)brush);
        }
        if (brush is LinearGradientBrush)
        {
            return new LinearGradientBrushWrapper((LinearGradientBrush)brush);
        }
        // Reached only when no System.Drawing brush type matched: the object is converted back to
        // a Brush, wrapped recursively, and that result is placed inside a CustomBrushWrapper.
        if ((object)brush is GradientBrushWrapper)
        {
            return new CustomBrushWrapper(WrapBrush((Brush)(GradientBrushWrapper)(object)brush));
        }
        
        // Any other brush type yields null rather than an exception.
        return null;
    }
}
