/*
 * Draws the category axis of a 3D chart whose categories are time scales: its line, one label per
 * scale value, and its major and minor tick marks. RenderTimeCategoryAxis3D gets the axis end
 * points (apex points) from Chart3DHelperChart2007, raises the line by the value axis crossing,
 * lays out labels and finally calls Render3DTimeCategoryAxisTicks. Both tick methods pick inside
 * or outside marks from the tick type and the view, then walk from one apex point to the other in
 * fixed steps. When the line is raised, they run a second pass on the raised line.
 * Render3DCategoryAxisTicks steps by evenly spaced slots; the time version steps by counts of base
 * units.
 */
using Aspose.Cells.Drawing.Texts;
using System;
using System.Collections;
using System.Drawing;
namespace Aspose.Cells.Rendering
{
	internal partial struct AxisHelperChart2007
	{
		#region  3D Time Category Axis 相关函数...
		/// <summary>
		/// Draws the axis line, its labels and then its ticks. apexPoints[0] and apexPoints[1] are
		/// the two ends of the axis on the walls, and every label position is measured from them.
		/// </summary>
		private static void RenderTimeCategoryAxis3D(AbstractGraphics g, AxisRender2007 axis)
		{
			ChartRender2007 chart = axis.Chart;
			WallsRender2007 walls = chart.WallsInternal;
			PointF[] apexPoints = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);
			// Distance in value units from the base end of the value axis to the crossing point.
			// When the value axis is reversed, its base end is MaxValue, so the distance is
			// measured from there.
			double disFromXPosToZero;
			if (chart.ValueAxisInternal.IsPlotOrderReversed)
			{
				disFromXPosToZero = chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.CrossAt;
			}
			else
			{
				disFromXPosToZero = chart.ValueAxisInternal.CrossAt - chart.ValueAxisInternal.MinValue;
			}
			// Converts that distance to pixels of wall height, truncated to an int. Example: min
			// 0, max 100, CrossAt 25 and wall height 200 give 25 / 100 * 200 = 50.
			int axisHeight = (int)(disFromXPosToZero / (chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.MinValue) * (double)chart.WallsInternal.Height);
			// A raised copy of the line is drawn only when the crossing point is off the base.
			if (axisHeight != 0)
			{
				axis.AxisLineInternal.Paint(apexPoints[0].X, apexPoints[0].Y - axisHeight, apexPoints[1].X, apexPoints[1].Y - axisHeight);
			}
			// The line at the wall base is drawn only for a non-negative elevation.
			if (chart.Elevation >= 0)
			{
				axis.AxisLineInternal.Paint(apexPoints[0].X, apexPoints[0].Y, apexPoints[1].X, apexPoints[1].Y);
			}
			// With labels next to the axis, the apex points are moved up onto the raised line, so
			// every label bound below follows it. The tick method fetches its own apex points and
			// is not affected.
			if (axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
			{
				apexPoints[0].Y -= axisHeight;
				apexPoints[1].Y -= axisHeight;
			}
			SeriesCollectionRender2007 seriesColl = chart.NSeriesInternal;
			TickLabelsRender2007 labels = axis.TickLabelsInternal;
			ArrayList catLabelsInfo = chart.NSeriesInternal.CategoryLabelsInternal;
			// Gap between the axis and its labels. The tick lengths are added when labels are
			// shown and no data table is shown, so the labels clear the tick marks.
			float OffsetPixel = axis.TickLabelsInternal.OffsetPixel;
			if (axis.TickLabelPosition != TickLabelPositionTypeChart.None && !axis.Chart.IsDataTableShown)
			{
				OffsetPixel += axis.MajorTickLength + axis.MinorTickLength;
			}
			// Angle of the axis line from horizontal, in radians, in the range 0 to π/2; a
			// vertical line is set to π/2 directly to avoid a division by zero. Example: apex
			// points (0,100) and (200,0) give atan(100/200), about 0.464 rad or 26.6 degrees.
			double lineSlantAngle = (apexPoints[1].X == apexPoints[0].X) ? 1.5707963267948966 : Math.Atan(Math.Abs((float)((apexPoints[0].Y - apexPoints[1].Y) / (apexPoints[1].X - apexPoints[0].X))));
			// The same angle in degrees.
			double splitAngle = 180.0 * lineSlantAngle / Math.PI;
			// The axis bounds are truncated to whole scale values before units are counted.
			int maxPointScale = (int)axis.MaxValue;
			int minPointScale = (int)axis.MinValue;
			TimeUnitChart baseUnit = axis.BaseUnitScale;
			// When layout is true, labels sit between tick marks in slots, so there is one slot
			// per base unit plus one. Otherwise labels sit on the tick marks, and the count is
			// kept at least 1 so the divisions below cannot divide by zero.
			bool layout = axis.AxisBetweenCategories || chart.IsDataTableShown;
			int maxPointsCount;
			if (layout)
			{
				maxPointsCount = GetCountOfbaseUnit(baseUnit, maxPointScale, minPointScale, axis.Chart.IsDate1904) + 1;
			}
			else
			{
				maxPointsCount = GetCountOfbaseUnit(baseUnit, maxPointScale, minPointScale, axis.Chart.IsDate1904);
				if (maxPointsCount == 0)
				{
					maxPointsCount = 1;
				}
			}
			// dy is a per-base-unit step along the axis. dx is recomputed below from the number of
			// scales.
			float dx = (float)(apexPoints[1].X - apexPoints[0].X) / (float)maxPointsCount;
			float dy = (float)(apexPoints[1].Y - apexPoints[0].Y) / (float)maxPointsCount;
			ArrayList scales = axis.Scales;
			// Between-tick labels split the span into scales.Count equal slots. On-tick labels use
			// Count - 1 intervals, so the first and last labels land on the two ends. Example:
			// span 300 with 4 scales gives dx 75 between ticks or 100 on ticks. Math.Max keeps a
			// single scale from dividing by zero.
			if (layout)
			{
				dx = (float)(apexPoints[1].X - apexPoints[0].X) / (float)scales.Count;
			}
			else
			{
				dx = (float)(apexPoints[1].X - apexPoints[0].X) / (float)Math.Max(scales.Count - 1, 1);
			}
			for (int i = 0; i < scales.Count; i++)
			{
				// With a reversed plot order, the text comes from the opposite end of Scales while
				// positions still advance from apexPoints[0].
				int index = i;
				if (axis.IsPlotOrderReversed)
				{
					index = scales.Count - 1 - i;
				}
				int pointScale = Convert.ToInt32(axis.Scales[i]);
				// Number of base units from the axis minimum to this scale value.
				int relativeScale = GetCountOfbaseUnit(baseUnit, pointScale, minPointScale, axis.Chart.IsDate1904);
				float i_data_dx = (float)dy * (float)relativeScale;
				string text = "";
				System.Drawing.Color fColor = labels.FontColor;
				// index is i or Count - 1 - i, so it is in range here. The text defaults to empty
				// and the color to the tick label color.
				if (index < axis.Scales.Count)
				{
					// The text is formatted with the axis number format, and the font color may be
					// changed by that format for this value.
					text = FormatScale(axis, axis.Scales[index]);
					fColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[index], labels.Format, fColor, axis);
					// When the labels are linked to the source, the first category label's source
					// format and culture flag replace the axis format for both the text and the
					// color.
					if (labels.LinkedSource && catLabelsInfo.Count > 0)
					{
						string labelFormat = "";
						bool isCulture = false;
						labelFormat = ((CategoryLabelRender2007)catLabelsInfo[0]).SourceFormat;
						isCulture = ((CategoryLabelRender2007)catLabelsInfo[0]).IsCulture;
						text = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, axis.Scales[index], labelFormat, isCulture, chart.IsDate1904);
						fColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[index], labelFormat, fColor, axis);
					}
				}
				// The label bounds start as an empty rectangle. A negative elevation that is not
				// NextToAxis, or that has no crossing offset, matches no branch below, so
				// RenderLabel still receives the empty rectangle.
				if (axis.TickLabelPosition != TickLabelPositionTypeChart.None)
				{
					RectangleF labelBounds = new RectangleF(0f, 0f, 0f, 0f);
					// On the between-tick path each label fills a slot from step i to step i + 1.
					// For a positive elevation, labels are placed below the line (Y plus the
					// offset).
					if (layout)
					{
						if (chart.Elevation >= 0)
						{
							// On a horizontal axis the slot is |dx| wide. With a negative dx the
							// left edge is at step i + 1. Example: apex X 50, dx -75, i 0 gives X
							// -25, so the slot spans -25 to 50.
							if (apexPoints[0].Y == apexPoints[1].Y)
							{
								labelBounds.X = ((dx < 0f) ? ((float)apexPoints[0].X + (float)(i + 1) * dx) : ((float)apexPoints[0].X + (float)i * dx));
								labelBounds.Y = (float)apexPoints[0].Y + OffsetPixel;
								labelBounds.Width = Math.Abs(dx);
								labelBounds.Height = axis.TickMarkLabelHeight;
							}
							else
							{
								// For a slant of at most 45 degrees (π/4), the label box sits at
								// the slot corner with the smaller X. For a positive dy it uses
								// the lower Y.
								if (lineSlantAngle <= 0.7853981633974483)
								{
									labelBounds.X = ((dx < 0f) ? ((float)apexPoints[0].X + (float)(i + 1) * dx) : ((float)apexPoints[0].X + (float)i * dx));
									labelBounds.Y = ((dy > 0f) ? ((float)apexPoints[0].Y + (float)(i + 1) * dy) : ((float)apexPoints[0].Y + (float)i * dy));
									labelBounds.Width = axis.TickMarkLabelWidth;
									labelBounds.Height = axis.TickMarkLabelHeight;
								}
								else
								{
									// For a steep axis the label sits beside the line. It is
									// pushed OffsetPixel times sin(angle) to the right when dx*dy
									// <= 0; otherwise it is pushed left and shifted back by the
									// full label width.
									labelBounds.X = ((dy > 0f) ? ((float)apexPoints[0].X + (float)i * dx) : ((float)apexPoints[0].X + (float)(i + 1) * dx));
									labelBounds.X = (float)((dx * dy <= 0f) ? (labelBounds.X + (float)((double)OffsetPixel * Math.Sin(lineSlantAngle))) : (labelBounds.X - (float)((double)OffsetPixel * Math.Sin(lineSlantAngle)) - axis.TickMarkLabelWidth));
									labelBounds.Y = ((dy > 0f) ? ((float)apexPoints[0].Y + (float)i * dy) : ((float)apexPoints[0].Y + (float)(i + 1) * dy));
									// Centers the label vertically in its slot: (|dy| - label
									// height) * sin(angle) / 2 is added to the slot's top.
									labelBounds.Y += (float)((double)(Math.Abs(dy) - axis.TickMarkLabelHeight) * Math.Sin(lineSlantAngle) / 2.0);
									labelBounds.Width = axis.TickMarkLabelWidth;
									labelBounds.Height = axis.TickMarkLabelHeight;
								}
							}
						}
						else if (chart.Elevation < 0 && disFromXPosToZero != 0.0 && axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
						{
							// For a negative elevation the chart is seen from below, so the labels
							// go above the line: Y minus the label height minus the offset.
							if (apexPoints[0].Y == apexPoints[1].Y)
							{
								labelBounds.X = ((dx > 0f) ? ((float)apexPoints[0].X + (float)i * dx) : ((float)apexPoints[0].X + (float)(i + 1) * dx));
								labelBounds.Y = (float)apexPoints[0].Y - axis.TickMarkLabelHeight - OffsetPixel;
								labelBounds.Width = axis.TickMarkLabelWidth;
								labelBounds.Height = axis.TickMarkLabelHeight;
							}
							else
							{
								if (lineSlantAngle <= 0.7853981633974483)
								{
									labelBounds.X = ((dx < 0f) ? ((float)apexPoints[0].X + (float)(i + 1) * dx) : ((float)apexPoints[0].X + (float)i * dx));
									// Mirrors the shallow positive case: the slot's upper corner
									// is chosen, then the box is lifted by its own height.
									labelBounds.Y = ((dy < 0f) ? ((float)apexPoints[0].Y + (float)(i + 1) * dy) : ((float)apexPoints[0].Y + (float)i * dy));
									labelBounds.Y -= axis.TickMarkLabelHeight;
									labelBounds.Width = axis.TickMarkLabelWidth;
									labelBounds.Height = axis.TickMarkLabelHeight;
								}
								else
								{
									labelBounds.X = ((dy < 0f) ? ((float)apexPoints[0].X + (float)i * dx) : ((float)apexPoints[0].X + (float)(i + 1) * dx));
									// The side test is flipped (dx*dy >= 0) from the positive
									// elevation branch, because the view is mirrored.
									labelBounds.X = (float)((dx * dy >= 0f) ? (labelBounds.X + (float)((double)OffsetPixel * Math.Sin(lineSlantAngle))) : (labelBounds.X - (float)((double)OffsetPixel * Math.Sin(lineSlantAngle)) - axis.TickMarkLabelWidth));
									labelBounds.Y = ((dy < 0f) ? ((float)apexPoints[0].Y + (float)i * dy) : ((float)apexPoints[0].Y + (float)(i + 1) * dy));
									// The centering offset is subtracted instead of added, and the
									// label height is then removed so the box ends above the slot.
									labelBounds.Y -= (float)((double)(Math.Abs(dy) - axis.TickMarkLabelHeight) * Math.Sin(lineSlantAngle) / 2.0);
									labelBounds.Y -= axis.TickMarkLabelHeight;
									labelBounds.Width = axis.TickMarkLabelWidth;
									labelBounds.Height = axis.TickMarkLabelHeight;
								}
							}
						}
					}
					else
					{
						// On the on-tick path each label is centered on tick i, with a box |dx|
						// wide starting half a step before it. Example: apex X 50, dx 100, i 1
						// gives X 100, so the 100-wide box is centered at 150.
						if (chart.Elevation >= 0)
						{
							if (apexPoints[0].Y == apexPoints[1].Y)
							{
								// For a negative dx, adding dx/2 moves half a step left, the same
								// centering as subtracting it for a positive dx.
								labelBounds.X = ((dx < 0f) ? ((float)apexPoints[0].X + (float)i * dx + dx / 2f) : ((float)apexPoints[0].X + (float)i * dx - dx / 2f));
								labelBounds.Y = (float)apexPoints[0].Y + OffsetPixel;
								labelBounds.Width = Math.Abs(dx);
								labelBounds.Height = axis.TickMarkLabelHeight;
							}
							else
							{
								if (lineSlantAngle <= 0.7853981633974483)
								{
									labelBounds.X = (float)apexPoints[0].X + (float)i * dx - Math.Abs(dx) / 2f;
									// On a shallow slant, Y follows the tick along the line and
									// drops by the offset so the label sits under the tick.
									labelBounds.Y = (float)apexPoints[0].Y + (float)i * dy + OffsetPixel;
									labelBounds.Width = Math.Abs(dx);
									labelBounds.Height = axis.TickMarkLabelHeight;
								}
								else
								{
									// On a steep axis the box is beside tick i, on the side chosen
									// by the sign of dx*dy and pushed by OffsetPixel times
									// sin(angle). It is centered on the tick by half the label
									// height.
									labelBounds.X = (float)apexPoints[0].X + (float)i * dx;
									labelBounds.X = (float)((dx * dy <= 0f) ? (labelBounds.X + (float)((double)OffsetPixel * Math.Sin(lineSlantAngle))) : (labelBounds.X - (float)((double)OffsetPixel * Math.Sin(lineSlantAngle)) - axis.TickMarkLabelWidth));
									labelBounds.Y = (float)apexPoints[0].Y + (float)i * dy - axis.TickMarkLabelHeight / 2f;
									labelBounds.Width = axis.TickMarkLabelWidth;
									labelBounds.Height = axis.TickMarkLabelHeight;
								}
							}
						}
						else if (chart.Elevation < 0 && disFromXPosToZero != 0.0 && axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
						{
							if (apexPoints[0].Y == apexPoints[1].Y)
							{
								// Same centering as above, but the box is placed above the line
								// for a view from below.
								labelBounds.X = ((dx > 0f) ? ((float)apexPoints[0].X + (float)i * dx - dx / 2f) : ((float)apexPoints[0].X + (float)i * dx + dx / 2f));
								labelBounds.Y = (float)apexPoints[0].Y - axis.TickMarkLabelHeight - OffsetPixel;
								labelBounds.Width = Math.Abs(dx);
								labelBounds.Height = axis.TickMarkLabelHeight;
							}
							else
							{
								if (lineSlantAngle <= 0.7853981633974483)
								{
									labelBounds.X = (float)apexPoints[0].X + (float)i * dx - Math.Abs(dx) / 2f;
									labelBounds.Y = (float)apexPoints[0].Y + (float)i * dy;
									// The box is lifted by its height plus the offset, so it ends
									// above the tick.
									labelBounds.Y -= axis.TickMarkLabelHeight + OffsetPixel;
									labelBounds.Width = Math.Abs(dx);
									labelBounds.Height = axis.TickMarkLabelHeight;
								}
								else
								{
									labelBounds.X = (float)apexPoints[0].X + (float)i * dx;
									// The side test is again flipped relative to the positive
									// elevation branch.
									labelBounds.X = (float)((dx * dy >= 0f) ? (labelBounds.X + (float)((double)OffsetPixel * Math.Sin(lineSlantAngle))) : (labelBounds.X - (float)((double)OffsetPixel * Math.Sin(lineSlantAngle)) - axis.TickMarkLabelWidth));
									labelBounds.Y = (float)apexPoints[0].Y + (float)i * dy - axis.TickMarkLabelHeight / 2f;
									labelBounds.Width = axis.TickMarkLabelWidth;
									labelBounds.Height = axis.TickMarkLabelHeight;
								}
							}
						}
					}
					// The bounds are rounded to whole pixels. The text is centered both ways,
					// using the rotation and font of the tick labels.
					RenderLabel(g, Rectangle.Round(labelBounds), text, labels.Rotation, labels.CellFont as Aspose.Cells.Drawing.Texts.TextOptions, labels.Font, fColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
				}
			}
			// Ticks are drawn after the labels. axisHeight is passed unchanged, so the tick method
			// decides itself whether to draw on the raised line.
			Render3DTimeCategoryAxisTicks(g, axis, axisHeight);
		}

		/// <summary>
		/// Draws the major and minor ticks of a category or series axis. The axis is split into
		/// maxPointsCount slots, and each tick advances TickMarkSpacing slots. For an outside major
		/// mark, AxisFlag 1 and HasText can turn the mark sideways. The outer loop runs once per
		/// line: the base line, then the raised line when axisHeight &gt; 0.
		/// </summary>
		private static void Render3DCategoryAxisTicks(AbstractGraphics g, AxisRender2007 axis, int axisHeight, int maxPointsCount, int AxisFlag, bool HasText)
		{
			ChartRender2007 chart = axis.Chart;
			WallsRender2007 walls = chart.WallsInternal;
			// Nothing is drawn when both tick types are None or the axis line is hidden.
			if (axis.MajorTickMark == TickMarkTypeChart.None && axis.MinorTickMark == TickMarkTypeChart.None)
			{
				return;
			}
			if (!axis.AxisLineInternal.IsVisible)
			{
				return;
			}
			bool layout = axis.AxisBetweenCategories || axis.Chart.IsDataTableShown;
			PointF[] apexPoints;
			// A series (Z) axis always uses the between-tick slot layout and its own apex points.
			if (axis.AxisType == AxisTypeChart.Z)
			{
				apexPoints = Chart3DHelperChart2007.GetApexPointsOfSeriesAxis(chart);
				layout = true;
			}
			else
			{
				apexPoints = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);
			}
			double lineSlantAngle = (apexPoints[1].X == apexPoints[0].X) ? 1.5707963267948966 : Math.Atan(Math.Abs((float)((apexPoints[0].Y - apexPoints[1].Y) / (apexPoints[1].X - apexPoints[0].X))));
			// Ticks on points: n points have n - 1 intervals. At least 1 is kept, to avoid a zero
			// division below.
			if (!layout)
			{
				maxPointsCount--;
				if (maxPointsCount == 0)
				{
					maxPointsCount = 1;
				}
			}
			// For a negative elevation only the raised line gets ticks. The points are moved up
			// and axisHeight is cleared, so the pass after the loop body does not repeat.
			if (chart.Elevation < 0 && axisHeight > 0)
			{
				apexPoints[0].Y -= axisHeight;
				apexPoints[1].Y -= axisHeight;
				axisHeight = 0;
			}
			while (true)
			{
				// On a shallow axis (at most 45 degrees) the ticks are vertical. Inside marks
				// point up and outside marks point down.
				if (lineSlantAngle <= 0.7853981633974483)
				{
					bool bRenderMajorTickMarkInside = false;
					bool bRenderMajorTickMarkOutside = false;
					// For a negative elevation the view is from below, so Inside and Outside swap;
					// Cross draws both.
					switch (axis.MajorTickMark)
					{
						case TickMarkTypeChart.Inside:
							if (chart.Elevation >= 0)
							{
								bRenderMajorTickMarkInside = true;
							}
							else
							{
								bRenderMajorTickMarkOutside = true;
							}
							break;
						case TickMarkTypeChart.Outside:
							if (chart.Elevation >= 0)
							{
								bRenderMajorTickMarkOutside = true;
							}
							else
							{
								bRenderMajorTickMarkInside = true;
							}
							break;
						case TickMarkTypeChart.Cross:
							bRenderMajorTickMarkInside = true;
							bRenderMajorTickMarkOutside = true;
							break;
					}
					PointF start;
					PointF end;
					// With a reversed plot order, the walk starts at apexPoints[1].
					if (!axis.IsPlotOrderReversed)
					{
						start = apexPoints[0];
						end = apexPoints[1];
					}
					else
					{
						start = apexPoints[1];
						end = apexPoints[0];
					}
					float dx = (end.X - start.X) / (float)maxPointsCount;
					float dy = (end.Y - start.Y) / (float)maxPointsCount;
					// Ratio of horizontal to vertical step, compared with HV_FactorA to choose the
					// direction of sideways outside marks.
					float dydx = Math.Abs(dx / dy);
					// This break leaves the outer loop as well, so the raised line pass is skipped
					// when the axis has no length.
					if (dx == 0f && dy == 0f)
					{
						break;
					}
					float xx = start.X;
					float yy = start.Y;
					// Steps continue while X lies between the two ends or rounds to either end's
					// X. The rounding tolerates float drift, so the tick at the far end is still
					// drawn. Example: X from 0 to 300 with 3 slots and spacing 1 gives ticks at 0,
					// 100, 200 and 300.
					while (((start.X <= xx && xx <= end.X) || (start.X >= xx && xx >= end.X) || Math.Round(xx) == Math.Round(start.X)) || Math.Round(xx) == Math.Round(end.X))
					{
						if (bRenderMajorTickMarkInside)
						{
							axis.AxisLineInternal.Paint(xx, yy - axis.MajorTickLength, xx, yy);
						}
						if (bRenderMajorTickMarkOutside)
						{
							// With AxisFlag 1, an outside major mark points down when the ratio
							// exceeds HV_FactorA. For a positive dx it also points down when there
							// is no text. Otherwise it points sideways, right for a positive dx
							// and left for a negative one.
							if (AxisFlag == 1)
							{
								if (dx > 0f)
								{
									if (dydx > HV_FactorA || !HasText)
									{
										axis.AxisLineInternal.Paint(xx, yy, xx, yy + axis.MajorTickLength);
									}
									else
									{
										axis.AxisLineInternal.Paint(xx, yy, xx + axis.MajorTickLength, yy);
									}
								}
								else if (dydx > HV_FactorA)
								{
									axis.AxisLineInternal.Paint(xx, yy, xx, yy + axis.MajorTickLength);
								}
								else
								{
									axis.AxisLineInternal.Paint(xx, yy, xx - axis.MajorTickLength, yy);
								}
							}
							else
							{
								axis.AxisLineInternal.Paint(xx, yy, xx, yy + axis.MajorTickLength);
							}
						}
						// A major tick advances TickMarkSpacing slots.
						xx += axis.TickMarkSpacing * dx;
						yy += axis.TickMarkSpacing * dy;
					}
					// Minor marks use the same Inside and Outside swap for a negative elevation as
					// the major marks.
					bool bRenderMinorTickMarkInside = false;
					bool bRenderMinorTickMarkOutside = false;
					switch (axis.MinorTickMark)
					{
						case TickMarkTypeChart.Inside:
							if (chart.Elevation >= 0)
							{
								bRenderMinorTickMarkInside = true;
							}
							else
							{
								bRenderMinorTickMarkOutside = true;
							}
							break;
						case TickMarkTypeChart.Outside:
							if (chart.Elevation >= 0)
							{
								bRenderMinorTickMarkOutside = true;
							}
							else
							{
								bRenderMinorTickMarkInside = true;
							}
							break;
						case TickMarkTypeChart.Cross:
							bRenderMinorTickMarkInside = true;
							bRenderMinorTickMarkOutside = true;
							break;
					}
					// Minor ticks start half a major step in, so they fall between the major
					// ticks.
					xx = start.X + axis.TickMarkSpacing * dx / 2f;
					yy = start.Y + axis.TickMarkSpacing * dy / 2f;
					while (((start.X <= xx && xx <= end.X) || (start.X >= xx && xx >= end.X) || Math.Round(xx) == Math.Round(start.X)) || Math.Round(xx) == Math.Round(end.X))
					{
						if (bRenderMinorTickMarkInside)
						{
							axis.AxisLineInternal.Paint(xx, yy - axis.MinorTickLength, xx, yy);
						}
						if (bRenderMinorTickMarkOutside)
						{
							axis.AxisLineInternal.Paint(xx, yy, xx, yy + axis.MinorTickLength);
						}
						// With no major marks, an extra minor tick is drawn at the next major
						// position, bounds-checked on X. The half step is then undone so the outer
						// stride stays the same.
						if (axis.MajorTickMark == TickMarkTypeChart.None)
						{
							xx += axis.TickMarkSpacing * dx / 2f;
							yy += axis.TickMarkSpacing * dy / 2f;
							if (((start.X <= xx && xx <= end.X) || (start.X >= xx && xx >= end.X) || Math.Round(xx) == Math.Round(start.X)) || Math.Round(xx) == Math.Round(end.X))
							{
								if (bRenderMinorTickMarkInside)
								{
									axis.AxisLineInternal.Paint(xx, yy - axis.MinorTickLength, xx, yy);
								}
								if (bRenderMinorTickMarkOutside)
								{
									axis.AxisLineInternal.Paint(xx, yy, xx, yy + axis.MinorTickLength);
								}
							}
							xx -= axis.TickMarkSpacing * dx / 2f;
							yy -= axis.TickMarkSpacing * dy / 2f;
						}
						xx += axis.TickMarkSpacing * dx;
						yy += axis.TickMarkSpacing * dy;
					}
				}
				else
				{
					// On a steep axis the ticks are horizontal. Inside and Outside keep their
					// meaning only for a rotation below 90 or from 225 up to 270; otherwise they
					// swap.
					bool bRenderMajorTickMarkInside2 = false;
					bool bRenderMajorTickMarkOutside2 = false;
					switch (axis.MajorTickMark)
					{
						case TickMarkTypeChart.Inside:
							if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
							{
								bRenderMajorTickMarkInside2 = true;
							}
							else
							{
								bRenderMajorTickMarkOutside2 = true;
							}
							break;
						case TickMarkTypeChart.Outside:
							if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
							{
								bRenderMajorTickMarkOutside2 = true;
							}
							else
							{
								bRenderMajorTickMarkInside2 = true;
							}
							break;
						case TickMarkTypeChart.Cross:
							bRenderMajorTickMarkInside2 = true;
							bRenderMajorTickMarkOutside2 = true;
							break;
					}
					PointF start2;
					PointF end2;
					if (!axis.IsPlotOrderReversed)
					{
						start2 = apexPoints[0];
						end2 = apexPoints[1];
					}
					else
					{
						start2 = apexPoints[1];
						end2 = apexPoints[0];
					}
					float dx2 = (end2.X - start2.X) / (float)maxPointsCount;
					float dy2 = (end2.Y - start2.Y) / (float)maxPointsCount;
					if (dx2 == 0f && dy2 == 0f)
					{
						break;
					}
					float xx2 = start2.X;
					float yy2 = start2.Y;
					// On a steep axis Y changes the most, so the bounds test checks Y, with the
					// same rounding tolerance at both ends.
					while (((start2.Y <= yy2 && yy2 <= end2.Y) || (start2.Y >= yy2 && yy2 >= end2.Y) || Math.Round(yy2) == Math.Round(start2.Y)) || Math.Round(yy2) == Math.Round(end2.Y))
					{
						if (bRenderMajorTickMarkInside2)
						{
							// Inside marks extend to the right of the line (+X) and outside marks
							// to the left.
							axis.AxisLineInternal.Paint(xx2, yy2, xx2 + axis.MajorTickLength, yy2);
						}
						if (bRenderMajorTickMarkOutside2)
						{
							axis.AxisLineInternal.Paint(xx2 - axis.MajorTickLength, yy2, xx2, yy2);
						}
						xx2 += axis.TickMarkSpacing * dx2;
						yy2 += axis.TickMarkSpacing * dy2;
					}
					bool bRenderMinorTickMarkInside2 = false;
					bool bRenderMinorTickMarkOutside2 = false;
					switch (axis.MinorTickMark)
					{
						case TickMarkTypeChart.Inside:
							if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
							{
								bRenderMinorTickMarkInside2 = true;
							}
							else
							{
								bRenderMinorTickMarkOutside2 = true;
							}
							break;
						case TickMarkTypeChart.Outside:
							if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
							{
								bRenderMinorTickMarkOutside2 = true;
							}
							else
							{
								bRenderMinorTickMarkInside2 = true;
							}
							break;
						case TickMarkTypeChart.Cross:
							bRenderMinorTickMarkInside2 = true;
							bRenderMinorTickMarkOutside2 = true;
							break;
					}
					// As on the shallow axis, minor ticks start half a major step in.
					xx2 = start2.X + axis.TickMarkSpacing * dx2 / 2f;
					yy2 = start2.Y + axis.TickMarkSpacing * dy2 / 2f;
					while (((start2.Y <= yy2 && yy2 <= end2.Y) || (start2.Y >= yy2 && yy2 >= end2.Y) || Math.Round(yy2) == Math.Round(start2.Y)) || Math.Round(yy2) == Math.Round(end2.Y))
					{
						if (bRenderMinorTickMarkInside2)
						{
							axis.AxisLineInternal.Paint(xx2, yy2, xx2 + axis.MinorTickLength, yy2);
						}
						if (bRenderMinorTickMarkOutside2)
						{
							axis.AxisLineInternal.Paint(xx2 - axis.MinorTickLength, yy2, xx2, yy2);
						}
						// With no major marks, an extra minor mark is drawn at the next major
						// position. Then the half step is undone, as in the shallow axis branch.
						if (axis.MajorTickMark == TickMarkTypeChart.None)
						{
							xx2 += axis.TickMarkSpacing * dx2 / 2f;
							yy2 += axis.TickMarkSpacing * dy2 / 2f;
							if (((start2.Y <= yy2 && yy2 <= end2.Y) || (start2.Y >= yy2 && yy2 >= end2.Y) || Math.Round(yy2) == Math.Round(start2.Y)) || Math.Round(yy2) == Math.Round(end2.Y))
							{
								if (bRenderMinorTickMarkInside2)
								{
									axis.AxisLineInternal.Paint(xx2, yy2, xx2 + axis.MinorTickLength, yy2);
								}
								if (bRenderMinorTickMarkOutside2)
								{
									axis.AxisLineInternal.Paint(xx2 - axis.MinorTickLength, yy2, xx2, yy2);
								}
							}
							xx2 -= axis.TickMarkSpacing * dx2 / 2f;
							yy2 -= axis.TickMarkSpacing * dy2 / 2f;
						}
						xx2 += axis.TickMarkSpacing * dx2;
						yy2 += axis.TickMarkSpacing * dy2;
					}
				}
				// After the base line, the points are moved up once for the raised line and the
				// body repeats. Clearing axisHeight ends the loop after that pass.
				if (axisHeight > 0)
				{
					apexPoints[0].Y -= axisHeight;
					apexPoints[1].Y -= axisHeight;
					axisHeight = 0;
					continue;
				}
				break;
			}
		}

