/*
 * Draws a shape from a fixed outline laid out in a 21600 by 21600 unit space. Draw reads up to six
 * adjust values from the shape's frame, matching entries by columns 327 to 332, and stores them in
 * adjustValues. That array and the static vertex, segment, handle, text and connection tables go
 * into a ShapeGeometry2, which a ShapeRenderer3 paints with the shape's rotation and handle
 * colors. The text follows on top, and all of it runs inside a saved canvas state.
 */
namespace Aspose.Cells;

internal sealed class AdjustableShape : ShapeBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[6] { -10080, 24300, -3600, 4050, -1800, 4050 };

	internal AdjustableShape(RenderContext context, float x, float y, ShapeRenderer2 source)
		: base(context, x, y, source)
	{
	}

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly System.Drawing.Point[] vertices = new System.Drawing.Point[8]
	{
		new System.Drawing.Point(0, 0),
		new System.Drawing.Point(21600, 0),
		new System.Drawing.Point(21600, 21600),
		new System.Drawing.Point(0, 21600),
		new System.Drawing.Point(0, 0),
		new System.Drawing.Point(int.MinValue, int.MinValue + 1),
		new System.Drawing.Point(int.MinValue + 2, int.MinValue + 3),
		new System.Drawing.Point(int.MinValue + 4, int.MinValue + 5)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly ushort[] segmentInfo = new ushort[6] { 4, 24576, 32784, 2, 43520, 32768 };

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly System.Drawing.Point[] connectionSites = new System.Drawing.Point[5]
	{
		new System.Drawing.Point(10800, 0),
		new System.Drawing.Point(0, 10800),
		new System.Drawing.Point(10800, 21600),
		new System.Drawing.Point(21600, 10800),
		new System.Drawing.Point(int.MinValue, int.MinValue + 1)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] handles = new PathCommand3[8]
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

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly PointPair[] textRectangles = new PointPair[1] { new PointPair(0, 0, 21600, 21600) };

	internal override void Draw()
	{
		// Casting to int drops the fraction, so a left of 10.7 becomes 10.
		int left = (int)shape.GetLeft();
		int top = (int)shape.GetTop();
		int width = (int)shape.GetWidth();
		int height = (int)shape.GetHeight();
		System.Drawing.RectangleF rect = new System.Drawing.RectangleF(left, top, width, height);
		System.Drawing.Drawing2D.GraphicsState transformBeginState = canvas.Save();
		canvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
		System.Collections.ArrayList adjustments = shape.GetFrame().Values;
		int adjust1 = -10080;
		int adjust2 = 24300;
		int adjust3 = -3600;
		int adjust4 = 4050;
		int adjust5 = -1800;
		int adjust6 = 4050;
		if (shape.GetFrame().Values.Count > 0)
		{
			// Each item's column picks the slot and its row gives the value. Other columns are
			// skipped, and when a column repeats, its last value wins. For example, a single item
			// with column 328 and row 20000 gives {-10080, 20000, -3600, 4050, -1800, 4050}.
			foreach (IndexPair2 item in adjustments)
			{
				if (item.GetColumn() == 327)
				{
					adjust1 = System.Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 328)
				{
					adjust2 = System.Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 329)
				{
					adjust3 = System.Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 330)
				{
					adjust4 = System.Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 331)
				{
					adjust5 = System.Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 332)
				{
					adjust6 = System.Convert.ToInt32(item.GetRow());
				}
			}
			adjustValues = new int[6] { adjust1, adjust2, adjust3, adjust4, adjust5, adjust6 };
		}
		ShapeGeometry2 customGeometry = new ShapeGeometry2(vertices, segmentInfo, handles, adjustValues, textRectangles, 21600, 21600, int.MinValue, int.MinValue, connectionSites);
		// This runs before the renderer constructor reads the left handle's color, so a none value
		// reaches the renderer as White.
		if (shape.GetLeftHandle().IsNone())
		{
			shape.GetLeftHandle().SetColor(System.Drawing.Color.White);
		}
		ShapeRenderer3 geometryRenderer = new ShapeRenderer3(ShapeKind4.Callout2, left, top, width, height, shape.GetRightHandle().GetColor(), shape.GetRightHandle().GetWeight(), shape.GetLeftHandle().GetColor(), customGeometry);
		geometryRenderer.SetRotation((float)shape.GetRotation());
		geometryRenderer.Draw(canvas, shape, rect);
		// Text is drawn after the geometry so it lies over it, and the state is restored last so
		// the smoothing change stays local.
		base.DrawText();
		canvas.RestoreState(transformBeginState);
	}
}
