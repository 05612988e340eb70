/*
 * Draws lines, arcs and paths with custom start and end caps: each cap shape is drawn at its
 * endpoint, the endpoint is then pulled back along the line by a cap-dependent length, and only
 * afterwards is the stroke drawn to the moved points. The public SetLineCaps overloads work out
 * the two cap directions and hand the end points to DrawCaps, which runs DrawCap on the start pair
 * and on the end pair and then disposes the four cap paths. The curve overload ignores the caps,
 * and MoveTo does nothing.
 */
using System;

internal sealed class DefaultEffects: ILineStyle
{
	public void MoveTo(System.Drawing.PointF point)
	{
	}

	public void SetLineCaps(RenderContext context, LinePen pen, System.Drawing.Drawing2D.CustomLineCap startCap, System.Drawing.Drawing2D.CustomLineCap endCap, float x, float y, float width, float height, float startAngle, float sweepAngle)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = ShapeGeometryHelper.CreateFilledCapPath(startCap, pen);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = ShapeGeometryHelper.CreateFilledCapPath(endCap, pen);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = ShapeGeometryHelper.CreateOutlineCapPath(startCap, pen);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = ShapeGeometryHelper.CreateOutlineCapPath(endCap, pen);
		ArcData arc = new ArcData();
		arc.bxem(new System.Drawing.PointF(x, y));
		arc.bxem(new System.Drawing.SizeF(width, height));
		arc.bxep(startAngle);
		arc.bxet(sweepAngle);
		System.Drawing.PointF pointF = arc.bxem();
		// These angle arguments are one degree off -startAngle and off -(startAngle + sweepAngle);
		// the resulting points sit next to the two arc ends in the array and give the cap
		// directions below.
		System.Drawing.PointF pointF2 = arc.bxem((float)AngleConverter.ToRadians(-startAngle - 1f));
		System.Drawing.PointF pointF3 = arc.bxem((float)AngleConverter.ToRadians(-startAngle - sweepAngle + 1f));
		System.Drawing.PointF pointF4 = arc.bxen();
		double startCapAngle = System.Math.Atan2(pointF.Y - pointF2.Y, pointF.X - pointF2.X);
		double endCapAngle = System.Math.Atan2(pointF4.Y - pointF3.Y, pointF4.X - pointF3.X);
		System.Drawing.PointF[] array = new System.Drawing.PointF[4]
		{
			pointF,
			pointF2,
			pointF3,
			pointF4
		};
		DrawCaps(context, pen, graphicsPath, graphicsPath2, graphicsPath3, graphicsPath4, startCapAngle, endCapAngle, startCap, endCap, 0, 0, array);
		System.Drawing.PointF arcEnd = arc.bxet();
		float x2 = arcEnd.X;
		arcEnd = arc.bxet();
		// Dividing by pi/180 turns radians into degrees, and adding 180 gives the direction from
		// arcEnd's point to the possibly moved array[3]. The sweep is cut by however far
		// startAngle + sweepAngle overshoots that direction, so DrawArc ends where the end cap
		// pulled back to, while the start angle stays the caller's.
		double num = System.Math.Atan2(arcEnd.Y - array[3].Y, x2 - array[3].X) / 0.017453292519943295;
		double num2 = startAngle + sweepAngle - (num + 180.0);
		sweepAngle -= (float)num2;
		context.DrawArc(pen, x, y, width, height, startAngle, sweepAngle);
	}

	public void SetLineCaps(RenderContext context, LinePen pen, System.Drawing.Drawing2D.CustomLineCap startCap, System.Drawing.Drawing2D.CustomLineCap endCap, System.Drawing.PointF[] points, int offset, int numberOfSegments, float tension)
	{
		context.DrawCurve(pen, points, offset, numberOfSegments, tension);
	}

	public void SetLineCaps(RenderContext context, LinePen pen, System.Drawing.Drawing2D.CustomLineCap startCap, System.Drawing.Drawing2D.CustomLineCap endCap, float x1, float y1, float x2, float y2)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = ShapeGeometryHelper.CreateFilledCapPath(startCap, pen);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = ShapeGeometryHelper.CreateFilledCapPath(endCap, pen);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = ShapeGeometryHelper.CreateOutlineCapPath(startCap, pen);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = ShapeGeometryHelper.CreateOutlineCapPath(endCap, pen);
		// Each angle points from the other end toward this end; for (0,0) to (10,0) the start
		// angle is pi and the end angle 0.
		double num = System.Math.Atan2(y1 - y2, x1 - x2);
		double num2 = System.Math.Atan2(y2 - y1, x2 - x1);
		System.Drawing.PointF[] array = new System.Drawing.PointF[2]
		{
			new System.Drawing.PointF(x1, y1),
			new System.Drawing.PointF(x2, y2)
		};
		DrawCaps(context, pen, graphicsPath, graphicsPath2, graphicsPath3, graphicsPath4, num, num2, startCap, endCap, 0, 0, array);
		context.DrawLine(pen, array[0], array[1]);
	}

	public void SetLineCaps(RenderContext context, LinePen pen, System.Drawing.Drawing2D.CustomLineCap startCap, System.Drawing.Drawing2D.CustomLineCap endCap, System.Drawing.Drawing2D.GraphicsPath path)
	{
		if (path == null || path.PointCount == 0)
		{
			return;
		}
		// Only the points returned by GetPointsAfterLastClose get caps; with fewer than two of
		// them the path is drawn without caps.
		System.Drawing.PointF[] array = ShapeGeometryHelper.GetPointsAfterLastClose(path);
		if (array == null || array.Length < 2)
		{
			context.DrawPath(pen, path);
			return;
		}
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = ShapeGeometryHelper.CreateFilledCapPath(startCap, pen);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = ShapeGeometryHelper.CreateFilledCapPath(endCap, pen);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = ShapeGeometryHelper.CreateOutlineCapPath(startCap, pen);
		System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = ShapeGeometryHelper.CreateOutlineCapPath(endCap, pen);
		int startIndex = 0;
		int startIndex2 = 0;
		double startAngle = 0.0;
		double endAngle = 0.0;
		if (2 == array.Length)
		{
			startAngle = System.Math.Atan2(array[0].Y - array[1].Y, array[0].X - array[1].X);
			endAngle = System.Math.Atan2(array[1].Y - array[0].Y, array[1].X - array[0].X);
		}
		else
		{
			// With three or more points ComputeCapAngle fills in both the angle and the mode
			// DrawCap later uses to move the end; the end cap passes -array.Length as its index.
			ShapeGeometryHelper.ComputeCapAngle(pen, array, 0, startCap, ref startAngle, ref startIndex);
			ShapeGeometryHelper.ComputeCapAngle(pen, array, -array.Length, endCap, ref endAngle, ref startIndex2);
		}
		DrawCaps(context, pen, graphicsPath, graphicsPath2, graphicsPath3, graphicsPath4, startAngle, endAngle, startCap, endCap, startIndex, startIndex2, array);
		System.Drawing.PointF[] pathPoints = path.PathPoints;
		// The moved points overwrite the last array.Length entries of the copy PathPoints returns,
		// and a new path with the original point types is drawn, so the caller's path is not
		// changed.
		System.Array.Copy(array, 0, pathPoints, pathPoints.Length - array.Length, array.Length);
		System.Drawing.Drawing2D.GraphicsPath newPath = new System.Drawing.Drawing2D.GraphicsPath(pathPoints, path.PathTypes);
		context.DrawPath(pen, newPath);
		newPath.Dispose();
	}

	/// <summary>
	/// Gives DrawCap the first two points for the start cap and the last two, end first, for the
	/// end cap, writing moved values back into points. With only two points both calls work on the
	/// same pair, the end call seeing the start's changes. All four cap paths are disposed here, so
	/// they serve one call only.
	/// </summary>
	private void DrawCaps(RenderContext context, LinePen pen, System.Drawing.Drawing2D.GraphicsPath startFill, System.Drawing.Drawing2D.GraphicsPath endFill, System.Drawing.Drawing2D.GraphicsPath startOutline, System.Drawing.Drawing2D.GraphicsPath endOutline, double startAngle, double endAngle, System.Drawing.Drawing2D.CustomLineCap startCap, System.Drawing.Drawing2D.CustomLineCap endCap, int startMode, int endMode, System.Drawing.PointF[] points)
	{
		System.Drawing.PointF pt = default(System.Drawing.PointF);
		System.Drawing.PointF pt2 = default(System.Drawing.PointF);
		pt = points[0];
		pt2 = points[1];
		DrawCap(context, pen, startFill, startOutline, startAngle, startCap, startMode, ref pt, ref pt2);
		points[0] = pt;
		points[1] = pt2;
		pt = points[points.Length - 1];
		pt2 = points[points.Length - 2];
		DrawCap(context, pen, endFill, endOutline, endAngle, endCap, endMode, ref pt, ref pt2);
		points[points.Length - 1] = pt;
		points[points.Length - 2] = pt2;
		startFill?.Dispose();
		endFill?.Dispose();
		startOutline?.Dispose();
		endOutline?.Dispose();
	}

	private void DrawCap(RenderContext context, LinePen pen, System.Drawing.Drawing2D.GraphicsPath fillPath, System.Drawing.Drawing2D.GraphicsPath outlinePath, double angle, System.Drawing.Drawing2D.CustomLineCap cap, int mode, ref System.Drawing.PointF point, ref System.Drawing.PointF nextPoint)
	{
		System.Drawing.PointF pointF = point;
		// Converts radians to degrees. The pull-back length num2 is the arrow height plus pen
		// width for an AdjustableArrowCap, the pen width for an ArrowCap and 0 otherwise; height 3
		// with width 2 gives 5.
		double num = angle / 0.017453292519943295;
		float num2 = 0f;
		if (cap is System.Drawing.Drawing2D.AdjustableArrowCap)
		{
			num2 = ((System.Drawing.Drawing2D.AdjustableArrowCap)cap).Height;
			num2 += pen.GetWidth();
		}
		else if (cap is ArrowCap)
		{
			num2 = pen.GetWidth();
		}
		float num3 = pen.GetWidth();
		if (pen.GetWidth() <= 1f)
		{
			num3 = 1f;
		}
		if (fillPath != null)
		{
			// The fill path is enlarged 1000 times while the context is shrunk by 1/1000 and moved
			// to point, so the cap lands at its normal size; both transforms are undone in reverse
			// order afterwards. Rotating by the angle minus 90 degrees turns the cap's +Y axis
			// (0,1) onto (cos angle, sin angle).
			float num4 = 1000f;
			System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
			matrix.Scale(num3 * num4, num3 * num4);
			matrix.Rotate((float)(-90.0 + num));
			fillPath.Transform(matrix);
			matrix.Dispose();
			context.ScaleTransform(1f / num4, 1f / num4);
			context.TranslateTransform(pointF.X * num4, pointF.Y * num4);
			float num5 = pen.GetWidth();
			// The pen is narrowed to 1 for the fill's outline and restored afterwards; that
			// outline is drawn only when the angle is exactly 0 degrees.
			pen.SetWidth(1f);
			if (num == 0.0)
			{
				context.DrawPath(pen, fillPath);
			}
			using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(pen.GetColor()))
			{
				context.FillPath(brush, fillPath);
			}
			pen.SetWidth(num5);
			context.TranslateTransform((0f - pointF.X) * num4, (0f - pointF.Y) * num4);
			context.ScaleTransform(num4, num4);
		}
		if (outlinePath != null)
		{
			System.Drawing.Drawing2D.Matrix matrix2 = new System.Drawing.Drawing2D.Matrix();
			matrix2.Scale(num3, num3);
			matrix2.Rotate((float)(-90.0 + num));
			outlinePath.Transform(matrix2);
			matrix2.Dispose();
			context.TranslateTransform(pointF.X, pointF.Y);
			System.Drawing.Drawing2D.LineCap linecap = pen.GetStartCap();
			System.Drawing.Drawing2D.LineCap linecap2 = pen.GetEndCap();
			System.Drawing.Drawing2D.LineJoin lineJoin = pen.GetLineJoin();
			// The pen's own caps and join are saved, replaced by the cap's stroke caps and join
			// while the outline is drawn, and restored afterwards.
			if (cap != null)
			{
				cap.GetStrokeCaps(out var start, out var end);
				pen.SetStartCap(start);
				pen.SetEndCap(end);
				pen.SetLineJoin(cap.StrokeJoin);
			}
			context.DrawPath(pen, outlinePath);
			pen.SetStartCap(linecap);
			pen.SetEndCap(linecap2);
			pen.SetLineJoin(lineJoin);
			context.TranslateTransform(0f - pointF.X, 0f - pointF.Y);
		}
		switch (mode)
		{
		// Modes 0 and 3 move point back by num2 along the angle, so end (10,0) at angle 0 with
		// num2 5 becomes (5,0); mode 3 also copies it into nextPoint. Modes 1 and 2 shift only
		// nextPoint's X or Y and move point onto it; any other mode leaves both points as they
		// are.
		case 0:
		case 3:
			point.X = (float)((double)point.X - (double)num2 * System.Math.Cos(angle));
			point.Y = (float)((double)point.Y - (double)num2 * System.Math.Sin(angle));
			if (3 == mode)
			{
				nextPoint = point;
			}
			break;
		case 1:
			nextPoint.X = (float)((double)nextPoint.X - (double)num2 * System.Math.Cos(angle));
			point = nextPoint;
			break;
		case 2:
			nextPoint.Y = (float)((double)nextPoint.Y - (double)num2 * System.Math.Sin(angle));
			point = nextPoint;
			break;
		}
	}
}
