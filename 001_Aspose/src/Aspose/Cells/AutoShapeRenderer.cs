/*
 * Draws one preset shape onto the shared canvas. Render reads the bounds from RenderContext2 and
 * picks a single adjust value. It builds a ShapeGeometry2 from the static tables and hands it to a
 * ShapeRenderer3, and DrawOutline then adds the border. The canvas state is saved before
 * anti-aliasing is switched on and restored at the end, so the smoothing change stays local to
 * this shape.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells;
internal sealed class AutoShapeRenderer : ShapeBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[1] { 2700 };

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[10]
	{
		new Point(0, 0),
		new Point(21600, 21600),
		new Point(int.MinValue, int.MinValue),
		new Point(-2147483647, -2147483647),
		new Point(-2147483639, -2147483638),
		new Point(-2147483637, -2147483636),
		new Point(int.MinValue, int.MinValue),
		new Point(-2147483647, -2147483647),
		new Point(-2147483635, -2147483634),
		new Point(-2147483633, -2147483632)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly ushort[] segmentInfo = new ushort[6] { 41730, 41988, 24576, 41988, 24576, 32768 };

	/// <summary>
	/// Eight connection points in the same 21600 by 21600 space the geometry is given, such as
	/// (10800, 0) at the top center and (21600, 10800) at the right center, with the diagonal
	/// points in between.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Point[] connectionPoints = new Point[8]
	{
		new Point(10800, 0),
		new Point(3160, 3160),
		new Point(0, 10800),
		new Point(3160, 18440),
		new Point(10800, 21600),
		new Point(18440, 18440),
		new Point(21600, 10800),
		new Point(18440, 3160)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] formulas = new PathCommand3[17]
	{
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(32768, 21600, 0, 327),
		new PathCommand3(32768, 10800, 0, 327),
		new PathCommand3(8193, 327, 1, 2),
		new PathCommand3(41088, 1027, 0, 1026),
		new PathCommand3(32768, 10800, 0, 1027),
		new PathCommand3(16384, 10800, 1027, 0),
		new PathCommand3(32768, 10800, 0, 1028),
		new PathCommand3(16384, 10800, 1028, 0),
		new PathCommand3(24705, 1029, 1031, 450),
		new PathCommand3(24706, 1029, 1031, 450),
		new PathCommand3(24705, 1029, 1032, 450),
		new PathCommand3(24706, 1029, 1032, 450),
		new PathCommand3(24705, 1030, 1032, 450),
		new PathCommand3(24706, 1030, 1032, 450),
		new PathCommand3(24705, 1030, 1031, 450),
		new PathCommand3(24706, 1030, 1031, 450)
	};

	/// <summary>
	/// The text area runs from 3200 to 18400 on both axes of the 21600-unit space, which leaves the
	/// same margin on every side.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly PointPair[] textRects = new PointPair[1] { new PointPair(3200, 3200, 18400, 18400) };

	internal AutoShapeRenderer(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape)
		: base(context, offsetX, offsetY, shape)
	{
	}

	internal override void Render()
	{
		// Bounds are truncated to whole units, so a left edge of 12.7 becomes 12, before both the
		// clip rectangle and the renderer use them.
		int x = (int)RenderContext2.GetLeft();
		int y = (int)RenderContext2.GetTop();
		int width = (int)RenderContext2.GetWidth();
		int height = (int)RenderContext2.GetHeight();
		RectangleF bounds = new RectangleF(x, y, width, height);
		GraphicsState containerState = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		int num = 0;
		// When the frame has a buyr entry, the row of the first one supplies the adjust value;
		// otherwise the default 2700 is used.
		if (RenderContext2.GetFrame().buyr.Count > 0)
		{
			num = Convert.ToInt32(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow());
			adjustValues = new int[1] { num };
		}
		else
		{
			adjustValues = new int[1] { 2700 };
		}
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segmentInfo, formulas, adjustValues, textRects, 21600, 21600, int.MinValue, int.MinValue, connectionPoints);
		// When aqme reports true on the left handle, its color is set to white before aqmc is read
		// for the renderer below.
		if (RenderContext2.GetLeftHandle().aqme())
		{
			RenderContext2.GetLeftHandle().aqma(Color.White);
		}
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.NoSmoking, x, y, width, height, RenderContext2.GetRightHandle().berc(), RenderContext2.GetRightHandle().berj(), RenderContext2.GetLeftHandle().aqmc(), geometry);
		// Rotation, printed state and locked state are set on the renderer before the drawing call
		// that uses them.
		renderer.kzo((float)RenderContext2.GetRotation());
		renderer.kzp(RenderContext2.IsPrinted());
		renderer.kzo(RenderContext2.IsLocked2());
		renderer.kzo(GraphicsCanvas, RenderContext2, bounds);
		DrawOutline();
		// Restoring only after DrawOutline keeps the outline anti-aliased as well, and returns the
		// canvas to the state it had before this shape.
		GraphicsCanvas.RestoreState(containerState);
	}
}
