using Aspose.Cells.Charts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal partial struct ArcRenderer
{
	/// <summary>
	/// Draws a box from its corner array. Corners 0 to 3 are one rectangle, and corner k + 4 is the
	/// matching point of corner k on the rectangle at the other depth. With zero depth only corners
	/// 0 to 3 are read and one flat face is painted. The full wireframe is stroked first, so the
	/// faces filled afterwards cover parts of it, and the pen then outlines again the faces it
	/// fills.
	/// </summary>
	private static void DrawBoxFaces(RenderContext context, ChartContext2 chart, ChartBuilder builder, PointF[] corners, float depth)
	{
		AreaDefaults format = builder.GetFormat();
		// The pen is created here and disposed in the outer finally. Every stroke below shares it,
		// so no inner block may dispose it.
		LinePen pen = LineDrawer.uof((LineStyle)builder.GetLayout());
		try
		{
			context.DrawLine(pen, corners[0], corners[1]);
			context.DrawLine(pen, corners[1], corners[2]);
			context.DrawLine(pen, corners[2], corners[3]);
			context.DrawLine(pen, corners[0], corners[3]);
			if (depth != 0f)
			{
				context.DrawLine(pen, corners[4], corners[5]);
				context.DrawLine(pen, corners[5], corners[6]);
				context.DrawLine(pen, corners[6], corners[7]);
				context.DrawLine(pen, corners[4], corners[7]);
				context.DrawLine(pen, corners[0], corners[4]);
				context.DrawLine(pen, corners[1], corners[5]);
				context.DrawLine(pen, corners[2], corners[6]);
				context.DrawLine(pen, corners[3], corners[7]);
			}
			if (depth != 0f)
			{
				// A face k spans the corners k, k + 1 and their counterparts on the far side.
				int frontFace = -1;
				int sideFace = -1;
				int edge = -1;
				// zte() picks which two side faces are filled, in 45-degree bands. Every value up
				// to 45, negative ones included, and exactly 360 share the first band. Example:
				// zte() = 100 gives front face 1 (corners 1, 2, 6, 5), side face 2 and edge 2. A
				// value above 360 matches no band, so frontFace stays -1 and no side face is
				// filled.
				if (chart.zte() <= 45 || chart.zte() == 360)
				{
					frontFace = 0;
					sideFace = 1;
					edge = 1;
				}
				else if (chart.zte() > 45 && chart.zte() <= 90)
				{
					frontFace = 1;
					sideFace = 0;
					edge = 1;
				}
				else if (chart.zte() > 90 && chart.zte() <= 135)
				{
					frontFace = 1;
					sideFace = 2;
					edge = 2;
				}
				else if (chart.zte() > 135 && chart.zte() <= 180)
				{
					frontFace = 2;
					sideFace = 1;
					edge = 2;
				}
				else if (chart.zte() > 180 && chart.zte() <= 225)
				{
					frontFace = 2;
					sideFace = 3;
					edge = 3;
				}
				else if (chart.zte() > 225 && chart.zte() <= 270)
				{
					frontFace = 3;
					sideFace = 2;
					edge = 3;
				}
				else if (chart.zte() > 270 && chart.zte() <= 315)
				{
					frontFace = 3;
					sideFace = 0;
					edge = 0;
				}
				else if (chart.zte() > 315 && chart.zte() < 360)
				{
					frontFace = 0;
					sideFace = 3;
					edge = 0;
				}
				if (frontFace >= 0)
				{
					int frontNext = (frontFace + 1) % 4;
					GraphicsPath frontPath = new GraphicsPath();
					frontPath.AddPolygon(new PointF[] { corners[frontFace], corners[frontNext], corners[frontNext + 4], corners[frontFace + 4] });
					using (Brush frontBrush = BrushFactory.avxc(format, RectangleHelper.vca(frontPath)))
					{
						// When the outline pen is fully transparent, the edge from corner edge to
						// corner edge + 4 is stroked with the front face's brush. The outline pass
						// further down is skipped in that case.
						if (pen.aumd().A == 0)
						{
							using (LinePen edgePen = new LinePen(frontBrush))
							{
								context.DrawLine(edgePen, corners[edge].X, corners[edge].Y, corners[edge + 4].X, corners[edge + 4].Y);
							}
						}
						context.FillPath(frontBrush, frontPath);
					}
					int sideNext = (sideFace + 1) % 4;
					GraphicsPath sidePath = new GraphicsPath();
					sidePath.AddPolygon(new PointF[] { corners[sideFace], corners[sideNext], corners[sideNext + 4], corners[sideFace + 4] });
					// The side face uses the avxc overload with a third value, here 0.5. The front
					// face uses the two-argument overload.
					using (Brush sideBrush = BrushFactory.avxc(format, RectangleHelper.vca(sidePath), 0.5f))
					{
						context.FillPath(sideBrush, sidePath);
					}
					if (pen.aumd().A != 0)
					{
						context.DrawPath(pen, frontPath);
						context.DrawPath(pen, sidePath);
					}
					frontPath.Dispose();
					sidePath.Dispose();
				}
				// A nonzero zss() adds a filled lid on one rectangle. Since depth is nonzero here,
				// farSide is true when zss() and depth have opposite signs. Example: zss() = 1 and
				// depth = -10 fill corners 4 to 7 with 0.6666667. zss() = 1 and depth = 10 fill
				// corners 0 to 3 with 0.
				if (chart.zss() != 0)
				{
					bool farSide = (chart.zss() > 0) == (depth <= 0f);
					GraphicsPath lidPath = new GraphicsPath();
					if (farSide)
					{
						lidPath.AddPolygon(new PointF[] { corners[4], corners[5], corners[6], corners[7] });
					}
					else
					{
						lidPath.AddPolygon(new PointF[] { corners[0], corners[1], corners[2], corners[3] });
					}
					using (Brush lidBrush = BrushFactory.avxc(format, RectangleHelper.vca(lidPath), farSide ? 0.6666667f : 0f))
					{
						context.FillPath(lidBrush, lidPath);
					}
					context.DrawPath(pen, lidPath);
					lidPath.Dispose();
				}
			}
			else
			{
				// With zero depth the single face is filled with 0.6666667 when zss() is positive,
				// and with 0 when it is zero or negative. It is then outlined with the shared pen.
				GraphicsPath facePath = new GraphicsPath();
				facePath.AddPolygon(new PointF[] { corners[0], corners[1], corners[2], corners[3] });
				Brush faceBrush;
				if (chart.zss() > 0)
				{
					faceBrush = BrushFactory.avxc(format, RectangleHelper.vca(facePath), 0.6666667f);
				}
				else
				{
					faceBrush = BrushFactory.avxc(format, RectangleHelper.vca(facePath), 0f);
				}
				try
				{
					context.FillPath(faceBrush, facePath);
				}
				finally
				{
					if (faceBrush != null)
					{
						faceBrush.Dispose();
					}
				}
				context.DrawPath(pen, facePath);
				facePath.Dispose();
			}
		}
		finally
		{
			if (pen != null)
			{
				((IDisposable)pen).Dispose();
			}
		}
	}
	/// <summary>
	/// Samples the ring outline at whole degrees into two tables keyed 0 to 360. upperPoints uses
	/// upperScale; lowerPoints uses lowerScale and is shifted by depth on Y. Step i fills keys i
	/// and 360 - i, so i from 0 to 180 covers all 361 keys. The ContainsKey checks skip the second
	/// insert at i = 180, where both keys are the same.
	/// </summary>
	private static void DrawRingSegments(RenderContext context, ChartBuilder builder, ChartContext2 chart, float left, float width, float radius, float anchor, float depth, float lowerScale, float upperScale)
	{
		float center = chart.bldp().alqy();
		builder.GetChart().bynd();
		Hashtable upperPoints = new Hashtable();
		Hashtable lowerPoints = new Hashtable();
		float middle = left + width / 2f;
		for (int i = 0; i <= 180; i++)
		{
			// Example: i = 90 gives sin 1 and cos about 0, so offset equals radius and position is
			// about middle. i = 0 gives offset 0 and position middle + width * upperScale / 2.
			double radians = (i * 3.1415926535897931) / 180.0;
			float offset = (float)(radius * Math.Sin(radians));
			float position = (float)(middle + ((width * upperScale) / 2f * Math.Cos(radians)));
			// center comes from chart.bldp().alqy(), and span is twice the distance of position
			// from it. The side of center picks the GetCornerPoint corner: 0 or 3 at or below
			// center, 1 or 2 above it. Key 360 - i gets corner 0 or 1, and key i gets corner 3 or
			// 2.
			if (position <= center)
			{
				float span = 2f * (center - position);
				if (!upperPoints.ContainsKey(360 - i))
				{
					upperPoints.Add(360 - i, GetCornerPoint(chart, anchor, span, offset * upperScale, 0));
				}
				if (!upperPoints.ContainsKey(i))
				{
					upperPoints.Add(i, GetCornerPoint(chart, anchor, span, offset * upperScale, 3));
				}
			}
			else
			{
				float span = 2f * (position - center);
				if (!upperPoints.ContainsKey(360 - i))
				{
					upperPoints.Add(360 - i, GetCornerPoint(chart, anchor, span, offset * upperScale, 1));
				}
				if (!upperPoints.ContainsKey(i))
				{
					upperPoints.Add(i, GetCornerPoint(chart, anchor, span, offset * upperScale, 2));
				}
			}
			// Same sampling for the lower outline, using lowerScale for both position and offset.
			// depth is added to Y after GetCornerPoint returns.
			position = (float)(middle + ((width * lowerScale) / 2f * Math.Cos(radians)));
			if (position <= center)
			{
				float span = 2f * (center - position);
				if (!lowerPoints.ContainsKey(360 - i))
				{
					PointF point = GetCornerPoint(chart, anchor, span, offset * lowerScale, 0);
					point.Y += depth;
					lowerPoints.Add(360 - i, point);
				}
				if (!lowerPoints.ContainsKey(i))
				{
					PointF point = GetCornerPoint(chart, anchor, span, offset * lowerScale, 3);
					point.Y += depth;
					lowerPoints.Add(i, point);
				}
			}
			else
			{
				float span = 2f * (position - center);
				if (!lowerPoints.ContainsKey(360 - i))
				{
					PointF point = GetCornerPoint(chart, anchor, span, offset * lowerScale, 1);
					point.Y += depth;
					lowerPoints.Add(360 - i, point);
				}
				if (!lowerPoints.ContainsKey(i))
				{
					PointF point = GetCornerPoint(chart, anchor, span, offset * lowerScale, 2);
					point.Y += depth;
					lowerPoints.Add(i, point);
				}
			}
		}
		// Only keys 0 to 359 are appended to Series and Entries. Key 360 is read later by
		// DrawRingSurface, which draws angles 180 to 360.
		for (int j = 0; j < 360; j++)
		{
			builder.Series.Add(upperPoints[j]);
			builder.Entries.Add(lowerPoints[j]);
		}
		DrawRingSurface(context, builder, upperPoints, lowerPoints, depth, 180, 360);
	}
	/// <summary>
	/// Computes one point at any angle, in degrees, with the corner choice of DrawRingSegments: 0
	/// or 1 for angles 180 to 360 inclusive, 3 or 2 otherwise. The radius argument is replaced by
	/// width / 2 * sin(angle). position uses the unscaled half width, and only upperScale scales
	/// the offset. Example: angle 270 gives radius -width / 2 and position about middle, so at or
	/// below center it returns corner 0.
	/// </summary>
	private static PointF ComputeRingPoint(RenderContext context, ChartBuilder builder, ChartContext2 chart, float left, float width, float radius, float anchor, float depth, float lowerScale, float upperScale, double angle)
	{
		float center = chart.bldp().alqy();
		float middle = left + width / 2f;
		double radians = (angle * 3.1415926535897931) / 180.0;
		radius = (float)(width / 2f * Math.Sin(radians));
		float position = (float)(middle + ((width / 2f) * Math.Cos(radians)));
		if (position <= center)
		{
			float span = 2f * (center - position);
			if ((angle >= 180.0) && (angle <= 360.0))
			{
				return GetCornerPoint(chart, anchor, span, radius * upperScale, 0);
			}
			return GetCornerPoint(chart, anchor, span, radius * upperScale, 3);
		}
		float outerSpan = 2f * (position - center);
		if ((angle >= 180.0) && (angle <= 360.0))
		{
			return GetCornerPoint(chart, anchor, outerSpan, radius * upperScale, 1);
		}
		return GetCornerPoint(chart, anchor, outerSpan, radius * upperScale, 2);
	}

	/// <summary>
	/// Draws the ring's side band as shaded strips, then its rim curves. Both tables must hold keys
	/// 0 to 360, as DrawRingSegments builds them: strip lookups wrap angle with % 360, and the rim
	/// loop reads every key up to 360. Nothing is drawn when chart.zuh() is true.
	/// </summary>
	private static void DrawRingSurface(RenderContext context, ChartBuilder builder, Hashtable upperPoints, Hashtable lowerPoints, float depth, int startAngle, int endAngle)
	{
		ChartContext2 chart = builder.GetOwner();
		if (chart.zuh())
		{
			return;
		}
		builder.GetChart().bynd();
		AreaDefaults format = builder.GetFormat();
		int rotation = chart.zte();
		PointF upperRight;
		PointF upperLeft;
		int rightKey;
		int leftKey;
		FindExtremePoints(upperPoints, out upperRight, out upperLeft, out rightKey, out leftKey);
		PointF lowerRight;
		PointF lowerLeft;
		int lowerRightKey;
		int lowerLeftKey;
		FindExtremePoints(lowerPoints, out lowerRight, out lowerLeft, out lowerRightKey, out lowerLeftKey);
		if (depth != 0f)
		{
			float shade = 0.5f;
			// The strip width in degrees is 360 divided by the upper curve's pixel width, clamped
			// to 1..10. Example: 100 px gives 3.6, 20 px gives 18 which becomes 10, and 500 px
			// gives 0.72 which becomes 1.
			float step = 360f / (upperRight.X - upperLeft.X);
			if (step > 10f)
			{
				step = 10f;
			}
			else if (step < 1f)
			{
				step = 1f;
			}
			// angle runs from startAngle + rotation up to endAngle + rotation and can pass 360.
			// key wraps with % 360 and truncates to a whole degree. The first strip starts at the
			// leftmost points instead of a table entry.
			float angle = startAngle + rotation;
			while (angle <= endAngle + rotation)
			{
				int key = (int)(angle % 360f);
				PointF upperStart = (PointF)upperPoints[key];
				PointF lowerStart = (PointF)lowerPoints[key];
				if (angle == startAngle + rotation)
				{
					upperStart = upperLeft;
					lowerStart = lowerLeft;
				}
				// offset is measured from startAngle only, so it includes rotation. A strip is
				// twice as wide only when offset exactly equals one of the listed values, some of
				// them tied to rotation bands.
				float offset = angle - startAngle;
				float advance = step;
				if ((offset == 45f && rotation <= 30) || (offset == 135f && rotation > 30) || offset == 90f || offset == 180f || (offset == 225f && rotation > 120) || offset == 270f || (offset == 315f && rotation > 210) || offset == 360f || (offset == 405f && rotation > 300) || offset == 450f)
				{
					advance = 2f * step;
				}
				// The first strip is shortened so later offsets fall on multiples of step.
				// Example: with step 3.6 and rotation 20, 20 % 3.6 = 2, so advance is 1.6. angle
				// goes from 200 to 201.6, and offset 21.6 = 6 × 3.6.
				if (angle == startAngle + rotation)
				{
					advance = step - rotation % step;
				}
				// A strip that would pass the last angle ends at the end key, and the last strip
				// ends on the rightmost points.
				int nextKey = angle + advance > endAngle + rotation ? (endAngle + rotation) % 360 : (int)((angle + advance) % 360f);
				PointF upperEnd = (PointF)upperPoints[nextKey];
				PointF lowerEnd = (PointF)lowerPoints[nextKey];
				if (angle + advance >= endAngle + rotation)
				{
					upperEnd = upperRight;
					lowerEnd = lowerRight;
				}
				GraphicsPath path = new GraphicsPath();
				path.AddLine(upperStart, upperEnd);
				path.AddLine(upperEnd, lowerEnd);
				path.AddLine(lowerEnd, lowerStart);
				path.AddLine(lowerStart, upperStart);
				// In each rotation band the shade rises linearly to 1 and then falls. Band 0..30:
				// offset 0 gives 0.75, and offset 45 gives 1.125 - 0.125 = 1.0. Band 31..120 peaks
				// at offset 135 (0.625 + 0.375 = 1.0). A rotation outside 0..360 matches no
				// branch, so shade keeps the previous strip's value, starting at 0.5.
				if ((rotation >= 0) && (rotation <= 30))
				{
					if (offset < 45f)
					{
						shade = 0.75f + (0.5f * (offset / 90f));
					}
					else
					{
						shade = 1.125f - (0.5f * (offset / 180f));
					}
				}
				else if ((rotation > 30) && (rotation <= 120))
				{
					if (offset < 135f)
					{
						shade = 0.625f + (0.5f * (offset / 180f));
					}
					else
					{
						shade = 1.375f - (0.5f * (offset / 180f));
					}
				}
				else if ((rotation > 120) && (rotation <= 210))
				{
					if (offset < 225f)
					{
						shade = 0.625f + (0.5f * ((offset - 90f) / 180f));
					}
					else
					{
						shade = 1.375f - (0.5f * ((offset - 90f) / 180f));
					}
				}
				else if ((rotation > 210) && (rotation <= 300))
				{
					if (offset < 315f)
					{
						shade = 0.625f + (0.5f * ((offset - 180f) / 180f));
					}
					else
					{
						shade = 1.375f - (0.5f * ((offset - 180f) / 180f));
					}
				}
				else if ((rotation > 300) && (rotation <= 360))
				{
					if (offset < 405f)
					{
						shade = 0.625f + (0.5f * ((offset - 270f) / 180f));
					}
					else
					{
						shade = 1.375f - (0.5f * ((offset - 270f) / 180f));
					}
				}
				// A shade of exactly 1 is lowered by 1/90, to about 0.9889.
				if (shade == 1f)
				{
					shade -= 0.011111111f;
				}
				// Each strip is stroked with a pen made from its own brush and then filled, so its
				// edge pixels carry the strip's shade.
				using (Brush brush = BrushFactory.avxc(format, RectangleHelper.vca(path), shade))
				{
					using (LinePen outline = new LinePen(brush))
					{
						context.DrawPath(outline, path);
					}
					context.FillPath(brush, path);
				}
				path.Dispose();
				// The two additions together move angle forward by advance.
				angle += advance - step;
				angle += step;
			}
		}
		LinePen pen = LineDrawer.uof((LineStyle)builder.GetLayout());
		try
		{
			GraphicsPath upperPath = new GraphicsPath();
			GraphicsPath lowerPath = new GraphicsPath();
			// Both arrays take their size from upperPoints.Count while the loop writes keys 0 to
			// 360. upperPoints must therefore hold exactly 361 entries, and lowerPoints the same
			// keys.
			PointF[] upperCurve = new PointF[upperPoints.Count];
			PointF[] lowerCurve = new PointF[upperPoints.Count];
			DrawingUtils.ProcessPoints(upperCurve);
			DrawingUtils.ProcessPoints(lowerCurve);
			for (int i = 0; i <= 360; i++)
			{
				upperCurve[i] = (PointF)upperPoints[i];
				lowerCurve[i] = (PointF)lowerPoints[i];
			}
			upperPath.AddCurve(upperCurve);
			lowerPath.AddCurve(lowerCurve);
			// The signs of zss() and depth choose which curve is filled as a closed rim, with 0.7
			// or 0. For the other ring, DrawCurveRange draws only the arc from leftKey to
			// rightKey. With zss() zero, each ring is reduced to a line between its extreme
			// points.
			if (chart.zss() > 0)
			{
				if (depth < 0f)
				{
					using (Brush brush = BrushFactory.avxc(format, RectangleHelper.vca(lowerPath), 0.7f))
					{
						context.FillPath(brush, lowerPath);
					}
					context.DrawPath(pen, lowerPath);
					DrawCurveRange(context, rightKey, leftKey, upperPoints, pen);
				}
				else if (depth > 0f)
				{
					using (Brush brush = BrushFactory.avxc(format, RectangleHelper.vca(lowerPath), 0f))
					{
						context.FillPath(brush, upperPath);
					}
					context.DrawPath(pen, upperPath);
					DrawCurveRange(context, rightKey, leftKey, lowerPoints, pen);
				}
				else
				{
					using (Brush brush = BrushFactory.avxc(format, RectangleHelper.vca(lowerPath), 0.7f))
					{
						context.FillPath(brush, upperPath);
					}
					context.DrawPath(pen, upperPath);
				}
			}
			else if (chart.zss() < 0)
			{
				if (depth < 0f)
				{
					using (Brush brush = BrushFactory.avxc(format, RectangleHelper.vca(lowerPath), 0f))
					{
						context.FillPath(brush, upperPath);
					}
					context.DrawPath(pen, upperPath);
					DrawCurveRange(context, rightKey, leftKey, lowerPoints, pen);
				}
				else if (depth > 0f)
				{
					using (Brush brush = BrushFactory.avxc(format, RectangleHelper.vca(lowerPath), 0.7f))
					{
						context.FillPath(brush, lowerPath);
					}
					context.DrawPath(pen, lowerPath);
					DrawCurveRange(context, rightKey, leftKey, upperPoints, pen);
				}
				else
				{
					using (Brush brush = BrushFactory.avxc(format, RectangleHelper.vca(lowerPath), 0f))
					{
						context.FillPath(brush, upperPath);
					}
					context.DrawPath(pen, upperPath);
				}
			}
			else
			{
				context.DrawLine(pen, upperLeft.X, upperLeft.Y, upperRight.X, upperRight.Y);
				context.DrawLine(pen, lowerLeft.X, lowerLeft.Y, lowerRight.X, lowerRight.Y);
			}
			// The vertical sides join the two leftmost points and the two rightmost points.
			if (depth != 0f)
			{
				context.DrawLine(pen, upperLeft.X, upperLeft.Y, lowerLeft.X, lowerLeft.Y);
				context.DrawLine(pen, upperRight.X, upperRight.Y, lowerRight.X, lowerRight.Y);
			}
			upperPath.Dispose();
			lowerPath.Dispose();
		}
		finally
		{
			if (pen != null)
			{
				((IDisposable)pen).Dispose();
			}
		}
	}

	/// <summary>
	/// Scans every entry for the smallest and largest X. PointF.Empty marks that no point has been
	/// found yet. An empty table leaves both outputs Empty and both keys 0. Ties keep whichever
	/// entry Hashtable enumerates first, and that order is unspecified.
	/// </summary>
	private static void FindExtremePoints(Hashtable points, out PointF rightmost, out PointF leftmost, out int rightKey, out int leftKey)
	{
		rightmost = PointF.Empty;
		leftmost = PointF.Empty;
		rightKey = 0;
		leftKey = 0;
		foreach (DictionaryEntry entry in points)
		{
			PointF point = (PointF)entry.Value;
			if (rightmost == PointF.Empty || point.X > rightmost.X)
			{
				rightmost = point;
				rightKey = (int)entry.Key;
			}
			if (leftmost == PointF.Empty || point.X < leftmost.X)
			{
				leftmost = point;
				leftKey = (int)entry.Key;
			}
		}
	}
	/// <summary>
	/// Copies an ArrayList of boxed PointF into an array, optionally reversed: [a, b, c] becomes
	/// [c, b, a]. An element that is not a PointF throws InvalidCastException when unboxed.
	/// </summary>
	internal static PointF[] ToPointArray(ArrayList points, bool reverse)
	{
		PointF[] arrayPointF = new PointF[points.Count];
		DrawingUtils.ProcessPoints(arrayPointF);
		for (int i = 0; i < points.Count; i++)
		{
			if (reverse)
			{
				arrayPointF[points.Count - 1 - i] = (PointF)points[i];
			}
			else
			{
				arrayPointF[i] = (PointF)points[i];
			}
		}
		return arrayPointF;
	}
	/// <summary>
	/// Draws the points from startKey to endKey inclusive as one smooth curve, wrapping past 359.
	/// Example: startKey 300 and endKey 60 make endKey 420, giving 121 points read at keys 300..359
	/// and then 0..60.
	/// </summary>
	internal static void DrawCurveRange(RenderContext context, int endKey, int startKey, Hashtable points, LinePen pen)
	{
		if (startKey > endKey)
		{
			endKey += 360;
		}
		PointF[] curve = new PointF[Math.Abs(endKey - startKey + 1)];
		DrawingUtils.ProcessPoints(curve);
		int index = 0;
		for (int key = startKey; key <= endKey; key++)
		{
			curve[index] = (PointF)points[key % 360];
			index++;
		}
		using (GraphicsPath path = new GraphicsPath())
		{
			path.AddCurve(curve);
			context.DrawPath(pen, path);
		}
	}
}
/// <summary>
/// A Chain subtype built from WritableContent items. Its public constructors pass copy = true to
/// the base, while the internal ones let the caller choose.
/// </summary>
internal class ElementGroup : Chain
{
	/// <summary>
	/// The shared empty instance is created by the static constructor and hidden from debugger
	/// variable views.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly ElementGroup Empty;

