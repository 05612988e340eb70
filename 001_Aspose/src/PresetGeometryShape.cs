/*
 * Draws the ShapeKind4.Moon preset. It feeds the static path, formula, text-rectangle and
 * connection-site tables to ShapeGeometry2 in a 21600 by 21600 coordinate space, then renders with
 * ShapeRenderer3 and draws the text. The canvas state is saved before drawing and restored
 * afterward, including the anti-aliasing switch.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PresetGeometryShape : ShapeBase
{
	/// <summary>
	/// Holds the single adjust value for the formulas. Each Draw call replaces it.
	/// </summary>
	private int[] adjustValues = new int[1] { 10800 };

	internal PresetGeometryShape(RenderContext context, float x, float y, ShapeRenderer2 shape)
		: base(context, x, y, shape)
	{
	}

	private static readonly Point[] vertices = new Point[13]
	{
		new Point(21600, 0),
		new Point(-2147483645, -2147483644),
		new Point(-2147483648, 5080),
		new Point(-2147483648, 10800),
		new Point(-2147483648, 16520),
		new Point(-2147483645, -2147483643),
		new Point(21600, 21600),
		new Point(9740, 21600),
		new Point(0, 16730),
		new Point(0, 10800),
		new Point(0, 4870),
		new Point(9740, 0),
		new Point(21600, 0)
	};

	private static readonly ushort[] segmentInfo = new ushort[3] { 8196, 24576, 32768 };

	private static readonly Point[] connectionSites = new Point[4]
	{
		new Point(21600, 0),
		new Point(0, 10800),
		new Point(21600, 21600),
		new Point(-2147483648, 10800)
	};

	private static readonly PathCommand3[] formulas = new PathCommand3[11]
	{
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(32768, 21600, 0, 327),
		new PathCommand3(8193, 1025, 1, 2),
		new PathCommand3(24576, 1026, 327, 0),
		new PathCommand3(8193, 327, 1794, 10000),
		new PathCommand3(32768, 21600, 0, 1028),
		new PathCommand3(8193, 327, 4000, 18900),
		new PathCommand3(32897, 0, 10800, 1030),
		new PathCommand3(32898, 0, 10800, 1030),
		new PathCommand3(24576, 1031, 1031, 0),
		new PathCommand3(32768, 21600, 0, 1032)
	};

	private static readonly PointPair[] textRects = new PointPair[1]
	{
		new PointPair(new Point(-2147483639, -2147483640), new Point(-2147483648, -2147483638))
	};

	/// <summary>
	/// Filled in the static constructor, in the same order as connectionSites.
	/// </summary>
	private static readonly PathSegmentKind[] connectionSiteDirections = new PathSegmentKind[4];

	internal override void Draw()
	{
		int left = (int)ShapeInfo.GetLeft();
		int top = (int)ShapeInfo.GetTop();
		int width = (int)ShapeInfo.GetWidth();
		int height = (int)ShapeInfo.GetHeight();
		RectangleF rect = new RectangleF(left, top, width, height);
		GraphicsState graphicsState = Canvas.Save();
		Canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		int adjustValue = 0;
		// Uses the frame's first adjust value, the GetRow of its first IndexPair2 converted to
		// int, or 10800 when the frame has none.
		if (ShapeInfo.GetFrame().AdjustValues.Count > 0)
		{
			adjustValue = System.Convert.ToInt32(((IndexPair2)ShapeInfo.GetFrame().AdjustValues[0]).GetRow());
			adjustValues = new int[1] { adjustValue };
		}
		else
		{
			adjustValues = new int[1] { 10800 };
		}
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segmentInfo, formulas, adjustValues, textRects, 21600, 21600, int.MinValue, int.MinValue, connectionSites, connectionSiteDirections);
		// An empty left handle is given a white color before its fill color is read.
		if (ShapeInfo.GetLeftHandle().IsEmpty())
		{
			ShapeInfo.GetLeftHandle().SetColor(Color.White);
		}
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.Moon, left, top, width, height, ShapeInfo.GetRightHandle().GetLineColor(), ShapeInfo.GetRightHandle().GetLineWidth(), ShapeInfo.GetLeftHandle().GetFillColor(), geometry);
		renderer.SetRotation(ShapeInfo.GetRotation());
		renderer.Render(Canvas, ShapeInfo, rect);
		base.DrawText();
		Canvas.RestoreState(graphicsState);
	}

	static PresetGeometryShape()
	{
		connectionSiteDirections[0] = PathSegmentKind.Top;
		connectionSiteDirections[1] = PathSegmentKind.Right;
		connectionSiteDirections[2] = PathSegmentKind.Bottom;
		connectionSiteDirections[3] = PathSegmentKind.Left;
	}
}
