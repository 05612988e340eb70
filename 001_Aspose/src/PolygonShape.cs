/*
 * Draws one preset shape whose geometry is held in a 21600 by 21600 unit space as static vertex,
 * segment, formula, text-rectangle and connection tables. Draw reads six adjust values from the
 * frame's buyr list and combines them with those tables in a ShapeGeometry2. That geometry goes to
 * a ShapeRenderer3 of kind 45, sized to the shape's integer bounds, inside a saved and restored
 * graphics state.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PolygonShape : ShapeBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[6] { -10080, 24300, -3600, 4050, -1800, 4050 };

	internal PolygonShape(RenderContext context, float left, float top, ShapeRenderer2 shape)
		: base(context, left, top, shape)
	{
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[10]
	{
		new Point(0, 0),
		new Point(21600, 0),
		new Point(21600, 21600),
		new Point(0, 21600),
		new Point(0, 0),
		new Point(int.MinValue, -2147483647),
		new Point(-2147483646, -2147483645),
		new Point(-2147483644, -2147483643),
		new Point(-2147483644, 0),
		new Point(-2147483644, 21600)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly ushort[] segmentInfo = new ushort[9] { 4, 24576, 32784, 2, 43520, 32768, 1, 43520, 32803 };

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] connectionPoints = new Point[5]
	{
		new Point(10800, 0),
		new Point(0, 10800),
		new Point(10800, 21600),
		new Point(21600, 10800),
		new Point(int.MinValue, -2147483647)
	};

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

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PointPair[] textRects = new PointPair[1]
	{
		new PointPair(0, 0, 21600, 21600)
	};

	internal override void Draw()
	{
		// Position and size are cast to int, which drops fractions, so 10.7 becomes 10.
		int x = (int)buci.GetLeft();
		int y = (int)buci.GetTop();
		int width = (int)buci.GetWidth();
		int height = (int)buci.GetHeight();
		RectangleF anonymous = new RectangleF(x, y, width, height);
		GraphicsState graphicsState = buce.Save();
		buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
		ArrayList buyr = buci.GetFrame().buyr;
		// Each non-empty list starts again from these defaults, so entries it does not name take
		// the default values, not earlier ones.
		int num = -10080;
		int num2 = 24300;
		int num3 = -3600;
		int num4 = 4050;
		int num5 = -1800;
		int num6 = 4050;
		if (buci.GetFrame().buyr.Count > 0)
		{
			foreach (IndexPair2 item in buyr)
			{
				// Columns 327 to 332 select adjust values one to six, and the row supplies the
				// number, e.g. a column 329 item with row -2000 sets the third value to -2000;
				// other columns are ignored, and a later duplicate column wins.
				int num7 = item.GetColumn();
				if (num7 == 327)
				{
					num = Convert.ToInt32(item.GetRow());
				}
				if (num7 == 328)
				{
					num2 = Convert.ToInt32(item.GetRow());
				}
				if (num7 == 329)
				{
					num3 = Convert.ToInt32(item.GetRow());
				}
				if (num7 == 330)
				{
					num4 = Convert.ToInt32(item.GetRow());
				}
				if (num7 == 331)
				{
					num5 = Convert.ToInt32(item.GetRow());
				}
				if (num7 == 332)
				{
					num6 = Convert.ToInt32(item.GetRow());
				}
			}
			adjustValues = new int[6] { num, num2, num3, num4, num5, num6 };
		}
		ShapeGeometry2 curveData = new ShapeGeometry2(vertices, segmentInfo, formulas, adjustValues, textRects, 21600, 21600, int.MinValue, int.MinValue, connectionPoints);
		// When aqme() holds for the left handle, aqma is called with Color.White before the
		// renderer reads aqmc().
		if (buci.GetLeftHandle().aqme())
		{
			buci.GetLeftHandle().aqma(Color.White);
		}
		ShapeRenderer3 cf = new ShapeRenderer3((ShapeKind4)45, x, y, width, height, buci.GetRightHandle().berc(), buci.GetRightHandle().berj(), buci.GetLeftHandle().aqmc(), curveData);
		cf.kzo((float)buci.GetRotation());
		cf.kzo(buce, buci, anonymous);
		lef();
		// Restoring undoes the antialias setting, so later drawing on buce is unaffected.
		buce.RestoreState(graphicsState);
	}
}
