/*
 * Builds and draws 3D chart bar shapes and provides three unrelated helpers: a sequence wrapper, a
 * code lookup table and a text-fitting base class. For a prism, BuildPrism computes eight corners
 * and then DrawPrism shades its faces. For a cylinder, BuildCylinder samples edge points into
 * angle-keyed tables and DrawCylinderBody shades vertical bands and caps, using
 * FindHorizontalExtremes and DrawCurveRange. PointSeries wraps ElementGroup and hands out a shared
 * Empty instance for empty input. CodeTable2 maps short codes to names, sizes and ranges.
 * TextFitter lazily loads primary or secondary metrics and turns an available length into counts
 * of characters that fit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal partial struct ChartGeometry
{
	/// <summary>
	/// Both outputs start at 0, so maxPositive never drops below 0 and minNegative never rises
	/// above 0; if GetMaxFormulaCount returns 0 the loop is skipped and both stay 0. Each index
	/// gets its positive and negative sums from SumSeriesSigns, and only the largest positive and
	/// the most negative survive.
	/// </summary>
	internal static void ComputeExtremes(FormatConditionList conditions, int seriesIndex, out double maxPositive, out double minNegative)
	{
		maxPositive = 0.0;
		minNegative = 0.0;
		int count = conditions.GetMaxFormulaCount();
		for (int index = 0; index < count; index++)
		{
			double positive;
			double negative;
			SumSeriesSigns(conditions, index, out positive, out negative);
			if (positive > maxPositive)
			{
				maxPositive = positive;
			}
			if (negative < minNegative)
			{
				minNegative = negative;
			}
		}
	}

	/// <summary>
	/// Corners 0-3 form the top ring and corners 4-7 form the bottom ring, shifted down by height.
	/// Each ring is narrowed around its own middle by its scale. For example, start 10, width 20
	/// and topScale 0.5 give topEdge = 10 + 20*0.5/2 = 15 on the first pass and 25 on the second, a
	/// face spanning 15..25. Each edge becomes a radius of twice its distance from the header
	/// centre. Selector 0/3 is used when the edge is at or left of centre and 1/2 when it is right
	/// of centre.
	/// </summary>
	private static void BuildPrism(RenderContext graphics, ChartElement3 element, ChartTitle title, float start, float width, float depth, float rotation, float height, float bottomScale, float topScale)
	{
		PointF[] corners = new PointF[8];
		DrawingUtils.ProcessPoints(corners);
		float center = title.GetHeaderText().alqy();
		element.GetSource().opb();
		int offset = 3;
		float bottomEdge = start + width * (1f - bottomScale) / 2f;
		float topEdge = start + width * (1f - topScale) / 2f;
		for (int side = 0; side < 2; side++)
		{
			if (topEdge <= center)
			{
				float radiusX = 2f * (center - topEdge);
				corners[side] = RotatedCornerPoint(title, rotation, radiusX, depth * topScale, 0);
				corners[side + offset] = RotatedCornerPoint(title, rotation, radiusX, depth * topScale, 3);
			}
			else
			{
				float radiusX2 = 2f * (topEdge - center);
				corners[side] = RotatedCornerPoint(title, rotation, radiusX2, depth * topScale, 1);
				corners[side + offset] = RotatedCornerPoint(title, rotation, radiusX2, depth * topScale, 2);
			}
			if (bottomEdge <= center)
			{
				float radiusX3 = 2f * (center - bottomEdge);
				PointF point = RotatedCornerPoint(title, rotation, radiusX3, depth * bottomScale, 0);
				corners[side + 4].X = point.X;
				corners[side + 4].Y = point.Y + height;
				point = RotatedCornerPoint(title, rotation, radiusX3, depth * bottomScale, 3);
				corners[side + offset + 4].X = point.X;
				corners[side + offset + 4].Y = point.Y + height;
			}
			else
			{
				float radiusX4 = 2f * (bottomEdge - center);
				PointF point2 = RotatedCornerPoint(title, rotation, radiusX4, depth * bottomScale, 1);
				corners[side + 4].X = point2.X;
				corners[side + 4].Y = point2.Y + height;
				point2 = RotatedCornerPoint(title, rotation, radiusX4, depth * bottomScale, 2);
				corners[side + offset + 4].X = point2.X;
				corners[side + offset + 4].Y = point2.Y + height;
			}
			offset = 1;
			topEdge += width * topScale;
			bottomEdge += width * bottomScale;
		}
		// Top-ring corners go to GetPoints and bottom-ring corners go to GetLabels, four each,
		// before drawing.
		element.GetPoints().Add(new PointF(corners[0].X, corners[0].Y));
		element.GetPoints().Add(new PointF(corners[1].X, corners[1].Y));
		element.GetPoints().Add(new PointF(corners[2].X, corners[2].Y));
		element.GetPoints().Add(new PointF(corners[3].X, corners[3].Y));
		element.GetLabels().Add(new PointF(corners[4].X, corners[4].Y));
		element.GetLabels().Add(new PointF(corners[5].X, corners[5].Y));
		element.GetLabels().Add(new PointF(corners[6].X, corners[6].Y));
		element.GetLabels().Add(new PointF(corners[7].X, corners[7].Y));
		DrawPrism(graphics, title, element, corners, height);
	}

	/// <summary>
	/// Works in place on the array. The first loop finds, for each point, the first other point
	/// with exactly the same X and a Y gap greater than 0 but under 0.001. It then pushes that
	/// point to exactly 0.001 away on the same side. For example, (5,1.0) and (5,1.0005) become
	/// (5,1.0) and (5,1.001). The second loop does the same on X for points sharing a Y.
	/// </summary>
	private static void SeparateCoincidentPoints(PointF[] points)
	{
		int count = points.Length;
		for (int i = 0; i < count; i++)
		{
			int nearIndex = FindNearSameX(points[i], points);
			if (nearIndex >= 0)
			{
				if (points[nearIndex].Y > points[i].Y)
				{
					points[nearIndex].Y = points[i].Y + 0.001f;
				}
				else
				{
					points[nearIndex].Y = points[i].Y - 0.001f;
				}
			}
		}
		for (int j = 0; j < count; j++)
		{
			int nearIndex2 = FindNearSameY(points[j], points);
			if (nearIndex2 >= 0)
			{
				if (points[nearIndex2].X > points[j].X)
				{
					points[nearIndex2].X = points[j].X + 0.001f;
				}
				else
				{
					points[nearIndex2].X = points[j].X - 0.001f;
				}
			}
		}
	}

	/// <summary>
	/// Returns -1 when no match exists. A zero distance is excluded, so the point itself and exact
	/// duplicates are never returned; only the first qualifying index counts.
	/// </summary>
	private static int FindNearSameX(PointF point, PointF[] points)
	{
		int result = -1;
		float x = point.X;
		for (int i = 0; i < points.Length; i++)
		{
			if (points[i].X == x)
			{
				float distance = Math.Abs(points[i].Y - point.Y);
				if (distance != 0f && distance < 0.001f)
				{
					result = i;
					break;
				}
			}
		}
		return result;
	}

	private static int FindNearSameY(PointF point, PointF[] points)
	{
		int result = -1;
		float y = point.Y;
		for (int i = 0; i < points.Length; i++)
		{
			if (points[i].Y == y)
			{
				float distance = Math.Abs(points[i].X - point.X);
				if (distance != 0f && distance < 0.001f)
				{
					result = i;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns before touching the graphics when title.zuh() is true. Otherwise the graphics state
	/// is saved here and restored at the end, so the antialias setting does not leak to later
	/// drawing. The outline path holds all eight corners and is only used to build the pen.
	/// </summary>
	private static void DrawPrism(RenderContext graphics, ChartTitle title, ChartElement3 element, PointF[] corners, float height)
	{
		if (title.zuh())
		{
			return;
		}
		GraphicsState state = graphics.Save();
		graphics.ApplySmoothing(SmoothingMode.AntiAlias, true);
		GraphicsPath outline = new GraphicsPath();
		outline.AddPolygon(corners);
		LinePen pen = element.GetFillFormat().axff(outline);
		// Edges are stroked only when the pen colour has non-zero alpha. The top ring is always
		// drawn; the bottom ring and the four vertical edges are added only for a non-zero height.
		if (element.GetFillFormat().bgxr())
		{
			Color color = pen.GetColor();
			if (color.A != 0)
			{
				graphics.DrawLine(pen, corners[0], corners[1]);
				graphics.DrawLine(pen, corners[1], corners[2]);
				graphics.DrawLine(pen, corners[2], corners[3]);
				graphics.DrawLine(pen, corners[0], corners[3]);
				if (height != 0f)
				{
					graphics.DrawLine(pen, corners[4], corners[5]);
					graphics.DrawLine(pen, corners[5], corners[6]);
					graphics.DrawLine(pen, corners[6], corners[7]);
					graphics.DrawLine(pen, corners[4], corners[7]);
					graphics.DrawLine(pen, corners[0], corners[4]);
					graphics.DrawLine(pen, corners[1], corners[5]);
					graphics.DrawLine(pen, corners[2], corners[6]);
					graphics.DrawLine(pen, corners[3], corners[7]);
				}
			}
		}
		BrushFactory3 brushes = element.GetLineFormat();
		float lightShade = 0.76f;
		float darkShade = 0.39f;
		// With a non-zero height, the value of title.zte() picks the visible side. Up to 180 uses
		// face 1-2-6-5 at shade 0.64; up to 360 uses face 0-4-7-3 at shade 0.5. Above 360 neither
		// branch runs and no side faces are drawn.
		if (height != 0f)
		{
			if (title.zte() <= 180)
			{
				GraphicsPath frontFace = new GraphicsPath();
				frontFace.AddPolygon(new PointF[4] { corners[0], corners[1], corners[5], corners[4] });
				Brush frontBrush = brushes.bxdw(frontFace, 1f, BrushWrapMode.TileFlipX);
				GraphicsPath sideFace = new GraphicsPath();
				sideFace.AddPolygon(new PointF[4] { corners[1], corners[2], corners[6], corners[5] });
				Brush sideBrush = brushes.bxdw(sideFace, 0.64f, BrushWrapMode.TileFlipY);
				graphics.FillPath(frontBrush, frontFace);
				graphics.FillPath(sideBrush, sideFace);
				Color color = pen.GetColor();
				if (color.A != 0)
				{
					graphics.DrawPath(pen, frontFace);
					graphics.DrawPath(pen, sideFace);
				}
				else
				{
					using (LinePen sidePen = new LinePen(sideBrush))
					{
						graphics.DrawPath(sidePen, sideFace);
					}
					using (LinePen frontPen = new LinePen(frontBrush))
					{
						graphics.DrawPath(frontPen, frontFace);
					}
				}
				frontBrush.Dispose();
				sideBrush.Dispose();
				frontFace.Dispose();
				sideFace.Dispose();
			}
			else if (title.zte() <= 360)
			{
				GraphicsPath frontFace2 = new GraphicsPath();
				frontFace2.AddPolygon(new PointF[4] { corners[0], corners[1], corners[5], corners[4] });
				Brush frontBrush2 = brushes.bxdw(frontFace2, 1f, BrushWrapMode.Tile);
				GraphicsPath sideFace2 = new GraphicsPath();
				sideFace2.AddPolygon(new PointF[4] { corners[0], corners[4], corners[7], corners[3] });
				Brush sideBrush2 = brushes.bxdw(sideFace2, 0.5f, BrushWrapMode.Tile);
				graphics.FillPath(frontBrush2, frontFace2);
				graphics.FillPath(sideBrush2, sideFace2);
				Color color = pen.GetColor();
				if (color.A != 0)
				{
					graphics.DrawPath(pen, frontFace2);
					graphics.DrawPath(pen, sideFace2);
				}
				else
				{
					using (LinePen sidePen2 = new LinePen(sideBrush2))
					{
						graphics.DrawPath(sidePen2, sideFace2);
					}
					using (LinePen frontPen2 = new LinePen(frontBrush2))
					{
						graphics.DrawPath(frontPen2, frontFace2);
					}
				}
				frontBrush2.Dispose();
				sideBrush2.Dispose();
				frontFace2.Dispose();
				sideFace2.Dispose();
			}
			// The cap depends on the sign of zss() and of height. Positive zss() uses the light
			// shade 0.76 and picks ring 4-7 for a negative height, otherwise ring 0-3. Negative
			// zss() uses the dark shade 0.39 and picks the opposite rings. A zss() of zero draws
			// no cap.
			if (title.zss() > 0)
			{
				if (height <= 0f)
				{
					GraphicsPath capFace = new GraphicsPath();
					capFace.AddPolygon(new PointF[4] { corners[4], corners[5], corners[6], corners[7] });
					brushes.bxdv(capFace, lightShade, BrushWrapMode.TileFlipXY);
					element.GetFillFormat().aohy(capFace);
					Color color = pen.GetColor();
					if (color.A == 0)
					{
						using (LinePen capPen = new LinePen(brushes.bxdw(capFace, lightShade, BrushWrapMode.Tile)))
						{
							graphics.DrawPath(capPen, capFace);
						}
					}
					capFace.Dispose();
				}
				else
				{
					GraphicsPath capFace2 = new GraphicsPath();
					capFace2.AddPolygon(new PointF[4] { corners[0], corners[1], corners[2], corners[3] });
					brushes.bxdv(capFace2, lightShade);
					element.GetFillFormat().aohy(capFace2);
					Color color = pen.GetColor();
					if (color.A == 0)
					{
						using (LinePen capPen2 = new LinePen(brushes.bxdw(capFace2, lightShade, BrushWrapMode.Tile)))
						{
							graphics.DrawPath(capPen2, capFace2);
						}
					}
					capFace2.Dispose();
				}
			}
			else if (title.zss() < 0)
			{
				if (height <= 0f)
				{
					GraphicsPath capFace3 = new GraphicsPath();
					capFace3.AddPolygon(new PointF[4] { corners[0], corners[1], corners[2], corners[3] });
					brushes.bxdv(capFace3, darkShade);
					element.GetFillFormat().aohy(capFace3);
					Color color = pen.GetColor();
					if (color.A == 0)
					{
						using (LinePen capPen3 = new LinePen(brushes.bxdw(capFace3, darkShade, BrushWrapMode.Tile)))
						{
							graphics.DrawPath(capPen3, capFace3);
						}
					}
					capFace3.Dispose();
				}
				else
				{
					GraphicsPath capFace4 = new GraphicsPath();
					capFace4.AddPolygon(new PointF[4] { corners[4], corners[5], corners[6], corners[7] });
					brushes.bxdv(capFace4, darkShade);
					element.GetFillFormat().aohy(capFace4);
					Color color = pen.GetColor();
					if (color.A == 0)
					{
						using (LinePen capPen4 = new LinePen(brushes.bxdw(capFace4, darkShade, BrushWrapMode.Tile)))
						{
							graphics.DrawPath(capPen4, capFace4);
						}
					}
					capFace4.Dispose();
				}
			}
		}
		else
		{
			// With zero height the prism is flat, so only the top ring is filled, light when zss()
			// is positive and dark otherwise.
			GraphicsPath flatFace = new GraphicsPath();
			flatFace.AddPolygon(new PointF[4] { corners[0], corners[1], corners[2], corners[3] });
			if (title.zss() > 0)
			{
				brushes.bxdv(flatFace, lightShade);
			}
			else
			{
				brushes.bxdv(flatFace, darkShade);
			}
			element.GetFillFormat().aohy(flatFace);
			flatFace.Dispose();
		}
		if (pen != null)
		{
			pen.Dispose();
		}
		outline.Dispose();
		graphics.RestoreState(state);
	}

	/// <summary>
	/// Samples degrees 0..180 and mirrors each sample to key 360-degree. This fills keys 0..360 in
	/// both tables, which DrawCylinderBody's loop to 360 requires. The ContainsKey checks stop a
	/// second Add at degree 180, where both keys are 180. At degree 0 the edge sits at middle +
	/// width*scale/2 with no depth offset; at degree 90 it sits at middle with the full depth.
	/// </summary>
	private static void BuildCylinder(RenderContext graphics, ChartElement3 element, ChartTitle title, float start, float width, float depth, float rotation, float height, float bottomScale, float topScale)
	{
		int degree = 0;
		Hashtable topPoints = new Hashtable();
		Hashtable bottomPoints = new Hashtable();
		float center = title.GetHeaderText().alqy();
		float middle = start + width / 2f;
		for (; degree <= 180; degree++)
		{
			double radians = (double)degree * Math.PI / 180.0;
			float offsetY = (float)((double)depth * Math.Sin(radians));
			float edge = (float)(middle + width * topScale / 2f * Math.Cos(radians));
			float radius;
			if (edge <= center)
			{
				radius = 2f * (center - edge);
				// Keys 360-degree get selector 0 or 1, and keys equal to degree get 3 or 2. The
				// choice follows the side of the centre, as in BuildPrism.
				if (!topPoints.ContainsKey(360 - degree))
				{
					topPoints.Add(360 - degree, RotatedCornerPoint(title, rotation, radius, offsetY * topScale, 0));
				}
				if (!topPoints.ContainsKey(degree))
				{
					topPoints.Add(degree, RotatedCornerPoint(title, rotation, radius, offsetY * topScale, 3));
				}
			}
			else
			{
				radius = 2f * (edge - center);
				if (!topPoints.ContainsKey(360 - degree))
				{
					topPoints.Add(360 - degree, RotatedCornerPoint(title, rotation, radius, offsetY * topScale, 1));
				}
				if (!topPoints.ContainsKey(degree))
				{
					topPoints.Add(degree, RotatedCornerPoint(title, rotation, radius, offsetY * topScale, 2));
				}
			}
			// The bottom ring reuses the same angle but its own bottomScale, and every bottom
			// point is moved down by height.
			edge = (float)(middle + width * bottomScale / 2f * Math.Cos(radians));
			if (edge <= center)
			{
				radius = 2f * (center - edge);
				if (!bottomPoints.ContainsKey(360 - degree))
				{
					PointF value = RotatedCornerPoint(title, rotation, radius, offsetY * bottomScale, 0);
					value.Y += height;
					bottomPoints.Add(360 - degree, value);
				}
				if (!bottomPoints.ContainsKey(degree))
				{
					PointF value2 = RotatedCornerPoint(title, rotation, radius, offsetY * bottomScale, 3);
					value2.Y += height;
					bottomPoints.Add(degree, value2);
				}
				continue;
			}
			radius = 2f * (edge - center);
			if (!bottomPoints.ContainsKey(360 - degree))
			{
				PointF value3 = RotatedCornerPoint(title, rotation, radius, offsetY * bottomScale, 1);
				value3.Y += height;
				bottomPoints.Add(360 - degree, value3);
			}
			if (!bottomPoints.ContainsKey(degree))
			{
				PointF value4 = RotatedCornerPoint(title, rotation, radius, offsetY * bottomScale, 2);
				value4.Y += height;
				bottomPoints.Add(degree, value4);
			}
		}
		// Only keys 0..359 are copied into the element: top points as labels and bottom points as
		// points. Key 360 is used only for drawing.
		for (int j = 0; j < 360; j++)
		{
			element.GetLabels().Add(topPoints[j]);
			element.GetPoints().Add(bottomPoints[j]);
		}
		DrawCylinderBody(graphics, element, topPoints, bottomPoints, height, 180, 360, 0);
	}

	/// <summary>
	/// The depth parameter is overwritten with width/2 * sin(angle), so the passed value does not
	/// change the result. Angles from 180 to 360 use selectors 0/1 and other angles use 3/2,
	/// matching the keys BuildCylinder assigns to 360-degree and degree.
	/// </summary>
	private static PointF CylinderEdgePoint(RenderContext graphics, ChartElement3 element, ChartTitle title, float start, float width, float depth, float rotation, float height, float bottomScale, float topScale, double angle)
	{
		float center = title.GetHeaderText().alqy();
		float middle = start + width / 2f;
		double radians = angle * Math.PI / 180.0;
		depth = (float)((double)(width / 2f) * Math.Sin(radians));
		float edge = (float)((double)middle + (double)width / 2.0 * Math.Cos(radians));
		float radius;
		if (edge <= center)
		{
			radius = 2f * (center - edge);
			if (angle >= 180.0 && angle <= 360.0)
			{
				return RotatedCornerPoint(title, rotation, radius, depth * topScale, 0);
			}
			return RotatedCornerPoint(title, rotation, radius, depth * topScale, 3);
		}
		radius = 2f * (edge - center);
		if (angle >= 180.0 && angle <= 360.0)
		{
			return RotatedCornerPoint(title, rotation, radius, depth * topScale, 1);
		}
		return RotatedCornerPoint(title, rotation, radius, depth * topScale, 2);
	}

	/// <summary>
	/// The tilt is derived from owner.zte(): values 91..180 become 180-tilt, and values 181..270
	/// become -tilt % 180, so 200 gives -20. Other values pass through unchanged. The band sweep
	/// runs from startAngle+tilt to endAngle+tilt. A non-zero skipOutline returns right after the
	/// bands.
	/// </summary>
	private static void DrawCylinderBody(RenderContext graphics, ChartElement3 element, Hashtable topPoints, Hashtable bottomPoints, float height, int startAngle, int endAngle, int skipOutline)
	{
		ChartTitle owner = element.GetOwner();
		if (owner.zuh())
		{
			return;
		}
		GraphicsState state = graphics.Save();
		graphics.ApplySmoothing(SmoothingMode.AntiAlias, true);
		ChartSeriesNode series = element.GetSource().opb();
		BrushFactory3 brushes = element.GetLineFormat();
		int tilt = owner.zte();
		if (tilt > 90 && tilt <= 180)
		{
			tilt = 180 - tilt;
		}
		else if (tilt > 180 && tilt <= 270)
		{
			tilt = -tilt % 180;
		}
		FindHorizontalExtremes(topPoints, out var topRight, out var topLeft, out var topRightKey, out var topLeftKey);
		FindHorizontalExtremes(bottomPoints, out var bottomRight, out var bottomLeft, out var bottomRightKey, out var bottomLeftKey);
		if (height != 0f)
		{
			float shade = 0.5f;
			// Degrees per band come from the pixel width between the leftmost and rightmost top
			// points and are clamped to 1..10. A 72-pixel-wide top gives 5 degrees per band; a
			// 20-pixel top gives 18, clamped to 10.
			float step = 360f / (topRight.X - topLeft.X);
			if (step > 10f)
			{
				step = 10f;
			}
			else if (step < 1f)
			{
				step = 1f;
			}
			float angle = startAngle + tilt;
			while (angle <= endAngle + tilt)
			{
				int key = (int)(angle % 360f);
				PointF topStart = (PointF)topPoints[key];
				PointF bottomStart = (PointF)bottomPoints[key];
				// The first band starts at the leftmost extremes rather than the table point. Its
				// increment is shortened to step - tilt % step so later bands land on multiples of
				// step. With tilt 7 and step 5 the first band runs 187..190.
				if (angle == startAngle + tilt)
				{
					topStart = topLeft;
					bottomStart = bottomLeft;
				}
				float increment = step;
				if (angle == startAngle + tilt)
				{
					increment = step - tilt % step;
				}
				int nextKey = (angle + increment > endAngle + tilt) ? ((endAngle + tilt) % 360) : ((int)((angle + increment) % 360f));
				PointF topEnd = (PointF)topPoints[nextKey];
				PointF bottomEnd = (PointF)bottomPoints[nextKey];
				// The band that reaches or passes the end angle is closed at the rightmost
				// extremes, so the side always spans the full silhouette.
				if (angle + increment >= endAngle + tilt)
				{
					topEnd = topRight;
					bottomEnd = bottomRight;
				}
				GraphicsPath band = new GraphicsPath();
				band.AddLine(topStart, topEnd);
				band.AddLine(topEnd, bottomEnd);
				band.AddLine(bottomEnd, bottomStart);
				band.AddLine(bottomStart, topStart);
				// The shade rises from the start of the sweep and then falls. When zte() is 180 or
				// less it goes from 0.7 to 1.0 over 100 degrees; 50 degrees in gives 0.7 + 0.5*0.3
				// = 0.85. Otherwise it goes from 0.4 to 1.0 over 120 degrees. An exact 1.0 is
				// nudged just below 1.
				if (owner.zte() <= 180)
				{
					if (angle - (startAngle + tilt) < 100f)
					{
						shade = 0.7f + (angle - (startAngle + tilt)) / 100f * 0.3f;
					}
					else
					{
						shade = 1f - (angle - (startAngle + tilt) - 100f) / 180f * 0.3f;
					}
				}
				else if (owner.zte() >= 180)
				{
					if (angle - (startAngle + tilt) < 120f)
					{
						shade = 0.4f + (angle - (startAngle + tilt)) / 120f * 0.6f;
					}
					else
					{
						shade = 1f - (angle - (startAngle + tilt) - 120f) / 180f * 0.6f;
					}
				}
				if (shade == 1f)
				{
					shade -= 0.011111111f;
				}
				// Each band is outlined with a pen made from its own brush before bxdv fills it,
				// so neighbouring bands meet without visible seams.
				Brush bandBrush = brushes.bxdw(band, shade, BrushWrapMode.Tile);
				LinePen bandPen = new LinePen(bandBrush);
				graphics.DrawLine(bandPen, topStart, bottomStart);
				graphics.DrawLine(bandPen, topEnd, bottomEnd);
				graphics.DrawLine(bandPen, bottomEnd, bottomStart);
				graphics.DrawLine(bandPen, topStart, topEnd);
				brushes.bxdv(band, shade);
				band.Dispose();
				bandPen.Dispose();
				bandBrush.Dispose();
				// Together these two additions advance the angle by the band's increment, which is
				// shorter only for the first band.
				angle += increment - step;
				angle += step;
			}
		}
		if (skipOutline != 0)
		{
			graphics.RestoreState(state);
			return;
		}
		GraphicsPath topCurve = new GraphicsPath();
		GraphicsPath bottomCurve = new GraphicsPath();
		// Both arrays are sized from topPoints.Count, and the loop reads keys 0..360, so both
		// tables need all 361 keys that BuildCylinder stores.
		PointF[] topArray = new PointF[topPoints.Count];
		PointF[] bottomArray = new PointF[topPoints.Count];
		DrawingUtils.ProcessPoints(topArray);
		DrawingUtils.ProcessPoints(bottomArray);
		for (int i = 0; i <= 360; i++)
		{
			topArray[i] = (PointF)topPoints[i];
			bottomArray[i] = (PointF)bottomPoints[i];
		}
		topCurve.AddCurve(topArray);
		bottomCurve.AddCurve(bottomArray);
		// A bgxg().aeqd() value strictly between 1 and 2 is set to 0.5 while the caps and edges
		// are drawn. It is restored at the end of the method.
		double savedWeight = element.GetFillFormat().bgxg().aeqd();
		if (savedWeight > 1.0 && savedWeight < 2.0)
		{
			element.GetFillFormat().bgxg().aeqd(0.5);
		}
		// The signs of zss() and height pick which ring is filled as the cap, at 0.8 or 0.4. The
		// opposite ring's curve is then drawn between the extreme keys through DrawCurveRange.
		// When zss() is zero, only the two straight lines across the extremes are drawn.
		if (owner.zss() > 0)
		{
			if (height < 0f)
			{
				brushes.bxdv(bottomCurve, 0.8f);
				element.GetFillFormat().aohy(bottomCurve);
				DrawCurveRange(graphics, element, topRightKey, topLeftKey, topPoints);
			}
			else if (height > 0f)
			{
				brushes.bxdv(topCurve, 0.8f);
				element.GetFillFormat().aohy(topCurve);
				DrawCurveRange(graphics, element, topRightKey, topLeftKey, bottomPoints);
			}
			else
			{
				brushes.bxdv(topCurve, 0.8f);
				element.GetFillFormat().aohy(topCurve);
			}
		}
		else if (owner.zss() < 0)
		{
			if (height < 0f)
			{
				brushes.bxdv(topCurve, 0.4f);
				element.GetFillFormat().aohy(topCurve);
				DrawCurveRange(graphics, element, topRightKey, topLeftKey, bottomPoints);
			}
			else if (height > 0f)
			{
				brushes.bxdv(bottomCurve, 0.4f);
				element.GetFillFormat().aohy(bottomCurve);
				DrawCurveRange(graphics, element, topRightKey, topLeftKey, topPoints);
			}
			else
			{
				brushes.bxdv(topCurve, 0.4f);
				element.GetFillFormat().aohy(topCurve);
			}
		}
		else
		{
			GraphicsPath flatOutline = new GraphicsPath();
			flatOutline.AddLine(topLeft.X, topLeft.Y, topRight.X, topRight.Y);
			flatOutline.AddLine(bottomLeft.X, bottomLeft.Y, bottomRight.X, bottomRight.Y);
			element.GetFillFormat().aohy(flatOutline);
			flatOutline.Dispose();
		}
		// The vertical silhouette lines from the left and right extremes are skipped for zero
		// height and for the two cone series kinds.
		if (height != 0f && series.aqfq() != SeriesKind2.ConeToMax && series.aqfq() != SeriesKind2.Cone)
		{
			GraphicsPath leftEdge = new GraphicsPath();
			leftEdge.AddLine(topLeft.X, topLeft.Y, bottomLeft.X, bottomLeft.Y);
			element.GetFillFormat().aohy(leftEdge);
			leftEdge.Dispose();
			GraphicsPath rightEdge = new GraphicsPath();
			rightEdge.AddLine(topRight.X, topRight.Y, bottomRight.X, bottomRight.Y);
			element.GetFillFormat().aohy(rightEdge);
			rightEdge.Dispose();
		}
		topCurve.Dispose();
		bottomCurve.Dispose();
		element.GetFillFormat().bgxg().aeqd(savedWeight);
		graphics.RestoreState(state);
	}

	/// <summary>
	/// Both extremes start as PointF.Empty and are replaced by any later point with a strictly
	/// larger or smaller X. When X values tie, the entry enumerated first wins, and Hashtable
	/// enumeration order is not specified.
	/// </summary>
	private static void FindHorizontalExtremes(Hashtable points, out PointF rightmost, out PointF leftmost, out int rightmostKey, out int leftmostKey)
	{
		rightmost = PointF.Empty;
		leftmost = PointF.Empty;
		rightmostKey = 0;
		leftmostKey = 0;
		IDictionaryEnumerator enumerator = points.GetEnumerator();
		while (enumerator.MoveNext())
		{
			PointF pointF = (PointF)enumerator.Value;
			if (rightmost == PointF.Empty || pointF.X > rightmost.X)
			{
				rightmost = pointF;
				rightmostKey = (int)enumerator.Key;
			}
			if (leftmost == PointF.Empty || pointF.X < leftmost.X)
			{
				leftmost = pointF;
				leftmostKey = (int)enumerator.Key;
			}
		}
	}

	/// <summary>
	/// Copies the list in order, or back to front when reverse is set: [a,b,c] gives [c,b,a]. Each
	/// item must be a boxed PointF or the cast throws.
	/// </summary>
	internal static PointF[] ToPointArray(ArrayList points, bool reverse)
	{
		PointF[] result = new PointF[points.Count];
		DrawingUtils.ProcessPoints(result);
		for (int i = 0; i < points.Count; i++)
		{
			if (reverse)
			{
				result[points.Count - 1 - i] = (PointF)points[i];
			}
			else
			{
				result[i] = (PointF)points[i];
			}
		}
		return result;
	}

	/// <summary>
	/// When startAngle exceeds endAngle, endAngle is raised by 360 so the range wraps through 0.
	/// For example, start 350 and end 10 become 350..370, which gives 21 points read from keys
	/// 350..359 and then 0..10 through i % 360.
	/// </summary>
	internal static void DrawCurveRange(RenderContext graphics, ChartElement3 element, int endAngle, int startAngle, Hashtable points)
	{
		if (startAngle > endAngle)
		{
			endAngle += 360;
		}
		PointF[] curve = new PointF[Math.Abs(endAngle - startAngle + 1)];
		DrawingUtils.ProcessPoints(curve);
		int index = 0;
		for (int i = startAngle; i <= endAngle; i++)
		{
			curve[index] = (PointF)points[i % 360];
			index++;
		}
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddCurve(curve);
		element.GetFillFormat().aohy(graphicsPath);
		graphicsPath.Dispose();
	}
}

/// <summary>
/// A group of WritableContent items whose constructors forward to ElementGroup. Empty is one shared
/// instance returned by the Create overloads for empty input.
/// </summary>
internal class PointSeries : ElementGroup
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly PointSeries Empty = new PointSeries();

	public PointSeries()
	{
	}

	public PointSeries(WritableContent item)
		: base(item)
	{
	}

	public PointSeries(params WritableContent[] items)
		: base(items, false)
	{
	}

	public PointSeries(Asn1Vector items)
		: base(items, false)
	{
	}

	public PointSeries(IReadOnlyCollection<WritableContent> items)
		: base(items, false)
	{
	}

	public PointSeries(Asn1Collection items)
		: base(items)
	{
	}

	public PointSeries(Chain items)
		: base(items)
	{
	}

	internal PointSeries(bool flag, WritableContent[] items)
		: base(flag, items)
	{
	}

	/// <summary>
	/// A collection with no items returns the shared Empty instead of a new object; the single-item
	/// overload always allocates.
	/// </summary>
	public static PointSeries Create(IReadOnlyCollection<WritableContent> items)
	{
		if (items.Count >= 1)
		{
			return new PointSeries(items);
		}
		return Empty;
	}

	public static PointSeries Create(WritableContent item)
	{
		return new PointSeries(item);
	}

	public static PointSeries Create(Asn1Vector items)
	{
		if (items.Count >= 1)
		{
			return new PointSeries(items);
		}
		return Empty;
	}

	/// <summary>
	/// Kind 3 keeps the base behaviour. Any other kind gets a CompositeRecord2 built over Items
	/// bound with 2 and the fixed bounds 0 and 17.
	/// </summary>
	internal override IAppendable CreateSegment(int kind)
	{
		if (3 == kind)
		{
			return base.CreateSegment(kind);
		}
		return new CompositeRecord2(0, 17, ArrayConverter.BindAll(2, Items));
	}

	/// <summary>
	/// Same split as CreateSegment, but the caller's first and second values replace the fixed
	/// bounds.
	/// </summary>
	internal override IAppendable CreateSegmentRange(int kind, int first, int second)
	{
		if (3 == kind)
		{
			return base.CreateSegmentRange(kind, first, second);
		}
		return new CompositeRecord2(first, second, ArrayConverter.BindAll(2, Items));
	}
}

internal abstract class CodeTable2
{
	protected CodeTable2()
	{
	}

	/// <summary>
	/// Codes 0-6 and 8 each map to their own string, and every other code maps to a shared
	/// fallback.
	/// </summary>
	public static string GetName(short code)
	{
		return code switch
		{
			0 => StringTable.xjd(-301365065), 
			1 => StringTable.xjd(-301792641), 
			2 => StringTable.xjd(-301382388), 
			3 => StringTable.xjd(-301792539), 
			4 => StringTable.xjd(-301382279), 
			5 => StringTable.xjd(-301792560), 
			6 => StringTable.xjd(-301792573), 
			8 => StringTable.xjd(-301652739), 
			_ => StringTable.xjd(-301438206), 
		};
	}

	/// <summary>
	/// Codes 1-6 map to sizes rising from 16 to 64. Every other code, including 0 and 8 which do
	/// have names, returns -1.
	/// </summary>
	public static int GetSize(short code)
	{
		return code switch
		{
			1 => 16, 
			2 => 20, 
			3 => 28, 
			4 => 32, 
			5 => 48, 
			6 => 64, 
			_ => -1, 
		};
	}

	/// <summary>
	/// The result is the name, a fixed separator, the decimal code and a fixed suffix, so unknown
	/// codes still show their number next to the fallback name.
	/// </summary>
	public static string GetDescription(short code)
	{
		return GetName(code) + StringTable.xjd(-301355190) + code.ToString() + StringTable.xjd(-301355198);
	}

	/// <summary>
	/// True only for codes 224 through 255 inclusive.
	/// </summary>
	public static bool IsExtendedCode(short code)
	{
		if (224 <= code)
		{
			return 255 >= code;
		}
		return false;
	}

	/// <summary>
	/// True for 1-6 and 8. Code 0 is excluded even though GetName gives it its own name.
	/// </summary>
	public static bool IsBasicCode(short code)
	{
		if ((code >= 1 && code <= 6) || code == 8)
		{
			return true;
		}
		return false;
	}
}

/// <summary>
/// Measures text with either primary or secondary font metrics, chosen by UsePrimaryMetrics and
/// loaded on first use. When isAbsoluteLength is false, GetAvailableLength is multiplied by
/// primaryScale before widths are compared, so primaryScale must be set first; while it is 0, the
/// scaled length is 0.
/// </summary>
internal abstract class TextFitter : MeasuredBase
{
	private readonly bool isAbsoluteLength;

	protected FontMetrics2 primaryMetrics;

	protected FontMetrics2 secondaryMetrics;

	protected double primaryScale;

	protected double secondaryScale;

	protected abstract void LoadSecondaryMetrics();

	protected abstract void LoadPrimaryMetrics();

	public abstract double GetAvailableLength();

	protected abstract bool UsePrimaryMetrics();

	internal TextFitter(bool absoluteLength)
	{
		isAbsoluteLength = absoluteLength;
	}

	protected void ComputePrimaryScale()
	{
		primaryScale = MeasureWidth(primaryMetrics);
	}

	protected void ComputeSecondaryScale()
	{
		secondaryScale = MeasureWidth(secondaryMetrics);
	}

	public double MeasureText(string text)
	{
		if (UsePrimaryMetrics())
		{
			if (primaryMetrics == null)
			{
				LoadPrimaryMetrics();
			}
			return primaryMetrics.azzh(text);
		}
		if (secondaryMetrics == null)
		{
			LoadSecondaryMetrics();
		}
		return secondaryMetrics.azzh(text);
	}

	/// <summary>
	/// Returns how many filler characters fit after the text, truncated toward zero. Available 100,
	/// text width 40 and filler width 7 give 60/7 = 8. A text wider than the space gives a negative
	/// count, and a filler width of 0 or less returns 0.
	/// </summary>
	public override int ComputeRemainingLength(string text, char filler)
	{
		FontMetrics2 metrics = GetActiveMetrics();
		double fillerWidth = metrics.azzh(filler);
		if (fillerWidth <= 0.0)
		{
			return 0;
		}
		double available = ((!isAbsoluteLength) ? (GetAvailableLength() * primaryScale) : GetAvailableLength());
		if (string.IsNullOrEmpty(text))
		{
			return (int)(available / fillerWidth);
		}
		return (int)((available - metrics.azzh(text)) / fillerWidth);
	}

	/// <summary>
	/// Same calculation as ComputeRemainingLength, with the filler measured as a whole string.
	/// </summary>
	public override int ComputeRepeatCount(string text, string filler)
	{
		FontMetrics2 metrics = GetActiveMetrics();
		double fillerWidth = metrics.azzh(filler);
		if (fillerWidth <= 0.0)
		{
			return 0;
		}
		double available = ((!isAbsoluteLength) ? (GetAvailableLength() * primaryScale) : GetAvailableLength());
		if (string.IsNullOrEmpty(text))
		{
			return (int)(available / fillerWidth);
		}
		return (int)((available - metrics.azzh(text)) / fillerWidth);
	}

	/// <summary>
	/// Null or empty text returns true. Otherwise the result is true only when the available length
	/// is strictly greater than the measured width of the text.
	/// </summary>
	public override bool IsOverLimit(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return true;
		}
		FontMetrics2 metrics = GetActiveMetrics();
		return (isAbsoluteLength ? GetAvailableLength() : (GetAvailableLength() * primaryScale)) > metrics.azzh(text);
	}

	public override int ClampToLimit(char[] chars)
	{
		return GetActiveMetrics().azzh(isAbsoluteLength ? GetAvailableLength() : (GetAvailableLength() * primaryScale), chars, false, false, 1.0);
	}

	/// <summary>
	/// On the primary path, empty text with non-absolute lengths returns the raw available length
	/// without scaling, and a scale of 0 or less returns 0. In the non-absolute case, division
	/// binds before subtraction: available 50, width 30 and scale 6 give 50 - 5 = 45. On the
	/// secondary path, non-absolute lengths are converted with primaryScale and then divided by
	/// secondaryScale. Available 10, primaryScale 7, width 20 and secondaryScale 5 give (70 - 20)/5
	/// = 10.
	/// </summary>
	protected override int CountFitsInternal(string text)
	{
		if (UsePrimaryMetrics())
		{
			if (string.IsNullOrEmpty(text) && !isAbsoluteLength)
			{
				return (int)GetAvailableLength();
			}
			if (primaryMetrics == null)
			{
				LoadPrimaryMetrics();
			}
			if (primaryScale <= 0.0)
			{
				return 0;
			}
			if (isAbsoluteLength)
			{
				return (int)(((!string.IsNullOrEmpty(text)) ? (GetAvailableLength() - primaryMetrics.azzh(text)) : GetAvailableLength()) / primaryScale);
			}
			return (int)(GetAvailableLength() - primaryMetrics.azzh(text) / primaryScale);
		}
		if (secondaryMetrics == null)
		{
			LoadSecondaryMetrics();
		}
		if (secondaryScale <= 0.0)
		{
			return 0;
		}
		if (isAbsoluteLength)
		{
			return (int)(((!string.IsNullOrEmpty(text)) ? (GetAvailableLength() - secondaryMetrics.azzh(text)) : GetAvailableLength()) / secondaryScale);
		}
		if (primaryMetrics == null)
		{
			LoadPrimaryMetrics();
		}
		if (string.IsNullOrEmpty(text))
		{
			return (int)(GetAvailableLength() * primaryScale / secondaryScale);
		}
		return (int)((GetAvailableLength() * primaryScale - secondaryMetrics.azzh(text)) / secondaryScale);
	}

	/// <summary>
	/// Loads the chosen metrics on first use. On the secondary path with non-absolute lengths it
	/// also loads the primary metrics, since those callers scale the available length by
	/// primaryScale.
	/// </summary>
	private FontMetrics2 GetActiveMetrics()
	{
		if (UsePrimaryMetrics())
		{
			if (primaryMetrics == null)
			{
				LoadPrimaryMetrics();
			}
			return primaryMetrics;
		}
		if (secondaryMetrics == null)
		{
			LoadSecondaryMetrics();
		}
		if (!isAbsoluteLength && primaryMetrics == null)
		{
			LoadPrimaryMetrics();
		}
		return secondaryMetrics;
	}
}
