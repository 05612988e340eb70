/*
 * Draws one fixed custom shape with System.Drawing paths. BuildPaths combines the shape's two
 * adjust values with a built-in table of formulas and path commands, and returns GraphicsPath
 * objects fitted to a rectangle. DrawShape saves the graphics state, fills and strokes those paths
 * with a brush and pen taken from the shape's two handles, then calls ApplyFlipTransform.
 * ApplyFlipTransform mirrors the graphics when the combined flip flags require it and draws the
 * text in an inner rectangle. Because that mirror is set after the shape is painted and before the
 * saved state is restored, it affects only the text. BuildArrowPoints separately derives five
 * points from a rectangle and the same two adjust values.
 */
using System;
using System.Text;
using Aspose.Cells;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

/// <summary>
/// Declares no fields of its own; drawing uses the graphics, position and shape object inherited
/// from ShapeBase.
/// </summary>
internal sealed class GeometryShapeRenderer : ShapeBase
{
	internal GeometryShapeRenderer(RenderContext context, float left, float top, ShapeOptions2 drawObject)
		: base(context, left, top, (ShapeObject)drawObject)
	{
	}

	//A wrapper method which returns the paths of the shape
	internal static GraphicsPath[] BuildPaths(ShapeObject drawObject, RectangleF rect)
	{
		// Adjust values are longs. When fewer than two exist, both fall back to -20833 and 62500,
		// and BuildArrowPoints uses the same defaults as -0.20833 and 0.625 of the width and
		// height.
		long movingDistance = 0;
		long start = 0;

		if (drawObject.GetFrame() != null)
		{
			// Both values are read only when at least two exist. A list with a single entry is
			// ignored and both defaults are used.
			if (drawObject.GetFrame().ShapeAdjustValues.Count > 1)
			{
				movingDistance = Convert.ToInt64(drawObject.GetFrame().ShapeAdjustValues[0]);
				start = Convert.ToInt64(drawObject.GetFrame().ShapeAdjustValues[1]);
			}
			else
			{
				//set defalut ones instead of 0 if values were not specified CELLSNET-1618
				movingDistance = -20833;
				start = 62500;
			}
		}
		else
		{
			//set defalut ones instead of 0 if values were not specified CELLSNET-1618
			movingDistance = -20833;
			start = 62500;
		}

		// The geometry is built from, in order: the two named adjust values, the formula list, the
		// connection entries, one text region, five path definitions and two bound pairs. The
		// first path is a closed outline of one MoveTo and eleven ArcTo steps over 46 numbers. The
		// next three are closed single arcs. The last is eleven separate, unclosed MoveTo/ArcTo
		// pairs drawn counter-clockwise.
		ShapeGeometry3 shape = new ShapeGeometry3(new Dimension[]
			{
				//First adjusted value
				new Dimension(StringTable.GetString(-301429113), movingDistance),
				//Second adjusted value
				new Dimension(StringTable.GetString(-301429015), start)
			},
			//Shape Formulas
			new ColorStop[]{
				new ColorStop(StringTable.GetString(-300965198), BorderStyle.MultiplyDivide, -27273042329602L, 27273042316901L, 100000L, false),
				new ColorStop(StringTable.GetString(-300965202), BorderStyle.MultiplyDivide, -27273042329603L, 27273042316902L, 100000L, false),
				new ColorStop(StringTable.GetString(-300965222), BorderStyle.AddSubtract, -27273042329606L, -27273042329612L, 0L, false),
				new ColorStop(StringTable.GetString(-300965225), BorderStyle.AddSubtract, -27273042329607L, -27273042329613L, 0L, false),
				new ColorStop(StringTable.GetString(-301145888), BorderStyle.CosArcTan, -27273042329655L, -27273042329612L, -27273042329613L, false),
				new ColorStop(StringTable.GetString(-300965236), BorderStyle.SinArcTan, -27273042329656L, -27273042329612L, -27273042329613L, false),
				new ColorStop(StringTable.GetString(-300965125), BorderStyle.CosArcTan, -27273042329656L, -27273042329616L, -27273042329617L, false),
				new ColorStop(StringTable.GetString(-300965134), BorderStyle.SinArcTan, -27273042329655L, -27273042329616L, -27273042329617L, false),
				new ColorStop(StringTable.GetString(-300965143), BorderStyle.AddSubtract, -27273042329606L, -27273042329618L, 0L, false),
				new ColorStop(StringTable.GetString(-300965152), BorderStyle.AddSubtract, -27273042329607L, -27273042329619L, 0L, false),
				new ColorStop(StringTable.GetString(-300965153), BorderStyle.AddSubtract, -27273042329620L, 0L, -27273042329614L, false),
				new ColorStop(StringTable.GetString(-300965162), BorderStyle.AddSubtract, -27273042329621L, 0L, -27273042329615L, false),
				new ColorStop(StringTable.GetString(-300965171), BorderStyle.Modulus, -27273042329622L, -27273042329623L, 0L, false),
				new ColorStop(StringTable.GetString(-300965180), BorderStyle.MultiplyDivide, -27273042329604L, 6600L, 21600L, false),
				new ColorStop(StringTable.GetString(-300965325), BorderStyle.AddSubtract, -27273042329624L, 0L, -27273042329625L, false),
				new ColorStop(StringTable.GetString(-300965335), BorderStyle.MultiplyDivide, -27273042329626L, 1L, 3L, false),
				new ColorStop(StringTable.GetString(-300965337), BorderStyle.MultiplyDivide, -27273042329604L, 1800L, 21600L, false),
				new ColorStop(StringTable.GetString(-300965347), BorderStyle.AddSubtract, -27273042329627L, -27273042329628L, 0L, false),
				new ColorStop(StringTable.GetString(-300965365), BorderStyle.MultiplyDivide, -27273042329629L, -27273042329622L, -27273042329624L, false),
				new ColorStop(StringTable.GetString(-300965375), BorderStyle.MultiplyDivide, -27273042329629L, -27273042329623L, -27273042329624L, false),
				new ColorStop(StringTable.GetString(-300965249), BorderStyle.AddSubtract, -27273042329630L, -27273042329614L, 0L, false),
				new ColorStop(StringTable.GetString(-300965259), BorderStyle.AddSubtract, -27273042329631L, -27273042329615L, 0L, false),
				new ColorStop(StringTable.GetString(-300965277), BorderStyle.MultiplyDivide, -27273042329604L, 4800L, 21600L, false),
				new ColorStop(StringTable.GetString(-300965287), BorderStyle.MultiplyDivide, -27273042329627L, 2L, 1L, false),
				new ColorStop(StringTable.GetString(-300965289), BorderStyle.AddSubtract, -27273042329634L, -27273042329635L, 0L, false),
				new ColorStop(StringTable.GetString(-300965299), BorderStyle.MultiplyDivide, -27273042329636L, -27273042329622L, -27273042329624L, false),
				new ColorStop(StringTable.GetString(-300964933), BorderStyle.MultiplyDivide, -27273042329636L, -27273042329623L, -27273042329624L, false),
				new ColorStop(StringTable.GetString(-300964943), BorderStyle.AddSubtract, -27273042329637L, -27273042329614L, 0L, false),
				new ColorStop(StringTable.GetString(-300964945), BorderStyle.AddSubtract, -27273042329638L, -27273042329615L, 0L, false),
				new ColorStop(StringTable.GetString(-300964955), BorderStyle.MultiplyDivide, -27273042329604L, 1200L, 21600L, false),
				new ColorStop(StringTable.GetString(-300964973), BorderStyle.MultiplyDivide, -27273042329604L, 600L, 21600L, false),
				new ColorStop(StringTable.GetString(-300964983), BorderStyle.AddSubtract, -27273042329614L, -27273042329642L, 0L, false),
				new ColorStop(StringTable.GetString(-300964985), BorderStyle.AddSubtract, -27273042329632L, -27273042329641L, 0L, false),
				new ColorStop(StringTable.GetString(-300964867), BorderStyle.AddSubtract, -27273042329639L, -27273042329628L, 0L, false),
				new ColorStop(StringTable.GetString(-300962435), BorderStyle.MultiplyDivide, -27273042329602L, 2977L, 21600L, false),
				new ColorStop(StringTable.GetString(-301411484), BorderStyle.MultiplyDivide, -27273042329603L, 3262L, 21600L, false),
				new ColorStop(StringTable.GetString(-300962444), BorderStyle.MultiplyDivide, -27273042329602L, 17087L, 21600L, false),
				new ColorStop(StringTable.GetString(-300962461), BorderStyle.MultiplyDivide, -27273042329603L, 17337L, 21600L, false),
				new ColorStop(StringTable.GetString(-300964885), BorderStyle.MultiplyDivide, -27273042329602L, 67L, 21600L, false),
				new ColorStop(StringTable.GetString(-300964895), BorderStyle.MultiplyDivide, -27273042329603L, 21577L, 21600L, false),
				new ColorStop(StringTable.GetString(-300964897), BorderStyle.MultiplyDivide, -27273042329602L, 21582L, 21600L, false),
				new ColorStop(StringTable.GetString(-300964907), BorderStyle.MultiplyDivide, -27273042329603L, 1235L, 21600L, false),
				new ColorStop(StringTable.GetString(-300964925), BorderStyle.ArcTan, -27273042329612L, -27273042329613L, 0L, false),
				new ColorStop(StringTable.GetString(-300962480), BorderStyle.MultiplyDivide, -27273042329603L, 1L, 2L, true),
				new ColorStop(StringTable.GetString(-300962470), BorderStyle.MultiplyDivide, -27273042329602L, 1L, 2L, true),
				new ColorStop(StringTable.GetString(-300962482), BorderStyle.MultiplyDivide, -27273042329601L, 1L, 2L, true),
				new ColorStop(StringTable.GetString(-300962492), BorderStyle.MultiplyDivide, -27273042329601L, 1L, 4L, true),
				new ColorStop(StringTable.GetString(-300965064), BorderStyle.MultiplyDivide, -27273042329601L, 3L, 4L, true)
			},
			//Shape connect list
			new ShapePath3[]{
				new ShapePath3(-27273042329650L, -27273042329607L, -27273042329657L),
				new ShapePath3(-27273042329606L, -27273042329651L, -27273042329658L),
				new ShapePath3(-27273042329652L, -27273042329607L, 0L),
				new ShapePath3(-27273042329606L, -27273042329653L, -27273042329659L),
				new ShapePath3(-27273042329614L, -27273042329615L, -27273042329654L)
			},
			//Preset text region:used to draw string
			new GradientPoint[]{
				new GradientPoint(
					false,
					27273042316901L, -2147483647L, 2147483647L,
					27273042316902L, -2147483647L, 2147483647L, -27273042329614L, -27273042329615L)
			},
			//Path definitions
			new PathDefinition[]{
				new PathDefinition(new FormulaOperator[]{
						FormulaOperator.MoveTo,
						FormulaOperator.ArcTo, FormulaOperator.ArcTo, FormulaOperator.ArcTo, FormulaOperator.ArcTo,
						FormulaOperator.ArcTo, FormulaOperator.ArcTo, FormulaOperator.ArcTo, FormulaOperator.ArcTo,
						FormulaOperator.ArcTo, FormulaOperator.ArcTo, FormulaOperator.ArcTo,
						FormulaOperator.Close },
					new long[]{
						3900L, 14370L,
						6753L, 9190L, -11429249L, 7426832L,
						5333L, 7267L, -8646143L, 5396714L,
						4365L, 5945L, -8748475L, 5983381L,
						4857L, 6595L, -7859164L, 7034504L,
						5333L, 7273L, -4722533L, 6541615L,
						6775L, 9220L, -2776035L, 7816140L,
						5785L, 7867L, 37501L, 6842000L,
						6752L, 9215L, 1347096L, 6910353L,
						7720L, 10543L, 3974558L, 4542661L,
						4360L, 5918L, -16496525L, 8804134L,
						4345L, 5945L, -14809710L, 9151131L },
					43200L, 43200L, ArcDirection.Clockwise, true, true),
				new PathDefinition(new FormulaOperator[]{ FormulaOperator.MoveTo, FormulaOperator.ArcTo, FormulaOperator.Close },
					new long[]{ -27273042329643L, -27273042329615L, -27273042329642L, -27273042329642L, 0L, 21600000L },
					0L, 0L, ArcDirection.Clockwise, true, true),
				new PathDefinition(new FormulaOperator[]{ FormulaOperator.MoveTo, FormulaOperator.ArcTo, FormulaOperator.Close },
					new long[]{ -27273042329644L, -27273042329633L, -27273042329641L, -27273042329641L, 0L, 21600000L },
					0L, 0L, ArcDirection.Clockwise, true, true),
				new PathDefinition(new FormulaOperator[]{ FormulaOperator.MoveTo, FormulaOperator.ArcTo, FormulaOperator.Close },
					new long[]{ -27273042329645L, -27273042329640L, -27273042329628L, -27273042329628L, 0L, 21600000L },
					0L, 0L, ArcDirection.Clockwise, true, true),
				new PathDefinition(new FormulaOperator[]{
						FormulaOperator.MoveTo, FormulaOperator.ArcTo,
						FormulaOperator.MoveTo, FormulaOperator.ArcTo,
						FormulaOperator.MoveTo, FormulaOperator.ArcTo,
						FormulaOperator.MoveTo, FormulaOperator.ArcTo,
						FormulaOperator.MoveTo, FormulaOperator.ArcTo,
						FormulaOperator.MoveTo, FormulaOperator.ArcTo,
						FormulaOperator.MoveTo, FormulaOperator.ArcTo,
						FormulaOperator.MoveTo, FormulaOperator.ArcTo,
						FormulaOperator.MoveTo, FormulaOperator.ArcTo,
						FormulaOperator.MoveTo, FormulaOperator.ArcTo,
						FormulaOperator.MoveTo, FormulaOperator.ArcTo },
					new long[]{
						4693L, 26177L, 4345L, 5945L, 5204520L, 1585770L,
						6928L, 34899L, 4360L, 5918L, 4416628L, 686848L,
						16478L, 39090L, 6752L, 9215L, 8257449L, 844866L,
						28827L, 34751L, 6752L, 9215L, 387196L, 959901L,
						34129L, 22954L, 5785L, 7867L, -4217541L, 4255042L,
						41798L, 15354L, 5333L, 7273L, 1819082L, 1665090L,
						38324L, 5426L, 4857L, 6595L, -824660L, 891534L,
						29078L, 3952L, 4857L, 6595L, -8950887L, 1091722L,
						22141L, 4720L, 4365L, 5945L, -9809656L, 1061181L,
						14000L, 5192L, 6753L, 9190L, -4002417L, 739161L,
						4127L, 15789L, 6753L, 9190L, 9459261L, 711490L },
					43200L, 43200L, ArcDirection.CounterClockwise, true, false)
			},
			new BoundPair(-27273042329646L, -27273042329647L),
			new BoundPair(-27273042329648L, -27273042329649L));

		// The kind is set before GetPaths is called, and GetPaths receives the target rectangle's
		// position and size.
		shape.SetKind(CustomKind.Custom);

		//create the paths of the custom shape
		return shape.GetPaths(
				rect.X,
				rect.Y,
				rect.Width,
				rect.Height
			);
	}

