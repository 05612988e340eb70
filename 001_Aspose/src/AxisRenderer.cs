/*
 * Draws the axis parts of a chart onto a RenderContext through LineDrawer.uof: straight gridlines
 * across a plot rectangle, ring-shaped gridlines for a polar layout, and a vertical value axis
 * with its labels, major ticks and minor ticks. DrawGridLines and DrawPolarGrid convert axis
 * values into pixel offsets inside the given bounds and stroke one line per step from the minimum
 * up to the maximum. DrawAxisLabels walks the axis value list. For each value it keeps, it formats
 * and draws a label, then calls DrawAxisLine and, for bskp() axes, DrawMinorTicks. For axes where
 * bskp() is false it calls DrawTickLines once at the end. These three helpers share one rule for
 * choosing which side of the axis a tick goes on. Settings are read from the SheetComponentSet
 * passed in. The only things written back are label texts in its bshl list and the position and
 * size of the renderer's host.
 */
using System;
using System.Diagnostics;

using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells;
using Aspose.Cells.Charts;

internal partial struct AxisRenderer
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static int HorizontalAngleThreshold = 0x22;
	/// <summary>
	/// Relative tolerance used by DrawAxisLabels: a value is skipped when its gap to a neighbour
	/// differs from the major unit by more than this fraction of the unit.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static double TickSkipRatio = 1E-10;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static float Epsilon = 0.01f;

	/// <summary>
	/// Draws straight major and minor gridlines across bounds. Values are mapped to pixel offsets
	/// with scale, which is pixels per axis unit, and each offset is measured from an edge of
	/// bounds chosen by isRotated, bskj() and bskq(). Major lines use the LineStyle from GetFonts()
	/// and minor lines the one from GetBorders(). When bskp() is true, the minor lines follow a
	/// separate per-decade loop instead of a fixed step.
	/// </summary>
	internal static void DrawGridLines(RenderContext context, SheetComponentSet axis, Rectangle bounds, bool isRotated, ChartSeries series)
	{
		// An empty rectangle leaves no length to divide, so the method returns without drawing.
		if (DrawingUtils.IsEmptyRectangle(bounds))
		{
			return;
		}
		// Neither the major nor the minor style is enabled, so there is nothing to stroke.
		if (!axis.GetFonts().bgxr() && !axis.GetBorders().bgxr())
		{
			return;
		}
		double offset;
		double minorOffset;
		double logOffset;
		double minorPos;
		double majorPos;
		double maxValue;
		double minValue;
		double upper;
		int categoryCount;
		double scale;
		int length = 0;
		// length is the pixel extent the axis runs along: the width when bskj() is 0 or 2, unless
		// isRotated swaps it to the height, and the reverse for other bskj() values.
		if (isRotated)
		{
			if (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2)
			{
				length = bounds.Height;
			}
			else
			{
				length = bounds.Width;
			}
		}
		else
		{
			if (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2)
			{
				length = bounds.Width;
			}
			else
			{
				length = bounds.Height;
			}
		}
		scale = 0.0;
		// The date path applies only when bskl() is 2 and bskj() is 0 or 2; it steps and measures
		// in date units through AddDateUnits and DateDifference rather than by plain subtraction.
		bool isDateAxis = axis.bskl() == (AxisKind)2 && (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2);
		// When bskp() is true the maximum and the major unit go through Log10Safe, so steps are
		// taken in exponent space.
		maxValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskw()) : axis.bskw();
		double majorUnit = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsku()) : axis.bsku();
		// Unless series.aqhk() is true, an axis with bskj() 0 or 2 is divided into equal integer
		// slots, so bskw() and bsla() are truncated to int.
		if (!series.aqhk() && (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2))
		{
			upper = (int)axis.bskw();
			minValue = (int)axis.bsla();
			if (isDateAxis)
			{
				// Date counts use DateDifference between the truncated bounds. The same extra-slot
				// rule as the non-date branch applies, but maxValue advances by one date unit via
				// AddDateUnits with bskv().
				if (axis.GetContainer().bldd().bski() || axis.GetContainer().zsx())
				{
					categoryCount = DateDifference(axis.bskk(), (int)upper, (int)minValue, axis.GetContainer().ztr()) + 1;
					maxValue = AddDateUnits(axis.bskk(), axis.bskv(), 1, (int)maxValue, axis.GetContainer().ztr());
				}
				else
				{
					categoryCount = DateDifference(axis.bskk(), (int)upper, (int)minValue, axis.GetContainer().ztr());
					if (categoryCount == 0)
					{
						categoryCount = 1;
					}
				}
			}
			else
			{
				// With bski() or zsx() set, the range gets one extra slot and maxValue grows by
				// one so the loop also reaches the far edge. Example: upper 5, minValue 1 and
				// length 400 give categoryCount 5, scale 80 and maxValue 6; without the flags
				// categoryCount is 4 and scale 100.
				if (axis.GetContainer().bldd().bski() || axis.GetContainer().zsx())
				{
					categoryCount = ((int)upper) - ((int)minValue) + 1;
					maxValue = maxValue + 1;
				}
				else
				{
					categoryCount = ((int)upper) - ((int)minValue);
					// A zero count would make the division below by zero, so one slot is used
					// instead and scale equals length.
					if (categoryCount == 0)
					{
						categoryCount = 1;
					}
				}
			}
			scale = length / (double)categoryCount;
		}
		else
		{
			// Value axes map the continuous range linearly: for bsla() 0, bskw() 50 and length
			// 200, scale is 4 pixels per unit.
			upper = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskw()) : axis.bskw();
			minValue = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsla()) : axis.bsla();
			scale = length / (upper - minValue);
		}
		// Major lines start at minValue and advance by majorUnit; a unit of zero or less is
		// skipped because the loop could not advance.
		if (axis.GetFonts().bgxr() && majorUnit > 0)
		{
			majorPos = minValue;
			while (majorPos <= maxValue)
			{
				if (isDateAxis)
				{
					// Date offsets are scale times the DateDifference count from minValue, not the
					// raw difference of the two values.
					int units = DateDifference(axis.bskk(), (int)majorPos, (int)minValue, axis.GetContainer().ztr());
					offset = scale * units;
				}
				else
				{
					offset = scale * (majorPos - minValue);
				}
				// When bldk().axdo().axfh() is true, lines exactly at minValue and maxValue are
				// left out; otherwise every step is drawn.
				if (!axis.GetContainer().bldk().axdo().axfh() || (majorPos != minValue && majorPos != maxValue))
				{
					// There are four layouts. Without rotation and bskj() 0 or 2, or with rotation
					// and another bskj(), lines are vertical at X + offset, or at Right - offset
					// when bskq() is true. In the other two cases lines are horizontal at Bottom -
					// offset, or at Y + offset when bskq() is true.
					if (isRotated)
					{
						if (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2)
						{
							if (axis.bskq())
							{
								LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Y + offset), (float)bounds.Right, (float)(bounds.Y + offset), (LineStyle)axis.GetFonts());
							}
							else
							{
								LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Bottom - offset), (float)bounds.Right, (float)(bounds.Bottom - offset), (LineStyle)axis.GetFonts());
							}
						}
						else
						{
							if (axis.bskq())
							{
								LineDrawer.uof(context, (float)(bounds.Right - offset), (float)bounds.Y, (float)(bounds.Right - offset), (float)bounds.Bottom, (LineStyle)axis.GetFonts());
							}
							else
							{
								LineDrawer.uof(context, (float)(bounds.X + offset), (float)bounds.Y, (float)(bounds.X + offset), (float)bounds.Bottom, (LineStyle)axis.GetFonts());
							}
						}
					}
					else
					{
						if (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2)
						{
							if (axis.bskq())
							{
								LineDrawer.uof(context, (float)(bounds.Right - offset), (float)bounds.Y, (float)(bounds.Right - offset), (float)bounds.Bottom, (LineStyle)axis.GetFonts());
							}
							else
							{
								LineDrawer.uof(context, (float)(bounds.X + offset), (float)bounds.Y, (float)(bounds.X + offset), (float)bounds.Bottom, (LineStyle)axis.GetFonts());
							}
						}
						else
						{
							if (axis.bskq())
							{
								LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Y + offset), (float)bounds.Right, (float)(bounds.Y + offset), (LineStyle)axis.GetFonts());
							}
							else
							{
								LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Bottom - offset), (float)bounds.Right, (float)(bounds.Bottom - offset), (LineStyle)axis.GetFonts());
							}
						}
					}
				}
				// Date axes add majorUnit date units via AddDateUnits. Series where aqhk() is
				// true, and axes with other bskj() values, use AddWithPrecision. The remaining
				// slot-based axes add majorUnit times bsle().
				if (isDateAxis)
				{
					majorPos = AddDateUnits(axis.bskk(), axis.bskv(), (int)majorUnit, (int)majorPos, axis.GetContainer().ztr());
				}
				else
				{
					if (series.aqhk())
					{
						majorPos = DrawingUtils.AddWithPrecision(majorPos, majorUnit);
					}
					else
					{
						if (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2)
						{
							majorPos = majorPos + majorUnit * axis.bsle();
						}
						else
						{
							majorPos = DrawingUtils.AddWithPrecision(majorPos, majorUnit);
						}
					}
				}
			}
		}
		// Axes where bskp() is false place minor lines at a fixed minorUnit step; the else branch
		// handles bskp() axes.
		if (!axis.bskp())
		{
			double minorUnit = axis.bsky();
			if (axis.GetBorders().bgxr() && minorUnit > 0)
			{
				// For date axes, the length of one major step in date units is measured from
				// minValue. Minor positions whose unit count divides evenly by it are recognised
				// as lying on a major line.
				int majorUnitLength = 0;
				if (isDateAxis)
				{
					int firstMajor = AddDateUnits(axis.bskk(), axis.bskv(), (int)majorUnit, (int)minValue, axis.GetContainer().ztr());
					majorUnitLength = DateDifference(axis.bskk(), firstMajor, (int)minValue, axis.GetContainer().ztr());
				}
				minorPos = minValue;
				while (minorPos <= maxValue)
				{
					// Minor lines that coincide with a drawn major line are skipped, so the same
					// row is not stroked twice in two styles. Example: minValue 0, majorUnit 10
					// and minorUnit 2.5 skip 0, 10 and 20 but draw 2.5, 5 and 7.5.
					bool onMajorLine = false;
					if (isDateAxis)
					{
						int units = DateDifference(axis.bskk(), (int)minorPos, (int)minValue, axis.GetContainer().ztr());
						minorOffset = scale * units;
						if (units % majorUnitLength == 0 && axis.GetFonts().bgxr())
						{
							onMajorLine = true;
						}
					}
					else
					{
						minorOffset = scale * (minorPos - minValue);
						if (DrawingUtils.SubtractWithPrecision(minorPos, minValue) % majorUnit == 0.0 && axis.GetFonts().bgxr())
						{
							onMajorLine = true;
						}
					}
					// Same edge rule as the major loop.
					if (!axis.GetContainer().bldk().axdo().axfh() || (minorPos != minValue && minorPos != maxValue))
					{
						if (!onMajorLine)
						{
							if (isRotated)
							{
								if (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2)
								{
									if (axis.bskq())
									{
										LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Y + minorOffset), (float)bounds.Right, (float)(bounds.Y + minorOffset), (LineStyle)axis.GetBorders());
									}
									else
									{
										LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Bottom - minorOffset), (float)bounds.Right, (float)(bounds.Bottom - minorOffset), (LineStyle)axis.GetBorders());
									}
								}
								else
								{
									if (axis.bskq())
									{
										LineDrawer.uof(context, (float)(bounds.Right - minorOffset), (float)bounds.Y, (float)(bounds.Right - minorOffset), (float)bounds.Bottom, (LineStyle)axis.GetBorders());
									}
									else
									{
										LineDrawer.uof(context, (float)(bounds.X + minorOffset), (float)bounds.Y, (float)(bounds.X + minorOffset), (float)bounds.Bottom, (LineStyle)axis.GetBorders());
									}
								}
							}
							else
							{
								if (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2)
								{
									if (axis.bskq())
									{
										LineDrawer.uof(context, (float)(bounds.Right - minorOffset), (float)bounds.Y, (float)(bounds.Right - minorOffset), (float)bounds.Bottom, (LineStyle)axis.GetBorders());
									}
									else
									{
										LineDrawer.uof(context, (float)(bounds.X + minorOffset), (float)bounds.Y, (float)(bounds.X + minorOffset), (float)bounds.Bottom, (LineStyle)axis.GetBorders());
									}
								}
								else
								{
									if (axis.bskq())
									{
										LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Y + minorOffset), (float)bounds.Right, (float)(bounds.Y + minorOffset), (LineStyle)axis.GetBorders());
									}
									else
									{
										LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Bottom - minorOffset), (float)bounds.Right, (float)(bounds.Bottom - minorOffset), (LineStyle)axis.GetBorders());
									}
								}
							}
						}
					}
					// Minor positions advance by the same rules as major ones, except that date
					// axes pass bskz() to AddDateUnits instead of bskv().
					if (isDateAxis)
					{
						minorPos = AddDateUnits(axis.bskk(), axis.bskz(), (int)minorUnit, (int)minorPos, axis.GetContainer().ztr());
					}
					else
					{
						if (series.aqhk())
						{
							minorPos = DrawingUtils.AddWithPrecision(minorPos, minorUnit);
						}
						else
						{
							if (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2)
							{
								minorPos = minorPos + minorUnit * axis.bsle();
							}
							else
							{
								minorPos = DrawingUtils.AddWithPrecision(minorPos, minorUnit);
							}
						}
					}
				}
			}
		}
		else
		{
			// When bskp() is true, minor lines are placed inside each decade. For every exponent
			// step, the positions log10(factor^magnitude * 10^exponent) for factor 1 to 10 are
			// drawn while they do not pass maxValue.
			double minorUnit = axis.bsky();
			int magnitude = DrawingUtils.GetOrderOfMagnitude(minorUnit);
			double logStep = axis.bskp() ? DrawingUtils.Log10Safe(minorUnit) : minorUnit;
			if (axis.GetBorders().bgxr() && minorUnit > 0)
			{
				// The outer bound is maxValue plus one logStep, so the decade starting just below
				// maxValue still gets its inner lines; the position <= maxValue check stops any
				// that overshoot.
				for (double exponent = minValue; exponent <= maxValue + logStep; exponent = DrawingUtils.AddWithPrecision(exponent, logStep))
				{
					for (int factor = 1; factor <= 10; factor++)
					{
						double position = System.Math.Pow((double)factor, (double)magnitude) * System.Math.Pow(10.0, exponent);
						position = DrawingUtils.Log10Safe(position);
						// Factor 1 is drawn only in the first decade. Example with magnitude 1,
						// minValue 0 and logStep 1: the first pass draws log10 of 1 to 10, that is
						// 0 to 1. The next pass draws log10 of 20 to 100, because its factor 1
						// would give 10 again.
						if (factor != 1 || exponent == minValue)
						{
							if (position <= maxValue)
							{
								// These lines use scale times the distance from minValue directly,
								// without the onMajorLine check or the axfh() edge rule used
								// above.
								logOffset = scale * (position - minValue);
								if (isRotated)
								{
									if (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2)
									{
										if (axis.bskq())
										{
											LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Y + logOffset), (float)bounds.Right, (float)(bounds.Y + logOffset), (LineStyle)axis.GetBorders());
										}
										else
										{
											LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Bottom - logOffset), (float)bounds.Right, (float)(bounds.Bottom - logOffset), (LineStyle)axis.GetBorders());
										}
									}
									else
									{
										if (axis.bskq())
										{
											LineDrawer.uof(context, (float)(bounds.Right - logOffset), (float)bounds.Y, (float)(bounds.Right - logOffset), (float)bounds.Bottom, (LineStyle)axis.GetBorders());
										}
										else
										{
											LineDrawer.uof(context, (float)(bounds.X + logOffset), (float)bounds.Y, (float)(bounds.X + logOffset), (float)bounds.Bottom, (LineStyle)axis.GetBorders());
										}
									}
								}
								else
								{
									if (axis.bskj() == 0 || axis.bskj() == (AxisKind5)2)
									{
										if (axis.bskq())
										{
											LineDrawer.uof(context, (float)(bounds.Right - logOffset), (float)bounds.Y, (float)(bounds.Right - logOffset), (float)bounds.Bottom, (LineStyle)axis.GetBorders());
										}
										else
										{
											LineDrawer.uof(context, (float)(bounds.X + logOffset), (float)bounds.Y, (float)(bounds.X + logOffset), (float)bounds.Bottom, (LineStyle)axis.GetBorders());
										}
									}
									else
									{
										if (axis.bskq())
										{
											LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Y + logOffset), (float)bounds.Right, (float)(bounds.Y + logOffset), (LineStyle)axis.GetBorders());
										}
										else
										{
											LineDrawer.uof(context, (float)bounds.X, (float)(bounds.Bottom - logOffset), (float)bounds.Right, (float)(bounds.Bottom - logOffset), (LineStyle)axis.GetBorders());
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws major and minor rings for a polar layout as closed polygons with count vertices,
	/// centred in bounds, with radius half of bounds.Width. Each ring value gives ringRadius =
	/// radius * (value - min) / (max - min). Example: min 0, max 100, majorUnit 20 and Width 300
	/// give rings of radius 30, 60, 90, 120 and 150.
	/// </summary>
	internal static void DrawPolarGrid(RenderContext context, SheetComponentSet axis, Rectangle bounds, int count)
	{
		if (DrawingUtils.IsEmptyRectangle(bounds))
		{
			return;
		}
		double angle;
		// Angular spacing between vertices; count 6 gives π/3.
		double step = Math.PI * 2 / count;
		double centerX = bounds.X + bounds.Width / 2.0;
		double centerY = bounds.Y + bounds.Height / 2.0;
		double radius = bounds.Width / 2.0;
		double distance;
		// When zqr is set and this axis is the one returned by bldl(), the range and units come
		// from bshv, bshw, bshx and bshy, passed through Log10Safe when bskp() is true. Otherwise
		// they come from Left(), Top(), Bottom() and Depth() as they are.
		if (axis.GetContainer().zqr && object.ReferenceEquals(axis, axis.GetContainer().bldl()))
		{
			distance = 0;
			double rangeMax = axis.bskp() ? DrawingUtils.Log10Safe(axis.bshv) : axis.bshv;
			double rangeMin = axis.bskp() ? DrawingUtils.Log10Safe(axis.bshw) : axis.bshw;
			double majorUnit = axis.bskp() ? DrawingUtils.Log10Safe(axis.bshx) : axis.bshx;
			double minorUnit = axis.bskp() ? DrawingUtils.Log10Safe(axis.bshy) : axis.bshy;
			if (majorUnit > 0)
			{
				// Rings start one unit above the minimum, so no zero-radius ring is drawn at the
				// centre.
				double value = rangeMin + majorUnit;
				while (value <= rangeMax)
				{
					distance = Math.Abs(value - rangeMin);
					double ringRadius = radius * distance / (rangeMax - rangeMin);
					// The first vertex is straight above the centre. The angle then decreases by
					// step, and because y is subtracted from centerY, this walks clockwise on
					// screen.
					angle = Math.PI / 2;
					PointF previous = PointF.Empty;
					for (int index = 0; index < count; index++)
					{
						if (axis.GetFonts().bgxr())
						{
							double pointX = centerX + ringRadius * Math.Cos(angle);
							double pointY = centerY - ringRadius * Math.Sin(angle);
							PointF point = new PointF((float)pointX, (float)pointY);
							// For the first vertex, previous is set to the vertex one step back,
							// which is the polygon's last vertex, so the first segment drawn
							// closes the ring.
							if (index == 0)
							{
								double startX = centerX + ringRadius * Math.Cos(angle + step);
								double startY = centerY - ringRadius * Math.Sin(angle + step);
								previous = new PointF((float)startX, (float)startY);
							}
							// Segments shorter than one pixel on both axes are not drawn and
							// previous is kept, so the next segment starts from the last vertex
							// actually reached.
							if (Math.Abs(point.X - previous.X) > 1 || Math.Abs(point.Y - previous.Y) > 1)
							{
								LineDrawer.uof(context, point, previous, (LineStyle)axis.GetFonts());
								previous = point;
							}
						}
						angle -= step;
					}
					value = DrawingUtils.AddWithPrecision(value, majorUnit);
				}
			}
			// Minor rings repeat the same walk with minorUnit and the GetBorders() style; they are
			// drawn even where they fall on a major ring.
			if (minorUnit > 0)
			{
				double value = rangeMin + minorUnit;
				while (value <= rangeMax)
				{
					distance = Math.Abs(value - rangeMin);
					double ringRadius = radius * distance / (rangeMax - rangeMin);
					angle = Math.PI / 2;
					PointF previous = PointF.Empty;
					for (int index = 0; index < count; index++)
					{
						if (axis.GetBorders().bgxr())
						{
							double pointX = centerX + ringRadius * Math.Cos(angle);
							double pointY = centerY - ringRadius * Math.Sin(angle);
							PointF point = new PointF((float)pointX, (float)pointY);
							if (index == 0)
							{
								double startX = centerX + ringRadius * Math.Cos(angle + step);
								double startY = centerY - ringRadius * Math.Sin(angle + step);
								previous = new PointF((float)startX, (float)startY);
							}
							if (Math.Abs(point.X - previous.X) > 1 || Math.Abs(point.Y - previous.Y) > 1)
							{
								LineDrawer.uof(context, point, previous, (LineStyle)axis.GetBorders());
								previous = point;
							}
						}
						angle -= step;
					}
					value = DrawingUtils.AddWithPrecision(value, minorUnit);
				}
			}
		}
		else
		{
			// Same ring drawing as above, with the range and units read from Left(), Top(),
			// Bottom() and Depth().
			distance = 0;
			double rangeMax = axis.Left();
			double rangeMin = axis.Top();
			double majorUnit = axis.Bottom();
			double minorUnit = axis.Depth();
			if (majorUnit > 0)
			{
				double value = rangeMin + majorUnit;
				while (value <= rangeMax)
				{
					distance = Math.Abs(value - rangeMin);
					double ringRadius = radius * distance / (rangeMax - rangeMin);
					angle = Math.PI / 2;
					PointF previous = PointF.Empty;
					for (int index = 0; index < count; index++)
					{
						if (axis.GetFonts().bgxr())
						{
							double pointX = centerX + ringRadius * Math.Cos(angle);
							double pointY = centerY - ringRadius * Math.Sin(angle);
							PointF point = new PointF((float)pointX, (float)pointY);
							if (index == 0)
							{
								double startX = centerX + ringRadius * Math.Cos(angle + step);
								double startY = centerY - ringRadius * Math.Sin(angle + step);
								previous = new PointF((float)startX, (float)startY);
							}
							if (Math.Abs(point.X - previous.X) > 1 || Math.Abs(point.Y - previous.Y) > 1)
							{
								LineDrawer.uof(context, point, previous, (LineStyle)axis.GetFonts());
								previous = point;
							}
						}
						angle -= step;
					}
					value = DrawingUtils.AddWithPrecision(value, majorUnit);
				}
			}
			if (minorUnit > 0)
			{
				double value = rangeMin + minorUnit;
				while (value <= rangeMax)
				{
					distance = Math.Abs(value - rangeMin);
					double ringRadius = radius * distance / (rangeMax - rangeMin);
					angle = Math.PI / 2;
					PointF previous = PointF.Empty;
					for (int index = 0; index < count; index++)
					{
						if (axis.GetBorders().bgxr())
						{
							double pointX = centerX + ringRadius * Math.Cos(angle);
							double pointY = centerY - ringRadius * Math.Sin(angle);
							PointF point = new PointF((float)pointX, (float)pointY);
							if (index == 0)
							{
								double startX = centerX + ringRadius * Math.Cos(angle + step);
								double startY = centerY - ringRadius * Math.Sin(angle + step);
								previous = new PointF((float)startX, (float)startY);
							}
							if (Math.Abs(point.X - previous.X) > 1 || Math.Abs(point.Y - previous.Y) > 1)
							{
								LineDrawer.uof(context, point, previous, (LineStyle)axis.GetBorders());
								previous = point;
							}
						}
						angle -= step;
					}
					value = DrawingUtils.AddWithPrecision(value, minorUnit);
				}
			}
		}
	}

	/// <summary>
	/// Draws the vertical value axis at axisX, its labels beside bounds, and its tick marks. Each
	/// value in bshk gets a y position between bounds.Y and bounds.Bottom. It is formatted with
	/// either the source number format or FormatAxisValue, then drawn in a box bsho - tickSpace
	/// wide and bshp tall, centred on that y. After the loop, the renderer from GetPivots() is
	/// resized to bounds and painted.
	/// </summary>
	internal static void DrawAxisLabels(RenderContext context, SheetComponentSet axis, bool mirrored, float axisX, Rectangle bounds, ChartSeries series)
	{
		if (DrawingUtils.IsEmptyRectangle(bounds))
		{
			return;
		}
		ArrayList values;
		float labelX;
		int index;
		TextCellRenderer renderer;
		StyleFontColor font;
		double majorUnit;
		string formatCode;
		ChartBuilder builder;
		TextAlignment alignment;
		float tickSpace;
		bool useSourceFormat;
		ChartContext2 container = axis.GetContainer();
		series.aqgw();
		font = axis.GetSortState();
		// The format code and its linked flag come from the first builder of series.azbe();
		// without one, formatCode is empty and linkedToSource defaults to true.
		builder = series.azbe().bynd(0);
		formatCode = builder != null ? builder.GetCaption() : string.Empty;
		bool linkedToSource = builder != null ? builder.GetShowCaption() : true;
		useSourceFormat = false;
		// The source format is used only when GetIsEnabled() is true and a builder exists;
		// otherwise FormatAxisValue produces the text.
		if (font.GetIsEnabled())
		{
			if (builder != null)
			{
				useSourceFormat = true;
			}
		}
		LineDrawer.uof(context, axisX, bounds.Y, axisX, bounds.Bottom, (LineStyle)axis.GetStyles());
		renderer = axis.GetPivots();
		alignment = (TextAlignment)8;
		labelX = 0;
		// tickSpace reserves twice bsll() plus bsln() between the axis and the label text.
		tickSpace = (2 * axis.bsll()) + axis.bsln();
		float halfHeight = axis.bshp / 2.0f;
		// bshn picks the label side: 1 puts labels left of bounds, 2 right of bounds after
		// tickSpace, and 3 beside axisX, on the right when mirrored. The renderer host's X is
		// moved to match, either its own width left of labelX or bsho past it. With 0 no label
		// text is drawn, though ticks still are.
		if (axis.bshn == 1)
		{
			labelX = bounds.X - axis.bsho;
			renderer.GetHost().aodv.X = (int)labelX - renderer.GetHost().aodv.Width;
		}
		else if (axis.bshn == 2)
		{
			alignment = (TextAlignment)7;
			labelX = bounds.Right;
			labelX += tickSpace;
			renderer.GetHost().aodv.X = (int)(labelX + axis.bsho);
		}
		else if (axis.bshn == 3)
		{
			if (mirrored)
			{
				alignment = (TextAlignment)7;
				labelX = axisX;
				labelX += tickSpace;
				renderer.GetHost().aodv.X = (int)(labelX + axis.bsho);
			}
			else
			{
				labelX = axisX - axis.bsho;
				renderer.GetHost().aodv.X = (int)labelX - renderer.GetHost().aodv.Width;
			}
		}
		renderer.GetHost().aodv.Y = bounds.Y;
		values = axis.bshk;
		double maxValue = axis.Left();
		double minValue = axis.Top();
		majorUnit = axis.Bottom();
		axis.Depth();
		// When bskq() is false, the values are walked from last to first and the largest value
		// sits at the top; when it is true they are walked in order, with the smallest value at
		// the top.
		if (!axis.bskq())
		{
			axis.bsjx(values.Count);
			for (index = values.Count - 1; index >= 0; index--)
			{
				double value = Convert.ToDouble(values[index]);
				double labelValue = axis.bskp() ? DrawingUtils.PowerOfTen(value) : value;
				// A value is kept only if its gap to a neighbour equals majorUnit within
				// TickSkipRatio relative error; from index 2 the previous value is checked, while
				// indices 0 and 1 check the next one. Example: majorUnit 10 and values 0, 10, 20,
				// 25: index 3 has gap 5, and |10 - 5| / 10 = 0.5, so 25 gets no label or tick.
				if (index - 1 > 0)
				{
					if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, Convert.ToDouble(values[index - 1]))))) / majorUnit > TickSkipRatio)
					{
						continue;
					}
				}
				else
				{
					if (index + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, Convert.ToDouble(values[index + 1]))))) / majorUnit > TickSkipRatio)
					{
						continue;
					}
				}
				// Linear map with maxValue at bounds.Y: Y 50, Height 200, range 0 to 100 and value
				// 25 give labelY 50 + 0.75 * 200 = 200.
				float labelY = (float)(bounds.Y + ((maxValue - value) / (maxValue - minValue)) * bounds.Height);
				if (axis.bshn != 0)
				{
					// When bslk() is true the value is divided by 100, and formatCode is replaced
					// with a code from StringTable for this and every later label.
					if (axis.bslk())
					{
						labelValue /= 100;
						formatCode = StringTable.xjd(-301414678);
					}
					string text = string.Empty;
					// Values are scaled by 10 to the power bwjp() unless bskp() is true; bwjp() 3
					// turns 2.5 into 2500.
					labelValue = axis.bskp() ? labelValue : labelValue * System.Math.Pow(10, axis.GetPivots().bwjp());
					Color color = font.GetFontColor();
					if(useSourceFormat){
						text = CellRenderer.FormatValue(axis.GetContainer().zuf(), labelValue, formatCode, linkedToSource, container.ztr());
						color = CellRenderer.GetColorForValue(labelValue, formatCode, color);
					}else{
						text = FormatAxisValue(axis, labelValue);
						color = CellRenderer.GetColorForValue(labelValue, font.GetDisplayText(), color);
					}
					// The formatted text is stored back in bshl at the same index; entries for
					// skipped values are not written here.
					axis.bshl[index] = text;
					RectangleF labelRect = new RectangleF(labelX, labelY - halfHeight, axis.bsho - tickSpace, axis.bshp);
					DrawAlignedStringFormatted(context, Rectangle.Round(labelRect), text, font.GetRotationAngle(), font.GetDrawingFont(), color, alignment, (TextAlignment)1, StringFormat.GenericTypographic);
				}
				// With bskp() true, minor ticks fill the span between this value and the previous
				// one in the list.
				if (axis.bskp() && index > 0)
				{
					DrawMinorTicks(context, axis, mirrored, axisX, (float)bounds.Y, (float)bounds.Bottom, Convert.ToDouble(values[index - 1]), Convert.ToDouble(values[index]));
				}
				DrawAxisLine(context, axis, mirrored, axisX, labelY);
			}
		}
		else
		{
			axis.bsjx(values.Count);
			for (index = 0; index < values.Count; index++)
			{
				double value = Convert.ToDouble(values[index]);
				double labelValue = axis.bskp() ? DrawingUtils.PowerOfTen(value) : value;
				if (index - 1 > 0)
				{
					if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, Convert.ToDouble(values[index - 1]))))) / majorUnit > TickSkipRatio)
					{
						continue;
					}
				}
				else
				{
					if (index + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(value, Convert.ToDouble(values[index + 1]))))) / majorUnit > TickSkipRatio)
					{
						continue;
					}
				}
				// Mirror of the mapping above with minValue at bounds.Y: value 25 in 0 to 100 over
				// Y 50 and Height 200 gives 100.
				float labelY = (float)(bounds.Y + ((value - minValue) / (maxValue - minValue)) * bounds.Height);
				if (axis.bshn != 0)
				{
					if (axis.bslk())
					{
						labelValue /= 100;
						formatCode = StringTable.xjd(-301414678);
					}
					string text = string.Empty;
					labelValue = axis.bskp() ? labelValue : labelValue * System.Math.Pow(10, axis.GetPivots().bwjp());
					Color color = font.GetFontColor();
					if(useSourceFormat){
						text = CellRenderer.FormatValue(axis.GetContainer().zuf(), labelValue, formatCode, linkedToSource, container.ztr());
						color = CellRenderer.GetColorForValue(labelValue, formatCode, color);
					}else{
						text = FormatAxisValue(axis, labelValue);
						color = CellRenderer.GetColorForValue(labelValue, font.GetDisplayText(), color);
					}
					axis.bshl[index] = text;
					RectangleF labelRect = new RectangleF(labelX, labelY - halfHeight, axis.bsho - tickSpace, axis.bshp);
					DrawAlignedStringFormatted(context, System.Drawing.Rectangle.Round(labelRect), text, font.GetRotationAngle(), font.GetDrawingFont(), color, alignment, (TextAlignment)1, StringFormat.GenericTypographic);
				}
				// Here the minor span runs between this value and the next one.
				if (axis.bskp() && index < values.Count - 1)
				{
					DrawMinorTicks(context, axis, mirrored, axisX, (float)bounds.Y, (float)bounds.Bottom, Convert.ToDouble(values[index]), Convert.ToDouble(values[index + 1]));
				}
				DrawAxisLine(context, axis, mirrored, axisX, labelY);
			}
		}
		// Axes where bskp() is false get evenly spaced tick marks over the whole height instead of
		// per-span minor ticks.
		if (!axis.bskp())
		{
			DrawTickLines(context, axis, mirrored, axisX, (float)bounds.Y, (float)bounds.Bottom);
		}
		// The host takes the size of bounds before Paint is called.
		renderer.GetHost().aoew(bounds.Width);
		renderer.GetHost().aoey(bounds.Height);
		renderer.Paint();
	}

	/// <summary>
	/// Draws one tick at y on the axis line x, bsll() long. bskt() 0 draws on both sides, 1 on the
	/// right and 3 on the left. mirrored flips the side, and when the axis from SelectAxis has bshj
	/// set the side is flipped once more, so mirrored together with bshj gives back the unflipped
	/// side. Any other bskt() value draws nothing.
	/// </summary>
	private static void DrawAxisLine(RenderContext context, SheetComponentSet axis, bool mirrored, float x, float y)
	{
		SheetComponentSet crossAxis = SelectAxis(axis);
		bool drawRight = false;
		bool drawLeft = false;
		switch (axis.bskt())
		{
			case (TickMarkType2)1:
				drawRight = true;
				if (mirrored)
				{
					drawRight = false;
					drawLeft = true;
				}
				if (crossAxis.bshj)
				{
					if (mirrored)
					{
						drawRight = true;
						drawLeft = false;
					}
					else
					{
						drawRight = false;
						drawLeft = true;
					}
				}
				break;
			case (TickMarkType2)3:
				drawLeft = true;
				if (mirrored)
				{
					drawLeft = false;
					drawRight = true;
				}
				if (crossAxis.bshj)
				{
					if (!mirrored)
					{
						drawRight = true;
						drawLeft = false;
					}
					else
					{
						drawRight = false;
						drawLeft = true;
					}
				}
				break;
			case (TickMarkType2)0:
				drawRight = true;
				drawLeft = true;
				break;
		}
		if (drawRight)
		{
			LineDrawer.uof(context, x, y, x + axis.bsll(), y, (LineStyle)axis.GetStyles());
		}
		if (drawLeft)
		{
			LineDrawer.uof(context, x - axis.bsll(), y, x, y, (LineStyle)axis.GetStyles());
		}
	}

	/// <summary>
	/// Draws evenly spaced tick marks bslm() long from one end of the range to the other, choosing
	/// sides from bskx() by the same rule DrawAxisLine uses for bskt(); bskx() 2 draws nothing.
	/// </summary>
	private static void DrawTickLines(RenderContext context, SheetComponentSet axis, bool mirrored, float x, float top, float bottom)
	{
		if (axis.bskx() == (TickMarkType2)2)
		{
			return;
		}
		bool drawRight;
		bool drawLeft;
		float position;
		float step;
		SheetComponentSet crossAxis = SelectAxis(axis);
		drawRight = false;
		drawLeft = false;
		switch (axis.bskx())
		{
			case (TickMarkType2)1:
				drawRight = true;
				if (mirrored)
				{
					drawRight = false;
					drawLeft = true;
				}
				if (crossAxis.bshj)
				{
					if (mirrored)
					{
						drawRight = true;
						drawLeft = false;
					}
					else
					{
						drawRight = false;
						drawLeft = true;
					}
				}
				break;
			case (TickMarkType2)3:
				drawLeft = true;
				if (mirrored)
				{
					drawLeft = false;
					drawRight = true;
				}
				if (crossAxis.bshj)
				{
					if (!mirrored)
					{
						drawRight = true;
						drawLeft = false;
					}
					else
					{
						drawRight = false;
						drawLeft = true;
					}
				}
				break;
			case (TickMarkType2)0:
				drawRight = true;
				drawLeft = true;
				break;
		}
		// The pixel step is bsky() as a fraction of the range bskw() - bsla(), times the height.
		// Example: bsky() 5, range 0 to 100 and height 200 give 10 pixels.
		step = (float)(axis.bsky() / (axis.bskw() - axis.bsla()) * (bottom - top));
		float start;
		// When bskq() is false the ticks start at bottom and move up; otherwise they start at top
		// and move down.
		if (!axis.bskq())
		{
			start = bottom;
			step = -step;
		}
		else
		{
			start = top;
		}
		position = start;
		// The do loop draws the first tick before testing, and stops once the position leaves the
		// span from top to bottom.
		do
		{
			if (drawRight)
			{
				LineDrawer.uof(context, x, position, x + axis.bslm(), position, (LineStyle)axis.GetStyles());
			}
			if (drawLeft)
			{
				LineDrawer.uof(context, x - axis.bslm(), position, x, position, (LineStyle)axis.GetStyles());
			}
			position += step;
		} while (top <= position && position <= bottom);
	}

	/// <summary>
	/// Draws minor ticks between two adjacent axis values for bskp() axes, with sides chosen by the
	/// same bskx() rule as DrawTickLines. The span ends come from bskc() of each value, and
	/// positions step upward by upper / bidx(), starting at step. Each kept position is mapped
	/// through bsjt() into the Top() to Left() range and then to pixels.
	/// </summary>
	private static void DrawMinorTicks(RenderContext context, SheetComponentSet axis, bool mirrored, float x, float top, float bottom, double firstValue, double secondValue)
	{
		if (axis.bskx() == (TickMarkType2)2)
		{
			return;
		}
		bool drawRight;
		bool drawLeft;
		double position;
		double step;
		float tickY;
		double upper;
		SheetComponentSet crossAxis = SelectAxis(axis);
		drawRight = false;
		drawLeft = false;
		switch (axis.bskx())
		{
			case (TickMarkType2)1:
				drawRight = true;
				if (mirrored)
				{
					drawRight = false;
					drawLeft = true;
				}
				if (crossAxis.bshj)
				{
					if (mirrored)
					{
						drawRight = true;
						drawLeft = false;
					}
					else
					{
						drawRight = false;
						drawLeft = true;
					}
				}
				break;
			case (TickMarkType2)3:
				drawLeft = true;
				if (mirrored)
				{
					drawLeft = false;
					drawRight = true;
				}
				if (crossAxis.bshj)
				{
					if (!mirrored)
					{
						drawRight = true;
						drawLeft = false;
					}
					else
					{
						drawRight = false;
						drawLeft = true;
					}
				}
				break;
			case (TickMarkType2)0:
				drawRight = true;
				drawLeft = true;
				break;
		}
		// Example: lower 10, upper 100 and bidx() 10 give step 10. Positions 20 to 90 pass both
		// bounds, while 10 fails the lower + 4 test and 100 fails the upper - 5 test.
		double lower = axis.bskc(secondValue);
		upper = axis.bskc(firstValue);
		step = upper / axis.bidx();
		position = step;
		if (!axis.bskq())
		{
			// The 0.4 and 0.5 step margins keep ticks off both ends of the span.
			while (position < upper - step * 0.5)
			{
				if (position > lower + step * 0.4)
				{
					// Distance is measured up from bottom when bskq() is false, matching the label
					// order in DrawAxisLabels.
					double distance = (axis.bsjt(position) - axis.Top()) * (bottom - top) / (axis.Left() - axis.Top());
					tickY = (float)(bottom - distance);
					if (drawRight)
					{
						LineDrawer.uof(context, x, tickY, x + axis.bslm(), tickY, (LineStyle)axis.GetStyles());
					}
					if (drawLeft)
					{
						LineDrawer.uof(context, x, tickY, x - axis.bslm(), tickY, (LineStyle)axis.GetStyles());
					}
				}
				position = position + step;
			}
		}
		else
		{
			while (position < upper - step * 0.5)
			{
				if (position > lower + step * 0.4)
				{
					// With bskq() true the distance is measured down from top.
					double distance = (axis.bsjt(position) - axis.Top()) * (bottom - top) / (axis.Left() - axis.Top());
					tickY = (float)(top + distance);
					if (drawRight)
					{
						LineDrawer.uof(context, x, tickY, x + axis.bslm(), tickY, (LineStyle)axis.GetStyles());
					}
					if (drawLeft)
					{
						LineDrawer.uof(context, x, tickY, x - axis.bslm(), tickY, (LineStyle)axis.GetStyles());
					}
				}
				position = position + step;
			}
		}
	}
}
