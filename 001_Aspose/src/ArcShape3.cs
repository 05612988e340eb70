/*
 * Draws a block-arc shape. Render truncates buci's bounds to integers and turns up to two frame
 * entries into two adjust values. It builds a ShapeGeometry2 from the fixed static tables plus
 * those values and hands it to a ShapeRenderer3, which applies rotation and then draws onto buce.
 * The graphics state is saved before anti-aliasing is switched on and restored afterwards, so the
 * smoothing change stays local to this shape.
 */
using System.Diagnostics;
using System.Drawing;

internal sealed class ArcShape3 : ShapeBase
{
	/// <summary>
	/// The vertex, segment, text-rectangle and formula tables are shared by every instance and
	/// passed unchanged into each geometry; only adjustValues varies.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[10]
	{
		new Point(0, 0),
		new Point(21600, 21600),
		new Point(-2147483644, -2147483645),
		new Point(-2147483646, -2147483645),
		new Point(-2147483643, -2147483643),
		new Point(-2147483642, -2147483642),
		new Point(-2147483646, -2147483645),
		new Point(-2147483644, -2147483645),
		new Point(0, 0),
		new Point(21600, 21600)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly ushort[] segments = new ushort[4] { 41988, 42244, 24576, 32768 };

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] textRectangles = new Point[4]
	{
		new Point(10800, -2147483633),
		new Point(-2147483636, -2147483635),
		new Point(10800, -2147483632),
		new Point(-2147483634, -2147483635)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] formulas = new PathCommand3[17]
	{
		new PathCommand3(16394, 10800, 327, 0),
		new PathCommand3(16393, 10800, 327, 0),
		new PathCommand3(8192, 1024, 10800, 0),
		new PathCommand3(8192, 1025, 10800, 0),
		new PathCommand3(32768, 21600, 0, 1026),
		new PathCommand3(32768, 10800, 0, 328),
		new PathCommand3(16384, 10800, 328, 0),
		new PathCommand3(24586, 1029, 327, 0),
		new PathCommand3(24585, 1029, 327, 0),
		new PathCommand3(24586, 1035, 327, 0),
		new PathCommand3(24585, 1035, 327, 0),
		new PathCommand3(16386, 10800, 328, 0),
		new PathCommand3(8192, 1033, 10800, 0),
		new PathCommand3(8192, 1034, 10800, 0),
		new PathCommand3(32768, 21600, 0, 1036),
		new PathCommand3(8198, 1024, 21600, 0),
		new PathCommand3(57350, 1024, 1030, 1029)
	};

	/// <summary>
	/// These are the defaults. Render replaces the array only when buyr is non-empty, so with an
	/// empty buyr a call reuses whatever an earlier call stored.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[2] { 11796480, 5400 };

	internal ArcShape3(RenderContext context, float x, float y, ShapeRenderer2 renderer)
		: base(context, x, y, renderer)
	{
	}

	internal override void Render()
	{
		// The float bounds are cast to int, which drops any fraction. The same values feed both
		// the RectangleF given to kzo and the ShapeRenderer3 constructor.
		int left = (int)buci.GetLeft();
		int top = (int)buci.GetTop();
		int width = (int)buci.GetWidth();
		int height = (int)buci.GetHeight();
		System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(left, top, width, height);
		System.Drawing.Drawing2D.GraphicsState state = buce.Save();
		buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
		int angle = 0;
		int thickness = 0;
		if (buci.GetFrame().buyr.Count > 0)
		{
			// An entry's column picks which adjust value its row supplies: 327 gives the first,
			// 328 the second, and 329 gives nothing. Unmatched slots fall back to 11796480 or
			// 5400. For example, columns 327 and 328 with rows 90 and 3000 yield {90, 3000}, while
			// the order 328 then 327 matches no branch and gives both defaults. Three or more
			// entries are all ignored.
			switch (buci.GetFrame().buyr.Count)
			{
			case 1:
				if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327)
				{
					angle = System.Convert.ToInt32(((IndexPair2)buci.GetFrame().buyr[0]).GetRow());
					thickness = 5400;
				}
				else if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 328)
				{
					angle = 11796480;
					thickness = System.Convert.ToInt32(((IndexPair2)buci.GetFrame().buyr[0]).GetRow());
				}
				else
				{
					angle = 11796480;
					thickness = 5400;
				}
				break;
			case 2:
				if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 328)
				{
					angle = System.Convert.ToInt32(((IndexPair2)buci.GetFrame().buyr[0]).GetRow());
					thickness = System.Convert.ToInt32(((IndexPair2)buci.GetFrame().buyr[1]).GetRow());
					break;
				}
				if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 329)
				{
					angle = System.Convert.ToInt32(((IndexPair2)buci.GetFrame().buyr[0]).GetRow());
					thickness = 5400;
					break;
				}
				if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)buci.GetFrame().buyr[1]).GetColumn() == 329)
				{
					angle = 11796480;
					thickness = System.Convert.ToInt32(((IndexPair2)buci.GetFrame().buyr[0]).GetRow());
				}
				else
				{
					angle = 11796480;
					thickness = 5400;
				}
				break;
			default:
				angle = 11796480;
				thickness = 5400;
				break;
			}
			adjustValues = new int[2] { angle, thickness };
		}
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segments, formulas, adjustValues, null, 21600, 21600, int.MinValue, int.MinValue, textRectangles);
		// When aqme reports true, the left handle's aqma is given white before its aqmc value is
		// read for the renderer.
		if (buci.GetLeftHandle().aqme())
		{
			buci.GetLeftHandle().aqma(System.Drawing.Color.White);
		}
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.BlockArc, left, top, width, height, buci.GetRightHandle().berc(), buci.GetRightHandle().berj(), buci.GetLeftHandle().aqmc(), geometry);
		// Rotation goes to kzo before the drawing overload receives the graphics, shape data and
		// bounds.
		renderer.kzo(buci.GetRotation());
		renderer.kzo(buce, buci, bounds);
		buce.RestoreState(state);
	}
}
