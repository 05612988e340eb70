/*
 * Draws one preset shape in a 21600 by 21600 unit space. It uses static path, segment, formula,
 * connection-site and text-rectangle tables, plus four adjust values. DrawShape reads the adjust
 * values from frame properties keyed 327 to 330 and builds a ShapeGeometry2 from the tables. A
 * ShapeRenderer3 paints it with the outline from the right handle and the fill from the left
 * handle. Text is then drawn, and the graphics state saved at the start is restored.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class FrameShape2 : ShapeBase
{
    /// <summary>
    /// The first five points trace the outer square from (0,0) around and back to (0,0).
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Point[] vertices = new Point[7]
    {
        new Point(0, 0),
        new Point(21600, 0),
        new Point(21600, 21600),
        new Point(0, 21600),
        new Point(0, 0),
        new Point(int.MinValue, -2147483647),
        new Point(-2147483646, -2147483645)
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly ushort[] segmentInfo = new ushort[6] { 4, 24576, 32784, 1, 43520, 32768 };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Point[] connectionSites = new Point[5]
    {
        new Point(10800, 0),
        new Point(0, 10800),
        new Point(10800, 21600),
        new Point(21600, 10800),
        new Point(int.MinValue, -2147483647)
    };

    /// <summary>
    /// Formulas 0 to 7 reference property keys 327 to 334. DrawShape overrides only the first four
    /// adjust values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly PathCommand3[] formulas = new PathCommand3[8]
    {
        new PathCommand3(8192, 327, 0, 0),
        new PathCommand3(8192, 328, 0, 0),
        new PathCommand3(8192, 329, 0, 0),
        new PathCommand3(8192, 330, 0, 0),
        new PathCommand3(8192, 331, 0, 0),
        new PathCommand3(8192, 332, 0, 0),
        new PathCommand3(8192, 333, 0, 0),
        new PathCommand3(8192, 334, 0, 0)
    };

    /// <summary>
    /// Per-instance values. They are replaced only when the frame has properties, so a later draw
    /// without properties reuses the last values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int[] adjustments = new int[4] { -1800, 24300, -1800, 4050 };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly PointPair[] textRects = new PointPair[1]
    {
        new PointPair(0, 0, 21600, 21600)
    };

    internal FrameShape2(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape)
        : base(context, offsetX, offsetY, shape)
    {
    }

    internal override void DrawShape()
    {
        // Bounds are cut to whole numbers before drawing, so fractions are dropped (for example,
        // 10.9 becomes 10).
        int x = (int)RenderContext2.GetLeft();
        int y = (int)RenderContext2.GetTop();
        int width = (int)RenderContext2.GetWidth();
        int height = (int)RenderContext2.GetHeight();
        RectangleF rectangleF = new RectangleF(x, y, width, height);
        GraphicsState state = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        ArrayList properties = RenderContext2.GetFrame().Properties;
        // These defaults match the field's initial values. Any key missing from the properties
        // keeps its default.
        int adjust1 = -1800;
        int adjust2 = 24300;
        int adjust3 = -1800;
        int adjust4 = 4050;
        if (RenderContext2.GetFrame().Properties.Count > 0)
        {
            // If the same key appears twice, the later property wins. Convert.ToInt32 throws if
            // the row value cannot be converted.
            foreach (IndexPair2 property in properties)
            {
                if (property.GetColumn() == 327)
                {
                    adjust1 = Convert.ToInt32(property.GetRow());
                }
                if (property.GetColumn() == 328)
                {
                    adjust2 = Convert.ToInt32(property.GetRow());
                }
                if (property.GetColumn() == 329)
                {
                    adjust3 = Convert.ToInt32(property.GetRow());
                }
                if (property.GetColumn() == 330)
                {
                    adjust4 = Convert.ToInt32(property.GetRow());
                }
            }
            adjustments = new int[4] { adjust1, adjust2, adjust3, adjust4 };
        }
        ShapeRenderer3 drawing;
        {
            ShapeGeometry2 shapeImpl = new ShapeGeometry2(vertices, segmentInfo, formulas, adjustments, textRects, 21600, 21600, int.MinValue, int.MinValue, connectionSites);
            // An empty left handle is given white, so the shape always has a fill.
            if (RenderContext2.GetLeftHandle().IsEmpty())
            {
                RenderContext2.GetLeftHandle().SetColor(Color.White);
            }
            drawing = new ShapeRenderer3(ShapeKind4.Callout90, x, y, width, height, RenderContext2.GetRightHandle().GetColor(), RenderContext2.GetRightHandle().GetWidth(), RenderContext2.GetLeftHandle().GetFill(), shapeImpl);
            drawing.SetRotation((float)RenderContext2.GetRotation());
            drawing.Draw(GraphicsCanvas, RenderContext2, rectangleF);
            // Text is drawn while the antialiased state is still active. RestoreState then undoes
            // the smoothing change for later drawing.
            base.DrawText();
            GraphicsCanvas.RestoreState(state);
        }
    }
}
