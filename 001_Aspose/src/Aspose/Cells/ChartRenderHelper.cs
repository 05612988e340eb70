/*
 * Lays out and draws bubble-chart points and adjusts the bubble chart's axes so that bubbles fit.
 * LayoutPoints maps each point's category value (GetAngle) and value (GetMargin) to pixels within
 * the bounds, then draws X and Y error bars. Unless showAll is set, it also draws the bubble
 * through DrawBubble and returns one entry per placed point. Bubble radii are scaled against the
 * largest bubble size across all bubble series (GetMaxBubbleSize), and against a pixel size from
 * BubbleScale. LayoutAxisTicks uses the same BubbleScale margin to widen auto axis bounds and thin
 * the ticks, then re-measures the axes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells;

internal struct ChartRenderHelper
{
	/// <summary>
	/// Graphics state is saved at the start and restored before returning, so the smoothing and
	/// clip set here do not leak to the caller. Each result entry is object[] { series index, point
	/// index, final location, category axis }. The location may have been pushed down by
	/// DrawBubble.
	/// </summary>
	internal static ArrayList LayoutPoints(RenderContext renderer, ChartSeriesNode series, Rectangle bounds, float baseline, double crossValue, int pointCount, bool showAll)
	{
		GraphicsState state = renderer.Save();
		renderer.Bounds();
		renderer.ApplySmoothing(SmoothingMode.AntiAlias, true);
		renderer.SetClip(bounds);
		ChartTitle title = series.GetHost();
		// Axis group dws uses the primary/title axes; any other group uses the secondary/value
		// axes.
		ChartAxisScale categoryAxis = ((series.aqgv() != AxisGroup.dws) ? title.GetSecondaryAxis() : title.GetPrimaryAxis());
		ChartAxisScale valueAxis = ((series.aqgv() != AxisGroup.dws) ? title.GetValueAxis() : title.GetTitleAxis());
		FormatConditionList conditions = title.GetCanvas();
		// When bskp() is true, the axis bounds and the cross value are passed through bsjt, so all
		// later pixel arithmetic happens in that transformed space.
		double valueMin = (valueAxis.bskp() ? valueAxis.bsjt(valueAxis.bsla()) : valueAxis.bsla());
		double valueMax = (valueAxis.bskp() ? valueAxis.bsjt(valueAxis.bskw()) : valueAxis.bskw());
		crossValue = (valueAxis.bskp() ? valueAxis.bsjt(crossValue) : crossValue);
		double categoryMin = (categoryAxis.bskp() ? categoryAxis.bsjt(categoryAxis.bsla()) : categoryAxis.bsla());
		double categoryMax = (categoryAxis.bskp() ? categoryAxis.bsjt(categoryAxis.bskw()) : categoryAxis.bskw());
		if (!categoryAxis.bskp())
		{
			categoryAxis.bsku();
		}
		else
		{
			categoryAxis.bsjt(categoryAxis.bsku());
		}
		ArrayList result = new ArrayList();
		// Pixels per category unit. For example, width 400 with category range 0..10 gives 40, so
		// a point at 2.5 lands 100 px right of bounds.X, or 100 px left of the right edge when
		// bskq() is true.
		double categoryScale = (double)bounds.Width / (categoryMax - categoryMin);
		double maxBubbleSize = GetMaxBubbleSize(conditions, valueMin, valueMax, categoryMin, categoryMax);
		int seriesIndex = series.GetIndex();
		DataPointCollection points = series.GetSeriesCollection();
		for (int i = 0; i < pointCount; i++)
		{
			ChartElement3 element = points.opb(i);
			// Null and locked points are skipped. Points whose GetVisible() is true are also
			// skipped, unless showAll is set.
			if (element == null || element.GetLocked() || (element.GetVisible() && !showAll))
			{
				continue;
			}
			double x = (float)categoryScale * (element.GetAngle() - categoryMin);
			x = ((!categoryAxis.bskq()) ? ((double)bounds.X + x) : ((double)bounds.X + (double)bounds.Width - x));
			double y = baseline;
			double value = element.GetMargin();
			// Distance from the cross value in pixels. For example, value 30, cross 0, range
			// 0..100 and height 200 give 60 px, applied upward unless the value axis is reversed
			// (bskq).
			double offset = (value - crossValue) / (valueMax - valueMin) * (double)bounds.Height;
			DataLabel xErrorBars = series.GetLineFormat();
			PointF anchor = new PointF((float)x, baseline);
			double minusValue = 0.0;
			double plusValue = 0.0;
			float minusLength = 0f;
			float plusLength = 0f;
			if (xErrorBars != null)
			{
				// X error amounts: dcs uses a fixed vgb() for both sides. dcr takes vgb() percent
				// of the point's category value. dct reads per-point lists, using 0 where a list
				// has no entry for index i. Any other mode leaves both amounts at 0.
				switch (xErrorBars.vgf())
				{
				case LabelValueMode.dcs:
					minusValue = xErrorBars.vgb();
					plusValue = minusValue;
					break;
				case LabelValueMode.dcr:
					minusValue = xErrorBars.vgb() * element.GetAngle() / 100.0;
					plusValue = minusValue;
					break;
				case LabelValueMode.dct:
					minusValue = ((xErrorBars.vgd().Count <= i) ? 0.0 : xErrorBars.vfx(xErrorBars.vgd()[i]));
					plusValue = ((xErrorBars.vge().Count <= i) ? 0.0 : xErrorBars.vfx(xErrorBars.vge()[i]));
					break;
				}
				// Error amounts are converted with the same horizontal scale used for x.
				minusLength = (float)(minusValue / (categoryMax - categoryMin) * (double)bounds.Width);
				plusLength = (float)(plusValue / (categoryMax - categoryMin) * (double)bounds.Width);
			}
			if (!valueAxis.bskq())
			{
				anchor.Y -= (float)offset;
			}
			else
			{
				anchor.Y += (float)offset;
			}
			xErrorBars?.vfx(anchor, minusLength, plusLength);
			DataLabel yErrorBars = series.GetFillFormat();
			minusValue = 0.0;
			plusValue = 0.0;
			minusLength = 0f;
			plusLength = 0f;
			// Y error bars are computed only when they have an alignment other than None, and
			// either the point's GetEnabled() is false or showAll is set.
			if (yErrorBars != null && yErrorBars.vgc() != Alignment.None && (!element.GetEnabled() || showAll))
			{
				ErrorBarDrawer.ComputeValueRange(valueAxis, yErrorBars, value, i, series.GetSeriesCollection(), pointCount, ref minusValue, ref plusValue);
				if (!valueAxis.bskp())
				{
					minusLength = (float)minusValue / (float)(valueMax - valueMin) * (float)bounds.Height;
					plusLength = (float)plusValue / (float)(valueMax - valueMin) * (float)bounds.Height;
				}
				else
				{
					// In the bskp() case, the computed range holds endpoint values, so each length
					// is taken as the pixel distance between the endpoint and the point's own
					// scaled value.
					float scaledValue = (float)value / (float)(valueMax - valueMin) * (float)bounds.Height;
					minusLength = scaledValue - (float)minusValue / (float)(valueMax - valueMin) * (float)bounds.Height;
					plusLength = (float)plusValue / (float)(valueMax - valueMin) * (float)bounds.Height - scaledValue;
				}
			}
			yErrorBars?.vfx(anchor, minusLength, plusLength);
			// In showAll mode only error bars are drawn. No bubble is drawn and nothing is added
			// to the result.
			if (showAll)
			{
				continue;
			}
			if (!valueAxis.bskq())
			{
				y -= offset;
			}
			else
			{
				y += offset;
			}
			float bubbleWidth;
			PointF location = new PointF((float)x, (float)y);
			bubbleWidth = 0f;
			bool drawn = false;
			// Only points inside both axis ranges get a bubble. Others still produce an entry when
			// IsActiveFlag() is true, with bubbleWidth 0.
			if (element.GetMargin() <= valueMax && element.GetMargin() >= valueMin && element.GetAngle() <= categoryMax && element.GetAngle() >= categoryMin)
			{
				drawn = DrawBubble(renderer, series, element, maxBubbleSize, (int)BubbleScale(bounds.Size), bounds, ref location, ref bubbleWidth);
			}
			if (drawn || title.IsActiveFlag())
			{
				object[] entry = new object[4] { seriesIndex, i, location, categoryAxis };
				element.Scale = bubbleWidth;
				result.Add(entry);
			}
		}
		renderer.RestoreState(state);
		return result;
	}

	/// <summary>
	/// Returns false, drawing nothing, for a zero size, or for a negative size unless aqgo() allows
	/// absolute values. In area mode (dmk), radius = scaleSize·√(size/maxBubbleSize), so the
	/// largest bubble gets radius scaleSize. In the other mode the radius is linear:
	/// size·scaleSize/maxBubbleSize. For example, with scaleSize 50, max 100 and size 25, area mode
	/// gives 25 and linear mode 12.5, both then times aqgn()/100.
	/// </summary>
	private static bool DrawBubble(RenderContext renderer, ChartSeriesNode series, ChartElement3 element, double maxBubbleSize, int scaleSize, Rectangle bounds, ref PointF position, ref float bubbleWidth)
	{
		double size = element.GetSkew();
		if (size == 0.0)
		{
			return false;
		}
		if (series.aqgo())
		{
			size = Math.Abs(size);
		}
		else if (size < 0.0)
		{
			return false;
		}
		double ratio = 0.0;
		double radius;
		if (series.aqgp() == BubbleSizeCode.dmk)
		{
			ratio = Math.PI * Math.Pow(scaleSize, 2.0) / maxBubbleSize;
			radius = Math.Sqrt(size * ratio / Math.PI);
		}
		else
		{
			ratio = 2.0 * (double)scaleSize / maxBubbleSize;
			radius = size * ratio / 2.0;
		}
		float scale = series.aqgn() / 100f;
		radius *= scale;
		// A bubble whose top would rise above the bounds is moved down until its top edge touches
		// bounds.Y. The caller receives this new position through the ref parameter.
		float gap = position.Y - (float)bounds.Y;
		if (gap < radius)
		{
			position.Y += (float)(radius - gap);
		}
		RectangleF rect = new RectangleF(position.X - (float)radius, position.Y - (float)radius, (float)DrawingUtils.CeilingToInt((double)(2f * (float)radius)), (float)DrawingUtils.CeilingToInt((double)(2f * (float)radius)));
		// The element stores the center and the radius, not the drawn rectangle.
		element.SetBounds(new RectangleF(position.X, position.Y, (float)radius, (float)radius));
		using GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddEllipse(rect);
		if (element.GetLineFormat().acpu() != ChartLayoutOption.str)
		{
			// Negative sizes under line option stv or stw are filled white instead of drawn with
			// the line format. The fill format is applied to the path in every case.
			if (element.GetSkew() < 0.0 && (element.GetLineFormat().acpu() == ChartLayoutOption.stv || element.GetLineFormat().acpu() == ChartLayoutOption.stw))
			{
				using (SolidBrush whiteBrush = new SolidBrush(Color.White))
				{
					renderer.FillEllipse(whiteBrush, rect);
				}
			}
			else
			{
				element.GetLineFormat().bxdv(graphicsPath);
			}
		}
		element.GetFillFormat().aohy(graphicsPath);
		bubbleWidth = rect.Width;
		return true;
	}

	/// <summary>
	/// Takes the largest size over unlocked points of series with chart type dle or dlf, using
	/// absolute values where aqgo() is set. It returns 0 when no such point exists. The range
	/// arguments are not read.
	/// </summary>
	private static double GetMaxBubbleSize(FormatConditionList conditions, double valueMin, double valueMax, double categoryMin, double categoryMax)
	{
		double max = 0.0;
		for (int i = 0; i < conditions.Count; i++)
		{
			ChartSeriesNode series = conditions.GetConditionAt(i);
			if (series.GetChartType() != ChartType2.dle && series.GetChartType() != ChartType2.dlf)
			{
				continue;
			}
			bool useAbsolute = series.aqgo();
			DataPointCollection points = series.GetSeriesCollection();
			for (int j = 0; j < points.Count; j++)
			{
				ChartElement3 element = points.opb(j);
				if (element != null && !element.GetLocked())
				{
					double size = element.GetSkew();
					if (useAbsolute)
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
		return max;
	}

	internal static float BubbleScale(Size size)
	{
		return BubbleScale(new SizeF(size.Width, size.Height));
	}

	internal static float BubbleScale(SizeF size)
	{
		// Shorter side times a factor from the aspect ratio. For example, a 400×300 area has
		// aspect 1.33, which gives factor 0.125 and a result of 37.5.
		float shortSide = ((!(size.Width > size.Height)) ? size.Width : size.Height);
		float factor = GetScaleFactor(size);
		return shortSide * factor;
	}

	private static float GetScaleFactor(SizeF size)
	{
		float factor = 0.143f;
		// Aspect is always the long side over the short side, so it is at least 1. Ratios above
		// 7.3 use 0.15, those above 3.585 or below 3.03 use 0.125, and only 3.03..3.585 keeps
		// 0.143.
		float aspect = ((!(size.Width > size.Height)) ? (size.Height / size.Width) : (size.Width / size.Height));
		if (aspect > 7.3f)
		{
			factor = 0.15f;
		}
		else if (aspect > 3.585f)
		{
			factor = 0.125f;
		}
		else if (aspect < 3.03f)
		{
			factor = 0.125f;
		}
		return factor;
	}

	/// <summary>
	/// Tick lists are ordered from the maximum (index 0) down to the minimum (last index). That is
	/// why a new minimum is appended and a new maximum inserted at 0. Only the bounds and steps
	/// whose auto flag is set are written back to the axis.
	/// </summary>
	internal static void LayoutAxisTicks(bool extendToFit, RenderContext renderer, FormatConditionList conditions, Rectangle bounds, int pointCount, bool autoMajorX, bool autoMinorX, bool autoMaxX, bool autoMinX, bool autoMajorY, bool autoMinorY, bool autoMaxY, bool autoMinY)
	{
		ChartTitle title = conditions.GetConditionAt(0).GetHost();
		ChartAxisScale xAxis = title.GetPrimaryAxis();
		ChartAxisScale yAxis = title.GetTitleAxis();
		double yMin = yAxis.bsla();
		double yMax = yAxis.bskw();
		double yMajor = yAxis.bsku();
		double xMin = xAxis.bsla();
		double xMax = xAxis.bskw();
		double xMajor = xAxis.bsku();
		// The axis midpoint seeds the data range. It survives as a zero-width range only when
		// ComputeDataRange finds no qualifying point.
		double xDataMax = (xMax + xMin) / 2.0;
		double xDataMin = xDataMax;
		double yDataMax = (yMax + yMin) / 2.0;
		double yDataMin = yDataMax;
		ComputeDataRange(conditions, pointCount, ref xDataMax, ref xDataMin, ref yDataMax, ref yDataMin);
		double bubbleSize = BubbleScale(bounds.Size);
		float scale = conditions.GetConditionAt(0).aqgn() / 100f;
		bubbleSize *= (double)scale;
		// The bubble size in pixels converted to axis units. The margin is recomputed after every
		// bound change because the axis span changed.
		double xMargin = bubbleSize * (xMax - xMin) / (double)bounds.Width;
		double yMargin = bubbleSize * (yMax - yMin) / (double)bounds.Height;
		if (!yAxis.bskp())
		{
			ArrayList yTicks = yAxis.bshk;
			bool changed = false;
			if (autoMinY && yDataMin - yMargin <= yMin)
			{
				yMin = DrawingUtils.SubtractWithPrecision(yMin, yMajor);
				yTicks.Add(yMin);
				yMargin = bubbleSize * (yMax - yMin) / (double)bounds.Height;
				changed = true;
			}
			if (autoMaxY && yDataMax + yMargin >= yMax)
			{
				yMax = DrawingUtils.AddWithPrecision(yMax, yMajor);
				yTicks.Insert(0, yMax);
				yMargin = bubbleSize * (yMax - yMin) / (double)bounds.Height;
				changed = true;
			}
			// With more than 11 ticks, the step is doubled only when the data plus margin comes
			// within 35% of a step of the outer ticks. For example, with step 10 that means within
			// 3.5 units.
			if (autoMajorY && yAxis.bshk.Count > 11)
			{
				double threshold = yMajor * 0.35;
				if (yDataMin - yMargin - (double)yTicks[yTicks.Count - 1] < threshold || (double)yTicks[0] - (yDataMax + yMargin) < threshold)
				{
					changed = true;
					yMajor *= 2.0;
					double first = (double)yTicks[0];
					double last = (double)yTicks[yTicks.Count - 1];
					double step = yMajor;
					int digits = DrawingUtils.GetSignificantDigits(step);
					yTicks.Clear();
					int mode = GetTickMode(autoMaxY, autoMinY, first, last);
					double down;
					double up;
					double tick;
					if (mode == 1)
					{
						for (down = first; down > last || DrawingUtils.SubtractWithPrecision(last, down) < step; down -= step)
						{
							down = DrawingUtils.RoundToPrecision(down, digits);
							yTicks.Add(down);
						}
					}
					else if (mode == 2)
					{
						for (up = last; up <= first || DrawingUtils.SubtractWithPrecision(up, first) < step; up += step)
						{
							up = DrawingUtils.RoundToPrecision(up, digits);
							yTicks.Add(up);
						}
						yTicks.Reverse();
					}
					else
					{
						tick = 0.0;
						// Mode 3 builds ticks outward from zero: upward to cover first, then
						// reversed, then downward from -step to cover last. This keeps 0 as a
						// tick.
						while (tick <= first || DrawingUtils.SubtractWithPrecision(tick, first) < step)
						{
							tick = DrawingUtils.RoundToPrecision(tick, digits);
							yTicks.Add(tick);
							tick += step;
						}
						yTicks.Reverse();
						tick = 0.0 - step;
						while (tick > last || DrawingUtils.SubtractWithPrecision(last, tick) < step)
						{
							tick = DrawingUtils.RoundToPrecision(tick, digits);
							yTicks.Add(tick);
							tick -= step;
						}
					}
				}
			}
			if (changed)
			{
				// Bounds are written back only when at least two ticks remain. The axis is
				// re-measured whenever something changed.
				if (yTicks.Count >= 2)
				{
					if (autoMaxY)
					{
						yAxis.bsjv((double)yTicks[0]);
					}
					if (autoMinY)
					{
						yAxis.bsjz((double)yTicks[yTicks.Count - 1]);
					}
					if (autoMajorY)
					{
						yAxis.bsju(yMajor);
					}
					if (autoMinorY)
					{
						yAxis.bsjy(yMajor / 5.0);
					}
				}
				AxisPainter.bjtj(renderer, yAxis, conditions.GetConditionAt(0), false);
			}
		}
		if (!xAxis.bskp())
		{
			ArrayList xTicks = xAxis.bshk;
			bool changed = false;
			if (autoMinX && xDataMin - xMargin <= xMin)
			{
				xMin = DrawingUtils.SubtractWithPrecision(xMin, xMajor);
				xTicks.Add(xMin);
				xMargin = bubbleSize * (xMax - xMin) / (double)bounds.Width;
				changed = true;
			}
			if (autoMaxX && xDataMax + xMargin >= xMax)
			{
				xMax = DrawingUtils.AddWithPrecision(xMax, xMajor);
				xTicks.Insert(0, xMax);
				xMargin = bubbleSize * (xMax - xMin) / (double)bounds.Width;
				changed = true;
			}
			if (extendToFit)
			{
				if (autoMinX)
				{
					int minDigits = DrawingUtils.GetSignificantDigits(xMajor);
					// With extendToFit, the minimum gets one more step when the padded data span
					// takes up more than the threshold share of the distance from the padded data
					// maximum to the axis minimum. The maximum uses the mirror test.
					if ((xDataMin - xMargin - (xDataMax + xMargin)) / (xMin - (xDataMax + xMargin)) > 0.95238095238095233)
					{
						double newMin = DrawingUtils.RoundToPrecision(xMin - xMajor, minDigits);
						xTicks.Add(newMin);
						xMin = newMin;
						xMargin = bubbleSize * (xMax - xMin) / (double)bounds.Width;
						changed = true;
					}
				}
				if (autoMaxX)
				{
					int maxDigits = DrawingUtils.GetSignificantDigits(xMajor);
					if ((xDataMax + xMargin - (xDataMin - xMargin)) / (xMax - (xDataMin - xMargin)) > 0.95238095238095233)
					{
						double newMax = DrawingUtils.RoundToPrecision(xMax + xMajor, maxDigits);
						xTicks.Insert(0, newMax);
						xMax = newMax;
						xMargin = bubbleSize * (xMax - xMin) / (double)bounds.Width;
						changed = true;
					}
				}
			}
			// Unlike the Y axis, the X step is doubled whenever there are more than 11 ticks, with
			// no proximity test.
			if (autoMajorX && xTicks.Count > 11)
			{
				changed = true;
				xMajor *= 2.0;
				double first = (double)xTicks[0];
				double last = (double)xTicks[xTicks.Count - 1];
				double step = xMajor;
				int digits = DrawingUtils.GetSignificantDigits(step);
				xTicks.Clear();
				int mode = GetTickMode(autoMaxX, autoMinX, first, last);
				double down;
				double up;
				double tick;
				if (mode == 1)
				{
					for (down = first; down > last || DrawingUtils.SubtractWithPrecision(last, down) < step; down -= step)
					{
						down = DrawingUtils.RoundToPrecision(down, digits);
						xTicks.Add(down);
					}
				}
				else if (mode == 2)
				{
					for (up = last; up <= first || DrawingUtils.SubtractWithPrecision(up, first) < step; up += step)
					{
						up = DrawingUtils.RoundToPrecision(up, digits);
						xTicks.Add(up);
					}
					xTicks.Reverse();
				}
				else
				{
					tick = 0.0;
					while (tick <= first || DrawingUtils.SubtractWithPrecision(tick, first) < step)
					{
						tick = DrawingUtils.RoundToPrecision(tick, digits);
						xTicks.Add(tick);
						tick += step;
					}
					xTicks.Reverse();
					tick = 0.0 - step;
					while (tick > last || DrawingUtils.SubtractWithPrecision(last, tick) < step)
					{
						tick = DrawingUtils.RoundToPrecision(tick, digits);
						xTicks.Add(tick);
						tick -= step;
					}
				}
			}
			if (changed)
			{
				if (xTicks.Count >= 2)
				{
					if (autoMaxX)
					{
						xAxis.bsjv((double)xTicks[0]);
					}
					if (autoMinX)
					{
						xAxis.bsjz((double)xTicks[xTicks.Count - 1]);
					}
					if (autoMajorX)
					{
						xAxis.bsju(xMajor);
					}
					if (autoMinorX)
					{
						xAxis.bsjy(xMajor / 5.0);
					}
				}
				AxisPainter.MeasureAxis(renderer, xAxis, bounds, bounds, pointCount, false, conditions.GetConditionAt(0));
			}
		}
	}

	/// <summary>
	/// Mode 1 walks down from the first tick, mode 2 walks up from the last, and mode 3 grows from
	/// zero. With both bounds auto, a zero at the last tick wins over a zero at the first. For
	/// example, first 0 and last -40 gives mode 2.
	/// </summary>
	private static int GetTickMode(bool autoMax, bool autoMin, double first, double last)
	{
		int mode;
		if (autoMax && autoMin)
		{
			mode = 3;
			if (first == 0.0)
			{
				mode = 2;
			}
			if (last == 0.0)
			{
				mode = 1;
			}
		}
		else if (!autoMax && autoMin)
		{
			mode = 1;
		}
		else
		{
			mode = 2;
		}
		return mode;
	}

	/// <summary>
	/// X extremes come from non-null points whose GetVisible() is false, regardless of locking. Y
	/// extremes come from non-null, unlocked points. Each extreme keeps the caller's seed if no
	/// point qualifies.
	/// </summary>
	private static void ComputeDataRange(FormatConditionList conditions, int pointCount, ref double xMax, ref double xMin, ref double yMax, ref double yMin)
	{
		bool hasX = false;
		bool hasY = false;
		for (int i = 0; i < conditions.Count; i++)
		{
			DataPointCollection points = conditions.GetConditionAt(i).GetSeriesCollection();
			for (int j = 0; j < pointCount; j++)
			{
				ChartElement3 element = points.opb(j);
				if (element != null && !element.GetVisible())
				{
					if (!hasX)
					{
						xMax = element.GetAngle();
						xMin = xMax;
						hasX = true;
					}
					else
					{
						if (element.GetAngle() > xMax)
						{
							xMax = element.GetAngle();
						}
						if (element.GetAngle() < xMin)
						{
							xMin = element.GetAngle();
						}
					}
				}
				if (element == null || element.GetLocked())
				{
					continue;
				}
				if (!hasY)
				{
					yMax = element.GetMargin();
					yMin = yMax;
					hasY = true;
					continue;
				}
				if (element.GetMargin() > yMax)
				{
					yMax = element.GetMargin();
				}
				if (element.GetMargin() < yMin)
				{
					yMin = element.GetMargin();
				}
			}
		}
	}
}
