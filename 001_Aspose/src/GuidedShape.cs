/*
 * Draws a fixed outline defined in a 21600 by 21600 coordinate space. It passes static vertex,
 * segment, formula, text-rectangle and connection tables to ShapeGeometry2 and renders the result
 * through ShapeRenderer3 with the CloudCallout kind. DrawShape reads up to two frame adjustments
 * into adjustValues, sets the fill color, renders, draws the text, and then restores the canvas
 * state it saved at the start. Only adjustValues is per instance; the other tables are shared by
 * all instances.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GuidedShape : ShapeBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly Point[] vertices = new Point[]
	{
		new Point(1930, 7160),
		new Point(1530, 4490),
		new Point(3400, 1970),
		new Point(5270, 1970),
		new Point(5860, 1950),
		new Point(6470, 2210),
		new Point(6970, 2600),
		new Point(7450, 1390),
		new Point(8340, 650),
		new Point(9340, 650),
		new Point(10004, 690),
		new Point(10710, 1050),
		new Point(11210, 1700),
		new Point(11570, 630),
		new Point(12330, 0),
		new Point(13150, 0),
		new Point(13840, 0),
		new Point(14470, 460),
		new Point(14870, 1160),
		new Point(15330, 440),
		new Point(16020, 0),
		new Point(16740, 0),
		new Point(17910, 0),
		new Point(18900, 1130),
		new Point(19110, 2710),
		new Point(20240, 3150),
		new Point(21060, 4580),
		new Point(21060, 6220),
		new Point(21060, 6720),
		new Point(21000, 7200),
		new Point(20830, 7660),
		new Point(21310, 8460),
		new Point(21600, 9450),
		new Point(21600, 10460),
		new Point(21600, 12750),
		new Point(20310, 14680),
		new Point(18650, 15010),
		new Point(18650, 17200),
		new Point(17370, 18920),
		new Point(15770, 18920),
		new Point(15220, 18920),
		new Point(14700, 18710),
		new Point(14240, 18310),
		new Point(13820, 20240),
		new Point(12490, 21600),
		new Point(11000, 21600),
		new Point(9890, 21600),
		new Point(8840, 20790),
		new Point(8210, 19510),
		new Point(7620, 20000),
		new Point(7930, 20290),
		new Point(6240, 20290),
		new Point(4850, 20290),
		new Point(3570, 19280),
		new Point(2900, 17640),
		new Point(1300, 17600),
		new Point(480, 16300),
		new Point(480, 14660),
		new Point(480, 13900),
		new Point(690, 13210),
		new Point(1070, 12640),
		new Point(380, 12160),
		new Point(0, 11210),
		new Point(0, 10120),
		new Point(0, 8590),
		new Point(840, 7330),
		new Point(1930, 7160),
		new Point(1930, 7160),
		new Point(1950, 7410),
		new Point(2040, 7690),
		new Point(2090, 7920),
		new Point(6970, 2600),
		new Point(7200, 2790),
		new Point(7480, 3050),
		new Point(7670, 3310),
		new Point(11210, 1700),
		new Point(11130, 1910),
		new Point(11080, 2160),
		new Point(11030, 2400),
		new Point(14870, 1160),
		new Point(14720, 1400),
		new Point(14640, 1720),
		new Point(14540, 2010),
		new Point(19110, 2710),
		new Point(19130, 2890),
		new Point(19230, 3290),
		new Point(19190, 3380),
		new Point(20830, 7660),
		new Point(20660, 8170),
		new Point(20430, 8620),
		new Point(20110, 8990),
		new Point(18660, 15010),
		new Point(18740, 14200),
		new Point(18280, 12200),
		new Point(17000, 11450),
		new Point(14240, 18310),
		new Point(14320, 17980),
		new Point(14350, 17680),
		new Point(14370, 17360),
		new Point(8220, 19510),
		new Point(8060, 19250),
		new Point(7960, 18950),
		new Point(7860, 18640),
		new Point(2900, 17640),
		new Point(3090, 17600),
		new Point(3280, 17540),
		new Point(3460, 17450),
		new Point(1070, 12640),
		new Point(1400, 12900),
		new Point(1780, 13130),
		new Point(2330, 13040),
		new Point(int.MinValue, int.MinValue + 1),
		new Point(int.MinValue + 2, int.MinValue + 3),
		new Point(int.MinValue + 4, int.MinValue + 5),
		new Point(int.MinValue + 6, int.MinValue + 7),
		new Point(int.MinValue + 8, int.MinValue + 9),
		new Point(int.MinValue + 10, int.MinValue + 11)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[2] { 1350, 25920 };

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly ushort[] segmentInfo = new ushort[]
	{
		8214,
		24576,
		32768,
		8193,
		32768,
		8193,
		32768,
		8193,
		32768,
		8193,
		32768,
		8193,
		32768,
		8193,
		32768,
		8193,
		32768,
		8193,
		32768,
		8193,
		32768,
		8193,
		32768,
		8193,
		32768,
		46338,
		24576,
		32768,
		46338,
		24576,
		32768,
		46338,
		24576,
		32768
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly Point[] connectionSites = new Point[]
	{
		new Point(10800, 1220),
		new Point(50, 10800),
		new Point(10800, 21600),
		new Point(21600, 10800),
		new Point(int.MinValue + 24, int.MinValue + 25)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly PathCommand3[] formulas = new PathCommand3[]
	{
		new PathCommand3(16384, 9000, 1036, 0),
		new PathCommand3(16384, 9000, 1037, 0),
		new PathCommand3(16384, 12600, 1036, 0),
		new PathCommand3(16384, 12600, 1037, 0),
		new PathCommand3(16384, 9600, 1038, 0),
		new PathCommand3(16384, 9600, 1039, 0),
		new PathCommand3(16384, 12000, 1038, 0),
		new PathCommand3(16384, 12000, 1039, 0),
		new PathCommand3(8192, 327, 0, 600),
		new PathCommand3(8192, 328, 0, 600),
		new PathCommand3(8192, 327, 600, 0),
		new PathCommand3(8192, 328, 600, 0),
		new PathCommand3(57355, 1040, 1046, 1047),
		new PathCommand3(57356, 1040, 1046, 1047),
		new PathCommand3(57355, 1041, 1046, 1047),
		new PathCommand3(57356, 1041, 1046, 1047),
		new PathCommand3(8192, 1043, 12600, 0),
		new PathCommand3(8192, 1042, 15600, 0),
		new PathCommand3(8193, 1043, 2, 0),
		new PathCommand3(8193, 1044, 1, 3),
		new PathCommand3(8192, 1045, 0, 17400),
		new PathCommand3(24704, 1046, 1047, 0),
		new PathCommand3(8192, 327, 0, 10800),
		new PathCommand3(8192, 328, 0, 10800),
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(8192, 328, 0, 0)
	};

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static readonly PointPair[] textRects = new PointPair[1]
	{
		new PointPair(new Point(3000, 3320), new Point(17110, 17330))
	};

	internal GuidedShape(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape)
		: base(context, offsetX, offsetY, shape)
	{
	}

	internal override void DrawShape()
	{
		// The bounds are cast to int, so fractional positions and sizes are truncated before rect
		// is built.
		int left = (int)ShapeInfo.GetLeft();
		int top = (int)ShapeInfo.GetTop();
		int width = (int)ShapeInfo.GetWidth();
		int height = (int)ShapeInfo.GetHeight();
		RectangleF rect = new RectangleF(left, top, width, height);
		// The state is saved before antialiasing is turned on, so RestoreState at the end undoes
		// the smoothing change.
		GraphicsState state = Canvas.Save();
		Canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		int adjust1 = 0;
		int adjust2 = 0;
		// With no adjustments on the frame, adjustValues keeps its current contents.
		if (ShapeInfo.GetFrame().Adjustments.Count > 0)
		{
			switch (ShapeInfo.GetFrame().Adjustments.Count)
			{
			// A single adjustment is matched by its column. Column 327 gives its row as the first
			// value and keeps 25920 for the second; column 328 keeps 1350 and gives its row as the
			// second value.
			case 1:
				if (((IndexPair2)ShapeInfo.GetFrame().Adjustments[0]).GetColumn() == 327)
				{
					adjust1 = Convert.ToInt32(((IndexPair2)ShapeInfo.GetFrame().Adjustments[0]).GetRow());
					adjust2 = 25920;
				}
				else if (((IndexPair2)ShapeInfo.GetFrame().Adjustments[0]).GetColumn() == 328)
				{
					adjust1 = 1350;
					adjust2 = Convert.ToInt32(((IndexPair2)ShapeInfo.GetFrame().Adjustments[0]).GetRow());
				}
				break;
			// With two adjustments, only 327 followed by 328 sets both values. 327 with 329 sets
			// only the first. 328 with 329 takes the second value from the 328 entry and ignores
			// 329.
			case 2:
				if (((IndexPair2)ShapeInfo.GetFrame().Adjustments[0]).GetColumn() == 327 && ((IndexPair2)ShapeInfo.GetFrame().Adjustments[1]).GetColumn() == 328)
				{
					adjust1 = Convert.ToInt32(((IndexPair2)ShapeInfo.GetFrame().Adjustments[0]).GetRow());
					adjust2 = Convert.ToInt32(((IndexPair2)ShapeInfo.GetFrame().Adjustments[1]).GetRow());
				}
				else if (((IndexPair2)ShapeInfo.GetFrame().Adjustments[0]).GetColumn() == 327 && ((IndexPair2)ShapeInfo.GetFrame().Adjustments[1]).GetColumn() == 329)
				{
					adjust1 = Convert.ToInt32(((IndexPair2)ShapeInfo.GetFrame().Adjustments[0]).GetRow());
					adjust2 = 25920;
				}
				else if (((IndexPair2)ShapeInfo.GetFrame().Adjustments[0]).GetColumn() == 328 && ((IndexPair2)ShapeInfo.GetFrame().Adjustments[1]).GetColumn() == 329)
				{
					adjust1 = 1350;
					adjust2 = Convert.ToInt32(((IndexPair2)ShapeInfo.GetFrame().Adjustments[0]).GetRow());
				}
				break;
			// With three or more adjustments, all of them are ignored and the defaults 1350 and
			// 25920 are used.
			default:
				adjust1 = 1350;
				adjust2 = 25920;
				break;
			}
			adjustValues = new int[2] { adjust1, adjust2 };
		}
		// The geometry is rebuilt on every call from the static tables and the current
		// adjustValues.
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segmentInfo, formulas, adjustValues, textRects, 21600, 21600, int.MinValue, int.MinValue, connectionSites);
		// An automatic left-handle color becomes white before the renderer reads it. The renderer
		// receives the right handle's color and weight and the left handle's color.
		if (ShapeInfo.GetLeftHandle().IsAutomatic())
		{
			ShapeInfo.GetLeftHandle().SetColor(Color.White);
		}
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.CloudCallout, left, top, width, height, ShapeInfo.GetRightHandle().GetColor(), ShapeInfo.GetRightHandle().GetWeight(), ShapeInfo.GetLeftHandle().GetColor(), geometry);
		renderer.SetRotation((float)ShapeInfo.GetRotation());
		renderer.Render(Canvas, ShapeInfo, rect);
		// Text is drawn after the shape so it sits on top, and before the restore so it uses the
		// same canvas settings.
		base.DrawText();
		Canvas.RestoreState(state);
	}
}