	public ElementGroup()
	{
	}
	public ElementGroup(WritableContent content) : base(content)
	{
	}
	public ElementGroup(params WritableContent[] contents) : base(contents, true)
	{
	}
	internal ElementGroup(WritableContent[] contents, bool copy) : base(contents, copy)
	{
	}
	public ElementGroup(Asn1Vector vector)
		: base(vector, true)
	{
	}
	internal ElementGroup(Asn1Vector vector, bool copy)
		: base(vector, copy)
	{
	}
	public ElementGroup(IReadOnlyCollection<WritableContent> items)
		: base(items, true)
	{
	}
	/// <summary>
	/// Casting to WritableContent selects the same base constructor as the single-content
	/// constructor. The collection or chain is passed as one item, not expanded.
	/// </summary>
	public ElementGroup(Asn1Collection collection)
		: base((WritableContent)collection)
	{
	}
	public ElementGroup(Chain chain)
		: base((WritableContent)chain)
	{
	}
	internal ElementGroup(IReadOnlyCollection<WritableContent> items, bool copy)
		: base(items, copy)
	{
	}
	internal ElementGroup(bool flag, WritableContent[] contents)
		: base(flag, contents)
	{
	}

	/// <summary>
	/// A collection with no items returns the shared Empty rather than a new group, so callers
	/// cannot rely on getting a distinct instance. A null argument throws at Count.
	/// </summary>
	public static ElementGroup FromCollection(IReadOnlyCollection<WritableContent> items)
	{
		if (items.Count < 1)
		{
			return Empty;
		}
		return new ElementGroup(items);
	}