	//Paint the whole picture
	internal override void DrawShape()
	{
		int i = 0;

		// The drawing rectangle uses the stored m_left and m_top with the object's own width and
		// height, while ApplyFlipTransform places the text using the position from GetRectangle.
		RectangleF bounds = new RectangleF(m_left, m_top, m_drawObject.GetRectangle().Width, m_drawObject.GetRectangle().Height);

		// The state is saved so that the antialiasing setting, and the mirror transform applied
		// later in ApplyFlipTransform, are undone at the end.
		GraphicsState state = m_graph.Save();

		//Set smooth mode
		m_graph.ApplySmoothing(SmoothingMode.AntiAlias, true);

		//Get the pen to line
		LinePen linePen = ShapeGeometry.CreatePen(m_drawObject.GetRightHandle());

		//Get path from the wrapper method above
		GraphicsPath[] path = BuildPaths(m_drawObject, bounds);

		int pathCount = path.Length;

		// With no paths nothing is drawn, and the text step below is skipped as well.
		if (pathCount == 0)
		{
			return;
		}

		//Fill the path
		for (i = 0; i < pathCount - 1; i++)
		{
			// The loop stops before the last path, so that path is only ever stroked, and with a
			// single path nothing is filled. Each brush is created for its own path and disposed
			// right after use.
			if (!m_drawObject.GetLeftHandle().IsNoFill())
			{
				Brush b = ShapeGeometry.CreateFillBrush(m_drawObject.GetLeftHandle(), path[i]);
				m_graph.FillPath(b, path[i]);
				b.Dispose();
			}
		}

		// Every path, including the last, is stroked after all fills, so the outlines lie on top
		// of the fill.
		for (i = 0; i < pathCount; i++)
		{
			if (!m_drawObject.GetRightHandle().IsNoLine())
			{
				m_graph.DrawPath(linePen, path[i]);
			}
		}

		// This runs while the saved state is still in effect, so the text shares the antialias
		// setting and its mirror transform is discarded by the restore below.
		ApplyFlipTransform();

		m_graph.RestoreState(state);
	}

