/*
 * Draws a shape from fixed path tables in a 21600 by 21600 coordinate space, with two adjust
 * values taken from the shape's frame. DrawShape reads the integer bounds, saves the graphics
 * state and turns on anti-aliasing. It then picks the adjust values, builds a ShapeGeometry2 from
 * the static tables and those values, and passes it with the handles and rotation to
 * ShapeRenderer3 for drawing. Finally it restores the saved state.
 */
using Aspose.Cells.Drawing;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CustomGeometryShape2 : ShapeBase
{
	/// <summary>
	/// The path points, passed as ShapeGeometry2's first argument. All instances share this table.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[10]
	{
		new Point(0, 0),
		new Point(21600, 21600),
		new Point(int.MinValue, -2147483647),
		new Point(-2147483646, -2147483645),
		new Point(10800, 10800),
		new Point(int.MinValue, -2147483647),
		new Point(0, 0),
		new Point(21600, 21600),
		new Point(int.MinValue, -2147483647),
		new Point(-2147483646, -2147483645)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly ushort[] segmentInfo = new ushort[6] { 42244, 2, 24576, 32788, 42244, 32768 };

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] handlePoints = new Point[3]
	{
		new Point(int.MinValue, -2147483647),
		new Point(-2147483646, -2147483645),
		new Point(10800, 10800)
	};

	/// <summary>
	/// Guide entries. The last four refer to 327 and 328, the same column ids that DrawShape looks
	/// for in the frame's adjustments.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] guides = new PathCommand3[8]
	{
		new PathCommand3(16384, 10800, 1028, 0),
		new PathCommand3(16384, 10800, 1029, 0),
		new PathCommand3(16384, 10800, 1030, 0),
		new PathCommand3(16384, 10800, 1031, 0),
		new PathCommand3(16394, 10800, 327, 0),
		new PathCommand3(16393, 10800, 327, 0),
		new PathCommand3(16394, 10800, 328, 0),
		new PathCommand3(16393, 10800, 328, 0)
	};

	/// <summary>
	/// The starting values. Every DrawShape call replaces this array.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[2] { 17694720, 0 };

	internal CustomGeometryShape2(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape)
		: base(context, offsetX, offsetY, (ShapeObject)shape)
	{
	}

	internal override void DrawShape()
	{
		ArrayList adjustments;
		int adjustValue1;
		int adjustValue2;
		int left = (int)buci.GetLeft();
		int top = (int)buci.GetTop();
		int width = (int)buci.GetWidth();
		int height = (int)buci.GetHeight();
		// The state is saved so that the anti-aliasing and renderer changes are undone by
		// RestoreState at the end.
		System.Drawing.Drawing2D.GraphicsState gs = buce.Save();
		buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
		adjustValue1 = 17694720;
		adjustValue2 = 0;
		adjustments = buci.GetFrame().buyr;
		// Each adjustment is an IndexPair2 whose column says which value it holds and whose row
		// holds it. Column 327 feeds the first value and 328 the second, and 329 alongside either
		// leaves the other at its default. Example: one entry (328, 5000) gives 17694720 and 5000.
		// Other counts or unmatched columns keep the defaults from the lines above.
		switch (adjustments.Count)
		{
		case 2:
			if (((IndexPair2)adjustments[0]).GetColumn() == 327 && ((IndexPair2)adjustments[1]).GetColumn() == 328)
			{
				adjustValue1 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
				adjustValue2 = Convert.ToInt32(((IndexPair2)adjustments[1]).GetRow());
			}
			else if (((IndexPair2)adjustments[0]).GetColumn() == 327 && ((IndexPair2)adjustments[1]).GetColumn() == 329)
			{
				adjustValue1 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
				adjustValue2 = 0;
			}
			else if (((IndexPair2)adjustments[0]).GetColumn() == 328 && ((IndexPair2)adjustments[1]).GetColumn() == 329)
			{
				adjustValue1 = 17694720;
				adjustValue2 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
			}
			break;
		case 1:
			if (((IndexPair2)adjustments[0]).GetColumn() == 327)
			{
				adjustValue1 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
				adjustValue2 = 0;
			}
			else if (((IndexPair2)adjustments[0]).GetColumn() == 328)
			{
				adjustValue1 = 17694720;
				adjustValue2 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
			}
			break;
		default:
			adjustValue1 = 17694720;
			adjustValue2 = 0;
			break;
		}
		// A new array is made on each call, so only this field changes and the static tables stay
		// as they are.
		adjustValues = new int[2] { adjustValue1, adjustValue2 };
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segmentInfo, guides, adjustValues, null, 21600, 21600, int.MinValue, int.MinValue, handlePoints);
		RectangleF shapeBounds = new RectangleF(left, top, width, height);
		// The renderer gets the integer bounds, the two right-handle values, the left-handle value
		// and the geometry. Rotation is set before drawing onto buce.
		ShapeRenderer3 renderer = new ShapeRenderer3((ShapeKind4)19, left, top, width, height, buci.GetRightHandle().berc(), buci.GetRightHandle().berj(), buci.GetLeftHandle().aqmc(), geometry);
		renderer.kzo((float)buci.GetRotation());
		renderer.kzo(buce, buci, shapeBounds);
		buce.RestoreState(gs);
	}
}
