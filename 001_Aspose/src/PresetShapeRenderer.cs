/*
 * Draws a preset shape by handing fixed outline tables and three adjust values to ShapeGeometry2,
 * then drawing the result through ShapeRenderer3 as ShapeKind4.CircularArrow. Render reads the
 * adjust values from the frame's buyr list: each IndexPair2 picks a slot with GetColumn (327, 328
 * or 329) and supplies a value with GetRow, and slots left unset take the same defaults as
 * adjustValues. All drawing happens between GraphicsCanvas.Save and RestoreState, with
 * anti-aliasing on. The static tables are passed through unchanged and are read only by
 * ShapeGeometry2.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PresetShapeRenderer : ShapeBase
{
    [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int[] adjustValues = new int[3] { 11796480, 0, 5500 };

    internal PresetShapeRenderer(RenderContext aclRect, float nOutline, float strokeWidth, ShapeRenderer2 graphicsPath)
        : base(aclRect, nOutline, strokeWidth, (ShapeObject)graphicsPath)
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Point[] vertices = new Point[11]
    {
        new Point(-2147483645, -2147483645),
        new Point(-2147483628, -2147483628),
        new Point(-2147483629, -2147483630),
        new Point(-2147483631, -2147483632),
        new Point(0, 0),
        new Point(21600, 21600),
        new Point(-2147483639, -2147483640),
        new Point(-2147483637, -2147483638),
        new Point(-2147483624, -2147483625),
        new Point(-2147483617, -2147483618),
        new Point(-2147483619, -2147483620)
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly ushort[] segmentInfo = new ushort[5] { 41988, 42244, 3, 24576, 32768 };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Point[] guidePoints = new Point[6]
    {
        new Point(-2147483598, -2147483599),
        new Point(-2147483606, -2147483605),
        new Point(-2147483596, -2147483597),
        new Point(-2147483624, -2147483625),
        new Point(-2147483617, -2147483618),
        new Point(-2147483619, -2147483620)
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly PathCommand3[] formulas = new PathCommand3[57]
    {
        new PathCommand3(8192, 327, 0, 0),
        new PathCommand3(8192, 328, 0, 0),
        new PathCommand3(8192, 329, 0, 0),
        new PathCommand3(32768, 10800, 0, 329),
        new PathCommand3(16393, 10800, 327, 0),
        new PathCommand3(16394, 10800, 327, 0),
        new PathCommand3(16393, 10800, 328, 0),
        new PathCommand3(16394, 10800, 328, 0),
        new PathCommand3(8192, 1028, 10800, 0),
        new PathCommand3(8192, 1029, 10800, 0),
        new PathCommand3(8192, 1030, 10800, 0),
        new PathCommand3(8192, 1031, 10800, 0),
        new PathCommand3(24585, 1026, 327, 0),
        new PathCommand3(24586, 1026, 327, 0),
        new PathCommand3(24585, 1026, 328, 0),
        new PathCommand3(24586, 1026, 328, 0),
        new PathCommand3(8192, 1036, 10800, 0),
        new PathCommand3(8192, 1037, 10800, 0),
        new PathCommand3(8192, 1038, 10800, 0),
        new PathCommand3(8192, 1039, 10800, 0),
        new PathCommand3(32768, 21600, 0, 1027),
        new PathCommand3(16393, 13500, 328, 0),
        new PathCommand3(16394, 13500, 328, 0),
        new PathCommand3(8192, 1045, 10800, 0),
        new PathCommand3(8192, 1046, 10800, 0),
        new PathCommand3(8192, 329, 0, 2700),
        new PathCommand3(24585, 1049, 328, 0),
        new PathCommand3(24586, 1049, 328, 0),
        new PathCommand3(8192, 1050, 10800, 0),
        new PathCommand3(8192, 1051, 10800, 0),
        new PathCommand3(24576, 1058, 1060, 0),
        new PathCommand3(24576, 1059, 1061, 0),
        new PathCommand3(24585, 1063, 328, 0),
        new PathCommand3(24586, 1063, 328, 0),
        new PathCommand3(8192, 1056, 10800, 0),
        new PathCommand3(8192, 1057, 10800, 0),
        new PathCommand3(24585, 1065, 1062, 0),
        new PathCommand3(24586, 1065, 1062, 0),
        new PathCommand3(8206, 328, 90, 0),
        new PathCommand3(32768, 10800, 0, 1064),
        new PathCommand3(8193, 1027, 1, 2),
        new PathCommand3(8192, 1064, 2700, 0),
        new PathCommand3(24578, 1041, 1033, 0),
        new PathCommand3(24578, 1040, 1032, 0),
        new PathCommand3(24578, 1024, 1080, 0),
        new PathCommand3(16393, 10800, 1068, 0),
        new PathCommand3(16394, 10800, 1068, 0),
        new PathCommand3(24585, 1026, 1068, 0),
        new PathCommand3(24586, 1026, 1068, 0),
        new PathCommand3(8192, 1069, 10800, 0),
        new PathCommand3(8192, 1070, 10800, 0),
        new PathCommand3(8192, 1071, 10800, 0),
        new PathCommand3(8192, 1072, 10800, 0),
        new PathCommand3(40960, 1025, 0, 1024),
        new PathCommand3(8206, 0, 360, 0),
        new PathCommand3(40966, 1077, 0, 1078),
        new PathCommand3(24576, 1025, 1079, 0)
    };

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly PointPair[] textRects = new PointPair[1]
    {
        new PointPair(3200, 3200, 18400, 18400)
    };

    internal override void Render()
    {
        // The bounds are cast to int, so any fractional part of the position or size is dropped
        // before both the renderer and the bounds rectangle use them, e.g. 10.7 becomes 10.
        int x = (int)RenderContext2.GetLeft();
        int y = (int)RenderContext2.GetTop();
        int width = (int)RenderContext2.GetWidth();
        int height = (int)RenderContext2.GetHeight();
        RectangleF bounds = new RectangleF(x, y, width, height);
        // Paired with RestoreState as the last step of Render, so the smoothing set below is
        // scoped to this call.
        GraphicsState state = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        int red = 0;
        int green = 0;
        int blue = 0;
        if (RenderContext2.GetFrame().buyr.Count > 0)
        {
            switch (RenderContext2.GetFrame().buyr.Count)
            {
            // Three entries fill the slots in list order, and their columns are not checked.
            case 3:
                red = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
                green = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow());
                blue = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetRow());
                break;
            // Two entries must come in ascending column order, and the slot they skip keeps its
            // default. For example, columns 327 and 329 with rows 90 and 3000 give {90, 0, 3000}.
            case 2:
                if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 328)
                {
                    red = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
                    green = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow());
                    blue = 5500;
                }
                else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
                {
                    red = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
                    green = 0;
                    blue = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow());
                }
                else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
                {
                    red = 11796480;
                    green = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
                    blue = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow());
                }
                break;
            // With one entry, column 327 sets the first slot, 328 the second, and any other column
            // the third, e.g. column 328 with row 45 gives {11796480, 45, 5500}.
            case 1:
                if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327)
                {
                    red = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
                    green = 0;
                    blue = 5500;
                }
                else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328)
                {
                    red = 11796480;
                    green = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
                    blue = 5500;
                }
                else
                {
                    red = 11796480;
                    green = 0;
                    blue = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
                }
                break;
            // With more than three entries, all of them are ignored and the three defaults are
            // used.
            default:
                red = 11796480;
                green = 0;
                blue = 5500;
                break;
            }
            adjustValues = new int[3] { red, green, blue };
        }
        ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segmentInfo, formulas, adjustValues, textRects, 21600, 21600, int.MinValue, int.MinValue, guidePoints);
        // When aqme() is true, the left handle gets Color.White through aqma before aqmc() is read
        // for the renderer.
        if (RenderContext2.GetLeftHandle().aqme())
        {
            RenderContext2.GetLeftHandle().aqma(Color.White);
        }
        ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.CircularArrow, x, y, width, height, RenderContext2.GetRightHandle().berc(), RenderContext2.GetRightHandle().berj(), RenderContext2.GetLeftHandle().aqmc(), geometry);
        // The rotation goes to the renderer before the call that receives the canvas, context and
        // bounds.
        renderer.kzo((float)RenderContext2.GetRotation());
        renderer.kzo(GraphicsCanvas, RenderContext2, bounds);
        // base.lef runs after the shape is handed off and before the saved state is restored, so
        // it still sees anti-aliasing on.
        base.lef();
        GraphicsCanvas.RestoreState(state);
    }
}
