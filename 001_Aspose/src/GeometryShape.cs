/*
 * Renders a five-segment bent connector. Render builds a ShapeGeometry2 from static vertex,
 * segment and formula tables, an empty handle list and three adjust values. It passes that
 * geometry to a ShapeRenderer3 together with the shape's size, rotation, printed and locked flags,
 * and colors. The renderer then draws it onto GraphicsCanvas.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GeometryShape : ShapeBase
{
	/// <summary>
	/// Each value starts at 10800. Render replaces the array only when the frame has adjustments,
	/// so a later frame without any reuses the last stored values.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[3] { 10800, 10800, 10800 };

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[6]
	{
		new Point(0, 0),
		new Point(-2147483648, 0),
		new Point(-2147483648, -2147483647),
		new Point(-2147483646, -2147483647),
		new Point(-2147483646, 21600),
		new Point(21600, 21600)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly ushort[] segments = new ushort[2] { 5, 32768 };

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] formulas = new PathCommand3[3]
	{
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(8192, 328, 0, 0),
		new PathCommand3(8192, 329, 0, 0)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly Point[] handles = new Point[0];

	internal GeometryShape(RenderContext context, float left, float top, ShapeRenderer2 shape)
		: base(context, left, top, shape)
	{
	}

	internal override void Render()
	{
		// The drawing rectangle starts at (1,1). Width and height are truncated to whole numbers.
		int left = 1;
		int top = 1;
		int width = (int)RenderContext2.GetWidth();
		int height = (int)RenderContext2.GetHeight();
		System.Collections.ArrayList adjustments = RenderContext2.GetFrame().Adjustments;
		int adjust1 = 10800;
		int adjust2 = 10800;
		int adjust3 = 10800;
		// Each adjustment whose column is 327, 328 or 329 sets the matching value from its row. If
		// a column repeats, the last one wins. A non-empty list with none of these columns resets
		// all three to 10800.
		if (adjustments.Count > 0)
		{
			foreach (IndexPair2 item in adjustments)
			{
				if (item.GetColumn() == 327)
				{
					adjust1 = Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 328)
				{
					adjust2 = Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 329)
				{
					adjust3 = Convert.ToInt32(item.GetRow());
				}
			}
			adjustValues = new int[3] { adjust1, adjust2, adjust3 };
		}
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segments, formulas, adjustValues, null, 21600, 21600, int.MinValue, int.MinValue, handles);
		RectangleF rect = new RectangleF(left, top, width, height);
		// The line color and weight come from the right handle, while the fill color comes from
		// the left handle.
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.BentConnector5, left, top, width, height, RenderContext2.GetRightHandle().GetColor(), RenderContext2.GetRightHandle().GetWeight(), RenderContext2.GetLeftHandle().GetFillColor(), geometry);
		renderer.SetRotation((float)RenderContext2.GetRotation());
		renderer.SetPrinted(RenderContext2.IsPrinted());
		renderer.SetLocked(RenderContext2.IsLocked2());
		renderer.Draw(GraphicsCanvas, RenderContext2, rect);
	}
}
