/*
 * Draws an arc-style auto shape from fixed path tables plus three adjust values. Render reads the
 * shape's bounds and maps the frame's adjust-value list onto the three slots, filling gaps with
 * the defaults 13000, 19400 and 7200. It stores them in m_adjValues, builds a ShapeGeometry2 from
 * the static tables and those values, and hands it to a ShapeRenderer3 that applies flip, rotation
 * and fill before the base class draws. The graphics state is saved before antialiasing is
 * switched on and restored at the end, so the smoothing change does not leak to later shapes.
 */
using System;
using System.Drawing;

internal sealed class ArcShape4 : ShapeBase
{
    /// <summary>
    /// Per-instance adjust values fed to the geometry. Render replaces them only when the frame has
    /// adjust values; otherwise the current contents, initially these defaults, are used as they
    /// are.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    int[] m_adjValues = new int[]{13000, 19400, 7200};

	internal ArcShape4 (RenderContext entry, float x, float y, ShapeRenderer2 context)
		: base (entry, x, y, context)
	{
	}

    /// <summary>
    /// These static tables are shared by every instance and passed unchanged into ShapeGeometry2.
    /// The readonly modifier only fixes the array references, so writing into an element would
    /// change the geometry of every arc.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly System.Drawing.Point[] m_defaultAdj = new System.Drawing.Point[] { new System.Drawing.Point(0, -21600), new System.Drawing.Point(-2147483643, 21600), new System.Drawing.Point(0, 0), new System.Drawing.Point(-2147483639, 21600), new System.Drawing.Point(-2147483640, 21600), new System.Drawing.Point(-2147483642, -21600), new System.Drawing.Point(-2147483634, 21600), new System.Drawing.Point(-2147483640, 21600), new System.Drawing.Point(-2147483642, 0), new System.Drawing.Point(0, 0), new System.Drawing.Point(0, -21600), new System.Drawing.Point(-2147483643, 21600), new System.Drawing.Point(-2147483633, -2147483636), new System.Drawing.Point(-2147483637, -2147483646), new System.Drawing.Point(-2147483631, -2147483646), new System.Drawing.Point(-2147483629, 0), new System.Drawing.Point(-2147483630, -2147483646), new System.Drawing.Point(-2147483632, -2147483646), new System.Drawing.Point(-2147483642, -21600), new System.Drawing.Point(-2147483634, 21600), new System.Drawing.Point(-2147483632, -2147483646), new System.Drawing.Point(-2147483633, -2147483636) };
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly ushort[] m_segInfo = new ushort[] { (ushort)41732, (ushort)1, (ushort)42244, (ushort)1, (ushort)24576, (ushort)32770, (ushort)41732, (ushort)4, (ushort)42244, (ushort)24576, (ushort)32768 };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly System.Drawing.Point[] m_eqAdj = new System.Drawing.Point[] { new System.Drawing.Point(-2147483629, 0), new System.Drawing.Point(-2147483631, -2147483646), new System.Drawing.Point(-2147483626, 0), new System.Drawing.Point(-2147483633, 21600), new System.Drawing.Point(-2147483630, -2147483646)};

    /// <summary>
    /// The first three formulas take 327, 328 and 329 as their second argument, the same column ids
    /// Render uses to route adjust values into adj1, adj2 and adj3.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly PathCommand3[] m_formulas = new PathCommand3[] { new PathCommand3(8192, 327, (int)0, (int)0), new PathCommand3(8192, 328, (int)0, (int)0), new PathCommand3(8192, 329, (int)0, (int)0), new PathCommand3(32768, 21600, (int)0, 328), new PathCommand3(8192, 329, (int)0, (int)0), new PathCommand3(24576, 327, 1027, (int)0), new PathCommand3(57344, 328, 328, 1031), new PathCommand3(8192, 327, 21600, (int)0), new PathCommand3(24576, 1033, 1030, (int)0), new PathCommand3(8193, 1029, (int)1, (int)2), new PathCommand3(40975, 1028, 21600, 1033), new PathCommand3(24576, 1034, 1033, (int)0), new PathCommand3(24591, 1030, 1029, 21600), new PathCommand3(32768, 21600, (int)0, 1036), new PathCommand3(24576, 1029, 1030, (int)0), new PathCommand3(8193, 1038, (int)1, (int)2), new PathCommand3(24576, 1035, 1030, (int)0), new PathCommand3(40960, 1035, (int)0, 1027), new PathCommand3(24576, 1040, 1027, (int)0), new PathCommand3(24576, 1039, 1033, (int)0), new PathCommand3(8193, 327, (int)2, (int)7), new PathCommand3(40960, 328, (int)0, 1044), new PathCommand3(8193, 1030, (int)1, (int)2)};

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly PointPair[] m_defaultSegs = new PointPair[] { new PointPair(-2147483628, 2900, -2147483627, 18700) };

