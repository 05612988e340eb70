/*
 * Draws the lines of a chart axis: gridlines across a rectangular plot area, concentric polygon
 * rings for a radial plot, and the axis line with its major and minor tick marks for horizontal
 * and vertical category and value axes. Each internal method first returns on an empty rectangle.
 * It then turns axis values into pixel offsets, usually (value − minimum) × pixels per unit, and
 * draws through the axis's line formats: GetFormatOne for the line along the axis, GetFormatThree
 * at major steps and GetFormatFour at minor steps. Time-scale category axes go to private helpers
 * that step through values with AddDateInterval and measure gaps with DateDifference instead of
 * plain arithmetic. Reversed axes measure every offset from the opposite edge, and no state is
 * kept between calls apart from the static fields.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct AxisPainter
{
	/// <summary>
	/// DrawValueGridLines skips a tick whose gap to its neighbour is below MinSpacingRatio × major
	/// unit. With a major unit of 10, a gap of 9.7 is skipped and a gap of 9.9 is kept.
	/// </summary>
	private static double MinSpacingRatio = 0.98, Epsilon = 1e-10;
	/// <summary>
	/// SnapTolerance widens the bounds test for major ticks in the time-scale helpers by 0.01 px. A
	/// position built up from many float additions that lands a hair outside the edge is then still
	/// drawn.
	/// </summary>
	private static float SnapTolerance = 0.01F, OverlapCoefficient = 1.9F, LabelSpacingFactor = 2.2F;

	/// <summary>
	/// Draws major and minor gridlines across bounds, perpendicular to the axis. Major lines step
	/// by the major unit from the minimum on any scale. Minor lines step by the minor unit on
	/// linear scales. On log scales, minor lines are placed between neighbouring TickValues.
	/// isRotated swaps which side of bounds the axis runs along.
	/// </summary>
	internal static void DrawGridLines(RenderContext context, ChartAxisScale axis, System.Drawing.Rectangle bounds, bool isRotated, ChartSeriesNode node)
	{
		// Nothing is drawn for an empty rectangle, and the next check also returns when neither
		// the major nor the minor line format is visible.
		if (DrawingUtils.IsEmptyRectangle(bounds))
		{
			return;
		}
		else if (!axis.GetFormatThree().IsVisible() && !axis.GetFormatFour().IsVisible())
		{
			return;
		}

		double minimum, minorOffset, majorOffset, minorValue = 0, majorValue, maximum;
		int length = 0;
		// length is the axis extent in pixels. Category and series axes run along the width and
		// value axes along the height, and a rotated chart swaps these, so a category axis in a
		// rotated 400×300 area gets 300.
		if (isRotated)
		{
			if (axis.GetAxisType() == AxisKind5.Category || axis.GetAxisType() == AxisKind5.Series)
			{
				length = bounds.Height;
			}
			else
			{
				length = bounds.Width;
			}
		}
		else if (axis.GetAxisType() == AxisKind5.Category || axis.GetAxisType() == AxisKind5.Series)
		{
			length = bounds.Width;
		}
		else
		{
			length = bounds.Height;
		}

		int count;
		bool isDateAxis;
		double majorUnit;
		float position;
		double scale = 0;

		// A date axis is a category or series axis whose category type is TimeScale. Custom labels
		// turn this off so that stepping falls back to plain numbers.
		isDateAxis = axis.GetCategoryType() == AxisKind.TimeScale && (axis.GetAxisType() == AxisKind5.Category || axis.GetAxisType() == AxisKind5.Series);
		if (node.HasCustomLabels())
		{
			isDateAxis = false;
		}

		// maximum and majorUnit are moved into log space up front, so the major loop compares
		// values in the same space as the log-converted minimum.
		maximum = axis.IsLogScale() ? axis.ToLogarithm(axis.GetMaximum()) : axis.GetMaximum();
		majorUnit = axis.IsLogScale() ? axis.ToLogarithm(axis.GetMajorUnit()) : axis.GetMajorUnit();
		double upper;
		// For category axes, count is the number of slots. When the primary axis crosses between
		// categories or IsLegendVisible is true, there are upper − minimum + 1 slots, and maximum
		// is pushed one unit (or one date interval) further so the closing boundary line is
		// reached. Otherwise the slots are the gaps between first and last, floored at 1. Example:
		// categories 1..5 over 400 px give count 5 and scale 80 in the first case, and count 4 and
		// scale 100 in the second.
		if (!node.HasCustomLabels() && (axis.GetAxisType() == AxisKind5.Category || axis.GetAxisType() == AxisKind5.Series))
		{
			upper = (int)axis.GetMaximum();
			minimum = (int)axis.GetMinimum();
			if (isDateAxis)
			{
				if (axis.GetBaseObject().GetPrimaryAxis().IsCrossBetween() || axis.GetBaseObject().IsLegendVisible())
				{
					count = DateDifference(axis.GetBaseUnitScale(), (int)upper, (int)minimum, axis.GetBaseObject().IsEnabledFlag()) + 1;
					maximum = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), 1, (int)maximum, axis.GetBaseObject().IsEnabledFlag());
				}
				else
				{
					count = DateDifference(axis.GetBaseUnitScale(), (int)upper, (int)minimum, axis.GetBaseObject().IsEnabledFlag());
					if (count == 0)
					{
						count = 1;
					}
				}
			}
			else
			{
				if (axis.GetBaseObject().GetPrimaryAxis().IsCrossBetween() || axis.GetBaseObject().IsLegendVisible())
				{
					count = (int)upper - (int)minimum + 1;
					maximum = maximum + 1;
				}
				else
				{
					count = (int)upper - (int)minimum;
					if (count == 0)
					{
						count = 1;
					}
				}
			}
			scale = (double)length / (double)count;
		}
		else
		{
			// For value axes, scale is pixels per unit over the possibly log-converted range; for
			// example, 0..50 over 300 px gives 6 px per unit.
			upper = axis.IsLogScale() ? axis.ToLogarithm(axis.GetMaximum()) : axis.GetMaximum();
			minimum = axis.IsLogScale() ? axis.ToLogarithm(axis.GetMinimum()) : axis.GetMinimum();
			scale = length / (upper - minimum);
		}

		double roundedValue;
		int index, digits;
		double value, minorUnit, step;
		double upperTick;
		int minorCount;
		int majorSpan, days;
		double lowerTick, offset;
		bool onMajor;
		// Major lines need a visible format and a positive unit, since a zero unit would never
		// advance the loop. The running value and maximum are both passed through RoundToPrecision
		// with a digit count taken from majorUnit, so the loop bound is compared at the same
		// precision as the steps.
		if (axis.GetFormatThree().IsVisible() && majorUnit > 0)
		{
			majorValue = minimum;

			digits = DrawingUtils.GetSignificantDigits(majorUnit);
			roundedValue = DrawingUtils.RoundToPrecision(majorValue, digits);
			maximum = DrawingUtils.RoundToPrecision(maximum, digits);
			// stepIndex counts completed steps. The plain value path recomputes minimum +
			// stepIndex × majorUnit rather than adding repeatedly, which keeps rounding error from
			// building up over many steps.
			for (int stepIndex = 1; roundedValue <= maximum; stepIndex++)
			{
				// On a date axis, the pixel offset is the DateDifference count from minimum times
				// scale, not the raw difference of the two values.
				if (isDateAxis)
				{
					int elapsed = DateDifference(axis.GetBaseUnitScale(), (int)majorValue, (int)minimum, axis.GetBaseObject().IsEnabledFlag());
					majorOffset = scale * elapsed;
				}
				else
				{
					majorOffset = scale * (majorValue - minimum);
				}

				// When the secondary plot area's options hide edge gridlines, a line whose rounded
				// value equals minimum or maximum is skipped; interior lines are always drawn.
				if (!axis.GetBaseObject().GetSecondaryPlotArea().GetOptions().HideEdgeGridLines() || (roundedValue != minimum && roundedValue != maximum))
				{
					// Category axes in rotated charts and value axes in unrotated charts get
					// horizontal lines, offset up from the bottom or down from the top when
					// reversed. The other two cases get vertical lines, offset from the left, or
					// from the right when reversed.
					if (isRotated)
					{
						if (axis.GetAxisType() == AxisKind5.Category || axis.GetAxisType() == AxisKind5.Series)
						{
							if (axis.IsReversed())
							{
								axis.GetFormatThree().DrawLine((float)bounds.X, (float)(bounds.Y + majorOffset), (float)bounds.Right, (float)(bounds.Y + majorOffset));
							}
							else
							{
								axis.GetFormatThree().DrawLine((float)bounds.X, (float)(bounds.Bottom - majorOffset), (float)bounds.Right, (float)(bounds.Bottom - majorOffset));
							}
						}
						else
						{
							if (axis.IsReversed())
							{
								axis.GetFormatThree().DrawLine((float)(bounds.Right - majorOffset), (float)bounds.Y, (float)(bounds.Right - majorOffset), (float)bounds.Bottom);
							}
							else
							{
								axis.GetFormatThree().DrawLine((float)(bounds.X + majorOffset), (float)bounds.Y, (float)(bounds.X + majorOffset), (float)bounds.Bottom);
							}
						}
					}
					else if (axis.GetAxisType() == AxisKind5.Category || axis.GetAxisType() == AxisKind5.Series)
					{
						if (axis.IsReversed())
						{
							axis.GetFormatThree().DrawLine((float)(bounds.Right - majorOffset), (float)bounds.Y, (float)(bounds.Right - majorOffset), (float)bounds.Bottom);
						}
						else
						{
							axis.GetFormatThree().DrawLine((float)(bounds.X + majorOffset), (float)bounds.Y, (float)(bounds.X + majorOffset), (float)bounds.Bottom);
						}
					}
					else
					{
						if (axis.IsReversed())
						{
							axis.GetFormatThree().DrawLine((float)bounds.X, (float)(bounds.Y + majorOffset), (float)bounds.Right, (float)(bounds.Y + majorOffset));
						}
						else
						{
							float bottomY = (float)(bounds.Bottom - majorOffset);
							axis.GetFormatThree().DrawLine((float)bounds.X, bottomY, (float)bounds.Right, bottomY);
						}
					}
				}

				// A date axis advances by AddDateInterval with the major unit scale. A category
				// axis advances by majorUnit × tick skip, so with a skip of 2 only every second
				// category boundary gets a line.
				if (isDateAxis)
				{
					majorValue = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), (int)majorUnit, (int)majorValue, axis.GetBaseObject().IsEnabledFlag());
					roundedValue = DrawingUtils.RoundToPrecision(majorValue, digits);
				}
				else
				{
					if (!node.HasCustomLabels() && (axis.GetAxisType() == AxisKind5.Category || axis.GetAxisType() == AxisKind5.Series))
					{
						majorValue += majorUnit * axis.GetTickSkip();
						roundedValue = DrawingUtils.RoundToPrecision(majorValue, digits);
					}
					else
					{
						majorValue = minimum + stepIndex * majorUnit;
						roundedValue = DrawingUtils.RoundToPrecision(majorValue, digits);
					}
				}
			}
		}

		// Linear minor gridlines; the log-scale case is handled in the else-if branch further
		// down.
		if (!axis.IsLogScale())
		{
			minorUnit = axis.GetMinorUnit();
			if (axis.GetFormatFour().IsVisible() && minorUnit > 0)
			{
				// majorSpan is the DateDifference count of one major interval starting at minimum.
				// A minor date whose elapsed count is a multiple of it lies on a major line.
				majorSpan = 0;
				if (isDateAxis)
				{
					int nextMajor = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), (int)majorUnit, (int)minimum, axis.GetBaseObject().IsEnabledFlag());
					majorSpan = DateDifference(axis.GetBaseUnitScale(), nextMajor, (int)minimum, axis.GetBaseObject().IsEnabledFlag());
				}

				// A minor value that falls on a major position is skipped while major lines are
				// visible, so the two formats are not drawn over each other. Example: with major
				// 10 and minor 2 from 0, lines are drawn at 2, 4, 6 and 8, and 10 is left to the
				// major line.
				for (minorValue = minimum; minorValue <= maximum; )
				{
					onMajor = false;

					if (isDateAxis)
					{
						days = DateDifference(axis.GetBaseUnitScale(), (int)minorValue, (int)minimum, axis.GetBaseObject().IsEnabledFlag());
						minorOffset = scale * days;
						if (days % majorSpan == 0 && axis.GetFormatThree().IsVisible())
						{
							onMajor = true;
						}
					}
					else
					{
						minorOffset = scale * (minorValue - minimum);
						// The subtraction goes through SubtractWithPrecision before the modulo, so
						// a value that is a true multiple of majorUnit tests as 0 rather than as a
						// tiny remainder.
						if (DrawingUtils.SubtractWithPrecision(minorValue, minimum) % majorUnit == 0 && axis.GetFormatThree().IsVisible())
						{
							onMajor = true;
						}
					}

					if (!axis.GetBaseObject().GetSecondaryPlotArea().GetOptions().HideEdgeGridLines() || (minorValue != minimum && minorValue != maximum))
					{
						if (!onMajor)
						{
							if (isRotated)
							{
								if (axis.GetAxisType() == AxisKind5.Category || axis.GetAxisType() == AxisKind5.Series)
								{
									if (axis.IsReversed())
									{
										axis.GetFormatFour().DrawLine((float)bounds.X, (float)(bounds.Y + minorOffset), (float)bounds.Right, (float)(bounds.Y + minorOffset));
									}
									else
									{
										axis.GetFormatFour().DrawLine((float)bounds.X, (float)(bounds.Bottom - minorOffset), (float)bounds.Right, (float)(bounds.Bottom - minorOffset));
									}
								}
								else
								{
									if (axis.IsReversed())
									{
										axis.GetFormatFour().DrawLine((float)(bounds.Right - minorOffset), (float)bounds.Y, (float)(bounds.Right - minorOffset), (float)bounds.Bottom);
									}
									else
									{
										axis.GetFormatFour().DrawLine((float)(bounds.X + minorOffset), (float)bounds.Y, (float)(bounds.X + minorOffset), (float)bounds.Bottom);
									}
								}
							}
							else if (axis.GetAxisType() == AxisKind5.Category || axis.GetAxisType() == AxisKind5.Series)
							{
								if (axis.IsReversed())
								{
									axis.GetFormatFour().DrawLine((float)(bounds.Right - minorOffset), (float)bounds.Y, (float)(bounds.Right - minorOffset), (float)bounds.Bottom);
								}
								else
								{
									axis.GetFormatFour().DrawLine((float)(bounds.X + minorOffset), (float)bounds.Y, (float)(bounds.X + minorOffset), (float)bounds.Bottom);
								}
							}
							else
							{
								if (axis.IsReversed())
								{
									axis.GetFormatFour().DrawLine((float)bounds.X, (float)(bounds.Y + minorOffset), (float)bounds.Right, (float)(bounds.Y + minorOffset));
								}
								else
								{
									axis.GetFormatFour().DrawLine((float)bounds.X, (float)(bounds.Bottom - minorOffset), (float)bounds.Right, (float)(bounds.Bottom - minorOffset));
								}
							}
						}
					}

					if (isDateAxis)
					{
						minorValue = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMinorUnitScale(), (int)minorUnit, (int)minorValue, axis.GetBaseObject().IsEnabledFlag());
					}
					else
					{
						// The minor step matches the major step: category axes multiply by the
						// tick skip, and value axes add through AddWithPrecision to limit float
						// drift.
						if (!node.HasCustomLabels() && (axis.GetAxisType() == AxisKind5.Category || axis.GetAxisType() == AxisKind5.Series))
						{
							minorValue = minorValue + minorUnit * axis.GetTickSkip();
						}
						else
						{
							minorValue = DrawingUtils.AddWithPrecision(minorValue, minorUnit);
						}
					}
				}

				// Returns once the linear minor lines are done; the log-scale branch below is an
				// alternative to this one, not a follow-on step.
				return;
			}
		}
		else if (axis.GetFormatFour().IsVisible())
		{
			if (!axis.IsReversed())
			{
				// The entry at index + 1 supplies lowerTick and the entry at index supplies
				// upperTick. Offsets are measured from the left edge for horizontal or rotated
				// axes and from the bottom for vertical ones.
				for (index = axis.TickValues.Count - 2; index >= 0; index--)
				{
					minorCount = 0;
					double nextTick = Convert.ToDouble(axis.TickValues[index + 1]);
					lowerTick = axis.ToScaleValue(nextTick);
					double currentTick = Convert.ToDouble(axis.TickValues[index]);
					upperTick = axis.ToScaleValue(currentTick);
					step = upperTick / axis.LogBase();
					// ratio compares the pair's ends. In the first pair (index 0), when the ratio
					// is below 9, horizontal lines are thinned to every third candidate; the
					// vertical path is not thinned.
					int ratio = (int)(upperTick / lowerTick);

					for (value = step; value < upperTick - step * 0.5;)
					{
						if (value > lowerTick + step * 0.4)
						{
							// The offset maps the log of the value onto the scale range. If
							// ToLogarithm(20) is 1.301 on a scale from 1 to 3 over 300 px, the
							// offset is 0.301 × 300 / 2 ≈ 45 px.
							offset = (axis.ToLogarithm(value) - axis.GetScaleMinimum()) * length / (axis.GetScaleMaximum() - axis.GetScaleMinimum());

							if (isRotated || axis.IsHorizontal())
							{
								position = (float)(bounds.X + offset);

								minorCount++;
								if (index == 0 && ratio < 9)
								{
									if (minorCount % 3 == 0)
									{
										axis.GetFormatFour().DrawLine(position, (float)bounds.Y, position, (float)bounds.Bottom);
									}
								}
								else
								{
									axis.GetFormatFour().DrawLine(position, (float)bounds.Y, position, (float)bounds.Bottom);
								}
							}
							else
							{
								position = (float)(bounds.Bottom - offset);

								axis.GetFormatFour().DrawLine((float)bounds.X, position, (float)bounds.Right, position);
							}
						}

						value += step;
					}
				}
			}
			else
			{
				for (index = 0; index < axis.TickValues.Count - 1; index++)
				{
					minorCount = 0;
					double nextTick = Convert.ToDouble(axis.TickValues[index + 1]);
					lowerTick = axis.ToScaleValue(nextTick);
					double currentTick = Convert.ToDouble(axis.TickValues[index]);
					upperTick = axis.ToScaleValue(currentTick);
					step = upperTick / axis.LogBase();
					int ratio = (int)(upperTick / lowerTick);

					for (value = step; value < upperTick - step * 0.5;)
					{
						if (value > lowerTick + step * 0.4)
						{
							offset = (axis.ToLogarithm(value) - axis.GetScaleMinimum()) * length / (axis.GetScaleMaximum() - axis.GetScaleMinimum());

							if (isRotated || axis.IsHorizontal())
							{
								position = (float)(bounds.Right - offset);
								minorCount++;
								if (index == 0 && ratio < 9)
								{
									if (minorCount % 3 == 0)
									{
										axis.GetFormatFour().DrawLine(position, (float)bounds.Y, position, (float)bounds.Bottom);
									}
								}
								else
								{
									axis.GetFormatFour().DrawLine(position, (float)bounds.Y, position, (float)bounds.Bottom);
								}
							}
							else
							{
								position = (float)(bounds.Y + offset);
								axis.GetFormatFour().DrawLine((float)bounds.X, position, (float)bounds.Right, position);
							}
						}

						value += step;
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws concentric regular polygons around the centre of bounds, one per major and minor unit,
	/// from minimum + unit up to maximum. Vertices are 2π/sides apart, starting straight up (π/2)
	/// and going clockwise on screen, because y is subtracted. The ring radius is (width / 2) ×
	/// (value − min) / (max − min); a 200 px wide area with range 0..100 puts value 25 at 25 px.
	/// </summary>
	internal static void DrawRadialGrid(RenderContext context, ChartAxisScale axis, System.Drawing.Rectangle bounds, int sides)
	{
		if (DrawingUtils.IsEmptyRectangle(bounds))
		{
			return;
		}
		double angle, centerY;
		double angleStep = 6.283185307179586 / sides;
		double centerX = bounds.X + bounds.Width / 2.0;
		centerY = bounds.Y + bounds.Height / 2.0;
		double minValue, maxValue;
		double radius = bounds.Width / 2.0;
		double distance, value, ringRadius;
		int index;
		double majorUnit, minorUnit;
		PointF previous;
		bool moved;
		double mirroredY;

		// When the base object is dirty and this axis is its title axis, the raw Maximum, Minimum,
		// MajorUnit and MinorUnit properties are used, log-converted on log scales. Otherwise the
		// axis's computed scale values are used.
		if (axis.GetBaseObject().IsDirty && axis == axis.GetBaseObject().GetTitleAxis())
		{
			distance = 0;
			maxValue = axis.IsLogScale() ? axis.ToLogarithm(axis.Maximum) : axis.Maximum;
			minValue = axis.IsLogScale() ? axis.ToLogarithm(axis.Minimum) : axis.Minimum;
			majorUnit = axis.IsLogScale() ? axis.ToLogarithm(axis.MajorUnit) : axis.MajorUnit;
			minorUnit = axis.IsLogScale() ? axis.ToLogarithm(axis.MinorUnit) : axis.MinorUnit;

			if (majorUnit > 0)
			{
				value = minValue + majorUnit;
				while (value <= maxValue)
				{
					distance = Math.Abs(value - minValue);
					ringRadius = radius * distance / (maxValue - minValue);
					angle = 1.5707963267948966;

					previous = PointF.Empty;
					for (index = 0; index < sides; index++)
					{
						if (axis.GetFormatThree().IsVisible())
						{
							double pointX = centerX + ringRadius * Math.Cos(angle);
							double pointY = centerY - ringRadius * Math.Sin(angle);
							PointF point = new PointF((float)pointX, (float)pointY);

							// The first vertex seeds previous with the vertex one step back, which
							// is the polygon's last vertex, so the first segment closes the ring.
							// Segments that move no more than 1 px in both x and y are skipped
							// without moving previous, so very small rings collapse into fewer
							// segments.
							if (index == 0)
							{
								double nextX = centerX + ringRadius * Math.Cos(angle + angleStep);
								double nextY = centerY - ringRadius * Math.Sin(angle + angleStep);
								previous = new PointF((float)nextX, (float)nextY);
							}

							if (Math.Abs(point.X - previous.X) > 1.0 || Math.Abs(point.Y - previous.Y) > 1.0)
							{
								axis.GetFormatThree().DrawLine(point, previous);
								previous = point;
							}
						}
						angle = angle - angleStep;
					}

					value = DrawingUtils.AddWithPrecision(value, majorUnit);
				}
			}

			if (minorUnit > 0)
			{
				value = minValue + minorUnit;
				while (value <= maxValue)
				{
					distance = Math.Abs(value - minValue);
					ringRadius = radius * distance / (maxValue - minValue);
					angle = 1.5707963267948966;

					previous = PointF.Empty;
					for (index = 0; index < sides; index++)
					{
						if (axis.GetFormatFour().IsVisible())
						{
							double pointX = centerX + ringRadius * Math.Cos(angle);
							double pointY = centerY - ringRadius * Math.Sin(angle);
							PointF point = new PointF((float)pointX, (float)pointY);

							if (index == 0)
							{
								double nextX = centerX + ringRadius * Math.Cos(angle + angleStep);
								double nextY = centerY - ringRadius * Math.Sin(angle + angleStep);
								previous = new PointF((float)nextX, (float)nextY);
							}

							if (Math.Abs(point.X - previous.X) > 1.0 || Math.Abs(point.Y - previous.Y) > 1.0)
							{
								axis.GetFormatFour().DrawLine(point, previous);
								previous = point;
							}
						}
						angle = angle - angleStep;
					}

					value = DrawingUtils.AddWithPrecision(value, minorUnit);
				}
			}
		}
		else
		{
			distance = 0;
			maxValue = axis.GetScaleMaximum();
			minValue = axis.GetScaleMinimum();
			majorUnit = axis.GetScaleMajorUnit();
			minorUnit = axis.GetScaleMinorUnit();

			if (majorUnit > 0)
			{
				value = minValue + majorUnit;
				// lastPoint and moved serve the one-sided case. There angleStep is 2π, the seeded
				// previous coincides with point and the normal segment test fails, so the else
				// branch draws from lastPoint (first the centre) to each ring's top point.
				PointF lastPoint = new PointF((float)centerX, (float)centerY);
				moved = false;

				while (value <= maxValue)
				{
					distance = Math.Abs(value - minValue);
					ringRadius = radius * distance / (maxValue - minValue);
					angle = 1.5707963267948966;

					previous = PointF.Empty;
					for (index = 0; index < sides; index++)
					{
						if (axis.GetFormatThree().IsVisible())
						{
							double pointX = centerX + ringRadius * Math.Cos(angle);
							double pointY = centerY - ringRadius * Math.Sin(angle);
							PointF point = new PointF((float)pointX, (float)pointY);

							if (index == 0)
							{
								double nextX = centerX + ringRadius * Math.Cos(angle + angleStep);
								double nextY = centerY - ringRadius * Math.Sin(angle + angleStep);
								previous = new PointF((float)nextX, (float)nextY);
							}

							// moved records whether any vertex lies more than 1 px to the side of
							// lastPoint. It is only read for the one-sided case after the loop.
							if (Math.Abs(point.X - lastPoint.X) > 1)
							{
								moved = true;
							}

							if (Math.Abs(point.X - previous.X) > 1.0 || Math.Abs(point.Y - previous.Y) > 1)
							{
								axis.GetFormatThree().DrawLine(point, previous);
								previous = point;
							}
							else if (sides == 1)
							{
								axis.GetFormatThree().DrawLine(point, lastPoint);
								lastPoint = new PointF((float)pointX, (float)pointY);
							}
						}
						angle = angle - angleStep;
					}

					value = DrawingUtils.AddWithPrecision(value, majorUnit);
				}

				// With one side and no sideways movement, a vertical line is also drawn from the
				// centre to the last point mirrored through the centre, the same distance below
				// it.
				if (!moved && sides == 1)
				{
					mirroredY = centerY + (centerY - lastPoint.Y);
					axis.GetFormatThree().DrawLine(new PointF((float)centerX, (float)centerY), new PointF((float)centerX, (float)mirroredY));
				}
			}

			if (minorUnit > 0)
			{
				for (value = minValue + minorUnit; value <= maxValue;)
				{
					distance = Math.Abs(value - minValue);
					ringRadius = radius * distance / (maxValue - minValue);
					angle = 1.5707963267948966;

					previous = PointF.Empty;
					for (index = 0; index < sides; index++)
					{
						if (axis.GetFormatFour().IsVisible())
						{
							double pointX = centerX + ringRadius * Math.Cos(angle);
							double pointY = centerY - ringRadius * Math.Sin(angle);
							PointF point = new PointF((float)pointX, (float)pointY);

							if (index == 0)
							{
								double nextX = centerX + ringRadius * Math.Cos(angle + angleStep);
								double nextY = centerY - ringRadius * Math.Sin(angle + angleStep);
								previous = new PointF((float)nextX, (float)nextY);
							}

							if (Math.Abs(point.X - previous.X) > 1.0 || Math.Abs(point.Y - previous.Y) > 1.0)
							{
								axis.GetFormatFour().DrawLine(point, previous);
								previous = point;
							}
						}
						angle = angle - angleStep;
					}

					value = DrawingUtils.AddWithPrecision(value, minorUnit);
				}
			}
		}
	}

	/// <summary>
	/// Draws a shadow line only for an outer shadow with a non-empty tint. The line is horizontal
	/// at y1 + offsetY from x1 to x2, with a pen width of offsetX + 0.5, so y2 does not affect
	/// where it goes.
	/// </summary>
	private static void DrawBaseline(RenderContext context, ChartAxisScale axis, float x1, float y1, float x2, float y2)
	{
		ShadingOptions2 shadow = axis.Shadow;
		if (shadow == null)
		{
			return;
		}

		if (shadow.kind == ShadowKind.Outer && !shadow.tint.IsEmpty)
		{
			float lineY;
			float offset = (float)(shadow.offsetY), width = (float)(shadow.offsetX + 0.5);
			LinePen pen = new LinePen(shadow.tint, width);

			lineY = y1 + offset;
			context.DrawLine(pen, new PointF(x1, lineY), new PointF(x2, lineY));
		}
	}

	/// <summary>
	/// Draws a horizontal category axis at y = position: the axis line, an optional shadow line,
	/// and marks at category boundaries. DrawAxisLine draws every tick-skip-th boundary, and
	/// DrawTickMarks draws the point half a skip group before it. Time-scale axes go to
	/// DrawCategoryGridLines instead.
	/// </summary>
	internal static void DrawLinearTicks(RenderContext context, ChartAxisScale axis, bool isSecondary, float position, System.Drawing.Rectangle bounds, int categoryCount)
	{
		if (DrawingUtils.IsEmptyRectangle(bounds))
		{
			return;
		}
		if (axis.GetCategoryType() == AxisKind.TimeScale)
		{
			DrawCategoryGridLines(context, axis, isSecondary, position, bounds);
			return;
		}

		axis.GetFormatOne().DrawLine(bounds.X, position, bounds.Right, position);

		if (axis.HasShadow())
		{
			DrawBaseline(context, axis, bounds.X, position, bounds.Right, position);
		}

		float halfTick, divisions;
		int count, index;
		float tickX, firstHalf;
		double spacing;
		ChartTitle chart = axis.GetBaseObject();

		divisions = 0;
		count = categoryCount;
		// With UseLabelCount set, the count comes from the maximum, or from the canvas category
		// count for text or multi-level labels. The next check then lets UseCategoryCount override
		// it when neither end of the axis is fixed.
		if (axis.UseLabelCount)
		{
			count = (int)axis.GetMaximum();
			if (axis.LabelKind == AxisKind4.Text)
			{
				count = chart.GetCanvas().GetCategories().Count;
			}
			else if (axis.GetBaseObject().GetCanvas().GetLabelKind() == AxisKind4.MultiLevel)
			{
				count = chart.GetCanvas().GetCategories().Count;
			}
		}
		if (!axis.IsMaxFixed() && !axis.IsMinFixed() && axis.UseCategoryCount)
		{
			count = chart.GetCanvas().GetCategories().Count;
		}

		// Crossing between, or IsLegendVisible, gives one slot per category. Otherwise there is
		// one gap fewer, floored at 1, and IsShiftedHalf adds half a slot.
		if (axis.IsCrossBetween() || chart.IsLegendVisible())
		{
			divisions = count;
		}
		else
		{
			divisions = count - 1;
			if (divisions == 0)
			{
				divisions = 1;
			}

			if (axis.IsShiftedHalf)
			{
				divisions = divisions + 0.5F;
			}
		}

		// Example with 5 categories over 400 px: one slot per category gives 80 px, 4 gaps give
		// 100 px, and 4.5 shifted gaps give about 88.9 px.
		spacing = (double)bounds.Width / divisions;

		float edgeX;
		// lastMajor and lastMinor hold the last drawn positions. A new mark within half the axis
		// line width of the previous one is skipped, which stops overdrawing when spacing is tiny;
		// -1 lets the first mark through.
		float lastMajor = -1, lastMinor = -1;
		for (index = 0; index < count; index++)
		{
			// 绘制当前分类轴的刻度线
			if (!axis.IsReversed())
			{
				tickX = (float)(bounds.X + (index + 1) * spacing);
			}
			else
			{
				tickX = (float)(bounds.X + bounds.Width - (index + 1) * spacing);
			}

			// 绘制最左端或最右端的刻度线
			if (index == 0)
			{
				if (!axis.IsReversed())
				{
					edgeX = bounds.X;
				}
				else
				{
					edgeX = bounds.Right;
				}

				DrawAxisLine(context, axis, isSecondary, edgeX, position, bounds);

				firstHalf = edgeX;
				if (!axis.IsReversed())
				{
					firstHalf -= (float)(spacing * axis.GetTickSkip() / 2);
				}
				else
				{
					firstHalf += (float)(spacing * axis.GetTickSkip() / 2);
				}

				if (firstHalf > bounds.X && firstHalf < (bounds.X + bounds.Width))
				{
					DrawTickMarks(context, axis, isSecondary, firstHalf, position, bounds);
				}
			}

			// With a skip of 3, boundaries 3, 6 and 9 get DrawAxisLine, and the points 1.5 slots
			// before each of them get DrawTickMarks.
			if ((index + 1) % axis.GetTickSkip() == 0)
			{
				if (tickX >= bounds.X && tickX <= (bounds.X + bounds.Width) && Math.Abs(lastMajor - tickX) > axis.GetFormatOne().GetWidth() / 2F)
				{
					DrawAxisLine(context, axis, isSecondary, tickX, position, bounds);
					lastMajor = tickX;
				}

				halfTick = tickX;
				if (!axis.IsReversed())
				{
					halfTick -= (float)(spacing * axis.GetTickSkip() / 2);
				}
				else
				{
					halfTick += (float)(spacing * axis.GetTickSkip() / 2);
				}

				if (halfTick > bounds.X && halfTick < (bounds.X + bounds.Width) && Math.Abs(lastMinor - halfTick) > axis.GetFormatOne().GetWidth() / 2F)
				{
					DrawTickMarks(context, axis, isSecondary, halfTick, position, bounds);
					lastMinor = halfTick;
				}
			}
		}
	}

	/// <summary>
	/// Time-scale counterpart of DrawLinearTicks for a horizontal axis. The first pass walks
	/// TickValues and moves majorX by spacing times the DateDifference count of one major interval
	/// after each tick, drawing every tick-skip-th position. The second pass walks minor intervals
	/// from the minimum and draws DrawTickMarks at those not landing on a major boundary, stopping
	/// at the first position outside bounds.
	/// </summary>
	private static void DrawCategoryGridLines(RenderContext context, ChartAxisScale axis, bool isSecondary, float position, System.Drawing.Rectangle bounds)
	{
		float minorX, majorX, divisions;
		int index, nextMajor, minimum;
		AxisScale baseScale;
		int nextMinor;
		float advance;
		int current;
		ArrayList ticks = axis.TickValues;

		// With no tick values, the method returns before drawing anything, including the axis
		// line.
		if (ticks.Count <= 0)
		{
			return;
		}

		ChartTitle chart = axis.GetBaseObject();
		axis.GetFormatOne().DrawLine(bounds.X, position, bounds.Right, position);

		divisions = 0;
		int maximum = (int)axis.GetMaximum();
		minimum = (int)axis.GetMinimum();
		baseScale = axis.GetBaseUnitScale();
		// Divisions are counted in base units. If DateDifference between maximum and minimum is
		// 30, crossing between gives 31 divisions; otherwise it gives 30, or 30.5 with
		// IsShiftedHalf.
		if (chart.GetPrimaryAxis().IsCrossBetween() || chart.IsLegendVisible())
		{
			divisions = DateDifference(baseScale, maximum, minimum, axis.GetBaseObject().IsEnabledFlag()) + 1;
		}
		else
		{
			divisions = DateDifference(baseScale, maximum, minimum, axis.GetBaseObject().IsEnabledFlag());
			if (divisions == 0)
			{
				divisions = 1;
			}

			if (axis.IsShiftedHalf)
			{
				divisions = divisions + 0.5F;
			}
		}

		double spacing = bounds.Width / (double)divisions;

		advance = 0;
		majorX = 0;
		if (axis.IsReversed())
		{
			majorX = bounds.X + bounds.Width;
		}
		else
		{
			majorX = bounds.X;
		}

		for (index = 0; index < ticks.Count; index++)
		{
			int tick = Convert.ToInt32(axis.TickValues[index]);
			// Each tick moves majorX by the width of its own major interval, which is measured per
			// tick rather than assumed constant, before the mark is tested. The first drawn major
			// mark is therefore one interval in from the edge, and the edge itself is drawn at
			// index 0.
			advance = (float)(spacing * DateDifference(baseScale, AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), tick, axis.GetBaseObject().IsEnabledFlag()), tick, axis.GetBaseObject().IsEnabledFlag()));
			if (axis.IsReversed())
			{
				majorX -= advance;
			}
			else
			{
				majorX += advance;
			}

			if (index == 0)
			{
				float edgeX;
				if (!axis.IsReversed())
				{
					edgeX = bounds.X;
				}
				else
				{
					edgeX = bounds.Right;
				}

				DrawAxisLine(context, axis, isSecondary, edgeX, position, bounds);
			}

			if (index % axis.GetTickSkip() == 0 && majorX + SnapTolerance >= bounds.X && majorX - SnapTolerance <= bounds.X + bounds.Width)
			{
				DrawAxisLine(context, axis, isSecondary, majorX, position, bounds);
			}
		}

		if (axis.IsReversed())
		{
			minorX = bounds.X + bounds.Width;
		}
		else
		{
			minorX = bounds.X;
		}

		// nextMajor stays ahead of the minor walk. A minor step that lands exactly on it is not
		// drawn as a minor mark, and nextMajor moves on. A step that reaches or passes it also
		// moves nextMajor one interval further.
		current = minimum;
		nextMajor = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), minimum, axis.GetBaseObject().IsEnabledFlag());

		// A do-while runs at least one minor step, and ends after the first step whose position
		// leaves the bounds.
		do
		{
			bool isMinor = true;

			nextMinor = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMinorUnitScale(), (int)axis.GetMinorUnit(), current, axis.GetBaseObject().IsEnabledFlag());
			if (nextMinor == nextMajor)
			{
				isMinor = false;
				nextMajor = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), nextMajor, axis.GetBaseObject().IsEnabledFlag());
			}

			if (nextMinor >= nextMajor)
			{
				nextMajor = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), nextMajor, axis.GetBaseObject().IsEnabledFlag());
			}

			float minorAdvance = (float)(spacing * DateDifference(baseScale, nextMinor, current, axis.GetBaseObject().IsEnabledFlag()));
			if (axis.IsReversed())
			{
				minorX -= minorAdvance;
			}
			else
			{
				minorX += minorAdvance;
			}

			if (isMinor)
			{
				if (minorX >= bounds.X && minorX <= (bounds.X + bounds.Width))
				{
					DrawTickMarks(context, axis, isSecondary, minorX, position, bounds);
				}
			}

			current = nextMinor;
		} while (minorX >= bounds.X && minorX <= (bounds.X + bounds.Width));
	}

	/// <summary>
	/// Draws a horizontal value axis. position is first moved past the axis title by its height
	/// plus the title gap: down when TitlePosition is 1 and up when it is 2. The method then draws
	/// the axis line and one DrawAxisLine mark per TickValues entry, placed linearly between
	/// minimum and maximum. On log scales it adds DrawMinorTicks between neighbours. Linear scales
	/// finish with the DrawGridLines overload that takes the axis span.
	/// </summary>
	internal static void DrawValueGridLines(RenderContext context, ChartAxisScale axis, bool isSecondary, float position, System.Drawing.Rectangle bounds, ChartSeriesNode node)
	{
		if (DrawingUtils.IsEmptyRectangle(bounds))
		{
			return;
		}

		if (axis.Title != null)
		{
			if (axis.TitlePosition == 1)
				position += axis.Title.Size.Height + axis.GetTitleGap();
			else if (axis.TitlePosition == 2)
				position -= axis.Title.Size.Height + axis.GetTitleGap();
		}

		axis.GetFormatOne().DrawLine(bounds.X, position, bounds.Right, position);

		// Prepare initial data
		ArrayList ticks = axis.TickValues;
		int index;
		double majorUnit, tick;
		double maximum = axis.IsLogScale() ? axis.ToLogarithm(axis.GetMaximum()) : axis.GetMaximum();
		double minimum = axis.IsLogScale() ? axis.ToLogarithm(axis.GetMinimum()) : axis.GetMinimum();
		majorUnit = axis.IsLogScale() ? axis.ToLogarithm(axis.GetMajorUnit()) : axis.GetMajorUnit();

		if (!axis.IsReversed())
		{
			for (index = 0; index < ticks.Count; index++)
			{
				tick = Convert.ToDouble(ticks[index]);
				if (axis.IsLogScale())
				{
					axis.ToScaleValue(tick);
				}

				// Ticks from index 2 on are compared with the previous tick, and indexes 0 and 1
				// with the next one. In the forward direction, a tick closer than MinSpacingRatio
				// × majorUnit is skipped, so with major 10 a last tick at 98 after 90 (gap 8,
				// under 9.8) is left out.
				if (index - 1 > 0)
				{
					if (Math.Abs(DrawingUtils.SubtractWithPrecision(tick, Convert.ToDouble(ticks[index - 1]))) < majorUnit * MinSpacingRatio)
					{
						continue;
					}
				}
				else if (index + 1 < ticks.Count && Math.Abs(DrawingUtils.SubtractWithPrecision(tick, Convert.ToDouble(ticks[index + 1]))) < majorUnit * MinSpacingRatio)
					continue;

				// Example: with minimum 0, maximum 50 and 300 px of width, tick 20 lands 120 px
				// from the left edge.
				float tickX = (float)(bounds.X + (tick - minimum) / (maximum - minimum) * bounds.Width);

				// Minor log ticks are drawn between the previous tick and this one, so the first
				// tick starts no interval.
				if (axis.IsLogScale() && index > 0)
				{
					DrawMinorTicks(context, axis, isSecondary, position, bounds.X, bounds.Right, Convert.ToDouble(ticks[index - 1]), Convert.ToDouble(ticks[index]));
				}

				DrawAxisLine(context, axis, isSecondary, tickX, position, bounds);
			}
		}
		else
		{
			// A reversed axis is walked from the last tick back and measured from the right. Here
			// a tick is kept only when its gap to the neighbour chosen by the same index rule
			// equals majorUnit exactly.
			for (index = ticks.Count - 1; index >= 0; index--)
			{
				tick = Convert.ToDouble(ticks[index]);
				if (axis.IsLogScale())
				{
					axis.ToScaleValue(tick);
				}

				if (index - 1 > 0)
				{
					if (Math.Abs(DrawingUtils.SubtractWithPrecision(tick, Convert.ToDouble(ticks[index - 1]))) != majorUnit)
					{
						continue;
					}
				}
				else if (index + 1 < ticks.Count && Math.Abs(DrawingUtils.SubtractWithPrecision(tick, Convert.ToDouble(ticks[index + 1]))) != majorUnit)
					continue;

				float tickX = (float)(bounds.X + (maximum - tick) / (maximum - minimum) * bounds.Width);

				if (axis.IsLogScale() && index < ticks.Count - 1)
				{
					DrawMinorTicks(context, axis, isSecondary, position, bounds.X, bounds.Right, Convert.ToDouble(ticks[index]), Convert.ToDouble(ticks[index + 1]));
				}

				DrawAxisLine(context, axis, isSecondary, tickX, position, bounds);
			}
		}

		if (!axis.IsLogScale())
		{
			DrawGridLines(context, axis, isSecondary, position, bounds.X, bounds.Right, bounds);
		}
	}

	/// <summary>
	/// Draws a vertical category axis at x = position. It uses the slot arithmetic of
	/// DrawLinearTicks along the height, with y measured up from the bottom, or down from the top
	/// when reversed. Boundaries go to the five-argument DrawAxisLine and half-group points to
	/// DrawAxisLine2. Label-count and IsShiftedHalf adjustments do not apply here, and time-scale
	/// axes go to DrawCategoryTicks.
	/// </summary>
	internal static void DrawVerticalTicks(RenderContext context, ChartAxisScale axis, bool isSecondary, float position, System.Drawing.Rectangle bounds, int categoryCount)
	{
		if (DrawingUtils.IsEmptyRectangle(bounds))
		{
			return;
		}

		if (axis.GetCategoryType() == AxisKind.TimeScale)
		{
			DrawCategoryTicks(context, axis, isSecondary, position, bounds);
			return;
		}

		axis.GetFormatOne().DrawLine(position, bounds.Y, position, bounds.Bottom);

		int index;
		float firstHalf, halfTick;
		double spacing;
		int divisions;
		float tickY, edgeY;
		ChartTitle chart = axis.GetBaseObject();

		divisions = 0;
		// Example with 4 categories over 200 px: one slot per category gives 50 px spacing, and 3
		// gaps give about 66.7 px.
		if (axis.IsCrossBetween() || chart.IsLegendVisible())
		{
			divisions = categoryCount;
		}
		else
		{
			divisions = categoryCount - 1;
			if (divisions == 0)
			{
				divisions = 1;
			}
		}

		spacing = bounds.Height / (double)divisions;

		for (index = 0; index < categoryCount; index++)
		{
			// 绘制当前分类轴的刻度线
			if (axis.IsReversed())
			{
				tickY = (float)(bounds.Y + (index + 1) * spacing);
			}
			else
			{
				tickY = (float)(bounds.Y + bounds.Height - (index + 1) * spacing);
			}

			// 绘制最上端或最下端的刻度线
			if (index == 0)
			{
				if (axis.IsReversed())
				{
					edgeY = bounds.Y;
				}
				else
				{
					edgeY = bounds.Bottom;
				}

				if (edgeY >= bounds.Y && edgeY <= (bounds.Y + bounds.Height))
				{
					DrawAxisLine(context, axis, isSecondary, position, edgeY);
				}

				firstHalf = edgeY;
				if (!axis.IsReversed())
				{
					firstHalf += (float)(spacing * axis.GetTickSkip() / 2);
				}
				else
				{
					firstHalf -= (float)(spacing * axis.GetTickSkip() / 2);
				}

				if (firstHalf >= bounds.Y && firstHalf <= (bounds.Y + bounds.Height))
				{
					DrawAxisLine2(context, axis, isSecondary, position, firstHalf, bounds);
				}
			}

			// Only every tick-skip-th boundary, counted from 1, gets a boundary mark and a
			// half-group mark.
			if ((index + 1) % axis.GetTickSkip() == 0)
			{
				if (tickY >= bounds.Y && tickY <= (bounds.Y + bounds.Height))
				{
					DrawAxisLine(context, axis, isSecondary, position, tickY);
				}

				// On a non-reversed axis, the half-group mark sits below the boundary, towards the
				// previous one. With 50 px spacing and skip 1, the boundary at Bottom − 50 gets
				// its half mark at Bottom − 25.
				halfTick = tickY;
				if (!axis.IsReversed())
				{
					halfTick += (float)(spacing * axis.GetTickSkip() / 2);
				}
				else
				{
					halfTick -= (float)(spacing * axis.GetTickSkip() / 2);
				}

				if (halfTick >= bounds.Y && halfTick <= (bounds.Y + bounds.Height))
				{
					DrawAxisLine2(context, axis, isSecondary, position, halfTick, bounds);
				}
			}
		}
	}

	/// <summary>
	/// Vertical time-scale counterpart of DrawCategoryGridLines. It uses the same major walk over
	/// TickValues and the same minor walk with nextMajor tracking, but y decreases from the bottom,
	/// or increases from the top when reversed. Minor marks go through DrawAxisLine2. Unlike the
	/// horizontal helper, it has no empty-tick check and no IsShiftedHalf adjustment.
	/// </summary>
	private static void DrawCategoryTicks(RenderContext context, ChartAxisScale axis, bool isSecondary, float position, System.Drawing.Rectangle bounds)
	{
		float minorY, majorY;
		int index, nextMajor, divisions, minimum;
		AxisScale baseScale;
		int nextMinor;
		float advance;
		int current;
		ArrayList ticks = axis.TickValues;
		ChartTitle chart = axis.GetBaseObject();

		axis.GetFormatOne().DrawLine(position, bounds.Y, position, bounds.Bottom);

		divisions = 0;
		int maximum = (int)axis.GetMaximum();
		minimum = (int)axis.GetMinimum();
		baseScale = axis.GetBaseUnitScale();
		if (chart.GetPrimaryAxis().IsCrossBetween() || chart.IsLegendVisible())
		{
			divisions = DateDifference(baseScale, maximum, minimum, axis.GetBaseObject().IsEnabledFlag()) + 1;
		}
		else
		{
			divisions = DateDifference(baseScale, maximum, minimum, axis.GetBaseObject().IsEnabledFlag());
			if (divisions == 0)
			{
				divisions = 1;
			}
		}

		// spacing is pixels per base unit. Each major tick moves majorY by spacing times the
		// DateDifference count of one major interval from that tick.
		double spacing = bounds.Height / (double)divisions;

		advance = 0;
		majorY = 0;
		if (axis.IsReversed())
		{
			majorY = bounds.Y;
		}
		else
		{
			majorY = bounds.Y + bounds.Height;
		}

		for (index = 0; index < ticks.Count; index++)
		{
			int tick = Convert.ToInt32(axis.TickValues[index]);
			advance = (float)(spacing * DateDifference(baseScale, AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), tick, axis.GetBaseObject().IsEnabledFlag()), tick, axis.GetBaseObject().IsEnabledFlag()));
			if (axis.IsReversed())
			{
				majorY += advance;
			}
			else
			{
				majorY -= advance;
			}

			if (index == 0)
			{
				float edgeY;
				if (axis.IsReversed())
				{
					edgeY = bounds.Y;
				}
				else
				{
					edgeY = bounds.Bottom;
				}

				DrawAxisLine(context, axis, isSecondary, position, edgeY);
			}

			if (index % axis.GetTickSkip() == 0 && majorY + SnapTolerance >= bounds.Y && majorY - SnapTolerance <= bounds.Y + bounds.Height)
			{
				DrawAxisLine(context, axis, isSecondary, position, majorY);
			}
		}

		if (axis.IsReversed())
		{
			minorY = bounds.Y;
		}
		else
		{
			minorY = bounds.Y + bounds.Height;
		}

		// The minor walk starts at the minimum with nextMajor one major interval ahead. Any minor
		// position matching it is left to the major marks drawn above.
		current = minimum;
		nextMajor = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), minimum, axis.GetBaseObject().IsEnabledFlag());

		do
		{
			bool isMinor = true;

			nextMinor = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMinorUnitScale(), (int)axis.GetMinorUnit(), current, axis.GetBaseObject().IsEnabledFlag());
			if (nextMinor == nextMajor)
			{
				isMinor = false;
				nextMajor = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), nextMajor, axis.GetBaseObject().IsEnabledFlag());
			}

			if (nextMinor >= nextMajor)
			{
				nextMajor = AddDateInterval(axis.GetBaseUnitScale(), axis.GetMajorUnitScale(), (int)axis.GetMajorUnit(), nextMajor, axis.GetBaseObject().IsEnabledFlag());
			}

			float minorAdvance = (float)(spacing * DateDifference(baseScale, nextMinor, current, axis.GetBaseObject().IsEnabledFlag()));
			if (axis.IsReversed())
			{
				minorY += minorAdvance;
			}
			else
			{
				minorY -= minorAdvance;
			}

			if (isMinor)
			{
				if (minorY >= bounds.Y && minorY <= (bounds.Y + bounds.Height))
				{
					DrawAxisLine2(context, axis, isSecondary, position, minorY, bounds);
				}
			}

			current = nextMinor;
		} while (minorY >= bounds.Y && minorY <= (bounds.Y + bounds.Height));
	}
}
