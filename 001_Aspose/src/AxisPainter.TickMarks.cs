/*
 * Draws the tick marks, axis lines and tick labels of a chart axis, using corner points that
 * ChartLayoutEngine computes from the object returned by the axis's GetBaseObject. DrawTickMarks
 * spaces ticks evenly over a number of divisions. DrawRotatedTickMarks spaces them by date
 * intervals. DrawMinorTickMarks spaces them by the axis's value units converted to pixels.
 * DrawAxisLabels draws a horizontal axis line and its value labels, then calls DrawMinorTickMarks.
 * DrawCategoryLabels draws labels beside a vertical axis and then calls DrawTickMarksSegmented, or
 * hands time-scale axes to DrawMultiLevelLabels. Every line goes through the axis's
 * GetFormatOne().DrawLine, and the label methods record their drawn text in the axis's LabelTexts
 * after InitLabelTexts sizes it.
 */
using System;
using System.Collections;
using System.Drawing;

/// <summary>
/// Draws axis.
/// </summary>
internal partial struct AxisPainter
{
	/// <summary>
	/// Draws major and minor ticks at evenly spaced points between corners[0] and corners[1],
	/// treating the axis as horizontal or vertical according to that segment's slope. When mode is
	/// 1 and allowSideTicks is set, steep horizontal-branch major ticks can be laid sideways. A
	/// positive offset makes the whole pass run again with both corners moved up by offset.
	/// </summary>
	private static void DrawTickMarks(RenderContext context, ChartAxisScale axis, int offset, int count, int mode, bool allowSideTicks)
	{
		float x=0, y=0, ratio, tickY=0;
		PointF[] corners;
		float stepX;
		float stepY;
		int divisions;
		TickMarkType2 tickType;
		bool minorLeft, minorAbove, minorBelow, majorAbove, majorBelow, majorRight, majorLeft, minorRight;
		PointF start, end;
		ChartTitle title=axis.GetBaseObject();
		title.GetHeaderText();
		// Nothing is drawn when neither tick kind is wanted or when the axis line format is not
		// visible.
		if(axis.GetMajorTickMark()==TickMarkType2.None&&axis.GetMinorTickMark()==TickMarkType2.None || !axis.GetFormatOne().IsVisible()) 
			return;
		// When this is true the count is used as the number of divisions, so ticks fall on
		// category edges; otherwise there is one division fewer and ticks fall on the categories.
		// Example: count 5 gives 5 divisions and 6 major ticks in the first case, or 4 divisions
		// and 5 ticks in the second.
		bool needMinTick= axis.IsCrossBetween() || axis.GetBaseObject().IsLegendVisible();

		// A series axis takes its segment from the edge points instead of the rotated quad and
		// always uses the full count of divisions.
		if (axis.GetAxisPosition() == AxisKind5.Series)
		{
			corners =ChartLayoutEngine.GetEdgePoints(title);
			needMinTick = true;
		}
		else 
			corners =ChartLayoutEngine.GetRotatedCornersQuad(title);

		// The angle of the segment against the horizontal, in [0, π/2]. A vertical segment is
		// assigned π/2 directly so the slope is never divided by a zero width. Example: corners
		// (0,100) and (200,100) give atan(0) = 0, so the horizontal branch is taken.
		double angle = corners[1].X == corners[0].X ?  System.Math.PI/2 : Math.Atan(Math.Abs((corners[0].Y - corners[1].Y) /(corners[1].X - corners[0].X)));

		if (needMinTick)
			divisions = count;
		else 
		{
			// Without the clamp below, a count of 1 would give zero divisions and the step sizes
			// would be divided by zero.
			divisions = count - 1;
			if (divisions==0)
			{
				divisions =1;
			}
		} 

		// With a negative gap, the offset is applied once here and then cleared, so the loop below
		// makes only a single pass at the shifted position.
		if (title.GetGap() < 0 && offset > 0) 
		{
			corners[0].Y -=offset;
			corners[1].Y -= offset;
			offset = 0;
		}
		// Runs once, or twice when offset is still positive. The second pass draws the same ticks
		// again on corners moved up by offset.
		while(true)
		{
			// A segment up to 45 degrees is treated as horizontal, so its ticks are vertical
			// strokes above or below each point.
			if( angle <= System.Math.PI/4.0)
			{
				majorAbove=false;
				majorBelow=false;
				tickType = axis.GetMajorTickMark();
				// The sign of the gap flips the sides: with a gap of zero or more, Inside ticks go
				// above and Outside ticks go below; a negative gap swaps them. Cross draws both
				// sides.
				switch(tickType) 
				{
					case TickMarkType2.Inside:
						if (title.GetGap() >= 0)
							majorAbove = true;
						else
							majorBelow = true;
						break;
					case TickMarkType2.Outside:
						if (title.GetGap() >= 0)
							majorBelow = true;
						else 
							majorAbove = true;
						break;
					case TickMarkType2.Cross:
						majorAbove = true;
						majorBelow = true;
						break;
				}

				// A reversed axis walks from corners[1] back to corners[0], so the first tick
				// lands at the other end.
				if (!axis.IsReversed())
				{
					start = corners[0];
					end = corners[1];
				} 
				else
				{
					start = corners[1];
					end = corners[0];
				}
				stepX = (end.X - start.X)/ divisions;
				stepY = (end.Y - start.Y)/ divisions;
				// Compared with OverlapCoefficient to decide whether outward ticks may be drawn
				// sideways. When stepY is zero, float division yields infinity, which keeps the
				// ticks vertical.
				ratio = (float)System.Math.Abs(stepX/stepY);

				// A zero-length segment would never move x, so the tick loop could not end.
				if (stepX == 0&& stepY == 0)
					return;

				x = start.X;
				tickY = start.Y;
				// Continues while x lies between start and end in either direction, or rounds to
				// either end's pixel, which absorbs float drift at the last tick. Example: start
				// 10, end 110, 4 divisions and skip 1 give ticks at 10, 35, 60, 85 and 110.
				while ((start.X<=x && x <= end.X) 
					||(start.X>=x && x >= end.X)
					||(System.Math.Round(x)==System.Math.Round(start.X))
					||(System.Math.Round(x)==System.Math.Round(end.X))
					)
				{
					if (majorAbove)
					{
						axis.GetFormatOne().DrawLine(x, tickY-axis.GetMajorTickLength(), x, tickY);
					}
					if (majorBelow)
					{
						// In mode 1, an outward tick lies along the axis when the segment is steep
						// enough (ratio not above OverlapCoefficient) and side ticks are allowed.
						// It then points right when the walk goes right and left when the walk
						// goes left.
						if (mode==1)
						{
							if (stepX >0)
							{
								if (ratio > OverlapCoefficient || !allowSideTicks)
									axis.GetFormatOne().DrawLine(x, tickY, x, tickY+axis.GetMajorTickLength());
								else
									axis.GetFormatOne().DrawLine(x, tickY, x+axis.GetMajorTickLength(), tickY);
							}
							else
							{
								if (ratio > OverlapCoefficient || !allowSideTicks)
									axis.GetFormatOne().DrawLine(x, tickY, x, tickY+axis.GetMajorTickLength());
								else
									axis.GetFormatOne().DrawLine(x, tickY, x-axis.GetMajorTickLength(), tickY);
							}
						}
						else
							axis.GetFormatOne().DrawLine(x, tickY, x, tickY+axis.GetMajorTickLength());
					}
					// TickMarkSkip multiplies the step, so a skip of 2 puts a major tick on every
					// other division.
					x+=stepX*axis.GetTickMarkSkip();
					tickY += stepY * axis.GetTickMarkSkip();
				}

				minorAbove = false;
				minorBelow = false;
				tickType= axis.GetMinorTickMark();
				switch(tickType) 
				{
					case TickMarkType2.Inside:
						if (title.GetGap() >= 0)
							minorAbove=true;
						else
							minorBelow=true;
						break;
					case TickMarkType2.Outside:
						if (title.GetGap() >= 0)
							minorBelow=true;
						else
							minorAbove=true;
						break;
					case TickMarkType2.Cross:
						minorAbove =true;
						minorBelow =true;
						break;
				}

				// Minor ticks start half a skip interval in, so they sit midway between major tick
				// positions.
				x = start.X + axis.GetTickMarkSkip() * stepX / 2f;
				tickY = start.Y + axis.GetTickMarkSkip() * stepY / 2f;

				while ((start.X<=x && x <= end.X) 
					||(start.X>=x && x >= end.X)
					||(System.Math.Round(x)==System.Math.Round(start.X))
					||(System.Math.Round(x)==System.Math.Round(end.X))
					)
				{
					if (minorAbove)
					{
						axis.GetFormatOne().DrawLine(x, tickY-axis.GetMinorTickLength(), x, tickY);
					}
					if (minorBelow)
					{
						axis.GetFormatOne().DrawLine(x, tickY, x, tickY+axis.GetMinorTickLength());
					}

					// With no major marks, an extra minor tick is drawn half a step further on, at
					// the next major position, and the position is then stepped back. Example:
					// start 10, step 25, skip 1 gives minor ticks at 22.5, 35, 47.5, 60 and so on,
					// but none at 10.
					if (axis.GetMajorTickMark() == TickMarkType2.None)
					{
						x += axis.GetTickMarkSkip() * stepX / 2f;
						tickY += axis.GetTickMarkSkip() * stepY / 2f;

						if ((start.X<=x && x <= end.X) 
							||(start.X>=x && x >= end.X)
							||(System.Math.Round(x)==System.Math.Round(start.X))
							||(System.Math.Round(x)==System.Math.Round(end.X))
							)
						{
							if (minorAbove)
							{
								axis.GetFormatOne().DrawLine(x, tickY-axis.GetMinorTickLength(), x, tickY);
							}
							if (minorBelow)
							{
								axis.GetFormatOne().DrawLine(x, tickY, x, tickY+axis.GetMinorTickLength());
							}

						}
						// Restores the midpoint so the regular advance below keeps the midpoint
						// sequence aligned.
						x -= axis.GetTickMarkSkip() * stepX / 2f;
						tickY -= axis.GetTickMarkSkip() * stepY / 2f;
					}


					x += axis.GetTickMarkSkip() *stepX;
					tickY += axis.GetTickMarkSkip() * stepY;
				}

			}
			else
			{
				// A segment steeper than 45 degrees is treated as vertical, so its ticks are
				// horizontal strokes to the left or right of each point.
				majorRight= false;
				majorLeft = false;

				tickType = axis.GetMajorTickMark();
				switch(tickType) 
				{
					// A rotation below 90, or in [225, 270), puts Inside ticks on the right and
					// Outside ticks on the left; any other rotation swaps them.
					case TickMarkType2.Inside:
						if (title.GetRotation()<90 || (title.GetRotation()>=225 && title.GetRotation()<270) )
							majorRight=true;
						else
							majorLeft=true;
						break;
					case TickMarkType2.Outside:
						if (title.GetRotation()<90 || (title.GetRotation()>=225 && title.GetRotation()<270) )
							majorLeft=true;
						else
							majorRight=true;
						break;
					case TickMarkType2.Cross:
						majorRight =true;
						majorLeft =true;
						break;
				}
				if (!axis.IsReversed())
				{
					start = corners[0];
					end = corners[1];
				} 
				else
				{
					start = corners[1];
					end = corners[0];
				}
				stepX = (end.X - start.X)/ divisions;
				stepY = (end.Y - start.Y)/ divisions;

				// The same zero-length guard as in the horizontal branch, since y would never
				// advance.
				if (stepX == 0&& stepY == 0)
					return;

				x = start.X;
				y = start.Y;
				// The loop is bounded by y here, because a steep segment changes mostly in y and x
				// may barely move.
				while ((start.Y<=y && y <= end.Y) 
					||(start.Y>=y && y >= end.Y)
					||(System.Math.Round(y)==System.Math.Round(start.Y))
					||(System.Math.Round(y)==System.Math.Round(end.Y))
					)
				{
					if (majorRight)
					{
						axis.GetFormatOne().DrawLine(x, y, x+axis.GetMajorTickLength(), y);
					}
					if (majorLeft)
					{
						axis.GetFormatOne().DrawLine(x-axis.GetMajorTickLength(), y, x, y);
					}

					x += axis.GetTickMarkSkip() *stepX;
					y += axis.GetTickMarkSkip() * stepY;
				}
				minorRight = false;
				minorLeft = false;	
				tickType= axis.GetMinorTickMark();
				switch(tickType) 
				{
					case TickMarkType2.Inside:
						if (title.GetRotation()<90 || (title.GetRotation()>=225 && title.GetRotation()<270) )
							minorRight=true;
						else
							minorLeft=true;
						break;
					case TickMarkType2.Outside:
						if (title.GetRotation()<90 || (title.GetRotation()>=225 && title.GetRotation()<270) )
							minorLeft=true;
						else
							minorRight=true;
						break;
					case TickMarkType2.Cross:
						minorRight =true;
						minorLeft =true;
						break;
				}

				// As in the horizontal branch, minor ticks start half a skip interval from the
				// start point.
				x = start.X + axis.GetTickMarkSkip() * stepX / 2f;
				y = start.Y + axis.GetTickMarkSkip() * stepY / 2f;

				while ((start.Y<=y && y <= end.Y) 
					||(start.Y>=y && y >= end.Y)
					||(System.Math.Round(y)==System.Math.Round(start.Y))
					||(System.Math.Round(y)==System.Math.Round(end.Y))
					)
				{
					if (minorRight)
					{
						axis.GetFormatOne().DrawLine(x, y, x+axis.GetMinorTickLength(), y);
					}
					if (minorLeft)
					{
						axis.GetFormatOne().DrawLine(x-axis.GetMinorTickLength(), y, x, y);
					}

					// The same major-position fill as above applies when major marks are None.
					if (axis.GetMajorTickMark() == TickMarkType2.None)
					{
						x += axis.GetTickMarkSkip() * stepX / 2f;
						y += axis.GetTickMarkSkip() * stepY / 2f;

						if ((start.Y<=y && y <= end.Y) 
							||(start.Y>=y && y >= end.Y)
							||(System.Math.Round(y)==System.Math.Round(start.Y))
							||(System.Math.Round(y)==System.Math.Round(end.Y))
							)
						{
							if (minorRight)
							{
								axis.GetFormatOne().DrawLine(x, y, x+axis.GetMinorTickLength(), y);
							}
							if (minorLeft)
							{
								axis.GetFormatOne().DrawLine(x-axis.GetMinorTickLength(), y, x, y);
							}

						}
						x -= axis.GetTickMarkSkip() * stepX / 2f;
						y -= axis.GetTickMarkSkip() * stepY / 2f;
					}

					x += axis.GetTickMarkSkip() *stepX;
					y += axis.GetTickMarkSkip() * stepY;
				}
			}

			// A single pass ends here unless offset is positive. In that case the corners move up
			// and the pass repeats once with offset cleared.
			if (offset <= 0)
			{
				break;
			}
			corners[0].Y -=offset;
			corners[1].Y -= offset;
			offset = 0;
		}
	}
	/// <summary>
	/// Draws ticks for a date-based axis. The number of divisions is the date difference in base
	/// units between the truncated maximum and minimum. Each tick advances by as many base units as
	/// one major or minor unit adds to the minimum. The horizontal/vertical choice, the reversal,
	/// the gap-based sides and the offset repeat follow DrawTickMarks.
	/// </summary>
	private static void DrawRotatedTickMarks(RenderContext context, ChartAxisScale axis, int offset)
	{
		float x, y, tickY;
		PointF[] corners;
		float stepX;
		float stepY;
		int divisions;
		TickMarkType2 tickType;
		bool minorAbove, minorBelow, majorAbove, majorBelow, majorRight, majorLeft;
		PointF start, end;
		int step;
		ChartTitle title=axis.GetBaseObject();
		title.GetHeaderText();
		if(axis.GetMajorTickMark()==TickMarkType2.None&&axis.GetMinorTickMark()==TickMarkType2.None || !axis.GetFormatOne().IsVisible()) 
			return;
		corners=ChartLayoutEngine.GetRotatedCornersQuad(title);

		double angle = corners[1].X == corners[0].X ?  System.Math.PI/2 : Math.Atan(Math.Abs((corners[0].Y - corners[1].Y) /(corners[1].X - corners[0].X)));

		AxisScale baseUnit, unitScale;
		double unit;
		int maxValue, minValue;
		maxValue = (int)axis.GetMaxValue();
		minValue = (int)axis.GetMinValue();
		baseUnit = axis.GetBaseUnit();
		// One extra division is added when values cross between categories or the legend flag is
		// set, so the ticks sit on the edges of the date slots.
		if (axis.IsCrossBetween() || title.IsLegendVisible())
			divisions = DateDifference(baseUnit, maxValue, minValue, title.IsEnabledFlag())+1;
		else 
		{
			divisions = DateDifference(baseUnit, maxValue, minValue, title.IsEnabledFlag());
			// A range of zero base units is clamped to one division so the step sizes below are
			// not divided by zero.
			if (divisions ==0)
			{
				divisions =1;
			}
		} 

		if (title.GetGap() < 0 && offset > 0) 
		{
			corners[0].Y -=offset;
			corners[1].Y -= offset;
			offset = 0;
		}
		while(true)
		{
			if( angle <= System.Math.PI/4.0)
			{
				majorAbove=false;
				majorBelow=false;
				tickType = axis.GetMajorTickMark();
				switch(tickType) 
				{
					case TickMarkType2.Inside:
						if (title.GetGap() >= 0)
							majorAbove = true;
						else
							majorBelow = true;
						break;
					case TickMarkType2.Outside:
						if (title.GetGap() >= 0)
							majorBelow = true;
						else 
							majorAbove = true;
						break;
					case TickMarkType2.Cross:
						majorAbove = true;
						majorBelow = true;
						break;
				}

				if (!axis.IsReversed())
				{
					start = corners[0];
					end = corners[1];
				} 
				else
				{
					start = corners[1];
					end = corners[0];
				}
				stepX = (end.X - start.X)/ divisions;
				stepY = (end.Y - start.Y)/ divisions;

				x = start.X;
				tickY=start.Y;

				while ((start.X<=x && x <= end.X) 
					||(start.X>=x && x >= end.X)
					||(System.Math.Round(x)==System.Math.Round(start.X))
					||(System.Math.Round(x)==System.Math.Round(end.X))
					)
				{
					if (majorAbove)
					{
						axis.GetFormatOne().DrawLine(x, tickY -axis.GetMajorTickLength(), x, tickY);
					}
					if (majorBelow)
					{
						axis.GetFormatOne().DrawLine(x, tickY, x, tickY + axis.GetMajorTickLength());
					}
					baseUnit = axis.GetBaseUnit();
					unitScale = axis.GetMajorUnitScale();
					unit = axis.GetMajorUnit();
					minValue =(int)( axis.GetMinValue());
					// The step is found by adding one major unit to the axis minimum and measuring
					// the difference back in base units. Because it is taken from the minimum, not
					// from the current tick's date, every major tick uses the same spacing.
					step = DateDifference(baseUnit, AddDateInterval(baseUnit, unitScale, (int)unit, minValue, axis.GetBaseObject().IsEnabledFlag()), minValue, axis.GetBaseObject().IsEnabledFlag());
					x += stepX * step;
					tickY += stepY * step;
				}

				minorAbove = false;
				minorBelow = false;
				tickType= axis.GetMinorTickMark();
				switch(tickType) 
				{
					case TickMarkType2.Inside:
						if (title.GetGap() >= 0)
							minorAbove=true;
						else
							minorBelow=true;
						break;
					case TickMarkType2.Outside:
						if (title.GetGap() >= 0)
							minorBelow=true;
						else
							minorAbove=true;
						break;
					case TickMarkType2.Cross:
						minorAbove =true;
						minorBelow =true;
						break;
				}

				// Unlike DrawTickMarks, minor date ticks start at the start point itself rather
				// than half a step in.
				x = start.X;
				tickY = start.Y;

				while ((start.X<=x && x <= end.X) 
					||(start.X>=x && x >= end.X)
					||(System.Math.Round(x)==System.Math.Round(start.X))
					||(System.Math.Round(x)==System.Math.Round(end.X))
					)
				{
					if (minorAbove)
					{
						axis.GetFormatOne().DrawLine(x, tickY-axis.GetMinorTickLength(), x, tickY);
					}
					if (minorBelow)
					{
						axis.GetFormatOne().DrawLine(x, tickY, x, tickY+axis.GetMinorTickLength());
					}

					baseUnit = axis.GetBaseUnit();
					unitScale = axis.GetMinorUnitScale();
					unit = axis.GetMinorUnit();
					minValue = (int)(axis.GetMinValue());
					// The minor step is computed the same way from the minor unit and minor unit
					// scale.
					step = DateDifference(baseUnit, AddDateInterval(baseUnit, unitScale, (int)unit, minValue, axis.GetBaseObject().IsEnabledFlag()), minValue, axis.GetBaseObject().IsEnabledFlag());
					x += stepX * step;
					tickY += stepY * step;
				}
			}
			else
			{
				majorRight= false;
				majorLeft = false;

				tickType = axis.GetMajorTickMark();
				switch(tickType) 
				{
					case TickMarkType2.Inside:
						if (title.GetRotation()<90 || (title.GetRotation()>=225 && title.GetRotation()<270) )
							majorRight=true;
						else
							majorLeft=true;
						break;
					case TickMarkType2.Outside:
						if (title.GetRotation()<90 || (title.GetRotation()>=225 && title.GetRotation()<270) )
							majorLeft=true;
						else
							majorRight=true;
						break;
					case TickMarkType2.Cross:
						majorRight =true;
						majorLeft =true;
						break;
				}
				if (!axis.IsReversed())
				{
					start = corners[0];
					end = corners[1];
				} 
				else
				{
					start = corners[1];
					end = corners[0];
				}
				stepX = (end.X - start.X)/ divisions;
				stepY = (end.Y - start.Y)/ divisions;

				x = start.X;
				y = start.Y;
				while ((start.Y<=y && y <= end.Y) 
					||(start.Y>=y && y >= end.Y)
					||(System.Math.Round(y)==System.Math.Round(start.Y))
					||(System.Math.Round(y)==System.Math.Round(end.Y))
					)
				{
					if (majorRight)
					{
						axis.GetFormatOne().DrawLine(x, y, x+axis.GetMajorTickLength(), y);
					}
					if (majorLeft)
					{
						axis.GetFormatOne().DrawLine(x-axis.GetMajorTickLength(), y, x, y);
					}
					baseUnit = axis.GetBaseUnit();
					unitScale = axis.GetMajorUnitScale();
					unit = axis.GetMajorUnit();
					minValue = (int)(axis.GetMinValue());
					// The vertical branch uses the same date-based step, applied to both x and y.
					step = DateDifference(baseUnit, AddDateInterval(baseUnit, unitScale, (int)unit, minValue, axis.GetBaseObject().IsEnabledFlag()), minValue, axis.GetBaseObject().IsEnabledFlag());

					x += stepX * step;
					y += stepY * step;
				}

				minorAbove = false;
				minorBelow = false;

				// In this branch minorAbove draws to the right (x plus length) and minorBelow
				// draws to the left. The rotation rule chooses which one each tick type sets.
				tickType= axis.GetMinorTickMark();
				switch(tickType) 
				{
					case TickMarkType2.Inside:
						if (title.GetRotation()<90 || (title.GetRotation()>=225 && title.GetRotation()<270) )
							minorAbove=true;
						else
							minorBelow=true;
						break;
					case TickMarkType2.Outside:
						if (title.GetRotation()<90 || (title.GetRotation()>=225 && title.GetRotation()<270) )
							minorBelow=true;
						else
							minorAbove=true;
						break;
					case TickMarkType2.Cross:
						minorAbove =true;
						minorBelow =true;
						break;
				}

				x = start.X;
				y = start.Y;

				while ((start.Y<=y && y <= end.Y) 
					||(start.Y>=y && y >= end.Y)
					||(System.Math.Round(y)==System.Math.Round(start.Y))
					||(System.Math.Round(y)==System.Math.Round(end.Y))
					)
				{
					if (minorAbove)
					{
						axis.GetFormatOne().DrawLine(x, y, x+axis.GetMinorTickLength(), y);
					}
					if (minorBelow)
					{
						axis.GetFormatOne().DrawLine(x-axis.GetMinorTickLength(), y, x, y);
					}
					baseUnit = axis.GetBaseUnit();
					unitScale = axis.GetMinorUnitScale();
					unit = axis.GetMinorUnit();
					minValue = (int)(axis.GetMinValue());
					step = DateDifference(baseUnit, AddDateInterval(baseUnit, unitScale, (int)unit, minValue, axis.GetBaseObject().IsEnabledFlag()), minValue, axis.GetBaseObject().IsEnabledFlag());
					x += stepX * step;
					y += stepY * step;
				}
			}

			// Only when offset is positive does the pass repeat, once more, with the corners moved
			// up.
			if (offset <= 0)
			{
				break;
			}
			corners[0].Y -=offset;
			corners[1].Y -= offset;
			offset = 0;
		}
	}

