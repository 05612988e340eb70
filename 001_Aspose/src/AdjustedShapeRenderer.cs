/*
 * Draws one preset callout shape. It reads the frame's adjustment values and packs them, with
 * fixed vertex, segment, formula, text-rectangle and connection tables, into a ShapeGeometry2.
 * That geometry goes to a ShapeRenderer3 along with the line colour and width from the context's
 * right handle and the fill from its left handle. Render wraps the shape drawing and the base
 * class's text drawing in a graphics-state save and restore, so the antialiasing it turns on does
 * not carry over to later drawing.
 */
using System;

using System.Collections;

using System.Diagnostics;

using System.Drawing;

using System.Drawing.Drawing2D;



internal sealed class AdjustedShapeRenderer : ShapeBase

{

	/// <summary>
	/// The adjustment values passed to the geometry. Render replaces the whole array only when the
	/// frame supplies at least one value, so an empty list keeps whatever the previous render
	/// stored here.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]

	private int[] adjustValues = new int[8] { 23400, 24400, 25200, 21600, 25200, 4050, 23400, 4050 };



	[DebuggerBrowsable(DebuggerBrowsableState.Never)]

	private static readonly Point[] vertices = new Point[11]

	{

		new Point(0, 0),

		new Point(21600, 0),

		new Point(21600, 21600),

		new Point(0, 21600),

		new Point(0, 0),

		new Point(int.MinValue, -2147483647),

		new Point(-2147483646, -2147483645),

		new Point(-2147483644, -2147483643),

		new Point(-2147483642, -2147483641),

		new Point(-2147483642, 0),

		new Point(-2147483642, 21600)

	};



	[DebuggerBrowsable(DebuggerBrowsableState.Never)]

	private static readonly ushort[] segmentInfo = new ushort[9] { 4, 24576, 32784, 3, 43520, 32768, 1, 43520, 32803 };



	[DebuggerBrowsable(DebuggerBrowsableState.Never)]

	private static readonly Point[] connectionSites = new Point[5]

	{

		new Point(10800, 0),

		new Point(0, 10800),

		new Point(10800, 21600),

		new Point(21600, 10800),

		new Point(int.MinValue, -2147483647)

	};



	/// <summary>
	/// Each formula entry carries one of the keys 327 to 334, the same keys Render matches against
	/// the frame's adjustment pairs.
	/// </summary>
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



	internal AdjustedShapeRenderer(RenderContext context, float x, float y, ShapeRenderer2 shape)

		: base(context, x, y, shape)

	{

	}



	internal override void Render()

	{

		int left = (int)RenderContext2.GetLeft();

		int top = (int)RenderContext2.GetTop();

		int width = (int)RenderContext2.GetWidth();

		int height = (int)RenderContext2.GetHeight();

		GraphicsState state = GraphicsCanvas.Save();

		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);

		// Each pair's column picks which of the eight values it overrides, and its row holds the
		// new value. In a non-empty list, a key that is absent falls back to the default below,
		// not to an earlier value, and a later pair with the same key wins.
		ArrayList list = RenderContext2.GetFrame().AdjustValues;

		int num = 23400;

		int num2 = 24400;

		int num3 = 25200;

		int num4 = 21600;

		int num5 = 25200;

		int num6 = 4050;

		int num7 = 23400;

		int num8 = 4050;

		if (RenderContext2.GetFrame().AdjustValues.Count > 0)

		{

			foreach (IndexPair2 item2 in list)

			{

				if (item2.GetColumn() == 327)

				{

					num = Convert.ToInt32(item2.GetRow());

				}

				if (item2.GetColumn() == 328)

				{

					num2 = Convert.ToInt32(item2.GetRow());

				}

				if (item2.GetColumn() == 329)

				{

					num3 = Convert.ToInt32(item2.GetRow());

				}

				if (item2.GetColumn() == 330)

				{

					num4 = Convert.ToInt32(item2.GetRow());

				}

				if (item2.GetColumn() == 331)

				{

					num5 = Convert.ToInt32(item2.GetRow());

				}

				if (item2.GetColumn() == 332)

				{

					num6 = Convert.ToInt32(item2.GetRow());

				}

				if (item2.GetColumn() == 333)

				{

					num7 = Convert.ToInt32(item2.GetRow());

				}

				if (item2.GetColumn() == 334)

				{

					num8 = Convert.ToInt32(item2.GetRow());

				}

			}

			adjustValues = new int[8] { num, num2, num3, num4, num5, num6, num7, num8 };

		}

		RectangleF rect = new RectangleF(left, top, width, height);

		ShapeGeometry2 shapeGeometry = new ShapeGeometry2(vertices, segmentInfo, formulas, adjustValues, textRects, 21600, 21600, int.MinValue, int.MinValue, connectionSites);

		// A transparent fill on the left handle is set to white before its fill is read for the
		// renderer below.
		if (RenderContext2.GetLeftHandle().IsTransparent())

		{

			RenderContext2.GetLeftHandle().SetColor(Color.White);

		}

		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.AccentCallout3, left, top, width, height, RenderContext2.GetRightHandle().GetLineColor(), RenderContext2.GetRightHandle().GetLineWidth(), RenderContext2.GetLeftHandle().GetFill(), shapeGeometry);

		renderer.SetRotation((float)RenderContext2.GetRotation());

		renderer.Draw(GraphicsCanvas, RenderContext2, rect);

		// Text is drawn after the shape and before the state is restored, so it is still drawn
		// with antialiasing on.
		base.DrawText();

		GraphicsCanvas.RestoreState(state);

	}

}
