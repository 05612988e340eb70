/*
 * Draws one preset shape from static geometry tables: thirteen vertices, a two-entry segment
 * table, fourteen formula commands and an empty handle list, on a 21600 by 21600 coordinate space.
 * Render reads the bounds of buci and takes up to three adjustment values from its frame's list.
 * It builds a ShapeGeometry2 from the shared tables and these values, then passes it with values
 * from the shape's handles to a ShapeRenderer3 of kind CurvedConnector5. That renderer gets the
 * rotation and two flags, and then a final call with buce, buci and the bounds.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;

internal sealed class PresetShapeGeometry : ShapeBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int[] adjustValues = new int[3];
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly System.Drawing.Point[] vertices;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly ushort[] segmentInfo;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly PathCommand3[] formulas;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly System.Drawing.Point[] handles;

    internal PresetShapeGeometry(RenderContext context, float x, float y, ShapeRenderer2 shape) : base(context, x, y, (ShapeObject) shape)
    {
    }

    internal override void Render()
    {
        // Bounds are truncated to whole numbers here, and the same truncated values feed both the
        // rectangle and the renderer.
        int left = (int) this.buci.GetLeft();
        int top = (int) this.buci.GetTop();
        int width = (int) this.buci.GetWidth();
        int height = (int) this.buci.GetHeight();
        RectangleF bounds = new RectangleF((float) left, (float) top, (float) width, (float) height);
        ArrayList adjustments = this.buci.GetFrame().buyr;
        int adjust1 = 0;
        int adjust2 = 0;
        int adjust3 = 0;
        // When the list has entries, columns 327, 328 and 329 each set one adjustment from their
        // row. A column that is absent gives 0, and a repeated column keeps its last value. An
        // empty list leaves the earlier adjustValues untouched.
        if (adjustments.Count > 0)
        {
            foreach (IndexPair2 pair in adjustments)
            {
                if (pair.GetColumn() == 327)
                    adjust1 = Convert.ToInt32(pair.GetRow());
                if (pair.GetColumn() == 328)
                    adjust2 = Convert.ToInt32(pair.GetRow());
                if (pair.GetColumn() == 329)
                    adjust3 = Convert.ToInt32(pair.GetRow());
            }

            this.adjustValues = new int[]{adjust1, adjust2, adjust3};
        }

        // Every instance shares the static tables; only the adjustment array differs between
        // instances.
        ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segmentInfo, formulas, this.adjustValues, (PointPair[]) null, 21600, 21600, int.MinValue, int.MinValue, handles);
        // Position and size are the truncated integers from above, and the next three arguments
        // come from the shape's right and left handle objects.
        ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.CurvedConnector5, left, top, width, height, this.buci.GetRightHandle().berc(), this.buci.GetRightHandle().berj(), this.buci.GetLeftHandle().aqmc(), geometry);
        renderer.kzo((float) this.buci.GetRotation());
        renderer.kzp(this.buci.IsPrinted());
        renderer.kzo(this.buci.IsLocked2());
        // This call comes after rotation and the two flags are set, and it receives the rectangle
        // built at the start.
        renderer.kzo(this.buce, this.buci, bounds);
    }

    static PresetShapeGeometry()
    {
        Point[] points = new Point[13];
        points[0] = new Point(0, 0);
        points[1] = new Point(-2147483648, 0);
        points[2] = new Point(-2147483647, -2147483646);
        points[3] = new Point(-2147483647, -2147483645);
        points[4] = new Point(-2147483647, -2147483644);
        points[5] = new Point(-2147483643, -2147483642);
        points[6] = new Point(-2147483641, -2147483642);
        points[7] = new Point(-2147483640, -2147483642);
        points[8] = new Point(-2147483639, -2147483638);
        points[9] = new Point(-2147483639, -2147483637);
        points[10] = new Point(-2147483639, -2147483636);
        points[11] = new Point(-2147483635, 21600);
        points[12] = new Point(21600, 21600);
        vertices = points;
        segmentInfo = new ushort[]{0x2004, 0x8000};
        PathCommand3[] commands = new PathCommand3[14];
        // Every command except number 12 refers to 0x147, 0x148 or 0x149, which equal 327, 328 and
        // 329, the same numbers Render matches on adjustment columns.
        commands[0] = new PathCommand3(0x2001, 0x147, 1, 2);
        commands[1] = new PathCommand3(0x2000, 0x147, 0, 0);
        commands[2] = new PathCommand3(0x2001, 0x148, 1, 4);
        commands[3] = new PathCommand3(0x2001, 0x148, 1, 2);
        commands[4] = new PathCommand3(0x2001, 0x148, 3, 4);
        commands[5] = new PathCommand3(0x6002, 0x407, 0x147, 0);
        commands[6] = new PathCommand3(0x2000, 0x148, 0, 0);
        commands[7] = new PathCommand3(0x6002, 0x147, 0x149, 0);
        commands[8] = new PathCommand3(0x6002, 0x407, 0x149, 0);
        commands[9] = new PathCommand3(0x2000, 0x149, 0, 0);
        commands[10] = new PathCommand3(0x6002, 0x148, 0x40b, 0);
        commands[11] = new PathCommand3(0x2002, 0x148, 0x5400, 0);
        commands[12] = new PathCommand3(0x2002, 0x40b, 0x5400, 0);
        commands[13] = new PathCommand3(0x2002, 0x149, 0x5400, 0);
        formulas = commands;
        // Empty, so the geometry is built with no handles.
        handles = new System.Drawing.Point[0];
    }
}
