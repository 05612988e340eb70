/*
 * Draws one fixed preset shape. DrawGeometry reads the frame bounds and lays any saved adjustment
 * values over four defaults. It then packs the static vertex, segment, handle, text-rectangle and
 * connection-point tables into a ShapeGeometry2 and hands it to a ShapeRenderer3 for rotation and
 * painting. The graphics state is saved before anti-aliasing is switched on and restored at the
 * end, so the smoothing change does not reach later drawing. The four adjustment values live in a
 * field that later calls reuse.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class AdjustableShape3 : ShapeBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[] { -1800, 24300, -1800, 4050 };

	internal AdjustableShape3(RenderContext context, float x, float y, ShapeRenderer2 renderer)
		: base(context, x, y, renderer)
	{
	}

	/// <summary>
	/// Outline points on the 21600 by 21600 grid that is also passed as the geometry size; the last
	/// two entries lie outside that grid.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] Vertices = new Point[]
	{
		new Point(0, 0),
		new Point(21600, 0),
		new Point(21600, 21600),
		new Point(0, 21600),
		new Point(0, 0),
		new Point(-2147483648, -2147483647),
		new Point(-2147483646, -2147483645)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly ushort[] Segments = new ushort[] { 4, 24576, 32784, 1, 43520, 32768 };

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] ConnectionPoints = new Point[]
	{
		new Point(10800, 0),
		new Point(0, 10800),
		new Point(10800, 21600),
		new Point(21600, 10800),
		new Point(-2147483648, -2147483647)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] Handles = new PathCommand3[]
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
	private static readonly PointPair[] TextRects = new PointPair[] { new PointPair(0, 0, 21600, 21600) };

	internal override void DrawGeometry()
	{
		int left = (int)buci.GetLeft();
		int top = (int)buci.GetTop();
		int width = (int)buci.GetWidth();
		int height = (int)buci.GetHeight();
		RectangleF bounds = new RectangleF(left, top, width, height);
		GraphicsState state = buce.Save();
		buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// Each entry's column picks the adjustment (327 to 330) and its row holds the value. Other
		// columns are ignored, and a repeated column keeps its last value.
		ArrayList adjustments = buci.GetFrame().buyr;
		int adjust1 = -1800;
		int adjust2 = 24300;
		int adjust3 = -1800;
		int adjust4 = 4050;
		if (buci.GetFrame().buyr.Count > 0)
		{
			foreach (IndexPair2 pair in adjustments)
			{
				if (pair.GetColumn() == 327)
				{
					adjust1 = Convert.ToInt32(pair.GetRow());
				}
				if (pair.GetColumn() == 328)
				{
					adjust2 = Convert.ToInt32(pair.GetRow());
				}
				if (pair.GetColumn() == 329)
				{
					adjust3 = Convert.ToInt32(pair.GetRow());
				}
				if (pair.GetColumn() == 330)
				{
					adjust4 = Convert.ToInt32(pair.GetRow());
				}
			}
			// The values are stored back into the field, so a later call whose frame has no
			// adjustments reuses them instead of the literal defaults.
			adjustValues = new int[] { adjust1, adjust2, adjust3, adjust4 };
		}
		ShapeGeometry2 geometry = new ShapeGeometry2(Vertices, Segments, Handles, adjustValues, TextRects, 21600, 21600, int.MinValue, int.MinValue, ConnectionPoints);
		// When aqme() is true on the left handle, its colour is set to white before the handle's
		// aqmc() value is read for the renderer.
		if (buci.GetLeftHandle().aqme())
		{
			buci.GetLeftHandle().aqma(Color.White);
		}
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.AccentCallout90, left, top, width, height, buci.GetRightHandle().berc(), buci.GetRightHandle().berj(), buci.GetLeftHandle().aqmc(), geometry);
		renderer.kzo((float)buci.GetRotation());
		renderer.kzo(buce, buci, bounds);
		base.lef();
		buce.RestoreState(state);
	}
}
