/*
 * Draws one preset shape from fixed geometry tables laid out on a 21600 by 21600 grid. DrawShape
 * reads the frame's first adjustment, or uses 1800 when there is none, then builds the geometry
 * from the static tables and that value. It passes the geometry, together with the shape's bounds,
 * rotation, line color, weight and fill, to a renderer, and then draws the text. The canvas state
 * is saved first and restored last, so the antialias setting does not leak to later drawing.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PresetShapeObject : ShapeBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int[] adjustValues = new int[] {3600};

    internal PresetShapeObject(RenderContext context, float x, float y, ShapeRenderer2 shape)
        : base(context, x, y, shape)
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Point[] vertices = new Point[]
    {
    new Point(int.MinValue, 0),
    new Point(0, -2147483647),
    new Point(0, -2147483646),
    new Point(int.MinValue, 21600),
    new Point(-2147483645, 21600),
    new Point(21600, -2147483646),
    new Point(21600, -2147483647),
    new Point(-2147483645, 0),
    new Point(int.MinValue, 0),
    new Point(int.MinValue, 0),
    new Point(0, -2147483647),
    new Point(0, -2147483646),
    new Point(int.MinValue, 21600),
    new Point(-2147483645, 21600),
    new Point(21600, -2147483646),
    new Point(21600, -2147483647),
    new Point(-2147483645, 0),
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly ushort[] segments = new ushort[]
    {
    42753, 1, 43009, 1, 42753, 1, 43009, 1, 24576, 33044, 42753, 1, 43009, 32768, 42753, 1, 43009, 32768,
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Point[] connectionPoints = new Point[]
    {
    new Point(10800, 0), new Point(0, 10800), new Point(10800, 21600), new Point(21600, 10800),
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly PathCommand3[] formulas = new PathCommand3[]
    {
    new PathCommand3(24576, 320, 327, 0), new PathCommand3(24576, 321, 327, 0), new PathCommand3(40960, 323, 0, 327),
    new PathCommand3(40960, 322, 0, 327), new PathCommand3(8322, 327, 0, 450), new PathCommand3(8192, 1028, 0, 10800),
    new PathCommand3(32768, 0, 0, 327), new PathCommand3(40960, 1030, 0, 1029), new PathCommand3(40960, 320, 0, 1031),
    new PathCommand3(40960, 321, 0, 1031), new PathCommand3(24576, 322, 1031, 0), new PathCommand3(24576, 323, 1031, 0),
    new PathCommand3(40960, 320, 0, 1029), new PathCommand3(40960, 321, 0, 1029), new PathCommand3(24576, 322, 1029, 0),
    new PathCommand3(24576, 323, 1029, 0),
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly PointPair[] textRectangles = new PointPair[]
    {
    new PointPair(new Point(-2147483640, -2147483639), new Point(-2147483638, -2147483637)),
    };

    internal override void DrawShape()
    {
        // The bounds are truncated to whole numbers before they become the drawing rectangle.
        int left = (int)Shape.GetLeft();
        int top = (int)Shape.GetTop();
        int width = (int)Shape.GetWidth();
        int height = (int)Shape.GetHeight();
        RectangleF bounds = new RectangleF(left, top, width, height);
        GraphicsState state = Canvas.Save();
        Canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        int adjust = 0;
        // Only the first adjustment is read; its row value, converted to an int, becomes the
        // single adjust value.
        if (Shape.GetFrame().Adjustments.Count > 0)
        {
            adjust = Convert.ToInt32(((IndexPair2)Shape.GetFrame().Adjustments[0]).GetRow());
            adjustValues = new int[]
            {
            adjust,
            };
        }
        else
        {
            adjustValues = new int[]
            {
            1800,
            };
        }

        ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segments, formulas, adjustValues, textRectangles, 21600, 21600, int.MinValue, int.MinValue, connectionPoints);
        // An empty left handle is given a white color before its fill is passed to the renderer.
        if (Shape.GetLeftHandle().IsEmpty())
        {
            Shape.GetLeftHandle().SetColor(Color.White);
        }

        // Line color and weight come from the right handle, while the fill comes from the left
        // handle.
        ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.BracketPair, left, top, width, height, Shape.GetRightHandle().GetColor(), Shape.GetRightHandle().GetWeight(), Shape.GetLeftHandle().GetFill(), geometry);
        renderer.SetRotation((float)Shape.GetRotation());
        renderer.Draw(Canvas, Shape, bounds);
        // Text is drawn after the shape so it sits on top, and this still happens inside the saved
        // canvas state.
        base.DrawText();
        Canvas.RestoreState(state);
    }
}