		/// <summary>
		/// Draws the ticks of the time axis on the raised and base lines, as
		/// Render3DCategoryAxisTicks does. Each step is dx (one base unit) times the number of base
		/// units between MinValue and the scale reached by one major or minor unit from MinValue.
		/// Example: with dx 10 pixels and a count of 7, the major ticks are 70 pixels apart.
		/// </summary>
		private static void Render3DTimeCategoryAxisTicks(AbstractGraphics g, AxisRender2007 axis, int axisHeight)
		{
			ChartRender2007 chart = axis.Chart;
			WallsRender2007 walls = chart.WallsInternal;
			if (axis.MajorTickMark == TickMarkTypeChart.None && axis.MinorTickMark == TickMarkTypeChart.None)
			{
				return;
			}
			if (!axis.AxisLineInternal.IsVisible)
			{
				return;
			}
			// The apex points are fetched again, so the label code's shift of its own array has no
			// effect here.
			PointF[] apexPoints = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);
			double lineSlantAngle = (apexPoints[1].X == apexPoints[0].X) ? 1.5707963267948966 : Math.Atan(Math.Abs((float)((apexPoints[0].Y - apexPoints[1].Y) / (apexPoints[1].X - apexPoints[0].X))));
			int maxPointScale = (int)axis.MaxValue;
			int minPointScale = (int)axis.MinValue;
			TimeUnitChart baseUnit = axis.BaseUnitScale;
			bool layout = axis.AxisBetweenCategories || chart.IsDataTableShown;
			int maxPointsCount;
			// The base unit count is the same as the one used for the label slots, so the ticks
			// line up with the labels.
			if (layout)
			{
				maxPointsCount = GetCountOfbaseUnit(baseUnit, maxPointScale, minPointScale, axis.Chart.IsDate1904) + 1;
			}
			else
			{
				maxPointsCount = GetCountOfbaseUnit(baseUnit, maxPointScale, minPointScale, axis.Chart.IsDate1904);
				if (maxPointsCount == 0)
				{
					maxPointsCount = 1;
				}
			}
			// For a negative elevation only the raised line gets ticks, and the second pass is
			// disabled by clearing axisHeight.
			if (chart.Elevation < 0 && axisHeight > 0)
			{
				apexPoints[0].Y -= axisHeight;
				apexPoints[1].Y -= axisHeight;
				axisHeight = 0;
			}
			while (true)
			{
				if (lineSlantAngle <= 0.7853981633974483)
				{
					bool bRenderMajorTickMarkInside = false;
					bool bRenderMajorTickMarkOutside = false;
					// Inside and Outside swap for a negative elevation; Cross draws both.
					switch (axis.MajorTickMark)
					{
						case TickMarkTypeChart.Inside:
							if (chart.Elevation >= 0)
							{
								bRenderMajorTickMarkInside = true;
							}
							else
							{
								bRenderMajorTickMarkOutside = true;
							}
							break;
						case TickMarkTypeChart.Outside:
							if (chart.Elevation >= 0)
							{
								bRenderMajorTickMarkOutside = true;
							}
							else
							{
								bRenderMajorTickMarkInside = true;
							}
							break;
						case TickMarkTypeChart.Cross:
							bRenderMajorTickMarkInside = true;
							bRenderMajorTickMarkOutside = true;
							break;
					}
					PointF start;
					PointF end;
					if (!axis.IsPlotOrderReversed)
					{
						start = apexPoints[0];
						end = apexPoints[1];
					}
					else
					{
						start = apexPoints[1];
						end = apexPoints[0];
					}
					// One base unit along the axis, in pixels.
					float dx = (end.X - start.X) / (float)maxPointsCount;
					float dy = (end.Y - start.Y) / (float)maxPointsCount;
					// A zero step would never move a loop forward, so such a loop stops after its
					// first tick.
					bool noMajorStep = (dx == 0f && dy == 0f) || GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904) == 0;
					bool noMinorStep = (dx == 0f && dy == 0f) || GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904) == 0;
					float xx = start.X;
					float yy = start.Y;
					// The loop ends once X leaves the span between the two ends and no longer
					// rounds to either end.
					while (((start.X <= xx && xx <= end.X) || (start.X >= xx && xx >= end.X) || Math.Round(xx) == Math.Round(start.X)) || Math.Round(xx) == Math.Round(end.X))
					{
						if (bRenderMajorTickMarkInside)
						{
							axis.AxisLineInternal.Paint(xx, yy - axis.MajorTickLength, xx, yy);
						}
						if (bRenderMajorTickMarkOutside)
						{
							axis.AxisLineInternal.Paint(xx, yy, xx, yy + axis.MajorTickLength);
						}
						// Advances by the major unit measured in base units from the axis minimum.
						xx += dx * (float)GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
						yy += dy * (float)GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
						if (noMajorStep)
						{
							break;
						}
					}
					bool bRenderMinorTickMarkInside = false;
					bool bRenderMinorTickMarkOutside = false;
					// Minor marks follow the same Inside and Outside rule as the major marks.
					switch (axis.MinorTickMark)
					{
						case TickMarkTypeChart.Inside:
							if (chart.Elevation >= 0)
							{
								bRenderMinorTickMarkInside = true;
							}
							else
							{
								bRenderMinorTickMarkOutside = true;
							}
							break;
						case TickMarkTypeChart.Outside:
							if (chart.Elevation >= 0)
							{
								bRenderMinorTickMarkOutside = true;
							}
							else
							{
								bRenderMinorTickMarkInside = true;
							}
							break;
						case TickMarkTypeChart.Cross:
							bRenderMinorTickMarkInside = true;
							bRenderMinorTickMarkOutside = true;
							break;
					}
					// The minor ticks start at the first end, not half a step in, so they coincide
					// with the major tick there.
					xx = start.X;
					yy = start.Y;
					while (((start.X <= xx && xx <= end.X) || (start.X >= xx && xx >= end.X) || Math.Round(xx) == Math.Round(start.X)) || Math.Round(xx) == Math.Round(end.X))
					{
						if (bRenderMinorTickMarkInside)
						{
							axis.AxisLineInternal.Paint(xx, yy - axis.MinorTickLength, xx, yy);
						}
						if (bRenderMinorTickMarkOutside)
						{
							axis.AxisLineInternal.Paint(xx, yy, xx, yy + axis.MinorTickLength);
						}
						// Advances by the minor unit measured in base units.
						xx += dx * (float)GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
						yy += dy * (float)GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
						if (noMinorStep)
						{
							break;
						}
					}
				}
				else
				{
					bool bRenderMajorTickMarkInside2 = false;
					bool bRenderMajorTickMarkOutside2 = false;
					// On a steep axis, Inside and Outside depend on the chart rotation rather than
					// the elevation.
					switch (axis.MajorTickMark)
					{
						case TickMarkTypeChart.Inside:
							if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
							{
								bRenderMajorTickMarkInside2 = true;
							}
							else
							{
								bRenderMajorTickMarkOutside2 = true;
							}
							break;
						case TickMarkTypeChart.Outside:
							if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
							{
								bRenderMajorTickMarkOutside2 = true;
							}
							else
							{
								bRenderMajorTickMarkInside2 = true;
							}
							break;
						case TickMarkTypeChart.Cross:
							bRenderMajorTickMarkInside2 = true;
							bRenderMajorTickMarkOutside2 = true;
							break;
					}
					PointF start2;
					PointF end2;
					if (!axis.IsPlotOrderReversed)
					{
						start2 = apexPoints[0];
						end2 = apexPoints[1];
					}
					else
					{
						start2 = apexPoints[1];
						end2 = apexPoints[0];
					}
					float dx2 = (end2.X - start2.X) / (float)maxPointsCount;
					float dy2 = (end2.Y - start2.Y) / (float)maxPointsCount;
					// Same zero step guards as on the shallow axis, computed for this direction.
					bool noMajorStep2 = (dx2 == 0f && dy2 == 0f) || GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904) == 0;
					bool noMinorStep2 = (dx2 == 0f && dy2 == 0f) || GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904) == 0;
					float xx2 = start2.X;
					float yy2 = start2.Y;
					// The bounds test checks Y, because on a steep axis Y changes the most.
					while (((start2.Y <= yy2 && yy2 <= end2.Y) || (start2.Y >= yy2 && yy2 >= end2.Y) || Math.Round(yy2) == Math.Round(start2.Y)) || Math.Round(yy2) == Math.Round(end2.Y))
					{
						if (bRenderMajorTickMarkInside2)
						{
							// Inside marks extend right of the line (+X) and outside marks left.
							axis.AxisLineInternal.Paint(xx2, yy2, xx2 + axis.MajorTickLength, yy2);
						}
						if (bRenderMajorTickMarkOutside2)
						{
							axis.AxisLineInternal.Paint(xx2 - axis.MajorTickLength, yy2, xx2, yy2);
						}
						xx2 += dx2 * (float)GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
						yy2 += dy2 * (float)GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
						if (noMajorStep2)
						{
							break;
						}
					}
					bool bRenderMinorTickMarkInside2 = false;
					bool bRenderMinorTickMarkOutside2 = false;
					switch (axis.MinorTickMark)
					{
						case TickMarkTypeChart.Inside:
							if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
							{
								bRenderMinorTickMarkInside2 = true;
							}
							else
							{
								bRenderMinorTickMarkOutside2 = true;
							}
							break;
						case TickMarkTypeChart.Outside:
							if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
							{
								bRenderMinorTickMarkOutside2 = true;
							}
							else
							{
								bRenderMinorTickMarkInside2 = true;
							}
							break;
						case TickMarkTypeChart.Cross:
							bRenderMinorTickMarkInside2 = true;
							bRenderMinorTickMarkOutside2 = true;
							break;
					}
					// As on the shallow axis, the minor ticks start at the first end.
					xx2 = start2.X;
					yy2 = start2.Y;
					while (((start2.Y <= yy2 && yy2 <= end2.Y) || (start2.Y >= yy2 && yy2 >= end2.Y) || Math.Round(yy2) == Math.Round(start2.Y)) || Math.Round(yy2) == Math.Round(end2.Y))
					{
						if (bRenderMinorTickMarkInside2)
						{
							axis.AxisLineInternal.Paint(xx2, yy2, xx2 + axis.MinorTickLength, yy2);
						}
						if (bRenderMinorTickMarkOutside2)
						{
							axis.AxisLineInternal.Paint(xx2 - axis.MinorTickLength, yy2, xx2, yy2);
						}
						bool IsDate1904 = axis.Chart.IsDate1904;
						// Each minor step is dx2 times the base unit count of one minor unit.
						xx2 += dx2 * (float)GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, IsDate1904), (int)axis.MinValue, IsDate1904);
						yy2 += dy2 * (float)GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, IsDate1904), (int)axis.MinValue, IsDate1904);
						if (noMinorStep2)
						{
							break;
						}
					}
				}
				// The second pass draws the same ticks on the line raised by axisHeight. Then
				// axisHeight is cleared, so the loop ends after it.
				if (axisHeight > 0)
				{
					apexPoints[0].Y -= axisHeight;
					apexPoints[1].Y -= axisHeight;
					axisHeight = 0;
					continue;
				}
				break;
			}
		}
		#endregion
	}
}
