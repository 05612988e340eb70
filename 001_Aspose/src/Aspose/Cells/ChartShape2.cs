/*
 * Draws a shape whose outline comes from a ShapeGeometry3, built fresh on each Draw from three
 * adjust values, a fixed list of formula entries, paths and outline commands. Draw fills and
 * strokes the resulting paths from back to front, except the last path. The left handle supplies
 * the fill brush and the right handle the pen, and the text is drawn afterwards, all inside a
 * saved canvas state. GetArrowPoints is a separate static helper that computes five outline points
 * in a given rectangle from three size fractions of its shorter side.
 */
namespace Aspose.Cells;

internal sealed class ChartShape2 : ShapeBase
{
	internal ChartShape2(RenderContext context, float x, float y, ShapeOptions2 source)
		: base(context, x, y, source)
	{
	}

	internal override void Draw()
	{
		// The defaults 25000, 50000 and 25000 apply whenever the frame is null or holds fewer than
		// three values, so a frame with only two values has both of them ignored.
		long adjust1 = 0L;
		long adjust2 = 0L;
		long adjust3 = 0L;
		if (shape.GetFrame() != null)
		{
			// Only the first three values are read, each through Convert.ToInt64, so extra entries
			// are ignored and an entry that cannot be converted throws.
			if (shape.GetFrame().Values.Count > 2)
			{
				adjust1 = System.Convert.ToInt64(shape.GetFrame().Values[0]);
				adjust2 = System.Convert.ToInt64(shape.GetFrame().Values[1]);
				adjust3 = System.Convert.ToInt64(shape.GetFrame().Values[2]);
			}
			else
			{
				adjust1 = 25000L;
				adjust2 = 50000L;
				adjust3 = 25000L;
			}
		}
		else
		{
			adjust1 = 25000L;
			adjust2 = 50000L;
			adjust3 = 25000L;
		}
		// The three adjust values enter as the three dimensions, in this order. Each ColorStop
		// pairs a StringTable entry with a BorderStyle operation and three operands, and the last
		// four pass true as their final argument. The operand arrays of the three PathDefinitions
		// hold 18, 10 and 30 entries. These counts equal two per MoveTo or LineTo plus four per
		// ArcTo in their operator lists (2+4+8+4, 2+4+4, 2+4+8+4+2+4+2+4), so keep an array in
		// step when editing its operators.
		ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[]
		{
			new Dimension(StringTable.GetString(-301429113), adjust1),
			new Dimension(StringTable.GetString(-301429015), adjust2),
			new Dimension(StringTable.GetString(-301176721), adjust3)
		}, new ColorStop[]
		{
			new ColorStop(StringTable.GetString(-300964690), BorderStyle.MultiplyDivide, 50000L, -27273042329603L, -27273042329604L, false),
			new ColorStop(StringTable.GetString(-300964712), BorderStyle.Pin, 0L, 27273042316902L, -27273042329612L, false),
			new ColorStop(StringTable.GetString(-300963206), BorderStyle.Pin, 0L, 27273042316901L, -27273042329613L, false),
			new ColorStop(StringTable.GetString(-301423263), BorderStyle.MultiplyDivide, -27273042329604L, -27273042329614L, 100000L, false),
			new ColorStop(StringTable.GetString(-300964713), BorderStyle.MultiplyDivide, -27273042329604L, -27273042329613L, 100000L, false),
			new ColorStop(StringTable.GetString(-300963529), BorderStyle.AddDivide, -27273042329615L, -27273042329616L, 4L, false),
			new ColorStop(StringTable.GetString(-301106272), BorderStyle.AddSubtract, -27273042329653L, 0L, -27273042329617L, false),
			new ColorStop(StringTable.GetString(-300963463), BorderStyle.MultiplyDivide, -27273042329618L, 2L, 1L, false),
			new ColorStop(StringTable.GetString(-300963472), BorderStyle.MultiplyDivide, -27273042329619L, -27273042329619L, 1L, false),
			new ColorStop(StringTable.GetString(-300963507), BorderStyle.MultiplyDivide, -27273042329615L, -27273042329615L, 1L, false),
			new ColorStop(StringTable.GetString(-300963516), BorderStyle.AddSubtract, -27273042329620L, 0L, -27273042329621L, false),
			new ColorStop(StringTable.GetString(-300962126), BorderStyle.SquareRoot, -27273042329622L, 0L, 0L, false),
			new ColorStop(StringTable.GetString(-301083618), BorderStyle.MultiplyDivide, -27273042329623L, -27273042329602L, -27273042329619L, false),
			new ColorStop(StringTable.GetString(-300964722), BorderStyle.MultiplyDivide, 100000L, -27273042329624L, -27273042329604L, false),
			new ColorStop(StringTable.GetString(-300964616), BorderStyle.Pin, 0L, 27273042316903L, -27273042329625L, false),
			new ColorStop(StringTable.GetString(-300964617), BorderStyle.MultiplyDivide, -27273042329604L, -27273042329626L, 100000L, false),
			new ColorStop(StringTable.GetString(-300964022), BorderStyle.AddSubtract, -27273042329618L, -27273042329615L, 0L, false),
			new ColorStop(StringTable.GetString(-300963538), BorderStyle.MultiplyDivide, -27273042329602L, -27273042329602L, 1L, false),
			new ColorStop(StringTable.GetString(-300963547), BorderStyle.MultiplyDivide, -27273042329627L, -27273042329627L, 1L, false),
			new ColorStop(StringTable.GetString(-300963556), BorderStyle.AddSubtract, -27273042329629L, 0L, -27273042329630L, false),
			new ColorStop(StringTable.GetString(-300963573), BorderStyle.SquareRoot, -27273042329631L, 0L, 0L, false),
			new ColorStop(StringTable.GetString(-301147096), BorderStyle.MultiplyDivide, -27273042329632L, -27273042329618L, -27273042329602L, false),
			new ColorStop(StringTable.GetString(-300964681), BorderStyle.AddSubtract, -27273042329618L, -27273042329633L, 0L, false),
			new ColorStop(StringTable.GetString(-300964749), BorderStyle.AddSubtract, -27273042329628L, -27273042329633L, 0L, false),
			new ColorStop(StringTable.GetString(-300963582), BorderStyle.AddSubtract, -27273042329616L, 0L, -27273042329615L, false),
			new ColorStop(StringTable.GetString(-300964635), BorderStyle.MultiplyDivide, -27273042329636L, 1L, 2L, false),
			new ColorStop(StringTable.GetString(-300964680), BorderStyle.AddSubtract, -27273042329634L, 0L, -27273042329637L, false),
			new ColorStop(StringTable.GetString(-300964758), BorderStyle.AddSubtract, -27273042329635L, -27273042329637L, 0L, false),
			new ColorStop(StringTable.GetString(-300964661), BorderStyle.MultiplyDivide, -27273042329616L, 1L, 2L, false),
			new ColorStop(StringTable.GetString(-300964767), BorderStyle.AddSubtract, -27273042329611L, 0L, -27273042329640L, false),
			new ColorStop(StringTable.GetString(-301288831), BorderStyle.AddSubtract, -27273042329610L, 0L, -27273042329627L, false),
			new ColorStop(StringTable.GetString(-301106293), BorderStyle.ArcTan2, -27273042329627L, -27273042329633L, 0L, false),
			new ColorStop(StringTable.GetString(-301106273), BorderStyle.AddSubtract, -27273042329654L, 0L, -27273042329643L, false),
			new ColorStop(StringTable.GetString(-300964808), BorderStyle.AddSubtract, 0L, 0L, -27273042329643L, false),
			new ColorStop(StringTable.GetString(-300964830), BorderStyle.AddSubtract, -27273042329610L, 0L, -27273042329624L, false),
			new ColorStop(StringTable.GetString(-300964821), BorderStyle.AddDivide, -27273042329618L, -27273042329628L, 2L, false),
			new ColorStop(StringTable.GetString(-300962139), BorderStyle.MultiplyDivide, -27273042329615L, 1L, 2L, false),
			new ColorStop(StringTable.GetString(-300964839), BorderStyle.ArcTan2, -27273042329624L, -27273042329648L, 0L, false),
			new ColorStop(StringTable.GetString(-300965818), BorderStyle.AddSubtract, -27273042329649L, 0L, -27273042329655L, false),
			new ColorStop(StringTable.GetString(-300964864), BorderStyle.AddSubtract, -27273042329655L, -27273042329649L, 0L, false),
			new ColorStop(StringTable.GetString(-300964776), BorderStyle.AddSubtract, -27273042329654L, 0L, -27273042329649L, false),
			new ColorStop(StringTable.GetString(-300962480), BorderStyle.MultiplyDivide, -27273042329603L, 1L, 2L, true),
			new ColorStop(StringTable.GetString(-300962482), BorderStyle.MultiplyDivide, -27273042329601L, 1L, 2L, true),
			new ColorStop(StringTable.GetString(-300962492), BorderStyle.MultiplyDivide, -27273042329601L, 1L, 4L, true),
			new ColorStop(StringTable.GetString(-300965064), BorderStyle.MultiplyDivide, -27273042329601L, 3L, 4L, true)
		}, new ShapePath3[]
		{
			new ShapePath3(-27273042329608L, -27273042329647L, -27273042329654L),
			new ShapePath3(-27273042329642L, -27273042329639L, -27273042329655L),
			new ShapePath3(-27273042329610L, -27273042329641L, 0L),
			new ShapePath3(-27273042329642L, -27273042329638L, 0L),
			new ShapePath3(-27273042329610L, -27273042329648L, 0L)
		}, new GradientPoint[]
		{
			new GradientPoint(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316901L, 0L, -27273042329613L, -27273042329642L, -27273042329634L),
			new GradientPoint(false, long.MaxValue, long.MaxValue, long.MaxValue, 27273042316902L, 0L, -27273042329612L, -27273042329610L, -27273042329638L),
			new GradientPoint(false, 27273042316903L, 0L, -27273042329625L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329642L, -27273042329611L)
		}, new PathDefinition[]
		{
			new PathDefinition(new FormulaOperator[8]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.ArcTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.Close
			}, new long[18]
			{
				-27273042329608L,
				-27273042329618L,
				-27273042329602L,
				-27273042329618L,
				-27273042329654L,
				-27273042329645L,
				-27273042329642L,
				-27273042329638L,
				-27273042329610L,
				-27273042329641L,
				-27273042329642L,
				-27273042329639L,
				-27273042329642L,
				-27273042329635L,
				-27273042329602L,
				-27273042329618L,
				-27273042329644L,
				-27273042329643L
			}, 0L, 0L, ArcDirection.Normal, false, false),
			new PathDefinition(new FormulaOperator[4]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.ArcTo,
				FormulaOperator.ArcTo,
				FormulaOperator.Close
			}, new long[10]
			{
				-27273042329610L,
				-27273042329615L,
				-27273042329602L,
				-27273042329618L,
				-27273042329656L,
				-27273042329650L,
				-27273042329602L,
				-27273042329618L,
				-27273042329652L,
				-27273042329651L
			}, 0L, 0L, ArcDirection.DarkenLess, false, false),
			new PathDefinition(new FormulaOperator[11]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.ArcTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo
			}, new long[30]
			{
				-27273042329608L,
				-27273042329618L,
				-27273042329602L,
				-27273042329618L,
				-27273042329654L,
				-27273042329645L,
				-27273042329642L,
				-27273042329638L,
				-27273042329610L,
				-27273042329641L,
				-27273042329642L,
				-27273042329639L,
				-27273042329642L,
				-27273042329635L,
				-27273042329602L,
				-27273042329618L,
				-27273042329644L,
				-27273042329643L,
				-27273042329608L,
				-27273042329618L,
				-27273042329602L,
				-27273042329618L,
				-27273042329654L,
				-27273042329655L,
				-27273042329610L,
				-27273042329615L,
				-27273042329602L,
				-27273042329618L,
				-27273042329656L,
				-27273042329650L
			}, 0L, 0L, ArcDirection.None, true, false)
		}, new BoundPair(-27273042329608L, -27273042329609L), new BoundPair(-27273042329610L, -27273042329611L));
		geometry.SetKind(CustomKind.Custom);
		// The position comes from originX and originY, not from the shape, while width and height
		// come from the shape's rectangle.
		float x = originX;
		float y = originY;
		System.Drawing.RectangleF shapeBounds = shape.GetRectangle();
		float width = shapeBounds.Width;
		shapeBounds = shape.GetRectangle();
		float height = shapeBounds.Height;
		System.Drawing.Drawing2D.GraphicsState transformBeginState;
		System.Drawing.RectangleF rect = new System.Drawing.RectangleF(x, y, width, height);
		transformBeginState = canvas.Save();
		canvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
		// One pen, built from the right handle, strokes every path.
		LinePen lineFill = ShapeGeometry.CreatePen(shape.GetRightHandle());
		System.Drawing.Drawing2D.GraphicsPath[] paths = geometry.GetPaths(rect.X, rect.Y, rect.Width, rect.Height);
		int pathCount = paths.Length;
		// With no paths nothing is drawn at all, text included.
		if (pathCount == 0)
		{
			return;
		}
		// Starts at the second-to-last path and walks down to index 0, so the last path is never
		// filled or stroked and path 0 is painted last, on top. With three paths, path 1 is drawn
		// and then path 0; with one path the loop starts at -1 and only the text appears. Each
		// path is filled before it is stroked, so the outline sits over the fill.
		for (int index = pathCount - 2; index >= 0; index--)
		{
			if (!shape.GetLeftHandle().IsHidden())
			{
				System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(shape.GetLeftHandle(), paths[index]);
				if (index != 0)
				{
					// Every path except index 0 has its brush altered by a GlowEffect2 color
					// transform before filling.
					ShapeGeometry.ApplyColorTransform(brush, new GlowEffect2());
				}
				canvas.FillPath(brush, paths[index]);
				// The brush is created from each path, so it is disposed after each path.
				brush.Dispose();
			}
			if (!shape.GetRightHandle().IsHidden())
			{
				canvas.DrawPath(lineFill, paths[index]);
			}
		}
		base.DrawText();
		canvas.RestoreState(transformBeginState);
	}

	/// <summary>
	/// Works purely in the rectangle's coordinates and draws nothing.
	/// </summary>
	internal static System.Drawing.PointF[] GetArrowPoints(System.Drawing.RectangleF bounds, Aspose.Cells.Drawing.Geometry geometry)
	{
		float left = bounds.X;
		float top = bounds.Y;
		float right = bounds.X + bounds.Width;
		float bottom = bounds.Y + bounds.Height;
		float width = bounds.Width;
		float height = bounds.Height;
		float size = System.Math.Min(width, height);
		float shaftSize = size * 0.25f;
		float headSize = size * 0.5f;
		float headLength = size * 0.25f;
		// The adjust values are taken as fractions of the shorter side, once three entries are
		// present.
		if (geometry != null && geometry.ShapeAdjustValues.Count > 2)
		{
			shaftSize = size * (float)geometry.ShapeAdjustValues[0].Value;
			headSize = size * (float)geometry.ShapeAdjustValues[1].Value;
			headLength = size * (float)geometry.ShapeAdjustValues[2].Value;
		}
		// For bounds 0,0,200,100 with the defaults, size 100 gives shaft 25, head 50 and head
		// length 25. That makes overhang (50-25)/2 = 12.5 and arcOffset (100-25-12.5)/2 = 31.25.
		// The points come out near (0, 43.75), (175, 99.76), (200, 75), (175, 49.76) and (200,
		// 12.5).
		float overhang = (headSize - shaftSize) / 2f;
		float arcOffset = (height - shaftSize - overhang) / 2f;
		System.Drawing.PointF[] points = new System.Drawing.PointF[5];
		points[0] = new System.Drawing.PointF(left, top + (height - overhang) / 2f);
		// The square-root factor is 1 when headLength is 0 and shrinks as headLength nears width.
		// A headLength above width makes the argument negative, and a zero width gives 0/0; in
		// both cases this Y becomes NaN.
		points[1] = new System.Drawing.PointF(right - headLength, bottom - arcOffset + arcOffset * (float)System.Math.Sqrt(1f - headLength * headLength / (width * width)));
		points[2] = new System.Drawing.PointF(right, bottom - headSize / 2f);
		// Placed straight above points[1], one full head size higher.
		points[3] = new System.Drawing.PointF(points[1].X, points[1].Y - headSize);
		points[4] = new System.Drawing.PointF(right, top + shaftSize / 2f);
		return points;
	}
}
