/*
 * Draws a vertical-scroll auto shape whose path depends on eight adjust values. Render starts from
 * the eight defaults and overwrites any slot whose column id, 327 to 334, appears in the frame's
 * adjust list. It builds a ShapeGeometry2 from the static tables and those values and draws it
 * through a ShapeRenderer3, between a save and a restore of the graphics state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapeWithAdjustments : ShapeBase
{
    /// <summary>
    /// Same defaults as the locals in Render; this field is replaced only when the frame has adjust
    /// values.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    int[] m_adjValues = new int[] { 23400, 24400, 25200, 21600, 25200, 4050, 23400, 4050 };

    internal ShapeWithAdjustments(RenderContext entry, float x, float y, ShapeRenderer2 context) : base(entry, x, y, context)
    {
    }

    #region Methods
    /// <summary>
    /// Static tables shared by every instance and passed unchanged into ShapeGeometry2; only the
    /// array references are readonly, so their elements must not be written.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly System.Drawing.Point[] m_defaultAdj = new System.Drawing.Point[]{new System.Drawing.Point(0, 0), new System.Drawing.Point(21600, 0), new System.Drawing.Point(21600, 21600), new System.Drawing.Point(0, 21600), new System.Drawing.Point(0, 0), new System.Drawing.Point(-2147483648, -2147483647), new System.Drawing.Point(-2147483646, -2147483645), new System.Drawing.Point(-2147483644, -2147483643), new System.Drawing.Point(-2147483642, -2147483641)};
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly ushort[] m_segInfo = new ushort[]{(ushort)4, (ushort)24576, (ushort)32784, (ushort)3, (ushort)43520, (ushort)32768};
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly System.Drawing.Point[] m_scrollAdj = new System.Drawing.Point[]{new System.Drawing.Point(10800, 0), new System.Drawing.Point(0, 10800), new System.Drawing.Point(10800, 21600), new System.Drawing.Point(21600, 10800), new System.Drawing.Point(-2147483648, -2147483647)};

    /// <summary>
    /// Each formula takes one of the ids 327 to 334 in order, matching the column ids Render maps
    /// onto adj_1 to adj_8.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] m_formulas = new PathCommand3[]{new PathCommand3(8192, 327, 0, 0), new PathCommand3(8192, 328, 0, 0), new PathCommand3(8192, 329, 0, 0), new PathCommand3(8192, 330, 0, 0), new PathCommand3(8192, 331, 0, 0), new PathCommand3(8192, 332, 0, 0), new PathCommand3(8192, 333, 0, 0), new PathCommand3(8192, 334, 0, 0)};

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly PointPair[] m_defaultSegs = new PointPair[] { new PointPair(0, 0, 21600, 21600) };

    /// <summary>
    /// Renders the shape.
    /// </summary>
    internal override void Render()
    {
        //Get the Geometry information of the Auto Shape
        int x = (int)base.DrawingObject.GetLeft();
        // Bounds are truncated to int, and r below is built from these truncated values.
        int y = (int)base.DrawingObject.GetTop();
        int width = (int)base.DrawingObject.GetWidth();
        int height = (int)base.DrawingObject.GetHeight();

        RectangleF r = new RectangleF(x, y, width, height);

        GraphicsState g = base.Graphics.Save();
        base.Graphics.ApplySmoothing(SmoothingMode.AntiAlias, true);

        System.Collections.ArrayList avList = base.DrawingObject.GetFrame().AdjustValues;

        int adj_1 = 23400, adj_2 = 24400, adj_3 = 25200, adj_4 = 21600, adj_5 = 25200, adj_6 = 4050, adj_7 = 23400, adj_8 = 4050;

        // With an empty list, m_adjValues is left as it is, including values stored by an earlier
        // Render.
        if (base.DrawingObject.GetFrame().AdjustValues.Count > 0)
        {
            // Values are matched by column id, not position, so their order does not matter. A
            // later entry with the same id overwrites an earlier one, and unknown ids are ignored.
            // For example, a single entry for column 330 with row 18000 changes only adj_4, to
            // 18000.
            foreach (IndexPair2 a in avList)
            {
                if (a.GetColumn() == 327)
                    adj_1 = System.Convert.ToInt32(a.GetRow());
                if (a.GetColumn() == 328)
                    adj_2 = System.Convert.ToInt32(a.GetRow());
                if (a.GetColumn() == 329)
                    adj_3 = System.Convert.ToInt32(a.GetRow());
                if (a.GetColumn() == 330)
                    adj_4 = System.Convert.ToInt32(a.GetRow());
                if (a.GetColumn() == 331)
                    adj_5 = System.Convert.ToInt32(a.GetRow());
                if (a.GetColumn() == 332)
                    adj_6 = System.Convert.ToInt32(a.GetRow());
                if (a.GetColumn() == 333)
                    adj_7 = System.Convert.ToInt32(a.GetRow());
                if (a.GetColumn() == 334)
                    adj_8 = System.Convert.ToInt32(a.GetRow());
            }

            m_adjValues = new int[] { adj_1, adj_2, adj_3, adj_4, adj_5, adj_6, adj_7, adj_8};
        }
        ShapeGeometry2 shape;
        ShapeRenderer3 lf;
        {
            shape = new ShapeGeometry2(
                        m_defaultAdj, m_segInfo, m_formulas, m_adjValues, m_defaultSegs, 21600, 21600, Int32.MinValue, Int32.MinValue, m_scrollAdj);

            //Grab the fill and line format of this auto shape
            if (base.DrawingObject.GetLeftHandle().IsColorEmpty())
                base.DrawingObject.GetLeftHandle().SetColor(Color.White);

            // The white default fill was written back into the drawing object's left handle, so it
            // remains after rendering.
            lf = new ShapeRenderer3(ShapeKind4.VerticalScroll, x, y, width, height, base.DrawingObject.GetRightHandle().GetX(), base.DrawingObject.GetRightHandle().GetY(),
                base.DrawingObject.GetLeftHandle().GetColor(), shape);
            // Flip and rotation are applied to the renderer before Apply draws.
            lf.ApplyFlipRotate((float)base.DrawingObject.GetRotation());
            lf.Apply(base.Graphics, base.DrawingObject, r);

            base.Draw();
            // Restores the state saved before antialiasing was enabled, so the smoothing change
            // does not carry over to later drawing.
            base.Graphics.RestoreState(g);
        }
    }

    #endregion
}