	/// <summary>
	/// Draws X axis tick labels.
	/// </summary>
	internal static void DrawAxisLabels(RenderContext context, ChartAxisScale axis)
	{
		// Nothing is drawn when the secondary plot area is empty.
		if(axis.GetBaseObject().GetSecondaryPlotArea().IsEmpty())
			return;
		PointF[] axisLine;
		ChartTitle title=axis.GetBaseObject();
		title.GetChartKind();
		int index;
		PointF[] corners;
		double value;
		ShapeTextFormat textFormat;
		ChartElement3 series;
		double majorUnit, rawValue;
		float labelX;
		Color color;
		string text, format;
		float labelY;
		ArrayList values;
		AxisDimensions dimensions = title.GetHeaderText();
		corners=ChartLayoutEngine.GetRotatedCornersQuad(title);
		axisLine=new PointF[2];
		DrawingUtils.ProcessPoints(axisLine);
		// Placement 2 draws the axis line along corners[2] to corners[3], raised by the plot
		// height, with labels above it. Any other placement uses corners[0] to corners[1], with
		// labels below.
		if (axis.LabelPlacement == 2)
		{
			axisLine[0].X = corners[2].X;
			axisLine[0].Y = corners[2].Y - dimensions.GetHeight();
			axisLine[1].X = corners[3].X;
			axisLine[1].Y = corners[3].Y - dimensions.GetHeight();
		}
		else
		{
			axisLine[0].X = corners[0].X;
			axisLine[0].Y = corners[0].Y;
			axisLine[1].X = corners[1].X;
			axisLine[1].Y = corners[1].Y;
		}

		axis.GetFormatOne().DrawLine(axisLine[0], axisLine[1]);

		textFormat = axis.GetTextFormat();
		// The first series of the first plot supplies the number format (its caption) and the
		// linked flag. With no series, the format is empty and linked defaults to true.
		series = title.GetCanvas().GetPlot(0).GetSeriesList().GetSeries(0);
		format = series != null ? series.GetCaption() : string.Empty;
		bool useSourceFormat;
		double minValue;
		bool linked =series != null? series.GetShowCaption():true;
		useSourceFormat=false;
		// The series' format is used only when the text format is enabled and a series exists;
		// otherwise FormatCellValue formats each label.
		if (textFormat.GetIsEnabled() && series != null)
		{
			useSourceFormat = true;
		}
		labelY=0f;
		// Labels begin one major tick length below the axis line. Placement 2 instead puts their
		// top one tick length plus one label height above it.
		labelY = axisLine[0].Y + axis.GetMajorTickLength();
		if (axis.LabelPlacement == 2)
		{
			labelY = axisLine[0].Y - axis.GetMajorTickLength () - axis.LabelHeight;
		}
		values = axis.TickValues;
		// On a log axis, the bounds and the major unit are converted to log scale so that label
		// positions are linear in log space.
		double maxValue=axis.IsLogScale()?axis.ToLogScale(axis.GetMaxValue()):axis.GetMaxValue();
		minValue= axis.IsLogScale()?axis.ToLogScale(axis.GetMinValue()):axis.GetMinValue();
		majorUnit= axis.IsLogScale()?axis.ToLogScale(axis.GetMajorUnit()):axis.GetMajorUnit();

		axis.InitLabelTexts(axis.TickValues.Count);
		for(index=0;index<axis.TickValues.Count;index++)
		{
			rawValue =(double)(axis.TickValues[index]);
			value = axis.IsLogScale() ? axis.FromLogScale(rawValue) : rawValue;
                
			// From index 2 onward, a label is skipped unless its distance to the previous value
			// equals the major unit exactly. Indices 0 and 1 are checked against the next value
			// instead. Example: values 0, 10, 20, 25 with major unit 10 draw labels at 0, 10 and
			// 20 and skip 25.
			if ( (index-1) > 0 )	// not the first test
			{						
				if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(rawValue, System.Convert.ToDouble(values[index-1]))) != majorUnit)
				{
					continue;
				}
			}
			else if ((index+1) < values.Count)			//the first test
			{
				if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(rawValue, System.Convert.ToDouble(values[index+1]))) != majorUnit)
				{
					continue;
				}		
			}

			// The label's distance from the axis start is the value's fraction of the range times
			// the plot width. Example: min 0, max 100, value 25 and width 400 give 100 px.
			labelX = (float)((rawValue - minValue)/(maxValue - minValue) * title.GetHeaderText().GetWidth());

			// On a reversed axis, the same distance is measured back from the far end of the axis
			// line.
			if (!axis.IsReversed())
			{
				labelX = axisLine[0].X + labelX;	
			}
			else
			{
				labelX = axisLine[1].X - labelX;
			}

			if ( axis.GetTickLabelPosition() != LabelPosition.None )//tick labels not none
			{
				// Date axes switch to a fixed format taken from StringTable. Non-date, non-log
				// values are scaled by ten to the grid format's power of ten before formatting.
				if (axis.IsDateAxis())
				{
					format = StringTable.GetString(-301414678);
				}
				else
				{
					value = axis.IsLogScale() ? value : value * Math.Pow(10, axis.GetGridFormat().GetPowerOfTen());
				}

				text = string.Empty;
				color = textFormat.GetFontColor();
				if (useSourceFormat)
				{
					// The label colour is resolved against the same format string that produced
					// the text, so format-driven colours match the text.
					text = DataLabelRenderer.FormatValue(title.GetPrintSettings(), value, format, linked, title.IsEnabledFlag());

					color = DataLabelRenderer.ResolveLabelColor(value, format, color, axis);
				}
				else
				{
					text=FormatCellValue(axis, value);
					color = DataLabelRenderer.ResolveLabelColor(value, textFormat.GetDisplayText(), color, axis);
				}
				// The label box is LabelWidth wide and centred horizontally on labelX.
				RectangleF r= new RectangleF(labelX -axis.LabelWidth/2.0f, labelY, axis.LabelWidth, axis.LabelHeight);

				// let's draw
				DrawRotatedText(context, Rectangle.Round(r), text, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as Aspose.Cells.Drawing.Texts.TextOptions, textFormat.GetDrawingFont(), color, TextAlignment.Center, TextAlignment.Top, title.IsEnabled());
				
				// Only drawn labels are stored; entries for skipped indices keep whatever
				// InitLabelTexts set.
				axis.LabelTexts[index] = text;
			}// draw label
		}

		// Tick marks are drawn after the axis line and labels, so they paint over them.
		DrawMinorTickMarks(context, axis);
	}
	/// <summary>
	/// Draws ticks along corners[0] to corners[1] at pixel positions derived from the axis's value
	/// range, one loop for the major unit and one for the minor unit. Inside draws upward, Outside
	/// draws downward and Cross draws both. The isMajorTickOut and isMinorTickOut flags mean up and
	/// down here, not major and minor.
	/// </summary>
	private static void DrawMinorTickMarks(RenderContext context, ChartAxisScale axis)
	{		
		bool isMajorTickOut, isMinorTickOut;
		PointF[] corners;

		ChartTitle title=axis.GetBaseObject();
		title.GetHeaderText();

		if(axis.GetMajorTickMark()==TickMarkType2.None&&axis.GetMinorTickMark()==TickMarkType2.None || !axis.GetFormatOne().IsVisible()) 
			return;

		corners=ChartLayoutEngine.GetRotatedCornersQuad(title);

		isMajorTickOut = false;
		isMinorTickOut = false;
		// Inside sets only the upward stroke, Outside sets only the downward stroke, and Cross
		// sets both.
		switch(axis.GetMajorTickMark()) 
		{
			case TickMarkType2.Inside:
				isMajorTickOut =true;
				break;
			case TickMarkType2.Outside:
				isMinorTickOut=true;
				break;
			case TickMarkType2.Cross:
				isMajorTickOut =true;
				isMinorTickOut=true;
				break;
		}

		float deltaX;
		PointF min, max;

		if (!axis.IsReversed())
		{
			min = corners[0];
			max = corners[1];
		}
		else
		{
			min = corners[1];
			max =corners[0];
		}
		// Pixels per value unit. Example: a 400 px segment over a range of 0 to 100 gives 4 px per
		// unit, so a major unit of 20 puts ticks every 80 px.
		deltaX = (float)((max.X-min.X)/(axis.GetMaxValue() - axis.GetMinValue()));
		float x,y;
		x = min.X;
		y = min.Y;
		// Only x advances; y stays at the start point's Y, so every tick is drawn at that height.
		while ((min.X<=x && x <= max.X) 
			||(min.X>=x && x >= max.X)
			||(System.Math.Round(x)==System.Math.Round(min.X))
			||(System.Math.Round(x)==System.Math.Round(max.X))
			)
		{
			if (isMajorTickOut )
			{
				axis.GetFormatOne().DrawLine(x, y-axis.GetMajorTickLength(), x, y);
			}
			if (isMinorTickOut)
			{
				axis.GetFormatOne().DrawLine(x, y, x, y+axis.GetMajorTickLength());
			}
			x+=deltaX*(float)axis.GetMajorUnit();
		}

		isMajorTickOut = false;
		isMinorTickOut = false;

		// The flags are recomputed from the minor tick type, with the same up and down meaning.
		switch(axis.GetMinorTickMark()) 
		{
			case TickMarkType2.Inside:
				isMajorTickOut =true;
				break;
			case TickMarkType2.Outside:
				isMinorTickOut=true;
				break;
			case TickMarkType2.Cross:
				isMajorTickOut =true;
				isMinorTickOut=true;
				break;
		}

		x = min.X;
		y = min.Y;

		while  ((min.X<=x && x <= max.X) 
			||(min.X>=x && x >= max.X)
			||(System.Math.Round(x)==System.Math.Round(min.X))
			||(System.Math.Round(x)==System.Math.Round(max.X))
			)
		{
			if (isMajorTickOut )
			{
				axis.GetFormatOne().DrawLine(x, y-axis.GetMinorTickLength(), x, y);
			}
			if (isMinorTickOut)
			{
				axis.GetFormatOne().DrawLine(x, y, x, y+axis.GetMinorTickLength());
			}
			// Minor ticks use the same starting point and spacing rule, with the minor unit in
			// place of the major unit.
			x+=deltaX*(float)axis.GetMinorUnit();
		}
	}

	/// <summary>
	/// Draws Y axis tick labels.
	/// </summary>
	internal static void DrawCategoryLabels(RenderContext context, ChartAxisScale axis, int count, Rectangle bounds)
	{
		// Draws labels for a vertical category axis, centring one label on each of count equal
		// slots over the plot height. It then draws the tick marks and, when label levels exist,
		// the grouped outer levels. Time-scale axes are delegated to DrawMultiLevelLabels.
		if(axis.GetBaseObject().GetSecondaryPlotArea().IsEmpty()) 
			return;

		if (axis.GetCategoryType() == AxisKind.TimeScale)
		{
			DrawMultiLevelLabels(context,axis);
			return;
		}
		ChartTitle title=axis.GetBaseObject();
		title.GetHeaderText();
		PointF[] corners=ChartLayoutEngine.GetRotatedCornersQuad(title);
		ChartLayoutEngine.GetAnchorPoint(title);

		int index;
		ShapeTextFormat textFormat;
		Color color;
		string text;
		ArrayList nodes;
		int crossOffset;
		float labelX;
		double position, crossDistance;

		// The crossing axis's cross value is measured from its minimum, or from its maximum when
		// that axis is reversed. crossOffset is that distance as a fraction of the range, times
		// the plot width. Example: range 0 to 50, cross value 10 and width 500 give 100 px.
		if (title.GetTitleAxis().IsReversed())
		{
			crossDistance = title.GetTitleAxis().GetMaxValue() - title.GetTitleAxis().GetCrossValue();
		}
		else
		{
			crossDistance = title.GetTitleAxis().GetCrossValue() - title.GetTitleAxis().GetMinValue();
		}
		crossOffset = (int)(crossDistance / (title.GetTitleAxis().GetMaxValue() - title.GetTitleAxis().GetMinValue()) * title.GetHeaderText().GetWidth());

		// A non-zero offset draws the axis line at the crossing position. A gap of zero or more
		// also draws it at the left edge.
		if (crossOffset != 0)
		{
			axis.GetFormatOne().DrawLine(corners[0].X + crossOffset, corners[0].Y, corners[0].X + crossOffset, corners[0].Y - title.GetHeaderText().GetHeight());
		}
		if (title.GetGap() >= 0)
		{
			axis.GetFormatOne().DrawLine(corners[0].X, corners[0].Y, corners[0].X, corners[0].Y - title.GetHeaderText().GetHeight());
		}
		// Moving corners[0] here shifts every later use of it, including label positions and the
		// level groups, to the crossing line.
		if (axis.GetTickLabelPosition() == LabelPosition.NextToAxis)//labels next to axis
		{
			corners[0].X += crossOffset;
		}

		labelX = 0f;
		// When labels are shown, both tick lengths are added to the text spacing so labels clear
		// the longest ticks.
		float tickMarkLabelGap =axis.GetTextFormat().GetScaledSpacing();
		if (axis.GetTickLabelPosition() != LabelPosition.None )//tick labels not none
		{
			tickMarkLabelGap += axis.GetMajorTickLength() + axis.GetMinorTickLength();
		}

		TextAlignment alignment = TextAlignment.Right;

		// Labels are right-aligned in a ValueLabelWidth box that ends tickMarkLabelGap left of the
		// axis.
		labelX = corners[0].X - axis.ValueLabelWidth - tickMarkLabelGap;

		// Slot height for each category. Example: height 300 and count 6 give 50 px, so index 2 is
		// centred 125 px from the start edge.
		float unitP = title.GetHeaderText().GetHeight() /count;
		
		textFormat = axis.GetTextFormat();
		nodes = axis.GetBaseObject().GetCanvas().GetLabelNodes();
		
		bool useSourceFormat;
		useSourceFormat = false;

		// Source formats are used only when the text format is enabled and label nodes exist. Each
		// label then takes the node at its own index.
		if (textFormat.GetIsEnabled())
		{
			if (nodes.Count>0)
			{
				useSourceFormat = true;
			}
		}

		axis.InitLabelTexts(count);
		string format;
		bool linked;
		for(index=0; index < count; index++)
		{
			position = index * unitP;
			position += unitP/2f;

			float labelY;
			// Non-reversed labels count upward from the bottom edge; reversed ones count downward
			// from the top edge. Both are shifted by half the label height to centre the box.
			if(axis.IsReversed())
			{
				labelY = (float)(corners[0].Y - title.GetHeaderText().GetHeight() + position) - axis.ValueLabelHeight/2.0f;
			}
			else
			{
				labelY = (float)(corners[0].Y - position ) - axis.ValueLabelHeight/ 2.0f;
			}

			// draw label
			if (axis.GetTickLabelPosition() != LabelPosition.None &&//tick labels not none
				index %axis.GetTickLabelSpacing()==0 && index < axis.TickValues.Count)
			{
				// A label is drawn only on every TickLabelSpacing-th slot and only where a tick
				// value exists. An index past the last node falls back to an empty format that is
				// not linked.
				text = string.Empty;
				color = textFormat.GetFontColor();
				if (!useSourceFormat)
				{
					text = FormatCellValue(axis, axis.TickValues[index]);
					color = DataLabelRenderer.ResolveLabelColor(axis.TickValues[index], textFormat.GetDisplayText(), color, axis);
				}
				else
				{
					format = string.Empty;
					linked = false;
					
					format = index < nodes.Count ? ((ChildNode2)nodes[index]).GetNumberFormat():string.Empty;
					linked = index < nodes.Count ? ((ChildNode2)nodes[index]).GetLinkedToSource():false;

					text = DataLabelRenderer.FormatValue(title.GetPrintSettings(), axis.TickValues[index], format, linked, title.IsEnabledFlag());
					color = DataLabelRenderer.ResolveLabelColor(axis.TickValues[index], format, color, axis);
				}
				RectangleF r = new RectangleF(labelX, labelY, axis.ValueLabelWidth, axis.ValueLabelHeight);

				// let's draw
				DrawRotatedText(context, Rectangle.Round(r), text, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as Aspose.Cells.Drawing.Texts.TextOptions, textFormat.GetDrawingFont(), color, alignment, TextAlignment.Center, title.IsEnabled());
				axis.LabelTexts[index] = text;
			}

		}

		// The crossing offset lets the tick pass repeat at the crossing line.
		DrawTickMarksSegmented(context, axis, crossOffset, count);

		title.GetTitleAxis().IsReversed();

		ArrayList[] levels;
		// Outer label levels are drawn only when levels exist, label nodes exist and tick labels
		// are shown. They start at the bottom edge, or the top edge when reversed, in columns
		// further left than the first-level labels.
		levels = title.GetCanvas().GetLabalraRexs();
		if (levels != null && levels.Length > 0)
		{
			if (nodes.Count>0 && axis.GetTickLabelPosition()!= LabelPosition.None)
			{
				ChildNode2 node = (ChildNode2)((System.Collections.IList)levels[0])[0];
				string levelText = DataLabelRenderer.FormatValue(title.GetPrintSettings(), node.GetValue(), node.GetNumberFormat(), node.GetLinkedToSource(), title.IsEnabledFlag());
				TextLayout.MeasureText(axis.GetBaseObject().Mode(), levelText, 0, textFormat.GetDrawingFont(), new SizeF(bounds.Width, bounds.Height), TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), title.IsEnabled());
				float tempRest =0f;
				if (!axis.IsReversed())
				{
					tempRest = corners[0].Y;
				}
				else
				{
					tempRest = corners[0].Y - title.GetHeaderText().GetHeight();
				}
				// Each level takes one more tickMarkLabelGap of spacing, so the first group column
				// sits left of all the spacing the levels need plus one label width.
				labelX = corners[0].X - tickMarkLabelGap * (levels.Length+1) - axis.LabelWidth;
				float ccx = corners[0].X;
				DrawLabelGroups(context, levels, true, axis, textFormat,(double) unitP, bounds, tickMarkLabelGap, ccx, labelX, tempRest);
			}

		}
		
	}

	/// <summary>
	/// Draws labels for a time-scale vertical axis. Each tick value is placed by its date
	/// difference from the minimum, in base units, within one more slot than the range spans. The
	/// axis lines and the crossing shift work as in DrawCategoryLabels, and date tick marks are
	/// drawn last.
	/// </summary>
	private static void DrawMultiLevelLabels(RenderContext context, ChartAxisScale axis)
	{
		ChartTitle title=axis.GetBaseObject();
		AxisDimensions dimensions = title.GetHeaderText();
		PointF[] corners=ChartLayoutEngine.GetRotatedCornersQuad(title);
		ChartLayoutEngine.GetAnchorPoint(title);

		int index;
		ShapeTextFormat textFormat;
		int crossOffset;
		Color color;
		float labelX;
		ArrayList nodes;
		string text;

		double crossDistance;
		if (title.GetTitleAxis().IsReversed())
		{
			crossDistance =title.GetTitleAxis().GetMaxValue() - title.GetTitleAxis().GetCrossValue();
		}
		else
		{
			crossDistance = title.GetTitleAxis().GetCrossValue() - title.GetTitleAxis().GetMinValue();
		}
		crossOffset = (int)(crossDistance / (title.GetTitleAxis().GetMaxValue() - title.GetTitleAxis().GetMinValue()) * title.GetHeaderText().GetWidth());

		if (crossOffset != 0)
		{
			axis.GetFormatOne().DrawLine(corners[0].X + crossOffset, corners[0].Y, corners[0].X + crossOffset, corners[0].Y - title.GetHeaderText().GetHeight());
		}
		if (title.GetGap() >= 0)
		{
			axis.GetFormatOne().DrawLine(corners[0].X, corners[0].Y, corners[0].X, corners[0].Y - title.GetHeaderText().GetHeight());
		}
		if (axis.GetTickLabelPosition() == LabelPosition.NextToAxis )//labels next to axis
		{
			corners[0].X += crossOffset;
		}
		ArrayList values= axis.TickValues;
		float unitHeight;
		labelX = 0f;
		float tickMarkLabelGap =axis.GetTextFormat().GetScaledSpacing();
		float halfHeight =(axis.LabelHeight) / 2.0f;
		TextAlignment alignment = TextAlignment.Right;
		labelX = corners[0].X - axis.LabelWidth - tickMarkLabelGap;

		textFormat = axis.GetTextFormat();
		nodes = axis.GetBaseObject().GetCanvas().GetLabelNodes();
		
		bool useSourceFormat;
		useSourceFormat = false;

		if (textFormat.GetIsEnabled())
		{
			if (nodes.Count > 0)
			{
				useSourceFormat = true;
			}
		}
		
		int divisions;
		int maxValue, minValue;
		AxisScale baseUnit;
		string format;
		bool linked;
		maxValue = (int)( axis.GetMaxValue());
		minValue=(int)(axis.GetMinValue());
		baseUnit=axis.GetBaseUnit();
		// One slot per base unit from min to max inclusive. Example: a range of 10 base units
		// gives 11 slots; over 330 px each is 30 px, and a tick 4 units after the minimum is
		// centred 135 px from the start edge.
		divisions = DateDifference(baseUnit, maxValue, minValue, axis.GetBaseObject().IsEnabledFlag())+1;
		unitHeight = dimensions.GetHeight()/(divisions);

		for(index=0;index<values.Count;index++)
		{
		    // Tick values are converted to integers so DateDifference can measure them in whole
		    // base units from the minimum.
		    int value = Convert.ToInt32(axis.TickValues[index]);
		    int normalizedValue = DateDifference(baseUnit, value, minValue, axis.GetBaseObject().IsEnabledFlag());
			float offsetY = (float)(unitHeight * normalizedValue);
			offsetY += unitHeight/2.0f;

			float labelY;
			if(axis.IsReversed())
			{
				labelY = (float)(corners[0].Y - title.GetHeaderText().GetHeight() + offsetY);	
			}
			else
			{
				labelY = (float)(corners[0].Y - offsetY );	
			}
	
			// draw label
			if (axis.GetTickLabelPosition() != LabelPosition.None &&//tick labels not none
				index %axis.GetTickLabelSpacing()==0 && index < axis.TickValues.Count)
			{
				text = string.Empty;
				color = textFormat.GetFontColor();
				if (!useSourceFormat)
				{
					text = FormatCellValue(axis, axis.TickValues[index]);
					color = DataLabelRenderer.ResolveLabelColor(axis.TickValues[index], textFormat.GetDisplayText(), color, axis);
				}
				else
				{
					format = string.Empty;
					linked = false;
					// Every label uses the first node's format and linked flag, whatever its
					// index.
					format= ((ChildNode2)nodes[0]).GetNumberFormat();
					linked = ((ChildNode2)nodes[0]).GetLinkedToSource();
					text = DataLabelRenderer.FormatValue(title.GetPrintSettings(), axis.TickValues[index], format, linked, title.IsEnabledFlag());
					color = DataLabelRenderer.ResolveLabelColor(axis.TickValues[index], format, color, axis);
				}
				// The box is centred vertically on labelY by subtracting half the label height.
				RectangleF r = new RectangleF(labelX, labelY - halfHeight, axis.LabelWidth, axis.LabelHeight);

				// let's draw
				DrawRotatedText(context, Rectangle.Round(r), text, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as Aspose.Cells.Drawing.Texts.TextOptions, textFormat.GetDrawingFont(), color, alignment, TextAlignment.Center, title.IsEnabled());
			}
		}
		DrawDateTickMarks(context, crossOffset, axis);
	}
	/// <summary>
	/// Draws horizontal ticks up a vertical axis at corners[0], dividing the plot height into count
	/// segments. Major ticks go on segment boundaries and minor ticks on midpoints. Inside means
	/// right, Outside means left and Cross means both, with no dependence on rotation. A positive
	/// offset repeats the pass once at corners[0] moved right by offset.
	/// </summary>
	private static void DrawTickMarksSegmented(RenderContext context, ChartAxisScale axis, int offset, int count)
	{
		float x, y, midY, lastMidY, step;
		PointF[] corners;
		bool majorRight; 
		bool majorLeft;
		bool minorRight, minorLeft;
		TickMarkType2 tickType;
		ChartTitle title=axis.GetBaseObject();
		AxisDimensions dimensions = title.GetHeaderText();
		if(axis.GetMajorTickMark()==TickMarkType2.None&&axis.GetMinorTickMark()==TickMarkType2.None || !axis.GetFormatOne().IsVisible()) 
			return;
		corners=ChartLayoutEngine.GetRotatedCornersQuad(title);

		while(true)
		{
			majorRight=false;
			majorLeft=false;
			tickType= axis.GetMajorTickMark();
			switch(tickType) 
			{
				case TickMarkType2.Inside:
					majorRight=true;
					break;
				case TickMarkType2.Outside:
					majorLeft= true;
					break;
				case TickMarkType2.Cross:
					majorRight =true;
					majorLeft =true;
					break;
			}
			minorRight=false;
			minorLeft=false;
			tickType= axis.GetMinorTickMark();
			switch(tickType) 
			{
				case TickMarkType2.Inside:
					minorRight=true;
					break;
				case TickMarkType2.Outside:
					minorLeft=true;
					break;
				case TickMarkType2.Cross:
					minorRight =true;
					minorLeft =true;
					break;
			}
            PointF start,end;

			// Reversed axes walk from the top edge down to corners[0]; otherwise the walk goes
			// from corners[0] up by the plot height.
			if (axis.IsReversed())
			{
				start = new PointF(corners[0].X, corners[0].Y - dimensions.GetHeight());
				end = new PointF(corners[0].X, corners[0].Y);
			} 
			else
			{
				start = new PointF(corners[0].X, corners[0].Y);			
				end = new PointF(corners[0].X, corners[0].Y - dimensions.GetHeight());
			}

			// The step is negative when not reversed, because screen Y decreases upward. Example:
			// corners[0].Y 400, height 300 and count 6 give start 400, end 100 and step -50, with
			// major ticks at 400, 350 and so on down to 100.
			step = (end.Y-start.Y)/count;

			x = start.X;
			y = start.Y;

			while( (start.Y<=y && y <= end.Y) 
				||(start.Y>=y && y >= end.Y) 
				||(System.Math.Round(y)==System.Math.Round(start.Y))
				||(System.Math.Round(y)==System.Math.Round(end.Y))
				)
			{
				if (  (start.Y<=y && y <= end.Y) 
					||(start.Y>=y && y >= end.Y) 
					||(System.Math.Round(y)==System.Math.Round(start.Y))
					||(System.Math.Round(y)==System.Math.Round(end.Y))
					)
				{
					if (majorRight)
					{
						axis.GetFormatOne().DrawLine(x, y, x + axis.GetMajorTickLength(), y);
					}
					if (majorLeft)
					{
						axis.GetFormatOne().DrawLine(x - axis.GetMajorTickLength(), y, x, y);
					}
				}

				// The midpoint lies half a skip interval back toward the previous major tick. For
				// the first tick it falls outside the range and is skipped. Example: y 350 with
				// step -50 gives a midpoint of 375.
				midY = y - axis.GetTickMarkSkip()* step/2f;
			
				if (  (start.Y<=midY && midY <= end.Y) 
					||(start.Y>=midY && midY >= end.Y) 
					||(System.Math.Round(midY)==System.Math.Round(start.Y))
					||(System.Math.Round(midY)==System.Math.Round(end.Y))
					)
				{
					if (minorRight)
					{
						axis.GetFormatOne().DrawLine(x, midY, x+ axis.GetMajorTickLength(), midY);
					}
					if (minorLeft)
					{
						axis.GetFormatOne().DrawLine(x - axis.GetMajorTickLength(), midY, x, midY);
					}
				}
				y += axis.GetTickMarkSkip()* step;
			}
			// After the loop, y has passed the end. When one skip interval exceeds the
			// start-to-end span, a midpoint half an interval back from the final y is also tried
			// and drawn only if it lies in range.
			if ( (axis.GetTickMarkSkip()* step > (end.Y-start.Y)))
			{
				lastMidY = y - axis.GetTickMarkSkip()* step/2f;
				if (  (start.Y<=lastMidY && lastMidY <= end.Y) 
					||(start.Y>=lastMidY && lastMidY >= end.Y) 
					||(System.Math.Round(lastMidY)==System.Math.Round(start.Y))
					||(System.Math.Round(lastMidY)==System.Math.Round(end.Y))
					)
				{
					if (minorRight)
					{
						axis.GetFormatOne().DrawLine(x, lastMidY, x+ axis.GetMajorTickLength(), lastMidY);
					}
					if (minorLeft)
					{
						axis.GetFormatOne().DrawLine(x - axis.GetMajorTickLength(), lastMidY, x, lastMidY);
					}
				}
			}
			// Only a positive offset repeats the pass, moving the ticks right by the crossing
			// offset to the crossing line drawn by the label methods.
			if (offset <=0)
			{
				break;
			}	
			corners[0].X += offset;
			offset = 0;
		}
	}
}
