/*
 * Holds caption text settings for a chart item and draws bubble charts. PlacePoints maps each
 * visible point of one series into the plot rectangle and positions its horizontal and vertical
 * error bars. It then has DrawBubble paint a circle sized against the largest bubble across all
 * bubble series (FindMaxBubbleSize) and against a marker size taken from the plot area.
 * DrawGridLines runs separately and widens auto-scaled axis ranges so edge bubbles fit, rebuilding
 * each axis's grid value list and writing the new limits back. Log-scaled axes have their limits
 * compared in log10 space and skip that widening step.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Caption state: title, subtitle and unit start empty, and the font name comes from the string
/// table.
/// </summary>
internal sealed class Item : RegisteredState
{
	internal string Title = string.Empty;

	internal string Subtitle = string.Empty;

	internal string Unit = string.Empty;

	internal string FontName = StringTable.Get(-301244120);

	internal Item() : base(ItemKind.Caption)
	{
	}

	internal override void CopyFrom(RegisteredState source)
	{
		// Copies the four strings only from a caption-kind state; a null source or any other kind
		// leaves this instance unchanged.
		if (source == null || source.State != ItemKind.Caption)
		{
			return;
		}
		Item item = (Item)source;
		this.Title = item.Title;
		this.Subtitle = item.Subtitle;
		this.Unit = item.Unit;
		this.FontName = item.FontName;
	}
}

internal struct BubblePainter
{
	/// <summary>
	/// Clips drawing to bounds and restores the graphics state at the end. Only the first
	/// pointCount points are considered, and a point is skipped when it is null, blank, invalid or
	/// outside the axis limits on either axis. Each bubble actually drawn adds an entry of series
	/// index, point index, centre and X axis to the result and records its diameter on the point.
	/// </summary>
	internal static ArrayList PlacePoints(RenderContext context, ChartSeries series, Rectangle bounds, float baseY, double baseValue, int pointCount)
	{
		GraphicsState state = context.Save();
		context.Bounds();
		context.SetClip(bounds);
		ChartContext2 owner = series.GetOwner();
		SheetComponentSet xAxis;
		SheetComponentSet yAxis;
		// Secondary-group series use one pair of axes, all other series the other pair.
		if (series.GetAxisGroup() == AxisGroup.Secondary)
		{
			xAxis = owner.GetButtonA();
			yAxis = owner.GetSlider();
		}
		else
		{
			xAxis = owner.GetButtonB();
			yAxis = owner.GetTrackB();
		}
		SeriesCollection2 seriesCollection = owner.GetMeter();
		// With a logarithmic axis, the limits and the base value are moved to log10 space before
		// scaling.
		double yMin = yAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(yAxis.GetMin()) : yAxis.GetMin();
		double yMax = yAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(yAxis.GetMax()) : yAxis.GetMax();
		baseValue = (yAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(baseValue) : baseValue);
		double xMin = xAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(xAxis.GetMin()) : xAxis.GetMin();
		double xMax = xAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(xAxis.GetMax()) : xAxis.GetMax();
		ArrayList result = new ArrayList();
		// Pixels per axis unit across the width; for example, width 200 over a 0..10 range gives
		// 20.
		double xScale = bounds.Width / (xMax - xMin);
		double maxBubbleSize = BubblePainter.FindMaxBubbleSize(seriesCollection);
		int seriesIndex = series.GetIndex();
		EntryCollection9 points = series.GetAxisSetting();
		for (int i = 0; i < pointCount; i++)
		{
			ChartBuilder point = points.ItemAt(i);
			if (point != null && !point.IsBlank())
			{
				if (!point.IsInvalid() && !(point.GetYValue() > yMax) && !(point.GetYValue() < yMin) && !(point.GetXValue() > xMax) && !(point.GetXValue() < xMin))
				{
					// Offset from the left edge, or from the right edge on a reversed axis: with
					// bounds X 10 and width 200, an X value of 2 on 0..10 lands at 50, or at 170
					// when reversed.
					double x = (float)xScale * (point.GetXValue() - xMin);
					if (xAxis.IsReversed())
					{
						x = bounds.X + bounds.Width - x;
					}
					else
					{
						x = bounds.X + x;
					}
					double y = baseY;
					// Signed pixel distance from the base line: a value of 60 with base 0 on a
					// 0..100 axis and height 300 gives 180. It is subtracted, since screen Y grows
					// downward, unless the Y axis is reversed.
					double height = (point.GetYValue() - baseValue) / (yMax - yMin) * bounds.Height;
					// The secondary line acts as the horizontal error bars, placed at the point's
					// screen position. Fixed uses the same amount both ways, Percentage takes that
					// percent of the X value, and Custom reads the i-th plus and minus values,
					// using 0 when a list is too short. Amounts become pixels with the same width
					// scale as the point.
					DataLabel4 xErrorBars = series.GetSecondaryLine();
					PointF position = new PointF((float)x, baseY);
					double plus = 0.0;
					double minus = 0.0;
					float plusLength = 0f;
					float minusLength = 0f;
					if (!yAxis.IsReversed())
					{
						position.Y -= (float)height;
					}
					else
					{
						position.Y += (float)height;
					}
					if (xErrorBars != null)
					{
						switch (xErrorBars.GetValueMode())
						{
						case LabelValueMode.Fixed:
							plus = xErrorBars.GetAmount();
							minus = plus;
							break;
						case LabelValueMode.Percentage:
							plus = xErrorBars.GetAmount() * point.GetXValue() / 100.0;
							minus = plus;
							break;
						case LabelValueMode.Custom:
							plus = xErrorBars.GetPlusValues().Count > i ? xErrorBars.ToDouble(xErrorBars.GetPlusValues()[i]) : 0.0;
							minus = xErrorBars.GetMinusValues().Count > i ? xErrorBars.ToDouble(xErrorBars.GetMinusValues()[i]) : 0.0;
							break;
						}
						plusLength = (float)(plus / (xMax - xMin) * bounds.Width);
						minusLength = (float)(minus / (xMax - xMin) * bounds.Width);
						xErrorBars.Place(position, plusLength, minusLength);
					}
					// The primary line acts as the vertical error bars, computed the same way from
					// the Y value and scaled by plot height.
					DataLabel4 yErrorBars = series.GetPrimaryLine();
					plus = 0.0;
					minus = 0.0;
					plusLength = 0f;
					minusLength = 0f;
					if (yErrorBars != null)
					{
						switch (yErrorBars.GetValueMode())
						{
						case LabelValueMode.Fixed:
							plus = yErrorBars.GetAmount();
							minus = plus;
							break;
						case LabelValueMode.Percentage:
							plus = yErrorBars.GetAmount() * point.GetYValue() / 100.0;
							minus = plus;
							break;
						case LabelValueMode.Custom:
							plus = yErrorBars.GetPlusValues().Count > i ? yErrorBars.ToDouble(yErrorBars.GetPlusValues()[i]) : 0.0;
							minus = yErrorBars.GetMinusValues().Count > i ? yErrorBars.ToDouble(yErrorBars.GetMinusValues()[i]) : 0.0;
							break;
						}
						plusLength = (float)plus / (float)(yMax - yMin) * bounds.Height;
						minusLength = (float)minus / (float)(yMax - yMin) * bounds.Height;
						yErrorBars.Place(position, plusLength, minusLength);
					}
					// Same vertical offset as position, now applied to the bubble centre.
					if (!yAxis.IsReversed())
					{
						y -= height;
					}
					else
					{
						y += height;
					}
					PointF center = new PointF((float)x, (float)y);
					float width = 0f;
					// A point is listed only when DrawBubble actually drew it.
					if (BubblePainter.DrawBubble(context, center, series, point, maxBubbleSize, (int)BubblePainter.DefaultMarkerSize(bounds), ref width))
					{
						object[] entry = new object[]
						{
							seriesIndex,
							i,
							center,
							xAxis
						};
						point.BubbleWidth = width;
						result.Add(entry);
					}
				}
			}
		}
		context.RestoreState(state);
		return result;
	}

	/// <summary>
	/// Returns false without drawing for a zero size, or for a negative size unless negative
	/// bubbles are shown (then the absolute value is used). In Area mode, radius = markerSize *
	/// sqrt(size / maxBubbleSize); otherwise radius = markerSize * size / maxBubbleSize. With
	/// markerSize 30, max 100 and size 25 that gives 15 and 7.5. A series scale of 150 percent then
	/// makes them 22.5 and 11.25. The width written back is the diameter.
	/// </summary>
	private static bool DrawBubble(RenderContext context, PointF center, ChartSeries series, ChartBuilder point, double maxBubbleSize, int markerSize, ref float width)
	{
		double size = point.GetBubbleSize();
		float scale = series.GetBubbleScale() / 100f;
		BubbleSizeCode sizeRepresents = series.GetSizeRepresents();
		bool showNegative = series.IsNegativeBubbleShown();
		if (size == 0.0)
		{
			return false;
		}
		if (showNegative)
		{
			size = Math.Abs(size);
		}
		else if (size < 0.0)
		{
			return false;
		}
		double ratio;
		double radius;
		if (sizeRepresents == BubbleSizeCode.Area)
		{
			ratio = Math.PI * Math.Pow((double)markerSize, 2.0) / maxBubbleSize;
			radius = Math.Sqrt(size * ratio / Math.PI);
		}
		else
		{
			ratio = 2 * markerSize / maxBubbleSize;
			radius = size * ratio / 2.0;
		}
		radius *= scale;
		RectangleF rect = new RectangleF(center.X - (float)radius, center.Y - (float)radius, 2f * (float)radius, 2f * (float)radius);
		// Stores the centre in the position fields and the radius in both size fields, not the
		// drawn rectangle.
		point.SetBounds(new RectangleF(center.X, center.Y, (float)radius, (float)radius));
		// A shown negative bubble gets a white fill instead of the formatted fill; the outline is
		// drawn for every bubble that reaches this point.
		if (point.GetFormat().GetFillKind() != FillKind.None)
		{
			if (point.GetBubbleSize() > 0.0)
			{
				using (Brush brush = BrushFactory.CreateBrush(point.GetFormat(), rect))
				{
					context.FillEllipse(brush, rect);
				}
			}
			else
			{
				using (Brush whiteBrush = new SolidBrush(Color.White))
				{
					context.FillEllipse(whiteBrush, rect);
				}
			}
		}
		using (LinePen pen = LineDrawer.CreatePen((LineStyle)point.GetLayout()))
		{
			context.DrawEllipse(pen, rect);
		}
		width = rect.Width;
		return true;
	}

	/// <summary>
	/// Scans every point of every bubble or 3D bubble series, not just the series being drawn, so
	/// bubble sizes stay comparable across series. Absolute values count only where a series shows
	/// negative bubbles. The maximum starts at 0, so it stays 0 when no counted size exceeds 0.
	/// </summary>
	private static double FindMaxBubbleSize(SeriesCollection2 seriesCollection)
	{
		double max = 0.0;
		for (int i = 0; i < seriesCollection.Count; i++)
		{
			ChartSeries series = seriesCollection.SeriesAt(i);
			bool showNegative = series.IsNegativeBubbleShown();
			if (series.GetChartType() == ChartType2.Bubble || series.GetChartType() == ChartType2.Bubble3D)
			{
				EntryCollection9 points = series.GetAxisSetting();
				for (int j = 0; j < points.Count; j++)
				{
					ChartBuilder point = points.ItemAt(j);
					if (point != null && !point.IsBlank())
					{
						double size = point.GetBubbleSize();
						if (showNegative)
						{
							size = Math.Abs(size);
						}
						if (max < size)
						{
							max = size;
						}
					}
				}
			}
		}
		return max;
	}

	internal static float DefaultMarkerSize(Rectangle r)
	{
		return BubblePainter.MarkerSize(new RectangleF((float)r.X, (float)r.Y, (float)r.Width, (float)r.Height));
	}

	internal static float MarkerSize(RectangleF rect)
	{
		// One eighth of the shorter side: a 400 by 240 rectangle gives 30.
		return ((rect.Width > rect.Height) ? rect.Height : rect.Width) / 8f;
	}

	/// <summary>
	/// Reads and adjusts only the axes returned by GetButtonA and GetSlider, taking the owner and
	/// bubble scale from the first series. Each auto flag allows the matching limit or unit to
	/// change. The data extent, padded by the marker size in axis units, is compared with the
	/// limits, and a changed axis has its labels measured again.
	/// </summary>
	internal static void DrawGridLines(RenderContext context, SeriesCollection2 seriesCollection, Rectangle bounds, int pointCount, bool autoMajorX, bool autoMinorX, bool autoMaxX, bool autoMinX, bool autoMajorY, bool autoMinorY, bool autoMaxY, bool autoMinY)
	{
		ChartContext2 owner = seriesCollection.SeriesAt(0).GetOwner();
		SheetComponentSet xAxis = owner.GetButtonA();
		SheetComponentSet yAxis = owner.GetSlider();
		double yMin = yAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(yAxis.GetMin()) : yAxis.GetMin();
		double yMax = yAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(yAxis.GetMax()) : yAxis.GetMax();
		double yMajor = yAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(yAxis.GetMajorUnit()) : yAxis.GetMajorUnit();
		double xMin = xAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(xAxis.GetMin()) : xAxis.GetMin();
		double xMax = xAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(xAxis.GetMax()) : xAxis.GetMax();
		double xMajor = xAxis.IsLogarithmic() ? DrawingUtils.Log10Safe(xAxis.GetMajorUnit()) : xAxis.GetMajorUnit();
		// Seeded with the axis midpoint, so the extent is a single central value when no point
		// qualifies.
		double maxX = (xMax + xMin) / 2.0;
		double minX = maxX;
		double maxY = (yMax + yMin) / 2.0;
		double minY = maxY;
		BubblePainter.GetDataRange(seriesCollection, pointCount, ref maxX, ref minX, ref maxY, ref minY);
		double markerSize = BubblePainter.DefaultMarkerSize(bounds);
		float scale = seriesCollection.SeriesAt(0).GetBubbleScale() / 100f;
		markerSize *= scale;
		// Marker size in axis units: a marker of 30 on a 0..100 axis that is 300 pixels tall gives
		// a Y margin of 10.
		double xMargin = markerSize * (xMax - xMin) / bounds.Width;
		double yMargin = markerSize * (yMax - yMin) / bounds.Height;
		if (!yAxis.IsLogarithmic())
		{
			// The axis's own grid value list, edited in place. The code treats index 0 as the top
			// value and the last index as the bottom, which is why a new minimum is appended and a
			// new maximum inserted at 0.
			ArrayList yValues = yAxis.CustomGridValues;
			bool changed = false;
			// Each end the padded data reaches is pushed out by one major unit. The margin is then
			// recomputed, because it depends on the range.
			if (autoMinY && minY - yMargin <= yMin)
			{
				yMin = DrawingUtils.SubtractWithPrecision(yMin, yMajor);
				yValues.Add(yMin);
				yMargin = markerSize * (yMax - yMin) / bounds.Height;
				changed = true;
			}
			if (autoMaxY && maxY + yMargin >= yMax)
			{
				yMax = DrawingUtils.AddWithPrecision(yMax, yMajor);
				yValues.Insert(0, yMax);
				yMargin = markerSize * (yMax - yMin) / bounds.Height;
				changed = true;
			}
			// With more than 11 grid values and less than 0.35 of a major unit between the padded
			// data and an outer grid value, the major unit is doubled and the list is rebuilt from
			// its old end values.
			if (autoMajorY && yAxis.CustomGridValues.Count > 11)
			{
				double minGap = yMajor * 0.35;
				if (minY - yMargin - (double)yValues[yValues.Count - 1] < minGap || (double)yValues[0] - (maxY + yMargin) < minGap)
				{
					changed = true;
					yMajor *= 2.0;
					double first = (double)yValues[0];
					double last = (double)yValues[yValues.Count - 1];
					double step = yMajor;
					int digits = DrawingUtils.GetSignificantDigits(step);
					yValues.Clear();
					int direction = BubblePainter.GetFillDirection(autoMaxY, autoMinY, first, last);
					// Steps down from the top and stops once a value is at least one step below
					// the bottom: first 10, last 0 and step 4 add 10, 6, 2, -2.
					if (direction == 1)
					{
						for (double value = first; value > last || DrawingUtils.SubtractWithPrecision(last, value) < step; value -= step)
						{
							value = DrawingUtils.RoundToPrecision(value, digits);
							yValues.Add(value);
						}
					}
					else if (direction == 2)
					{
						// Steps up from the bottom in the same way, then reverses, so index 0
						// again holds the largest value.
						for (double value = last; value <= first || DrawingUtils.SubtractWithPrecision(value, first) < step; value += step)
						{
							value = DrawingUtils.RoundToPrecision(value, digits);
							yValues.Add(value);
						}
						yValues.Reverse();
					}
					else
					{
						// Builds both halves starting from zero, upward to first and then downward
						// to last, so zero lands on a grid value.
						double value = 0.0;
						for (; value <= first || DrawingUtils.SubtractWithPrecision(value, first) < step; value += step)
						{
							value = DrawingUtils.RoundToPrecision(value, digits);
							yValues.Add(value);
						}
						yValues.Reverse();
						value = 0.0;
						for (; value > last || DrawingUtils.SubtractWithPrecision(last, value) < step; value -= step)
						{
							value = DrawingUtils.RoundToPrecision(value, digits);
							yValues.Add(value);
						}
					}
				}
			}
			// Limits are written back only when at least two grid values remain, and the minor
			// unit becomes a fifth of the major. Labels are re-measured whenever anything changed.
			if (changed)
			{
				if (yValues.Count >= 2)
				{
					if (autoMaxY)
					{
						yAxis.SetMax((double)yValues[0]);
					}
					if (autoMinY)
					{
						yAxis.SetMin((double)yValues[yValues.Count - 1]);
					}
					if (autoMajorY)
					{
						yAxis.SetMajorUnit(yMajor);
					}
					if (autoMinorY)
					{
						yAxis.SetMinorUnit(yMajor / 5.0);
					}
				}
				AxisRenderer.MeasureLabels(context, yAxis, seriesCollection.SeriesAt(0), false);
			}
		}
		// The X axis repeats the Y steps and adds a second extension test.
		if (!xAxis.IsLogarithmic())
		{
			ArrayList xValues = xAxis.CustomGridValues;
			bool changed = false;
			if (autoMinX && minX - xMargin <= xMin)
			{
				xMin = DrawingUtils.SubtractWithPrecision(xMin, xMajor);
				xValues.Add(xMin);
				xMargin = markerSize * (xMax - xMin) / bounds.Width;
				changed = true;
			}
			if (autoMaxX && maxX + xMargin >= xMax)
			{
				xMax = DrawingUtils.AddWithPrecision(xMax, xMajor);
				xValues.Insert(0, xMax);
				xMargin = markerSize * (xMax - xMin) / bounds.Width;
				changed = true;
			}
			if (autoMinX)
			{
				int digits = DrawingUtils.GetSignificantDigits(xMajor);
				// Adds one more major unit below when the padded data span exceeds
				// 0.9523809523809523 of the distance from the padded maximum down to xMin; the
				// next block applies the same test at the top.
				if ((minX - xMargin - (maxX + xMargin)) / (xMin - (maxX + xMargin)) > 0.9523809523809523)
				{
					double newMin = DrawingUtils.RoundToPrecision(xMin - xMajor, digits);
					xValues.Add(newMin);
					xMin = newMin;
					xMargin = markerSize * (xMax - xMin) / bounds.Width;
					changed = true;
				}
			}
			if (autoMaxX)
			{
				int digits = DrawingUtils.GetSignificantDigits(xMajor);
				if ((maxX + xMargin - (minX - xMargin)) / (xMax - (minX - xMargin)) > 0.9523809523809523)
				{
					double newMax = DrawingUtils.RoundToPrecision(xMax + xMajor, digits);
					xValues.Insert(0, newMax);
					xMax = newMax;
					xMargin = markerSize * (xMax - xMin) / bounds.Width;
					changed = true;
				}
			}
			// Unlike the Y axis, there is no gap test: more than 11 values alone doubles the unit
			// and rebuilds the list.
			if (autoMajorX && xValues.Count > 11)
			{
				changed = true;
				xMajor *= 2.0;
				double first = (double)xValues[0];
				double last = (double)xValues[xValues.Count - 1];
				double step = xMajor;
				int digits = DrawingUtils.GetSignificantDigits(step);
				xValues.Clear();
				int direction = BubblePainter.GetFillDirection(autoMaxX, autoMinX, first, last);
				if (direction == 1)
				{
					for (double value = first; value > last || DrawingUtils.SubtractWithPrecision(last, value) < step; value -= step)
					{
						value = DrawingUtils.RoundToPrecision(value, digits);
						xValues.Add(value);
					}
				}
				else if (direction == 2)
				{
					for (double value = last; value <= first || DrawingUtils.SubtractWithPrecision(value, first) < step; value += step)
					{
						value = DrawingUtils.RoundToPrecision(value, digits);
						xValues.Add(value);
					}
					xValues.Reverse();
				}
				else
				{
					double value = 0.0;
					for (; value <= first || DrawingUtils.SubtractWithPrecision(value, first) < step; value += step)
					{
						value = DrawingUtils.RoundToPrecision(value, digits);
						xValues.Add(value);
					}
					xValues.Reverse();
					value = 0.0;
					for (; value > last || DrawingUtils.SubtractWithPrecision(last, value) < step; value -= step)
					{
						value = DrawingUtils.RoundToPrecision(value, digits);
						xValues.Add(value);
					}
				}
			}
			if (changed)
			{
				if (xValues.Count >= 2)
				{
					if (autoMaxX)
					{
						xAxis.SetMax((double)xValues[0]);
					}
					if (autoMinX)
					{
						xAxis.SetMin((double)xValues[xValues.Count - 1]);
					}
					if (autoMajorX)
					{
						xAxis.SetMajorUnit(xMajor);
					}
					if (autoMinorX)
					{
						xAxis.SetMinorUnit(xMajor / 5.0);
					}
				}
				AxisRenderer.MeasureLabels(context, xAxis, bounds, pointCount, false, seriesCollection.SeriesAt(0));
			}
		}
	}

	/// <summary>
	/// Both limits automatic gives 3, or 2 when the top value is 0, or 1 when the bottom is 0; the
	/// bottom check wins if both are 0. Only the minimum automatic gives 1. Every other combination
	/// gives 2.
	/// </summary>
	private static int GetFillDirection(bool autoMax, bool autoMin, double first, double last)
	{
		int direction = 2;
		if (autoMax && autoMin)
		{
			direction = 3;
			if (first == 0.0)
			{
				direction = 2;
			}
			if (last == 0.0)
			{
				direction = 1;
			}
		}
		else if (!autoMax && autoMin)
		{
			direction = 1;
		}
		else
		{
			direction = 2;
		}
		return direction;
	}

	/// <summary>
	/// Covers the first pointCount points of every series: the X extent comes from non-invalid
	/// points and the Y extent from non-blank points. The first qualifying point replaces the
	/// seeded values, so the seed survives only when none qualifies.
	/// </summary>
	private static void GetDataRange(SeriesCollection2 seriesCollection, int pointCount, ref double maxX, ref double minX, ref double maxY, ref double minY)
	{
		bool hasX = false;
		bool hasY = false;
		for (int i = 0; i < seriesCollection.Count; i++)
		{
			EntryCollection9 points = seriesCollection.SeriesAt(i).GetAxisSetting();
			for (int j = 0; j < pointCount; j++)
			{
				ChartBuilder point = points.ItemAt(j);
				if (point != null && !point.IsInvalid())
				{
					if (!hasX)
					{
						maxX = point.GetXValue();
						minX = maxX;
						hasX = true;
					}
					else
					{
						if (point.GetXValue() > maxX)
						{
							maxX = point.GetXValue();
						}
						if (point.GetXValue() < minX)
						{
							minX = point.GetXValue();
						}
					}
				}
				if (point != null && !point.IsBlank())
				{
					if (!hasY)
					{
						maxY = point.GetYValue();
						minY = maxY;
						hasY = true;
					}
					else
					{
						if (point.GetYValue() > maxY)
						{
							maxY = point.GetYValue();
						}
						if (point.GetYValue() < minY)
						{
							minY = point.GetYValue();
						}
					}
				}
			}
		}
	}
}