	//Draw text. For this shape the text have to be transformed first
	internal override void ApplyFlipTransform()
	{
		// The text rectangle is inset from the shape bounds: 12.5% from the left, 18% from the
		// top, 65% wide and 60% high. For bounds (0,0,200,100) it is (25,18,130,60).
		RectangleF bounds = m_drawObject.GetRectangle();
		float width = bounds.Width * 0.125f;
		float height = bounds.Height * 0.18f;

		//Set the text transform
		RectangleF rect = new RectangleF(
			bounds.X + width,
			bounds.Y + height,
			bounds.Width * 0.65f,
			bounds.Height * 0.6f);

		// The object's IsPrinted and IsLocked2 values seed the horizontal and vertical flip flags.
		bool isFlipH = m_drawObject.IsPrinted();
		bool isFlipV = m_drawObject.IsLocked2();
		// For non-image objects, each enclosing group toggles the flags through an inequality test
		// that acts as XOR, so two flipped ancestors cancel out.
		if (!m_drawObject.IsImage)
		{
			GroupShape gpPar = m_drawObject.shape.GetParentShape() as GroupShape;
			while (gpPar != null)
			{
				isFlipH = (isFlipH != gpPar.IsFlippedHorizontally);
				isFlipV = (isFlipV != gpPar.IsFlippedVertically);
				gpPar = gpPar.GetParentShape() as GroupShape;
			}
		}

		// This is the text rectangle's horizontal middle. In the example above it is 25 + 130/2 =
		// 90.
		float centerX = rect.X + rect.Width / 2.0f;

		int mFlag = ShapeGeometry.GetCombinationCode(isFlipH, isFlipV);

		// Only combination codes 2 and 4 mirror the text. The matrix maps x to 2*centerX - x, so
		// with centerX at 90 the left edge 25 moves to 155 and the rectangle flips in place. No
		// vertical mirror is applied here.
		if (mFlag == 2 || mFlag == 4)
		{
			m_graph.MultiplyTransform(new Matrix(-1, 0, 0, 1, centerX * 2, 0));
		}
		// The text is drawn into the unmirrored rectangle; any mirroring comes from the transform
		// set just above.
		DrawString(rect);
	}

