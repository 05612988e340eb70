/*
 * Draws a preset shape from fixed geometry tables laid out on a 21600 by 21600 grid, with three
 * adjust values that default to 13000, 19400 and 7200. Render reads the frame's buyr list to
 * replace some or all of those values and stores them back in adjustValues. It then builds a
 * ShapeGeometry2 from the tables and the values and hands it to ShapeRenderer3, together with the
 * bounds, the rotation and the left and right handle settings. Graphics state is saved before
 * anti-aliasing is switched on and restored after drawing, so the smoothing change is undone once
 * drawing finishes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CalloutShape : ShapeBase
{
	/// <summary>
	/// This is an instance field, so values written by one Render call are reused by later calls
	/// whose frame has an empty buyr list.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[3] { 13000, 19400, 7200 };

	/// <summary>
	/// These tables are static and shared by every instance; only adjustValues varies from shape to
	/// shape.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] textPoints = new Point[5]
	{
		new Point(0, -2147483626),
		new Point(-2147483646, -2147483631),
		new Point(0, -2147483629),
		new Point(-2147483646, -2147483630),
		new Point(21600, -2147483633)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PointPair[] handles = new PointPair[1]
	{
		new PointPair(2900, -2147483628, 18700, -2147483627)
	};

	/// <summary>
	/// The formula entries use 327, 328 and 329 as operands, the same numbers Render matches
	/// against the columns of buyr entries.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] formulas = new PathCommand3[23]
	{
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(8192, 328, 0, 0),
		new PathCommand3(8192, 329, 0, 0),
		new PathCommand3(32768, 21600, 0, 328),
		new PathCommand3(8192, 329, 0, 0),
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
	private static readonly ushort[] segments = new ushort[11]
	{
		42244, 1, 41732, 1, 24576, 32770, 42244, 4, 41732, 24576,
		32768
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[22]
	{
		new Point(-21600, 0),
		new Point(21600, -2147483643),
		new Point(0, 0),
		new Point(21600, -2147483639),
		new Point(21600, -2147483640),
		new Point(-21600, -2147483642),
		new Point(21600, -2147483634),
		new Point(21600, -2147483640),
		new Point(0, -2147483642),
		new Point(0, 0),
		new Point(-21600, 0),
		new Point(21600, -2147483643),
		new Point(-2147483636, -2147483633),
		new Point(-2147483646, -2147483637),
		new Point(-2147483646, -2147483631),
		new Point(0, -2147483629),
		new Point(-2147483646, -2147483630),
		new Point(-2147483646, -2147483632),
		new Point(-21600, -2147483642),
		new Point(21600, -2147483634),
		new Point(-2147483646, -2147483632),
		new Point(-2147483636, -2147483633)
	};

	internal CalloutShape(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape) : base(context, offsetX, offsetY, (ShapeObject)shape)
	{
	}

	internal override void Render()
	{
		// The casts drop any fractional part of the position and size, and the truncated values
		// serve as both the clip bounds and the renderer's box.
		int left = (int)RenderContext2.GetLeft();
		int top = (int)RenderContext2.GetTop();
		int width = (int)RenderContext2.GetWidth();
		int height = (int)RenderContext2.GetHeight();
		RectangleF bounds = new RectangleF(left, top, width, height);
		GraphicsState state = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		int first = 0;
		int second = 0;
		int third = 0;
		// With an empty list, whatever adjustValues already holds stays in force.
		if (RenderContext2.GetFrame().buyr.Count > 0)
		{
			switch (RenderContext2.GetFrame().buyr.Count)
			{
			// Three entries are taken in list order as first, second and third, and their columns
			// are not checked.
			case 3:
				first = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
				second = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow());
				third = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetRow());
				break;
			case 2:
				// Two entries fill the slots their columns name, and the missing slot takes its
				// default; for example, columns 327 and 328 with rows 10000 and 15000 give {10000,
				// 15000, 7200}. A pair of columns in any other combination or order matches no
				// branch, so all three values stay 0.
				if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 328)
				{
					first = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
					second = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow());
					third = 7200;
				}
				else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
				{
					first = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
					second = 19400;
					third = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow());
				}
				else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
				{
					first = 13000;
					second = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
					third = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow());
				}
				break;
			case 1:
				// A single entry goes to the first slot for column 327, to the second for 328 and
				// to the third for any other column; the other two slots take their defaults.
				if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327)
				{
					first = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
					second = 19400;
					third = 7200;
				}
				else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328)
				{
					first = 13000;
					second = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
					third = 7200;
				}
				else
				{
					first = 13000;
					second = 19400;
					third = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
				}
				break;
			// Lists longer than three entries fall back to all three defaults.
			default:
				first = 13000;
				second = 19400;
				third = 7200;
				break;
			}
			adjustValues = new int[3] { first, second, third };
		}
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segments, formulas, adjustValues, handles, 21600, 21600, int.MinValue, int.MinValue, textPoints);
		// When aqme reports true, aqma is given white before aqmc is read for the renderer below.
		if (RenderContext2.GetLeftHandle().aqme())
		{
			RenderContext2.GetLeftHandle().aqma(Color.White);
		}
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.CurvedLeftArrow, left, top, width, height, RenderContext2.GetRightHandle().berc(), RenderContext2.GetRightHandle().berj(), RenderContext2.GetLeftHandle().aqmc(), geometry);
		// Rotation is set on the renderer before it draws.
		renderer.kzo((float)RenderContext2.GetRotation());
		renderer.kzo(GraphicsCanvas, RenderContext2, bounds);
		base.lef();
		GraphicsCanvas.RestoreState(state);
	}
}