	public static ElementGroup FromElement(WritableContent content)
	{
		return new ElementGroup(content);
	}

	/// <summary>
	/// Same rule as FromCollection: an empty vector yields the shared Empty.
	/// </summary>
	public static ElementGroup FromList(Asn1Vector vector)
	{
		if (vector.Count < 1)
		{
			return Empty;
		}
		return new ElementGroup(vector);
	}
	/// <summary>
	/// Builds a CompositeRecord2 over the aesp() items with fixed offset 0 and size 0x11, whatever
	/// index is. CreateSegmentRange passes the caller's start and length in those two positions
	/// instead.
	/// </summary>
	internal override IAppendable CreateSegment(int index)
	{
		int offset = 0;
		int structureSize = 0x11;

		IAppendable[] items = this.aesp();

		return new CompositeRecord2(offset, structureSize, items);
	}
	internal override IAppendable CreateSegmentRange(int index, int start, int length)
	{
		int offset = start;
		int size = length;
		IAppendable[] items = this.aesp();

		return new CompositeRecord2(offset, size, items);
	}
	/// <summary>
	/// Same pattern for descriptors: fixed 0 and 0x11 here, and the caller's start and length in
	/// CreateRunRange.
	/// </summary>
	internal sealed override ComparableEntry CreateRun()
	{
		return new CompositeDescriptor(0, 0x11, this.aesp());
	}
	internal sealed override ComparableEntry CreateRunRange(int start, int length)
	{
		return new CompositeDescriptor(start, length, this.aesp());
	}
	static ElementGroup()
	{
		Empty = new ElementGroup();
	}
}
/// <summary>
/// Maps short codes to display strings from StringTable.xjd. The class has only static members, and
/// its protected constructor keeps it from being created directly.
/// </summary>
internal abstract class ProtocolCodes
{
	protected ProtocolCodes()
	{
	}
	/// <summary>
	/// Each of the 25 listed codes has its own table entry. Any other value, such as 7, 18 or 19,
	/// returns the shared fallback entry, and the order of the cases has no effect.
	/// </summary>
	public static string GetCodeName(short code)
	{
		switch (code)
		{
		    case 0:
			   return StringTable.xjd(-301652293);
		    case 1:
			    return StringTable.xjd(-301652305);
		    case 2:
			    return StringTable.xjd(-301652324);
		    case 11:
			    return StringTable.xjd(-301652351);
		    case 12:
			    return StringTable.xjd(-301652233);
		    case 13:
			    return StringTable.xjd(-301652259);
		    case 14:
			    return StringTable.xjd(-301652421);
		    case 15:
			    return StringTable.xjd(-301652445);
		    case 16:
			    return StringTable.xjd(-301652470);
		    case 20:
			    return StringTable.xjd(-301652368);
		    case 21:
			    return StringTable.xjd(-301652383);
		    case 22:
			    return StringTable.xjd(-301652405);
		    case 3:
			    return StringTable.xjd(-301652046);
		    case 23:
			    return StringTable.xjd(-301652065);
		    case 4:
			    return StringTable.xjd(-301652089);
		    case 5:
			    return StringTable.xjd(-301651986);
		    case 6:
			    return StringTable.xjd(-301652010);
		    case 8:
			    return StringTable.xjd(-301652164);
		    case 24:
			    return StringTable.xjd(-301652199);
		    case 254:
			    return StringTable.xjd(-301652216);
		    case 26:
			    return StringTable.xjd(-301652099);
		    case 25:
			    return StringTable.xjd(-301652113);
		    case 9:
			    return StringTable.xjd(-301652150);
		    case 10:
			    return StringTable.xjd(-301652810);
		    case 17:
			    return StringTable.xjd(-301652834);
		}
		return StringTable.xjd(-301438206);
	}


	/// <summary>
	/// The label is the name, a table string, the code in decimal, then a closing table string. An
	/// unknown code such as 7 still gets the fallback name together with its number.
	/// </summary>
	public static string GetCodeLabel(short code)
	{
		return GetCodeName(code) + StringTable.xjd(-301355190) + code.ToString() + StringTable.xjd(-301355198);
	}
	/// <summary>
	/// True for exactly the 25 codes that have their own case in GetCodeName. A code added to one
	/// switch must be added to the other to keep them in step.
	/// </summary>
	public static bool IsKnownCode(short code)
	{
		switch (code)
		{
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 20:
		case 21:
		case 22:
		case 23:
		case 24:
		case 25:
		case 26:
		case 254:
			return true;
		}
		return false;
	}
}
