/*
 * Lays out 100%-stacked charts. LayoutBarSeries and LayoutBarSeriesByCategory size each bar of one
 * column-type series as its share of its category's absolute total, pass it to DrawBar and collect
 * label records. LayoutPointSeries places the points of 100%-stacked line series and draws their
 * line, drop lines, high-low lines and up/down bars. All three methods pick the axis pair from the
 * series' axis group, derive baseY from the value axis range, and split the plot width into
 * category slots. Time-scale category axes are routed to LayoutBarSeriesByCategory or
 * LayoutColumnSeries. Error-bar markers and connector lines are produced as side effects of the
 * layout loops.
 */
using System;
using System.Collections;
using System.Drawing;

    internal partial struct ArcRenderer
	{
		/// <summary>
		/// Returns one object[5] record per visible bar of chartSeries: series index, point index,
		/// clipped rectangle, category axis, and a flag for whether the bar lies above baseY.
		/// DrawBar and DrawConnectorLine are called along the way. valueCount is used as the
		/// category count unless the category axis has a fixed maximum.
		/// </summary>
		internal static ArrayList LayoutBarSeries(RenderContext graphics, ChartSeries chartSeries, Rectangle valRect, int valueCount)
		{
			SheetComponentSet catAxis;
			SheetComponentSet valAxis;
			ChartContext2 chartGroup = chartSeries.GetOwner();
			AxisGroup axisGroup = chartSeries.GetAxisGroup();
			ChartType2 chartType = ChartType2.Column100PercentStacked;
			SeriesCollection2 collection = chartGroup.GetMeter();
			int seriesCount;
			// The Bar group reads GetButtonA and GetSlider and counts Bar series. Any other group
			// uses GetButtonB and GetTrackB and counts Column series of the same 100% type.
			if (axisGroup == AxisGroup.Bar)
			{
				catAxis = chartGroup.GetButtonA();
				valAxis = chartGroup.GetSlider();
				seriesCount = collection.CountSeries(AxisGroup.Bar, chartType);
			}
			else
			{
				catAxis = chartGroup.GetButtonB();
				valAxis = chartGroup.GetTrackB();
				seriesCount = collection.CountSeries(AxisGroup.Column, chartType);
			}
			// Date category axes place slots by date rather than by index, so layout is handed to
			// LayoutBarSeriesByCategory.
			if (catAxis.GetCategoryType() == AxisKind.TimeScale)
			{
				return LayoutBarSeriesByCategory(graphics, chartSeries, valRect);
			}
			// baseY is the pixel row of value zero, measured from the maximum end of the axis.
			// With valRect.Y 10, height 200 and an axis from -100 to 100, baseY = 10 + 100/200*200
			// = 110. With an axis from 0 to 100 it is 210, the bottom edge. A reversed axis
			// measures the same distance up from the bottom.
			float baseY = 0f;
			if (!valAxis.IsReversed())
			{
				baseY = valRect.Y + (float)valAxis.GetMaximum() / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
			}
			else
			{
				baseY = valRect.Bottom - (float)valAxis.GetMaximum() / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
			}
			// GetBarGap()/100 is used as the fraction of a bar width shared with the next series'
			// bar. GetOpacity()/100 is used as the gap between category groups, in bar widths.
			float overlap = chartSeries.GetBarGap() / 100f;
			float gap = chartSeries.GetOpacity() / 100f;
			ArrayList result = new ArrayList();
			int slotCount = 0;
			int categoryCount = valueCount;
			if (catAxis.HasFixedMaximum)
			{
				categoryCount = (int)catAxis.GetMaximum();
			}
			// Between-categories axes, or charts with bar series, give each category its own slot.
			// Otherwise points sit on tick marks, so n categories span n-1 slots, kept at least 1
			// so the width division never divides by zero.
			if (catAxis.IsBetweenCategories() || chartGroup.HasBarSeries())
			{
				slotCount = categoryCount;
			}
			else
			{
				slotCount = categoryCount - 1;
				if (slotCount == 0)
				{
					slotCount = 1;
				}
			}
			double slotWidth = (double)valRect.Width / (double)slotCount;
			float offset = 0f;
			// seriesIndex is this series' position among the stacked series of this type. A value
			// of -1 means the series is not one of them, and an empty list is returned.
			IList stackedSeries = collection.GetSeriesOfType(axisGroup, chartType);
			int seriesIndex = collection.IndexOfSeries((DataPoint)chartSeries, axisGroup, chartType);
			if (seriesIndex == -1)
			{
				return result;
			}
			int row = chartSeries.GetIndex();
			EntryCollection9 points = chartSeries.GetAxisSetting();
			// connectorPoints is passed by ref to DrawConnectorLine for each category, so it can
			// carry state from one category to the next.
			ArrayList connectorPoints = new ArrayList();
			for (int i = 0; i < points.Count; i++)
			{
				ChartBuilder point = points.ItemAt(i);
				// The slot holds seriesCount bars, minus the overlapped parts, plus one gap. For
				// example, slotWidth 120, three series, overlap 0 and gap 1.5 give barWidth 26.67
				// and gapWidth 40. Series 1 at category 0 then starts at 20 + 26.67 = 46.67.
				float barWidth = (float)slotWidth / (seriesCount - overlap * (seriesCount - 1) + gap);
				float overlapWidth = barWidth * overlap;
				float gapWidth = barWidth * gap;
				offset = seriesIndex * (barWidth - overlapWidth);
				float x = (float)slotWidth * i + gapWidth / 2f + offset;
				// On-tick layout shifts the group left by half a slot, so it is centred on the
				// tick.
				if (!catAxis.IsBetweenCategories() && !chartGroup.HasBarSeries())
				{
					x -= (float)(slotWidth / 2d);
				}
				// A reversed category axis mirrors x within valRect. Subtracting barWidth keeps x
				// as the rectangle's left edge.
				if (catAxis.IsReversed())
				{
					x = valRect.X + valRect.Width - x - barWidth;
				}
				else
				{
					x = valRect.X + x;
				}
				ArrayList seriesLinePoints = new ArrayList();
				double value = point.GetValue();
				double stackedValue = value;
				double total = 0d;
				// stackedValue is where this bar's stack ends. A positive value adds the positive
				// values of earlier series, and a negative value adds their zero-or-negative ones.
				// Example: with series values 20, 30 and -10, series 1 gets stackedValue 50.
				if (value >= 0d)
				{
					for (int k = 0; k < seriesIndex; k++)
					{
						ChartBuilder other = ((ChartSeries)stackedSeries[k]).GetAxisSetting().ItemAt(i);
						if (other != null)
						{
							double otherValue = other.GetValue();
							if (otherValue > 0d)
							{
								stackedValue += otherValue;
							}
						}
					}
				}
				else
				{
					for (int k = 0; k < seriesIndex; k++)
					{
						ChartBuilder other = ((ChartSeries)stackedSeries[k]).GetAxisSetting().ItemAt(i);
						if (other != null)
						{
							double otherValue = other.GetValue();
							if (otherValue <= 0d)
							{
								stackedValue += otherValue;
							}
						}
					}
				}
				// total sums the absolute values of all stacked series at this category, so
				// positive and negative parts together make up 100%. In the example, total = 60.
				for (int k = 0; k < stackedSeries.Count; k++)
				{
					ChartBuilder other = ((ChartSeries)stackedSeries[k]).GetAxisSetting().ItemAt(i);
					if (other != null)
					{
						total += Math.Abs(other.GetValue());
					}
				}
				// A category whose values are all zero or missing gets no bar, no record and no
				// connector call.
				if (total != 0d)
				{
					// Values are turned into percent of total, then into pixels over the axis
					// range. On a 0..100 axis 200 px tall, series 1 gets height 30/60*100/100*200
					// = 100 and top 50/60*100/100*200 = 166.7.
					float height = (float)(Math.Abs(value) * 100d / total / (valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height);
					float top = (float)(Math.Abs(stackedValue) * 100d / total / (valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height);
					bool isZero = false;
					if (height == 0f)
					{
						isZero = true;
					}
					DataLabel4 errorBar = chartSeries.GetPrimaryLine();
					// Error-bar markers are added only when the series has a primary line whose
					// display type is not BuiltIn.
					if (errorBar != null && errorBar.GetDisplayType() != Alignment.BuiltIn)
					{
						PointF anchor = new PointF(x + barWidth / 2f, baseY);
						double plus = 0d;
						double minus = 0d;
						float plusHeight = 0f;
						float minusHeight = 0f;
						// DataLabel mode uses a fixed amount and Percent mode a percentage of the
						// point's value, both symmetric. Customer mode reads per-point plus and
						// minus lists, using 0 where a list is shorter than the point index.
						switch (errorBar.GetValueMode())
						{
						case LabelValueMode.DataLabel:
							plus = errorBar.GetAmount();
							minus = plus;
							break;
						case LabelValueMode.Percent:
							plus = errorBar.GetAmount() * value / 100d;
							minus = plus;
							break;
						case LabelValueMode.Customer:
							plus = errorBar.GetPlusValues().Count > i ? errorBar.ToNumber(errorBar.GetPlusValues()[i]) : 0d;
							minus = errorBar.GetMinusValues().Count > i ? errorBar.ToNumber(errorBar.GetMinusValues()[i]) : 0d;
							break;
						}
						// Error amounts are scaled like the bar height. An amount of 5 with total
						// 60 becomes 8.33%, which on a 0..100 axis 200 px tall is 16.7 px.
						minus = minus * 100d / total;
						plus = plus * 100d / total;
						plusHeight = (float)plus / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
						minusHeight = (float)minus / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
						// The marker anchor is the stacked end of the bar. It sits above baseY for
						// positive values on a normal axis and below for zero or negative ones; a
						// reversed axis flips both cases.
						if (!valAxis.IsReversed())
						{
							if (value <= 0d)
							{
								anchor.Y += top;
							}
							else
							{
								anchor.Y -= top;
							}
						}
						else if (value <= 0d)
						{
							anchor.Y -= top;
						}
						else
						{
							anchor.Y += top;
						}
						errorBar.AddMarker(anchor, plusHeight, minusHeight);
					}
					// top becomes the rectangle's upper pixel edge. Positive bars end at baseY -
					// top, and negative bars start where the earlier negative stack ended, at
					// baseY + top - height. In the example, series 1 spans baseY-166.7 to
					// baseY-66.7, directly above series 0.
					if (!valAxis.IsReversed())
					{
						if (value < 0d)
						{
							top = baseY + top - height;
						}
						else
						{
							top = baseY - top;
						}
					}
					else if (value < 0d)
					{
						top = baseY - top;
					}
					else
					{
						top = baseY + top - height;
					}
					// Bordered bars lose a pixel here and regain it in the +1 below, keeping their
					// computed height. Unbordered bars come out one pixel taller.
					if (point.GetLayout().HasBorder())
					{
						height -= 1f;
					}
					RectangleF rectangleF = new RectangleF(x, top, barWidth, height + 1f);
					// rectangleF2 keeps the unclipped rectangle, so the above/below-baseY test is
					// not affected by clipping.
					RectangleF rectangleF2 = new RectangleF(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
					// The top is clipped to valRect. The bottom is trimmed to valRect.Bottom only
					// when it overshoots by more than one pixel.
					if (rectangleF.Y < (float)valRect.Y)
					{
						rectangleF.Height -= (float)valRect.Y - rectangleF.Y;
						rectangleF.Y = valRect.Y;
					}
					if (rectangleF.Bottom > (float)(valRect.Bottom + 1))
					{
						rectangleF.Height -= rectangleF.Bottom - (float)valRect.Bottom;
					}
					// Bars entirely left or right of valRect are skipped; partly outside bars are
					// trimmed on the side that overhangs.
					if (!(rectangleF.Right < (float)valRect.X) && !(rectangleF.Left > (float)valRect.Right))
					{
						if (rectangleF.X < (float)valRect.X)
						{
							rectangleF.Width -= (float)valRect.X - rectangleF.X;
							rectangleF.X = valRect.X;
						}
						else if (rectangleF.Right > (float)valRect.Right)
						{
							rectangleF.Width -= rectangleF.Right - (float)valRect.Right;
						}
						// Bars clipped to less than about a third of their width are dropped. With
						// barWidth 28, the clipped width must be at least 8, because 8 + 1 >=
						// 27/3.
						if (rectangleF.Width + 1f >= (barWidth - 1f) / 3f && rectangleF.Height >= 0f)
						{
							// Zero-height bars are not drawn but still produce a record, so a
							// label can be placed for them.
							if (!isZero)
							{
								DrawBar(graphics, point, rectangleF, chartGroup.GetLayer(chartSeries.IsOnSecondaryAxis()).GetEntry(row), baseY, valAxis);
							}
							object[] value2 = new object[5];
							bool flag;
							// The flag is true when the unclipped bar's centre is above baseY. A
							// zero value counts as above unless the value axis is reversed.
							if (rectangleF2.Y + rectangleF2.Height / 2f < baseY)
							{
								flag = true;
							}
							else if (value != 0d)
							{
								flag = false;
							}
							else if (valAxis.IsReversed())
							{
								flag = false;
							}
							else
							{
								flag = true;
							}
							value2[0] = row;
							value2[1] = i;
							value2[2] = rectangleF;
							value2[3] = catAxis;
							value2[4] = flag;
							// Hidden points are still laid out, and may be drawn, but get no
							// record.
							if (!point.IsHidden())
							{
								result.Add(value2);
							}
							// The series-line list holds rectangle and flag pairs for
							// DrawConnectorLine.
							if (chartSeries.HasSeriesLines())
							{
								seriesLinePoints.Add(rectangleF);
								seriesLinePoints.Add(flag);
							}
						}
					}
					// This runs for every category with a non-zero total, even when the bar was
					// clipped away and seriesLinePoints is empty.
					DrawConnectorLine(graphics, chartSeries, ref connectorPoints, seriesLinePoints);
				}
			}
			return result;
		}

		/// <summary>
		/// Date-axis counterpart of LayoutBarSeries. Each category value is read as a serial date,
		/// and the bar goes into the slot of its date unit counted from the axis minimum, so gaps
		/// between dates leave empty slots. Records have the same object[5] shape.
		/// </summary>
		private static ArrayList LayoutBarSeriesByCategory(RenderContext graphics, ChartSeries chartSeries, Rectangle valRect)
		{
			SheetComponentSet catAxis;
			SheetComponentSet valAxis;
			ChartContext2 chartGroup = chartSeries.GetOwner();
			AxisGroup axisGroup = chartSeries.GetAxisGroup();
			ChartType2 chartType = ChartType2.Column100PercentStacked;
			SeriesCollection2 collection = chartGroup.GetMeter();
			int seriesCount;
			ArrayList categories;
			float overlap = chartSeries.GetBarGap() / 100f;
			float gap = chartSeries.GetOpacity() / 100f;
			if (axisGroup == AxisGroup.Bar)
			{
				catAxis = chartGroup.GetButtonA();
				valAxis = chartGroup.GetSlider();
				seriesCount = collection.CountSeries(AxisGroup.Bar, chartType);
				// Category values come from the collection's bar or column items. The Is1904Date
				// flag is passed on to every date calculation.
				categories = ChartAxisLayout.CollectCategoryValues((IList)chartGroup.GetMeter().GetBarItems(), chartSeries.GetOwner().Is1904Date());
			}
			else
			{
				catAxis = chartGroup.GetButtonB();
				valAxis = chartGroup.GetTrackB();
				seriesCount = collection.CountSeries(AxisGroup.Column, chartType);
				categories = ChartAxisLayout.CollectCategoryValues((IList)chartGroup.GetMeter().GetColumnItems(), chartSeries.GetOwner().Is1904Date());
			}
			float baseY = 0f;
			if (!valAxis.IsReversed())
			{
				baseY = valRect.Y + (float)valAxis.GetMaximum() / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
			}
			else
			{
				baseY = valRect.Bottom - (float)valAxis.GetMaximum() / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
			}
			ArrayList arrayList = new ArrayList();
			int count = categories.Count;
			AxisScale baseUnit = catAxis.GetBaseUnit();
			int minDate = (int)catAxis.GetMinimum();
			int maxDate = (int)catAxis.GetMaximum();
			int slotCount = 0;
			// The slot count is the DateDifference between the axis maximum and minimum in the
			// base unit. One is added when bars sit between tick marks; otherwise the count is
			// kept at least 1.
			if (catAxis.IsBetweenCategories() || chartGroup.HasBarSeries())
			{
				slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chartSeries.GetOwner().Is1904Date()) + 1;
			}
			else
			{
				slotCount = AxisRenderer.DateDifference(baseUnit, maxDate, minDate, chartSeries.GetOwner().Is1904Date());
				if (slotCount == 0)
				{
					slotCount = 1;
				}
			}
			double slotWidth = (double)valRect.Width / (double)slotCount;
			ArrayList connectorPoints = new ArrayList();
			// The loop runs over the categories, not the series' points, so ItemAt may return null
			// for a category this series lacks.
			for (int i = 0; i < count; i++)
			{
				ChartBuilder point = chartSeries.GetAxisSetting().ItemAt(i);
				float barWidth = (float)(slotWidth / (seriesCount - overlap * (seriesCount - 1) + gap));
				float overlapWidth = barWidth * overlap;
				float gapWidth = barWidth * gap;
				// The category is parsed as an integer serial date and moved to the start of its
				// base unit before its slot index is measured from minDate.
				int date = int.Parse(categories[i].ToString());
				date = AxisRenderer.StartOfDateUnit(baseUnit, date, chartSeries.GetOwner().Is1904Date());
				int slotIndex = AxisRenderer.DateDifference(baseUnit, date, minDate, chartSeries.GetOwner().Is1904Date());
				float offset = (float)(slotWidth * slotIndex);
				if (!catAxis.IsBetweenCategories() && !chartGroup.HasBarSeries())
				{
					offset -= (float)(slotWidth / 2d);
				}
				float x = 0f;
				// The half-gap and a 1-pixel inset move the bar into the slot interior for either
				// axis direction.
				if (catAxis.IsReversed())
				{
					x = valRect.X + valRect.Width - offset - gapWidth / 2f - barWidth - 1f;
				}
				else
				{
					x = valRect.X + offset + gapWidth / 2f + 1f;
				}
				// The stacked list and series index are looked up per category. A series that is
				// not stacked makes the method return an empty list.
				IList stackedSeries = collection.GetSeriesOfType(axisGroup, chartType);
				int seriesIndex = collection.IndexOfSeries((DataPoint)chartSeries, axisGroup, new ChartType2[1] { chartType });
				if (seriesIndex == -1)
				{
					return new ArrayList();
				}
				int row = chartSeries.GetIndex();
				// The series offset moves bars leftward on a reversed category axis and rightward
				// otherwise.
				if (catAxis.IsReversed())
				{
					x -= seriesIndex * (barWidth - overlapWidth);
				}
				else
				{
					x += seriesIndex * (barWidth - overlapWidth);
				}
				ArrayList arrayList3 = new ArrayList();
				// A missing point skips the bar, but DrawConnectorLine still runs with an empty
				// list.
				if (point != null)
				{
					double value = point.GetValue();
					double stackedValue = value;
					double total = 0d;
					if (value >= 0d)
					{
						for (int k = 0; k < seriesIndex; k++)
						{
							ChartBuilder other = ((ChartSeries)stackedSeries[k]).GetAxisSetting().ItemAt(i);
							if (other != null)
							{
								double otherValue = other.GetValue();
								if (otherValue > 0d)
								{
									stackedValue += otherValue;
								}
							}
						}
					}
					else
					{
						for (int k = 0; k < seriesIndex; k++)
						{
							ChartBuilder other = ((ChartSeries)stackedSeries[k]).GetAxisSetting().ItemAt(i);
							if (other != null)
							{
								double otherValue = other.GetValue();
								if (otherValue <= 0d)
								{
									stackedValue += otherValue;
								}
							}
						}
					}
					for (int k = 0; k < stackedSeries.Count; k++)
					{
						ChartBuilder other = ((ChartSeries)stackedSeries[k]).GetAxisSetting().ItemAt(i);
						if (other != null)
						{
							total += Math.Abs(other.GetValue());
						}
					}
					// Unlike the missing-point case, an all-zero category skips DrawConnectorLine
					// as well.
					if (total == 0d)
					{
						continue;
					}
					float height = (float)(Math.Abs(value) * 100d / total / (valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height);
					float top = (float)(Math.Abs(stackedValue) * 100d / total / (valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height);
					bool isZero = false;
					if (height == 0f)
					{
						isZero = true;
					}
					DataLabel4 errorBar = chartSeries.GetPrimaryLine();
					// Hidden points get no error-bar marker in this method.
					if (errorBar != null && errorBar.GetDisplayType() != Alignment.BuiltIn && !point.IsHidden())
					{
						PointF point2 = new PointF(x + barWidth / 2f, baseY);
						double plus = 0d;
						double minus = 0d;
						float plusHeight = 0f;
						float minusHeight = 0f;
						switch (errorBar.GetValueMode())
						{
						case LabelValueMode.DataLabel:
							plus = errorBar.GetAmount();
							minus = plus;
							break;
						case LabelValueMode.Percent:
							plus = errorBar.GetAmount() * value / 100d;
							minus = plus;
							break;
						case LabelValueMode.Customer:
							plus = errorBar.GetPlusValues().Count > i ? errorBar.ToNumber(errorBar.GetPlusValues()[i]) : 0d;
							minus = errorBar.GetMinusValues().Count > i ? errorBar.ToNumber(errorBar.GetMinusValues()[i]) : 0d;
							break;
						}
						minus = minus * 100d / total;
						plus = plus * 100d / total;
						plusHeight = (float)plus / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
						minusHeight = (float)minus / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
						if (!valAxis.IsReversed())
						{
							if (value <= 0d)
							{
								point2.Y += top;
							}
							else
							{
								point2.Y -= top;
							}
						}
						else if (value <= 0d)
						{
							point2.Y -= top;
						}
						else
						{
							point2.Y += top;
						}
						errorBar.AddMarker(point2, plusHeight, minusHeight);
					}
					if (!valAxis.IsReversed())
					{
						if (value < 0d)
						{
							top = baseY + top - height;
						}
						else
						{
							top = baseY - top;
						}
					}
					else if (value < 0d)
					{
						top = baseY - top;
					}
					else
					{
						top = baseY + top - height;
					}
					if (point.GetLayout().HasBorder())
					{
						height -= 1f;
					}
					RectangleF rectangleF = new RectangleF(x, top, barWidth, height + 1f);
					RectangleF rectangleF2 = new RectangleF(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
					if (rectangleF.Y < (float)valRect.Y)
					{
						rectangleF.Height -= (float)valRect.Y - rectangleF.Y;
						rectangleF.Y = valRect.Y;
					}
					if (rectangleF.Bottom > (float)(valRect.Bottom + 1))
					{
						rectangleF.Height -= rectangleF.Bottom - (float)valRect.Bottom;
					}
					if (!(rectangleF.Right < (float)valRect.X) && !(rectangleF.Left > (float)valRect.Right))
					{
						if (rectangleF.X < (float)valRect.X)
						{
							rectangleF.Width -= (float)valRect.X - rectangleF.X;
							rectangleF.X = valRect.X;
						}
						else if (rectangleF.Right > (float)valRect.Right)
						{
							rectangleF.Width -= rectangleF.Right - (float)valRect.Right;
						}
						// Hidden points keep their slot but are neither drawn nor recorded.
						if (rectangleF.Width + 1f >= (barWidth - 1f) / 3f)
						{
							if (!isZero && !point.IsHidden())
							{
								DrawBar(graphics, point, rectangleF, chartGroup.GetLayer(chartSeries.IsOnSecondaryAxis()).GetEntry(row), baseY, valAxis);
							}
							object[] value2 = new object[5];
							bool flag;
							if (rectangleF2.Y + rectangleF2.Height / 2f < baseY)
							{
								flag = true;
							}
							else if (value != 0d)
							{
								flag = false;
							}
							else if (valAxis.IsReversed())
							{
								flag = false;
							}
							else
							{
								flag = true;
							}
							value2[0] = row;
							value2[1] = i;
							value2[2] = rectangleF;
							value2[3] = catAxis;
							value2[4] = flag;
							if (!point.IsHidden())
							{
								arrayList.Add(value2);
							}
							if (chartSeries.HasSeriesLines())
							{
								arrayList3.Add(rectangleF);
								arrayList3.Add(flag);
							}
						}
					}
				}
				DrawConnectorLine(graphics, chartSeries, ref connectorPoints, arrayList3);
			}
			return arrayList;
		}

		/// <summary>
		/// Places the points of 100%-stacked line series, with or without markers. Returns
		/// object[4] records (series index, point index, location, category axis) for visible,
		/// in-range points of chartSeries. Other stacked series are laid out too when up/down bars
		/// or high-low lines need their positions.
		/// </summary>
		internal static ArrayList LayoutPointSeries(RenderContext graphics, ChartSeries chartSeries, Rectangle valRect, float lineBottom, int valueCount)
		{
			SheetComponentSet catAxis;
			SheetComponentSet valAxis;
			ChartContext2 chartGroup = chartSeries.GetOwner();
			ChartType2[] chartTypes = new ChartType2[2];
			chartTypes[0] = ChartType2.Line100PercentStacked;
			chartTypes[1] = ChartType2.Line100PercentStackedWithDataMarkers;
			AxisGroup axisGroup = chartSeries.GetAxisGroup();
			if (axisGroup == AxisGroup.Bar)
			{
				catAxis = chartGroup.GetButtonA();
				valAxis = chartGroup.GetSlider();
			}
			else
			{
				catAxis = chartGroup.GetButtonB();
				valAxis = chartGroup.GetTrackB();
			}
			// Time-scale category axes are handed to LayoutColumnSeries.
			if (catAxis.GetCategoryType() == AxisKind.TimeScale)
			{
				return LayoutColumnSeries(graphics, chartSeries, valRect, lineBottom);
			}
			float baseY = 0f;
			if (!valAxis.IsReversed())
			{
				baseY = valRect.Y + (float)valAxis.GetMaximum() / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
			}
			else
			{
				baseY = valRect.Bottom - (float)valAxis.GetMaximum() / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
			}
			SeriesCollection2 collection = chartGroup.GetMeter();
			// groupCount counts every series in the collection, and later decides which series
			// supplies the close position of the up/down bars.
			int groupCount = collection.Count;
			float gap = chartSeries.GetOpacity() / 100f;
			double minimum = valAxis.GetMinimum();
			double maximum = valAxis.GetMaximum();
			bool hasDropLines = chartSeries.HasDropLines();
			LineStyle dropLineStyle = chartSeries.GetDropLineStyle();
			LineStyle highLowLineStyle = chartSeries.GetHighLowLineStyle();
			DiagramElement upBarStyle = chartSeries.GetMarkerStyle2();
			DiagramElement downBarStyle = chartSeries.GetOutlineStyle();
			ArrayList result = new ArrayList();
			int slotCount = 0;
			int categoryCount = valueCount;
			if (catAxis.HasFixedMaximum)
			{
				categoryCount = (int)catAxis.GetMaximum();
			}
			if (catAxis.IsBetweenCategories() || chartGroup.HasBarSeries())
			{
				slotCount = categoryCount;
			}
			else
			{
				slotCount = categoryCount - 1;
				if (slotCount == 0)
				{
					slotCount = 1;
				}
			}
			double slotWidth = (double)valRect.Width / (double)slotCount;
			ArrayList seriesPoints = new ArrayList();
			ArrayList linePoints = new ArrayList();
			IList stackedSeries = collection.GetSeriesOfTypes(axisGroup, chartTypes);
			for (int s = 0; s < stackedSeries.Count; s++)
			{
				ChartSeries series = (ChartSeries)stackedSeries[s];
				// In a single-series pass only chartSeries is processed. Otherwise, other series
				// are processed only when chartSeries has up/down bars or high-low lines.
				if (chartGroup.IsSingleSeriesPass() && !series.Equals(chartSeries))
				{
					continue;
				}
				if (!chartSeries.HasUpDownBars() && !chartSeries.HasHighLowLines() && !series.Equals(chartSeries))
				{
					continue;
				}
				int seriesIndex = collection.IndexOfSeries((DataPoint)series, axisGroup, chartTypes);
				int row = series.GetIndex();
				ArrayList points = new ArrayList();
				IndexList pointIndexes = new IndexList();
				EntryCollection9 items = series.GetAxisSetting();
				for (int i = 0; i < valueCount; i++)
				{
					ChartBuilder point = items.ItemAt(i);
					// Missing points add null placeholders, so entries in points and linePoints
					// stay aligned with the category index i.
					if (point == null)
					{
						points.Add(null);
						pointIndexes.Add(i);
						if (series.Equals(chartSeries))
						{
							linePoints.Add(null);
						}
						continue;
					}
					// Points start one pixel into their slot and move to the slot centre when
					// categories sit between ticks. For example, slotWidth 60 gives x = 60*i + 31.
					double x = (float)slotWidth * i + 1f;
					if (catAxis.IsBetweenCategories() || chartGroup.HasBarSeries())
					{
						x += (float)(slotWidth / 2d);
					}
					x = ((!catAxis.IsReversed()) ? (valRect.X + x) : (valRect.X + valRect.Width - x));
					double value = point.GetValue();
					double stackedValue = value;
					double total = 0d;
					if (value >= 0d)
					{
						for (int k = 0; k < seriesIndex; k++)
						{
							ChartBuilder other = ((ChartSeries)stackedSeries[k]).GetAxisSetting().ItemAt(i);
							if (other != null)
							{
								double otherValue = other.GetValue();
								if (otherValue > 0d)
								{
									stackedValue += otherValue;
								}
							}
						}
					}
					else
					{
						for (int k = 0; k < seriesIndex; k++)
						{
							ChartBuilder other = ((ChartSeries)stackedSeries[k]).GetAxisSetting().ItemAt(i);
							if (other != null)
							{
								double otherValue = other.GetValue();
								if (otherValue <= 0d)
								{
									stackedValue += otherValue;
								}
							}
						}
					}
					for (int k = 0; k < stackedSeries.Count; k++)
					{
						ChartBuilder other = ((ChartSeries)stackedSeries[k]).GetAxisSetting().ItemAt(i);
						if (other != null)
						{
							total += Math.Abs(other.GetValue());
						}
					}
					float height;
					if (total == 0d)
					{
						height = 0f;
					}
					else
					{
						// Unlike bars, the point height uses the cumulative stackedValue, so the
						// line runs along the top of the stack. Values 20 and 30 with total 50 on
						// a 0..100 axis 200 px tall put series 1 at 200 px from baseY.
						height = (float)Math.Abs(stackedValue) * 100f / (float)total / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
					}
					DataLabel4 errorBar = chartSeries.GetPrimaryLine();
					if (errorBar != null && errorBar.GetDisplayType() != Alignment.BuiltIn)
					{
						PointF point2 = new PointF((float)x, baseY);
						double plus = 0d;
						double minus = 0d;
						float plusHeight = 0f;
						float minusHeight = 0f;
						// Error amounts are computed only for visible points, with a zero total
						// giving zero. The marker is added only for chartSeries.
						if (!point.IsHidden())
						{
							switch (errorBar.GetValueMode())
							{
							case LabelValueMode.DataLabel:
								plus = errorBar.GetAmount();
								minus = plus;
								break;
							case LabelValueMode.Percent:
								plus = errorBar.GetAmount() * value / 100d;
								minus = plus;
								break;
							case LabelValueMode.Customer:
								plus = errorBar.GetPlusValues().Count > i ? errorBar.ToNumber(errorBar.GetPlusValues()[i]) : 0d;
								minus = errorBar.GetMinusValues().Count > i ? errorBar.ToNumber(errorBar.GetMinusValues()[i]) : 0d;
								break;
							}
							minus = total != 0d ? minus * 100d / total : 0d;
							plus = total != 0d ? plus * 100d / total : 0d;
							plusHeight = (float)plus / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
							minusHeight = (float)minus / (float)(valAxis.GetMaximum() - valAxis.GetMinimum()) * valRect.Height;
							if (!valAxis.IsReversed())
							{
								if (value < 0d)
								{
									point2.Y += height;
								}
								else
								{
									point2.Y -= height;
								}
							}
							else if (value < 0d)
							{
								point2.Y -= height;
							}
							else
							{
								point2.Y += height;
							}
						}
						if (series.Equals(chartSeries) && !point.IsHidden())
						{
							errorBar.AddMarker(point2, plusHeight, minusHeight);
						}
					}
					float y;
					// Positive points go up from baseY on a normal axis and down on a reversed
					// one; negative points do the opposite.
					if (!valAxis.IsReversed())
					{
						y = ((!(value < 0d)) ? (baseY - height) : (baseY + height));
					}
					else
					{
						y = ((!(value < 0d)) ? (baseY + height) : (baseY - height));
					}
					PointF location = new PointF((float)x, y);
					points.Add(location);
					pointIndexes.Add(i);
					if (series.Equals(chartSeries))
					{
						// Drop lines run vertically from the point down to lineBottom.
						if (hasDropLines)
						{
							LineDrawer.DrawLine(graphics, (float)x, y, (float)x, lineBottom, dropLineStyle);
						}
						linePoints.Add(location);
						// Only visible points whose value IsValueInRange accepts for the axis
						// bounds produce a record. The point still joins the line either way.
						if (!point.IsHidden() && IsValueInRange(point, maximum, minimum))
						{
							object[] value2 = new object[4];
							value2[0] = row;
							value2[1] = i;
							value2[2] = location;
							value2[3] = catAxis;
							result.Add(value2);
						}
					}
				}
				// Only chartSeries has its line drawn, with a pen built from its line style and
				// disposed right after.
				if (series.Equals(chartSeries))
				{
					LinePen pen = LineDrawer.CreatePen(series.GetLineStyle());
					DrawSeriesLine(graphics, series, (IList)points, pointIndexes, pen, valRect);
					pen.Dispose();
				}
				// seriesPoints collects one point list per processed series, for the per-category
				// pass below.
				seriesPoints.Add(points);
			}
			// The second pass walks categories across all collected series, to find the vertical
			// extent for high-low lines and the open and close positions for up/down bars.
			for (int i = 0; i < valueCount; i++)
			{
				bool hasFirst = false;
				bool hasSecond = false;
				float maxY = 0f;
				float minY = 0f;
				float x = 0f;
				bool hasOpen = false;
				bool hasClose = false;
				float openY = 0f;
				float closeY = 0f;
				for (int s = 0; s < seriesPoints.Count; s++)
				{
					ArrayList points = (ArrayList)seriesPoints[s];
					ChartBuilder point = ((ChartSeries)stackedSeries[s]).GetAxisSetting().ItemAt(i);
					// Empty-cell and error points take no part in high-low lines or up/down bars.
					if (point != null && (point.IsEmptyCell() || point.IsErrorValue()))
					{
						continue;
					}
					if (points.Count > i && points[i] != null)
					{
						PointF location = (PointF)points[i];
						x = location.X;
						// maxY and minY track the largest and smallest pixel rows, so maxY is the
						// lowest point on screen. The first point seeds maxY, the second orders
						// the pair, and later points widen it.
						if (!hasFirst)
						{
							maxY = location.Y;
							hasFirst = true;
						}
						else if (!hasSecond)
						{
							if (maxY < location.Y)
							{
								minY = maxY;
								maxY = location.Y;
								hasSecond = true;
							}
							else
							{
								minY = location.Y;
								hasSecond = true;
							}
						}
						else
						{
							if (maxY < location.Y)
							{
								maxY = location.Y;
							}
							if (minY > location.Y)
							{
								minY = location.Y;
							}
						}
						// The first list gives the open position, and the list at index
						// groupCount-1 gives the close position.
						if (s == 0)
						{
							openY = location.Y;
							hasOpen = true;
						}
						else if (s == groupCount - 1)
						{
							closeY = location.Y;
							hasClose = true;
						}
					}
				}
				// High-low lines need at least two points. They are drawn only when
				// ClipLabelToBounds, given the same x for both ends, returns true.
				if (chartSeries.HasHighLowLines() && hasFirst && hasSecond && ClipLabelToBounds(valAxis.GetClipKind(), valRect, ref x, ref maxY, ref x, ref minY))
				{
					LineDrawer.DrawLine(graphics, x, maxY, x, minY, highLowLineStyle);
				}
				if (!chartSeries.HasUpDownBars() || !hasOpen || !hasClose)
				{
					continue;
				}
				// Up/down bar width is slotWidth/(1+gap), truncated. slotWidth 60 and gap 1.5 give
				// 24 px, centred on x.
				int barWidth = (int)(slotWidth / (1f + gap));
				RectangleF rectOutside = default(RectangleF);
				// openY <= closeY means the open position is higher on screen or level, which uses
				// the downBarStyle fill. Otherwise the upBarStyle fill is used.
				if (openY <= closeY)
				{
					rectOutside.Width = barWidth;
					rectOutside.Height = closeY - openY;
					rectOutside.X = x - rectOutside.Width / 2f;
					rectOutside.Y = openY;
					FillElementRect(graphics, downBarStyle, rectOutside);
				}
				else
				{
					rectOutside.Width = barWidth;
					rectOutside.Height = openY - closeY;
					rectOutside.X = x - rectOutside.Width / 2f;
					rectOutside.Y = closeY;
					FillElementRect(graphics, upBarStyle, rectOutside);
				}
			}
			// Markers are drawn last, over lines and bars, from linePoints including nulls for
			// missing points.
			DrawPointMarkers(graphics, chartSeries, (IList)linePoints, valRect);
			return result;
		}
	}
