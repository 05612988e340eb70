/*
 * Draws an ellipse with a tip point set by two adjust values, on a GDI+ canvas that the
 * constructor may mirror first. PaintShape draws a plain ellipse when the tip lies inside the
 * shape's box. Otherwise it builds a ShapeGeometry3 from fixed guide formulas, then fills and
 * outlines each resulting path. ComputeAdjustedPoints gives nine points from the bounds: eight on
 * the inscribed ellipse, plus the tip.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells;
internal sealed class ShapeCanvasPainter : ShapeBase
{
	internal ShapeCanvasPainter(RenderContext context, float left, float top, ShapeOptions2 options)
		: base(context, left, top, options)
	{
		// RenderContext2.xau selects the mirror; values other than 2, 3 and 4 leave the canvas
		// transform as it is.
		switch (RenderContext2.xau)
		{
		// Matrix (1, 0, 0, -1, 0, H) maps y to H - y, mirroring top and bottom within the bounds
		// height.
		case 2:
		{
			float scaleX = 1f;
			float shearY = 0f;
			float shearX = 0f;
			float scaleY = -1f;
			float offsetX = 0f;
			float offsetY = RenderContext2.GetBounds().Height;
			Matrix matrix = new Matrix(scaleX, shearY, shearX, scaleY, offsetX, offsetY);
			GraphicsCanvas.Restore();
			GraphicsCanvas.MultiplyTransform(matrix);
			break;
		}
		// Negating both axes with offsets W and H turns the drawing half a turn; in 100×50 bounds,
		// (10, 20) maps to (90, 30).
		case 3:
		{
			float scaleX = -1f;
			float shearY = 0f;
			float shearX = 0f;
			float scaleY = -1f;
			float offsetX = RenderContext2.GetBounds().Width;
			float offsetY = RenderContext2.GetBounds().Height;
			Matrix matrix = new Matrix(scaleX, shearY, shearX, scaleY, offsetX, offsetY);
			GraphicsCanvas.Restore();
			GraphicsCanvas.MultiplyTransform(matrix);
			break;
		}
		// Only x is mirrored, to W - x; y is unchanged.
		case 4:
		{
			float scaleX = -1f;
			float shearY = 0f;
			float shearX = 0f;
			float scaleY = 1f;
			float offsetX = RenderContext2.GetBounds().Width;
			Matrix matrix = new Matrix(scaleX, shearY, shearX, scaleY, offsetX, 0f);
			GraphicsCanvas.Restore();
			GraphicsCanvas.MultiplyTransform(matrix);
			break;
		}
		}
	}

	internal override void PaintShape()
	{
		long horizontalAdjust = 0L;
		long verticalAdjust = 0L;
		// Without a frame the defaults are used and the geometry is always built; with a frame,
		// the tip test below may end the method early.
		if (RenderContext2.GetFrame() != null)
		{
			// The adjustment list is read at indexes 0 and 1 only when it holds at least two
			// entries.
			if (RenderContext2.GetFrame().buyr.Count > 1)
			{
				horizontalAdjust = Convert.ToInt64(RenderContext2.GetFrame().buyr[0]);
				verticalAdjust = Convert.ToInt64(RenderContext2.GetFrame().buyr[1]);
			}
			else
			{
				// A frame with fewer than two adjust values gets the same defaults as no frame at
				// all.
				horizontalAdjust = -20833L;
				verticalAdjust = 62500L;
			}
			float tipX = 0f;
			float tipY = 0f;
			// tipX equals width × (0.5 + |horizontalAdjust / ShapeScale|), so it stays within the
			// width exactly when that ratio is at most 0.5; tipY works the same way on height.
			tipX = RenderContext2.GetWidth() / 2f + RenderContext2.GetWidth() * Math.Abs(horizontalAdjust / ShapeScale);
			tipY = RenderContext2.GetHeight() / 2f + RenderContext2.GetHeight() * Math.Abs(verticalAdjust / ShapeScale);
			// Only a tip inside the box takes this branch. The ellipse is filled unless aqmb() and
			// outlined unless bera(), then lef() runs and the method returns before any geometry
			// is built.
			if (tipX <= RenderContext2.GetWidth() && tipY <= RenderContext2.GetHeight())
			{
				if (!RenderContext2.GetLeftHandle().aqmb())
				{
					GraphicsPath graphicsPath = new GraphicsPath();
					graphicsPath.AddRectangle(new RectangleF(RenderContext2.GetLeft(), RenderContext2.GetTop(), RenderContext2.GetWidth(), RenderContext2.GetHeight()));
					// The brush is built for the bounding rectangle path, not for the ellipse
					// itself.
					Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), graphicsPath);
					GraphicsCanvas.FillEllipse(brush, RenderContext2.GetLeft(), RenderContext2.GetTop(), RenderContext2.GetWidth(), RenderContext2.GetHeight());
				}
				if (!RenderContext2.GetRightHandle().bera())
				{
					LinePen outlinePen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
					GraphicsCanvas.DrawEllipse(outlinePen, RenderContext2.GetLeft(), RenderContext2.GetTop(), RenderContext2.GetWidth(), RenderContext2.GetHeight());
				}
				lef();
				return;
			}
		}
		else
		{
			horizontalAdjust = -20833L;
			verticalAdjust = 62500L;
		}
		// The geometry gets the two adjust values named adj and vert and 32 guide formulas using
		// multiply-divide, add-subtract, trig, arctangent and if-else operations. It also gets
		// eight ShapePath3 entries, one GradientPoint, one closed path drawn as move, line, arc
		// and close, and two BoundPair values.
		ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[2]
		{
			new Dimension("adj", horizontalAdjust),
			new Dimension("vert", verticalAdjust)
		}, new ColorStop[32]
		{
			new ColorStop(StringTable.xjd(-300965198), BorderStyle.MultiplyDivide, -27273042329602L, 27273042316901L, 100000L, false),
			new ColorStop(StringTable.xjd(-300965202), BorderStyle.MultiplyDivide, -27273042329603L, 27273042316902L, 100000L, false),
			new ColorStop(StringTable.xjd(-300965222), BorderStyle.AddSubtract, -27273042329606L, -27273042329612L, 0L, false),
			new ColorStop(StringTable.xjd(-300965225), BorderStyle.AddSubtract, -27273042329607L, -27273042329613L, 0L, false),
			new ColorStop(StringTable.xjd(-300965855), BorderStyle.MultiplyDivide, -27273042329612L, -27273042329603L, 1L, false),
			new ColorStop(StringTable.xjd(-300965857), BorderStyle.MultiplyDivide, -27273042329613L, -27273042329602L, 1L, false),
			new ColorStop(StringTable.xjd(-300964925), BorderStyle.ArcTan2, -27273042329616L, -27273042329617L, 0L, false),
			new ColorStop(StringTable.xjd(-301106273), BorderStyle.AddSubtract, -27273042329618L, 660000L, 0L, false),
			new ColorStop(StringTable.xjd(-300963215), BorderStyle.AddSubtract, -27273042329618L, 0L, 660000L, false),
			new ColorStop(StringTable.xjd(-300965867), BorderStyle.Cos, -27273042329640L, -27273042329619L, 0L, false),
			new ColorStop(StringTable.xjd(-300965885), BorderStyle.Sin, -27273042329641L, -27273042329619L, 0L, false),
			new ColorStop(StringTable.xjd(-301288831), BorderStyle.AddSubtract, -27273042329606L, -27273042329621L, 0L, false),
			new ColorStop(StringTable.xjd(-301288712), BorderStyle.AddSubtract, -27273042329607L, -27273042329622L, 0L, false),
			new ColorStop(StringTable.xjd(-300965767), BorderStyle.Cos, -27273042329640L, -27273042329620L, 0L, false),
			new ColorStop(StringTable.xjd(-300965769), BorderStyle.Sin, -27273042329641L, -27273042329620L, 0L, false),
			new ColorStop(StringTable.xjd(-301236449), BorderStyle.AddSubtract, -27273042329606L, -27273042329625L, 0L, false),
			new ColorStop(StringTable.xjd(-301288713), BorderStyle.AddSubtract, -27273042329607L, -27273042329626L, 0L, false),
			new ColorStop(StringTable.xjd(-300965779), BorderStyle.ArcTan2, -27273042329621L, -27273042329622L, 0L, false),
			new ColorStop(StringTable.xjd(-300965800), BorderStyle.ArcTan2, -27273042329625L, -27273042329626L, 0L, false),
			new ColorStop(StringTable.xjd(-300965813), BorderStyle.AddSubtract, -27273042329630L, 0L, -27273042329629L, false),
			new ColorStop(StringTable.xjd(-300965818), BorderStyle.AddSubtract, -27273042329631L, 21600000L, 0L, false),
			new ColorStop(StringTable.xjd(-301106293), BorderStyle.IfElse, -27273042329631L, -27273042329631L, -27273042329632L, false),
			new ColorStop(StringTable.xjd(-301083618), BorderStyle.Cos, -27273042329640L, 2700000L, 0L, false),
			new ColorStop(StringTable.xjd(-300962553), BorderStyle.Sin, -27273042329641L, 2700000L, 0L, false),
			new ColorStop(StringTable.xjd(-300962435), BorderStyle.AddSubtract, -27273042329606L, 0L, -27273042329634L, false),
			new ColorStop(StringTable.xjd(-300962444), BorderStyle.AddSubtract, -27273042329606L, -27273042329634L, 0L, false),
			new ColorStop(StringTable.xjd(-301411484), BorderStyle.AddSubtract, -27273042329607L, 0L, -27273042329635L, false),
			new ColorStop(StringTable.xjd(-300962461), BorderStyle.AddSubtract, -27273042329607L, -27273042329635L, 0L, false),
			new ColorStop(StringTable.xjd(-300962470), BorderStyle.MultiplyDivide, -27273042329602L, 1L, 2L, true),
			new ColorStop(StringTable.xjd(-300962480), BorderStyle.MultiplyDivide, -27273042329603L, 1L, 2L, true),
			new ColorStop(StringTable.xjd(-300965064), BorderStyle.MultiplyDivide, -27273042329601L, 3L, 4L, true),
			new ColorStop(StringTable.xjd(-300962492), BorderStyle.MultiplyDivide, -27273042329601L, 1L, 4L, true)
		}, new ShapePath3[8]
		{
			new ShapePath3(-27273042329606L, -27273042329609L, -27273042329642L),
			new ShapePath3(-27273042329636L, -27273042329638L, -27273042329642L),
			new ShapePath3(-27273042329636L, -27273042329639L, -27273042329643L),
			new ShapePath3(-27273042329606L, -27273042329611L, -27273042329643L),
			new ShapePath3(-27273042329637L, -27273042329639L, -27273042329643L),
			new ShapePath3(-27273042329610L, -27273042329607L, 0L),
			new ShapePath3(-27273042329637L, -27273042329638L, -27273042329642L),
			new ShapePath3(-27273042329614L, -27273042329615L, -27273042329618L)
		}, new GradientPoint[1]
		{
			new GradientPoint(false, 27273042316901L, -2147483647L, 2147483647L, 27273042316902L, -2147483647L, 2147483647L, -27273042329614L, -27273042329615L)
		}, new PathDefinition[1]
		{
			new PathDefinition(new FormulaOperator[4]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.LineTo,
				FormulaOperator.ArcTo,
				FormulaOperator.Close
			}, new long[8] { -27273042329614L, -27273042329615L, -27273042329623L, -27273042329624L, -27273042329640L, -27273042329641L, -27273042329629L, -27273042329633L }, 0L, 0L, ArcDirection.Clockwise, true, true)
		}, new BoundPair(-27273042329636L, -27273042329638L), new BoundPair(-27273042329637L, -27273042329639L));
		geometry.SetKind(CustomKind.Custom);
		// The geometry is laid out from the base position bucl, bucm, using the size of
		// RenderContext2.GetRectangle().
		float left = (float)bucl;
		float top = (float)bucm;
		float width = RenderContext2.GetRectangle().Width;
		float height = RenderContext2.GetRectangle().Height;
		RectangleF rect = new RectangleF(left, top, width, height);
		// Antialiasing is switched on after the canvas state is saved, and RestoreState puts that
		// state back once the paths are drawn.
		GraphicsState gstate = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// One pen serves every path, while a fresh fill brush is built for each path and disposed
		// right after use.
		LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		GraphicsPath[] paths = geometry.GetPaths(rect.X, rect.Y, rect.Width, rect.Height);
		int pathCount = paths.Length;
		if (pathCount != 0)
		{
			for (int i = 0; i < pathCount; i++)
			{
				// aqmb() and bera() decide whether the fill and the outline are skipped, and they
				// are checked again for each path.
				if (!RenderContext2.GetLeftHandle().aqmb())
				{
					Brush pathBrush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), paths[i]);
					GraphicsCanvas.FillPath(pathBrush, paths[i]);
					pathBrush.Dispose();
				}
				if (!RenderContext2.GetRightHandle().bera())
				{
					GraphicsCanvas.DrawPath(pen, paths[i]);
				}
			}
			lef();
			GraphicsCanvas.RestoreState(gstate);
		}
	}

	internal override RectangleF TransformBounds(RectangleF bounds)
	{
		return CellShapeRenderer.GetInscribedRect(bounds);
	}

	/// <summary>
	/// Returns nine points for the bounds: eight on the inscribed ellipse, starting at top center
	/// and going through left, bottom and right, and the tip as point 8.
	/// </summary>
	internal static PointF[] ComputeAdjustedPoints(RectangleF bounds, Geometry geometry)
	{
		float width = bounds.Width;
		float height = bounds.Height;
		float x = bounds.X;
		float y = bounds.Y;
		float right = bounds.X + width;
		float bottom = bounds.Y + height;
		float centerX = x + width / 2f;
		float centerY = y + height / 2f;
		// The defaults place the tip 20.833% of the width left of center and 62.5% of the height
		// below it; in 100×80 bounds at (0, 0) the tip is (29.167, 90), outside the box.
		float adjustX = width * -0.20833f;
		float adjustY = height * 0.625f;
		// An adjust list is read at indexes 0 and 1 only when it holds two values. The
		// values are fractions of width and height, not the 100000-scaled numbers used in
		// PaintShape.
		if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
		{
			adjustX = width * (float)geometry.ShapeAdjustValues[0].Value;
			adjustY = height * (float)geometry.ShapeAdjustValues[1].Value;
		}
		PointF[] points = new PointF[9];
		// offset ≈ 0.1464, which is 0.5 - cos 45°/2, so points 1, 3, 5 and 7 fall on the ellipse
		// at 45° between the side midpoints.
		float offset = (float)(0.5 - Math.Sqrt(2.0) / 4.0);
		points[0] = new PointF(centerX, y);
		points[1] = new PointF(x + width * offset, y + height * offset);
		points[2] = new PointF(x, centerY);
		// Points reuse earlier coordinates, so 1 and 3 share x, 3 and 5 share y, 5 and 7 share x,
		// and 7 and 1 share y.
		points[3] = new PointF(points[1].X, y + height * (1f - offset));
		points[4] = new PointF(centerX, bottom);
		points[5] = new PointF(x + width * (1f - offset), points[3].Y);
		points[6] = new PointF(right, centerY);
		points[7] = new PointF(points[5].X, points[1].Y);
		points[8] = new PointF(centerX + adjustX, centerY + adjustY);
		return points;
	}
}
