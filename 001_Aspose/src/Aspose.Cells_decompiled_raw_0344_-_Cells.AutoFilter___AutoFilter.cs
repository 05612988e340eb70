/*
 * Draws an adjustable shape. It reads the bounds and rotation from buci and works out three
 * adjustment values. From these and fixed static path, segment, formula, text-rectangle and
 * connection tables it builds a ShapeGeometry2 and hands it to a ShapeRenderer3 of kind
 * AutoFilter. Anti-aliasing is switched on only between the Save and RestoreState calls on buce.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArcPathRenderer2 : ShapeBase
{
	internal override void Draw()
	{
		// Bounds are truncated to whole units before drawing.
		int left = (int)buci.GetLeft();
		int top = (int)buci.GetTop();
		int width = (int)buci.GetWidth();
		int height = (int)buci.GetHeight();
		RectangleF bounds = new RectangleF(left, top, width, height);
		GraphicsState state = buce.Save();
		buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
		int adjust1 = 0;
		int adjust2 = 0;
		int adjust3 = 0;
		// Each entry pairs an adjustment id, read with GetColumn, with its value, read with
		// GetRow; ids 327, 328 and 329 are the first, second and third adjustments, and the same
		// numbers appear as arguments in Formulas.
		ArrayList adjustments = buci.GetFrame().buyr;
		// With no entries, adjustValues keeps what it already holds: the defaults, or the values
		// set by an earlier Draw.
		if (adjustments.Count > 0)
		{
			switch (adjustments.Count)
			{
			case 1:
				// A single entry overrides one value by its id, and any id other than 327 or 328
				// counts as the third. Example: one entry with id 328 and value 15000 gives 13000,
				// 15000, 14400.
				if (((IndexPair2)adjustments[0]).GetColumn() == 327)
				{
					adjust1 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
					adjust2 = 19400;
					adjust3 = 14400;
				}
				else if (((IndexPair2)adjustments[0]).GetColumn() == 328)
				{
					adjust1 = 13000;
					adjust2 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
					adjust3 = 14400;
				}
				else
				{
					adjust1 = 13000;
					adjust2 = 19400;
					adjust3 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
				}
				break;
			case 2:
				// Two entries are matched as an id pair in ascending order, and the one not given
				// keeps its default. Example: ids 327 and 329 with values 5000 and 9000 give 5000,
				// 19400, 9000.
				if (((IndexPair2)adjustments[0]).GetColumn() == 327 && ((IndexPair2)adjustments[1]).GetColumn() == 328)
				{
					adjust1 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
					adjust2 = Convert.ToInt32(((IndexPair2)adjustments[1]).GetRow());
					adjust3 = 14400;
				}
				else if (((IndexPair2)adjustments[0]).GetColumn() == 327 && ((IndexPair2)adjustments[1]).GetColumn() == 329)
				{
					adjust1 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
					adjust2 = 19400;
					adjust3 = Convert.ToInt32(((IndexPair2)adjustments[1]).GetRow());
				}
				else if (((IndexPair2)adjustments[0]).GetColumn() == 328 && ((IndexPair2)adjustments[1]).GetColumn() == 329)
				{
					adjust1 = 13000;
					adjust2 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
					adjust3 = Convert.ToInt32(((IndexPair2)adjustments[1]).GetRow());
				}
				break;
			case 3:
				// Three entries are taken by position, and their ids are ignored.
				adjust1 = Convert.ToInt32(((IndexPair2)adjustments[0]).GetRow());
				adjust2 = Convert.ToInt32(((IndexPair2)adjustments[1]).GetRow());
				adjust3 = Convert.ToInt32(((IndexPair2)adjustments[2]).GetRow());
				break;
			// Four or more entries fall back to all three defaults.
			default:
				adjust1 = 13000;
				adjust2 = 19400;
				adjust3 = 14400;
				break;
			}
			// Stored on the instance, so the values carry over into later Draw calls.
			this.adjustValues = new int[]
			{
				adjust1,
				adjust2,
				adjust3
			};
		}
		// 21600 is passed for both geometry dimensions, and the static tables are handed over
		// together with the current adjustments.
		ShapeGeometry2 geometry = new ShapeGeometry2(ArcPathRenderer2.PathPoints, ArcPathRenderer2.PathSegments, ArcPathRenderer2.Formulas, this.adjustValues, ArcPathRenderer2.TextRects, 21600, 21600, int.MinValue, int.MinValue, ArcPathRenderer2.ConnectionPoints);
		// When the left handle's aqme reports true, the handle is given Color.White before aqmc is
		// read for the renderer below.
		if (buci.GetLeftHandle().aqme())
		{
			buci.GetLeftHandle().aqma(Color.White);
		}
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.AutoFilter, left, top, width, height, buci.GetRightHandle().berc(), buci.GetRightHandle().berj(), buci.GetLeftHandle().aqmc(), geometry);
		// The rotation is set on the renderer before the drawing call.
		renderer.kzo((float)buci.GetRotation());
		renderer.kzo(buce, buci, bounds);
		base.lef();
		// Restores the state saved before smoothing was changed, so the anti-alias setting does
		// not outlast this shape.
		buce.RestoreState(state);
	}

	internal ArcPathRenderer2(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape) : base(context, offsetX, offsetY, shape)
	{
	}

	/// <summary>
	/// Defaults for the three adjustments, the same values Draw uses when an entry does not give
	/// one.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[]
	{
		13000,
		19400,
		14400
	};

	/// <summary>
	/// The static tables are shared by all instances and passed to each new ShapeGeometry2.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] PathPoints = new Point[]
	{
		new Point(0, 0),
		new Point(-2147483643, 43200),
		new Point(0, 21600),
		new Point(-2147483633, -2147483635),
		new Point(-2147483642, 0),
		new Point(-2147483634, 43200),
		new Point(-2147483633, -2147483635),
		new Point(-2147483642, 21600),
		new Point(0, 21600),
		new Point(0, 0),
		new Point(-2147483643, 43200),
		new Point(-2147483639, 0),
		new Point(-2147483637, -2147483646),
		new Point(-2147483631, -2147483646),
		new Point(-2147483629, 21600),
		new Point(-2147483630, -2147483646),
		new Point(-2147483632, -2147483646),
		new Point(-2147483642, 0),
		new Point(-2147483634, 43200),
		new Point(-2147483632, -2147483646),
		new Point(-2147483640, 0),
		new Point(-2147483639, 0)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly ushort[] PathSegments = new ushort[]
	{
		42244,
		41732,
		1,
		24576,
		32770,
		42244,
		4,
		41732,
		1,
		24576,
		32768
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] ConnectionPoints = new Point[]
	{
		new Point(-2147483633, 0),
		new Point(-2147483626, 21600),
		new Point(-2147483631, -2147483646),
		new Point(-2147483629, 21600),
		new Point(-2147483630, -2147483646)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] Formulas = new PathCommand3[]
	{
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(8192, 328, 0, 0),
		new PathCommand3(8192, 329, 0, 0),
		new PathCommand3(32768, 21600, 0, 328),
		new PathCommand3(32768, 21600, 0, 329),
		new PathCommand3(24576, 327, 1027, 0),
		new PathCommand3(57344, 328, 328, 1031),
		new PathCommand3(8192, 327, 21600, 0),
		new PathCommand3(24576, 1033, 1030, 0),
		new PathCommand3(8193, 1029, 1, 2),
		new PathCommand3(40975, 1028, 21600, 1033),
		new PathCommand3(24576, 1034, 1033, 0),
		new PathCommand3(24591, 1030, 1029, 21600),
		new PathCommand3(32768, 21600, 0, 1036),
		new PathCommand3(24576, 1029, 1030, 0),
		new PathCommand3(8193, 1038, 1, 2),
		new PathCommand3(24576, 1035, 1030, 0),
		new PathCommand3(40960, 1035, 0, 1027),
		new PathCommand3(24576, 1040, 1027, 0),
		new PathCommand3(24576, 1039, 1033, 0),
		new PathCommand3(8193, 327, 2, 7),
		new PathCommand3(40960, 328, 0, 1044),
		new PathCommand3(8193, 1030, 1, 2)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PointPair[] TextRects = new PointPair[]
	{
		new PointPair(-2147483628, 2900, -2147483627, 18700)
	};
}