	/// <summary>
	/// Computes five points without building a geometry: the midpoints of the four sides in the
	/// order top, left, bottom, right, then a fifth point offset from the center by the two adjust
	/// values.
	/// </summary>
	internal static PointF[] BuildArrowPoints(RectangleF rect, Geometry geometry)
	{
		float width = rect.Width;
		float height = rect.Height;
		float left = rect.X;
		float tlX = rect.X;
		float tlY = rect.Y;
		float right = rect.X + width;
		float bottom = rect.Y + height;
		float xCenter = 0;
		float yCenter = 0;

		// The defaults are the BuildPaths defaults divided by 100000, scaled by the width and
		// height. When the geometry supplies values, they are likewise used directly as fractions
		// of the width and height.
		float movingDistance = width * -0.20833f;
		float start = height * 0.625f;

		// As in BuildPaths, the values are read only when index 1 also exists.
		if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
		{
			movingDistance = width * (float)geometry.ShapeAdjustValues[0].Value;
			start = height * (float)geometry.ShapeAdjustValues[1].Value;
		}

		// For rect (0,0,100,80) with no geometry the points are (50,0), (0,40), (50,80), (100,40)
		// and (50-20.833, 40+50) = (29.167, 90). The fifth point can therefore fall outside the
		// rectangle.
		PointF[] points = new PointF[5];
		xCenter = left + width / 2;
		yCenter = tlY + height / 2;
		points[0] = new PointF(xCenter, tlY);
		points[1] = new PointF(tlX, yCenter);
		points[2] = new PointF(xCenter, bottom);
		points[3] = new PointF(right, yCenter);
		points[4] = new PointF(xCenter + movingDistance, yCenter + start);
		return points;
	}

}