    /// <summary>
    /// Renders the shape.
    /// </summary>
    internal override void Render()
    {
        //Get the Geometry information of the Auto Shape
        int x = (int)base.DrawingObject.GetLeft();
        // Each bound is truncated to int, so a value of 10.7 becomes 10, and r below is built from
        // these truncated values so the rectangle and the renderer's bounds agree.
        int y = (int)base.DrawingObject.GetTop();
        int width = (int)base.DrawingObject.GetWidth();
        int height = (int)base.DrawingObject.GetHeight();

        RectangleF r = new RectangleF(x, y, width, height);

        System.Drawing.Drawing2D.GraphicsState g = base.Graphics.Save();
        base.Graphics.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);

        int adj1 = 0;
        int adj2 = 0;
        int adj3 = 0;

        // An empty list leaves m_adjValues untouched. With three values they are taken by
        // position, without checking their column ids.
        if (base.DrawingObject.GetFrame().AdjustValues.Count > 0)
        {
            switch (base.DrawingObject.GetFrame().AdjustValues.Count)
            {
                case 3:
                    adj1 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetRow());
                    adj2 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[1]).GetRow());
                    adj3 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[2]).GetRow());
                    break;
                // With two values, the column-id pair decides which two slots are read, and the
                // slot not present takes its default.
                case 2:
                    if (((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetColumn() == 327 && ((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[1]).GetColumn() == 328)
                    {
			            adj1 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetRow());
			            adj2 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[1]).GetRow());
			            adj3 = 7200;
                    }
                    else if (((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetColumn() == 327 && ((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[1]).GetColumn() == 329)
                    {
                        adj1 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetRow());
                        adj2 = 19400;
                        adj3 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[1]).GetRow());
                    }
                    else if (((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetColumn() == 328 && ((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[1]).GetColumn() == 329)
                    {
                        adj1 = 13000;
                        adj2 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetRow());
                        adj3 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[1]).GetRow());
                    }
                    break;
                // A single value goes to adj1 for column 327, adj2 for 328, and adj3 for any other
                // column. For example, a column-329 value of 5000 gives {13000, 19400, 5000}.
                case 1:
                    if (((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetColumn() == 327)
                    {
			            adj1 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetRow());
                        adj2 = 19400;
                        adj3 = 7200;
                    }
                    else if (((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetColumn() == 328)
                    {
                        adj1 = 13000;
                        adj2 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetRow());
                        adj3 = 7200;
                    }
                    else
                    {
                        adj1 = 13000;
                        adj2 = 19400;
                        adj3 = (int)System.Convert.ToInt32(((IndexPair2)base.DrawingObject.GetFrame().AdjustValues[0]).GetRow());
                    }
                    break;
                // Four or more values are ignored and all three defaults are used.
                default:
                    adj1 = 13000;
                    adj2 = 19400;
                    adj3 = 7200;
                    break;
            }
            // The new array replaces the field, so it also feeds any later Render call whose frame
            // has no adjust values.
            m_adjValues = new int[] { adj1, adj2, adj3};
        }
        ShapeGeometry2 shape;
        {
            shape = new ShapeGeometry2(
                m_defaultAdj, m_segInfo, m_formulas, m_adjValues, m_defaultSegs, 21600, 21600, Int32.MinValue, Int32.MinValue, m_eqAdj);

            //Grab the fill and line format of this auto shape
            if (base.DrawingObject.GetLeftHandle().IsColorEmpty())
                base.DrawingObject.GetLeftHandle().SetColor(Color.White);

            // The empty-color check just above writes White back into the drawing object's left
            // handle, so that default persists after rendering. The right handle's X and Y and the
            // left handle's color are then passed to the renderer.
            ShapeRenderer3 lf = new ShapeRenderer3(ShapeKind4.MathEqual, x, y, width, height, base.DrawingObject.GetRightHandle().GetX(), base.DrawingObject.GetRightHandle().GetY(),
                base.DrawingObject.GetLeftHandle().GetColor(), shape);
            // Flip and rotation are set on the renderer before Apply draws with it.
            lf.ApplyFlipRotate((float)base.DrawingObject.GetRotation());
            lf.Apply(base.Graphics, base.DrawingObject, r);

            base.Draw();
        }
        // Restores the state saved before antialiasing was enabled.
        base.Graphics.RestoreState(g);
    }
}
