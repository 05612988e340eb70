/*
 * Builds the category-axis scale list for 2D chart rendering and writes a matching XValue into
 * each chart point. GetXScales picks one of three paths. Value-category charts are scaled like a
 * value axis through GetYScales. Time-scale axes go through GetTimeXScales, which turns labels
 * into day numbers, derives the axis limits and base unit, calls SetTimeScale, and then steps from
 * min to max. Any other axis gets one scale per category label, or per 1-based index when there
 * are no labels. SetAxisAutoCategoryType must run before the time-scale test, because it can
 * switch an automatic axis to TimeScale. The remaining helpers test whether labels look like
 * dates, convert label values to day numbers and validate manual axis settings.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;

using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering.Charts;


namespace Aspose.Cells.Rendering 
{
	/// <summary>
	/// The Chart helper class for the 2D chart.
	/// </summary>
	internal partial class Chart2DHelperChart2003
	{
		/// <summary>
		/// Process the X scales.
		/// </summary>
		internal static void GetXScales(AbstractGraphics g,
			AxisRender2003 axis, ArrayList scales, Rectangle rect,
			ChartTypeChart chartType, SeriesCollectionRender2003 nSeries, bool isDisplayAxisSameAsBar)
		{
			// scales is cleared first because every path below fills it from scratch. count is the
			// longest series' point count and caps how many labels are used.
			scales.Clear();
            ChartRender2003 c = axis.Chart;
            int count = GetMaxPointsCount(nSeries.ListSeries);
			// Value-category charts whose axis is not combined with scatter take their X min and
			// max from the series, and these are scaled by GetYScales using the first series.
			if (IsValueCategory(chartType) && !axis.IsCombineScatter)
			{
				double min, max;
	
				bool isAutoMaximum = axis.IsAutoMaximum;
				bool isAutoMinimum = axis.IsAutoMinimum;
	
				bool result = GetMinMaxXValues(nSeries.ListSeries, out min, out max, axis);
	
				GetYScales(g, axis, max, min, result, scales, chartType, rect, true, nSeries.GetInternalSeries(0));
			}
			else
			{
                // On a combined-scatter axis the series are split by ResembleType. Scatter series
                // only supply scatterMax, and the others are laid out as categories.
                SeriesCollectionRender2003 scatterSeries = new SeriesCollectionRender2003(c);
                SeriesCollectionRender2003 series = new SeriesCollectionRender2003(c);
				ArrayList xlabels = new ArrayList();
				double scatterMax = 0;
	
				if (axis.IsCombineScatter) 
				{
					foreach (SeriesRender2003 sr in nSeries) 
					{
						if (sr.ResembleType == ChartTypeChart.Scatter) 
						{
							scatterSeries.Add(sr);
						}
						else 
						{
							series.Add(sr);
						}
					}
	
					double min, max;
	
					bool isAutoMaximum = axis.IsAutoMaximum;
					bool isAutoMinimum = axis.IsAutoMinimum;
	
					bool result = GetMinMaxXValues(scatterSeries.ListSeries, out min, out max, axis);
	
					// For example, a scatter max X of 7.2 gives scatterMax 8, so labels 1 to 8 are
					// built later even if the category series have only 5 points.
					scatterMax = (double)Math.Ceiling(max);
				}
				else 
				{
					series = nSeries;
				}
				
				// This call must come before the CategoryType test, so that an automatic axis
				// whose labels look like dates takes the time-scale branch.
				SetAxisAutoCategoryType(axis);
				if (axis.CategoryType == CategoryTypeChart.TimeScale) 
				{
					GetTimeXScales(g, axis, rect, chartType, series, isDisplayAxisSameAsBar);
				}
				else 
				{
					ArrayList labels = new ArrayList();

                    // The X axis reads the primary category labels and any other axis reads the
                    // secondary ones. The synthetic labels added below go into whatever list these
                    // properties return.
                    if (axis.AxisType == AxisTypeChart.X)
                        labels = c.NSeriesInternal.CategoryLabelsInternal;
                    else
                        labels = c.NSeriesInternal.Category2LabelsInternal;
				   
					if (labels.Count > 0) 
					{
						// Only the first count labels become scales, so labels beyond the longest
						// series are dropped. Points then get XValue = index + 1, which puts the
						// first point on category 1.
						for (int i = 0; i < labels.Count && i < count; i++) 
						{
							CategoryLabelRender2003 cl = (CategoryLabelRender2003)labels[i];
							scales.Add(cl.LabelValue);
						}
	
						for (int k = 0; k < series.Count; k++) 
						{
							SeriesRender2003 ser = series.GetInternalSeries(k);
							for (int i = 0; i < ser.PointsInternal.Count; i++) 
							{
								ser.PointsInternal.getInternalChartPoint(i).XValue = i + 1;
							}
						}
					}
					else 
					{
						// With no labels, a pie chart numbers the first series' points, and other
						// charts number up to count. A label with value i is appended for each
						// scale, so labels and scales stay in step.
						if (chartType == ChartTypeChart.Pie) 
						{
							for (int i = 1; i <= series[0].Points.Count; i++) 
							{
								scales.Add(i);
								CategoryLabelRender2003 cl = new CategoryLabelRender2003(null, i);
								labels.Add(cl);
							}
						}
						else 
						{
							for (int i = 1; i <= count; i++) 
							{
								scales.Add(i);
								CategoryLabelRender2003 cl = new CategoryLabelRender2003(null, i);
								labels.Add(cl);
							}

							// Extends the numbering past count up to scatterMax. For example,
							// count 5 and scatterMax 8 add 6, 7 and 8. If scatterMax is not above
							// count, nothing is added.
							if (axis.IsCombineScatter)
							{
								//Label i form count + 1 to scatterMax
								for (int i = count + 1 ; i <= scatterMax ; i ++)
								{
									scales.Add(i);
									CategoryLabelRender2003 cl = new CategoryLabelRender2003(null, i);
									labels.Add(cl);
								}
							}
	
							for (int i = 0; i < series.Count; i++) 
							{
								SeriesRender2003 ser = series.GetInternalSeries(i);
								for (int j = 0; j < ser.PointsInternal.Count; j++) 
								{
									ser.PointsInternal.getInternalChartPoint(j).XValue = j + 1;
								}
							}
						}
	                        
					}
		
					// The category axis spans 1 to count, or to the larger of count and scatterMax
					// when combined. Major unit 1 and minor unit 0.5 give one tick per category. A
					// pie still uses count here, not its own point total.
					if (axis.IsCombineScatter) 
					{
						axis.MinValue = 1;
						axis.MaxValue = count > scatterMax? count:scatterMax;
					}
					else 
					{
						axis.MinValue = 1;
						axis.MaxValue = count;
					}
					axis.MajorUnit = 1;
					axis.MinorUnit = axis.MajorUnit / 2;
				}
			}
		}


		/// <summary>
		/// Only an automatic axis with no Categories array is examined. It becomes TimeScale when
		/// the first label is a date under a date number format and every later label not flagged
		/// IsNull holds a Boolean, Int32, Double or DateTime. A single date label, with nothing
		/// after it to check, is enough to switch.
		/// </summary>
		private static void SetAxisAutoCategoryType(AxisRender2003 axis)
		{
			//Auto value type, need judge the labels is time or not.
			if (axis.CategoryType == CategoryTypeChart.AutomaticScale)
			{
                   ChartRender2003 c = axis.Chart;
                    ArrayList labels = new ArrayList();
					ArrayList[] categories = null;
					if(axis.AxisType == AxisTypeChart.X)
					{
                        labels = c.NSeriesInternal.CategoryLabelsInternal;
                        categories = c.NSeriesInternal.Categories;
					}
					else
					{
                        labels = c.NSeriesInternal.Category2LabelsInternal;
                        categories = c.NSeriesInternal.Categories2;
					}
					if(null == categories)
					{
						if(labels.Count > 0)
						{
							CategoryLabelRender2003 first = (CategoryLabelRender2003)labels[0];
							if (first.IsDate && IsDateNumberFormat(c.FormatRelInfo, first.SourceFormat, first.LabelValue))
							{
								bool needCareful = true;
	
								//Judge whether others are number or time
								for (int i = 1; i < labels.Count; i++)
								{
									CategoryLabelRender2003 current = (CategoryLabelRender2003)labels[i];
									// Labels flagged IsNull are skipped. An unflagged label whose
									// value is null or an empty string stops the scan and leaves
									// the axis automatic.
									if (current.IsNull)
									{
										continue;
									}
									bool valueIsNull = false;
									if (current.LabelValue == null)
									{
										valueIsNull = true;
									}
									if (current.LabelValue != null && current.LabelValue.Equals(""))
									{
										valueIsNull = true;
									}
									if (!valueIsNull)
									{
										bool b = false;
										TypeCode tc = Type.GetTypeCode(current.LabelValue.GetType());
										switch (tc)
										{
											case TypeCode.Boolean:
											case TypeCode.Int32:
											case TypeCode.Double:
											case TypeCode.DateTime:
												b = true;
												break;
											default:
												break;
										}
										if (!b)
										{
											needCareful = false;
											break;
										}
									}
									else
									{
										needCareful = false;
										break;
									}
								}
								if (needCareful)
								{
									axis.CategoryType = CategoryTypeChart.TimeScale;
								}
							}
						}
					}
			}
		}
		/// <summary>
		/// An explicit category type answers directly. An automatic one repeats the test from
		/// SetAxisAutoCategoryType without changing the axis.
		/// </summary>
		internal static bool IsTimeCategoryType(AxisRender2003 axis)
		{
			if (axis.CategoryType != CategoryTypeChart.AutomaticScale)
			{
				return axis.CategoryType == CategoryTypeChart.TimeScale;
			}
			else
			{
                ChartRender2003 c = axis.Chart;
                ArrayList labels = new ArrayList();
				ArrayList[] categories = null;
				if(axis.AxisType == AxisTypeChart.X)
				{
                    labels = c.NSeriesInternal.CategoryLabelsInternal;
                    categories = c.NSeriesInternal.Categories;
				}
				else
				{
                    labels = c.NSeriesInternal.Category2LabelsInternal;
                    categories = c.NSeriesInternal.Categories2;
				}
				if (null == categories)
				{
					if (labels.Count > 0)
					{
						CategoryLabelRender2003 first = (CategoryLabelRender2003)labels[0];
						if (first.IsDate && IsDateNumberFormat(c.FormatRelInfo, first.SourceFormat, first.LabelValue))
						{
							bool needCareful = true;
							// isAllNull is cleared by the first later label not flagged IsNull. A
							// lone first label, or one followed only by IsNull labels, therefore
							// returns false here, even though SetAxisAutoCategoryType would switch
							// such an axis to TimeScale.
							bool isAllNull = true;
							for (int i = 1; i < labels.Count; i++)
							{
								CategoryLabelRender2003 current = (CategoryLabelRender2003)labels[i];
								if (current.IsNull)
								{
									continue;
								}
								bool valueIsNull = false;
								if (current.LabelValue == null)
								{
									valueIsNull = true;
								}
								if (current.LabelValue != null && current.LabelValue.Equals(""))
								{
									valueIsNull = true;
								}
								isAllNull = false;
								if (!valueIsNull)
								{
									bool b = false;
									TypeCode tc = Type.GetTypeCode(current.LabelValue.GetType());
									switch (tc)
									{
										case TypeCode.Boolean:
										case TypeCode.Int32:
										case TypeCode.Double:
										case TypeCode.DateTime:
											b = true;
											break;
										default:
											break;
									}
									if (!b)
									{
										needCareful = false;
										break;
									}
								}
								else
								{
									needCareful = false;
									break;
								}
							}
							if (needCareful && !isAllNull)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// determins if is date number format
		/// </summary>
		private static bool IsDateNumberFormat(Aspose.Cells.Format.FormatRelInfo fi, string format, object value)
		{
			// A null format is never a date. Otherwise the format info builds a formatter for the
			// format string and classifies the value, and only the Date category counts.
			if (format == null)
			{
				return false;
			}
			Aspose.Cells.Format.ICellsFormatter f = fi.GetFormatter(format, false);
			NumberCategoryType numberCategory = fi.GetNumberCategoryType(f, value);
			if (numberCategory == NumberCategoryType.Date)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// CategoryScale is never time, and neither is an axis with a Categories array. An
		/// automatic axis takes the label test's verdict. Any other type counts as time unless
		/// labels exist and fail the test, so an empty label list returns true.
		/// </summary>
		private static bool IsTimeCategoryType2(AxisRender2003 axis)
		{
			if (axis.CategoryType == CategoryTypeChart.CategoryScale)
			{
			    return false;
			}
			ChartRender2003 c = axis.Chart;

            ArrayList labels;
			ArrayList[] categories;
			if (axis.AxisType == AxisTypeChart.X)
			{
                labels = c.NSeriesInternal.CategoryLabelsInternal;
                categories = c.NSeriesInternal.Categories;
			}
			else
			{
                labels = c.NSeriesInternal.Category2LabelsInternal;
                categories = c.NSeriesInternal.Categories2;
			}
	
			if (null != categories)
			{
				return false;
			}
			bool b = IsTimeCategoryLabels(c, labels, axis.CategoryType);
	
			if (axis.CategoryType == CategoryTypeChart.AutomaticScale)
			{
				if (b)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				if (!b && labels.Count > 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// Unlike the two checks above, the scan starts at index 0. An explicit TimeScale forces
		/// the scan even when the first label is not a date. Labels whose text is "#N/A" are passed
		/// over like IsNull ones.
		/// </summary>
		private static bool IsTimeCategoryLabels(ChartRender2003 c, ArrayList categoryLabels, CategoryTypeChart categoryType)
		{
			if (categoryLabels.Count > 0)
			{
				CategoryLabelRender2003 first = (CategoryLabelRender2003)categoryLabels[0];
				if ((first.IsDate && IsDateNumberFormat(c.FormatRelInfo, first.SourceFormat, first.LabelValue)) || categoryType == CategoryTypeChart.TimeScale)
				{
					bool needCareful = true;
	
					//Judge whether others are number or time
					for (int i = 0; i < categoryLabels.Count; i++)
					{
						CategoryLabelRender2003 current = (CategoryLabelRender2003)categoryLabels[i];
						if (current.IsNull)
						{
							continue;
						}
						else if (current.LabelValue != null && current.LabelValue.ToString().Equals("#N/A"))
						{
						}
						else
						{
							bool valueIsNull = false;
							if (current.LabelValue == null)
							{
								valueIsNull = true;
							}
							if (current.LabelValue != null && current.LabelValue.Equals(""))
							{
								valueIsNull = true;
							}
							if (!valueIsNull)
							{
								bool b = false;
								TypeCode tc = Type.GetTypeCode(current.LabelValue.GetType());
								switch (tc)
								{
									case TypeCode.Boolean:
									case TypeCode.Int32:
									case TypeCode.Double:
									case TypeCode.DateTime:
										b = true;
										break;
									default:
										break;
								}
								if (!b)
								{
									needCareful = false;
									break;
								}
							}
							else
							{
								needCareful = false;
								break;
							}
						}
					}
					if (needCareful)
					{
						return true;
					}
				}
			}
	
			return false;
		}

		/// <summary>
		/// Returns true only for the Bar-named types listed, including the 3D, conical, cylindrical
		/// and pyramid variants and their stacked and 100% stacked forms.
		/// </summary>
		private static bool IsBarChart(ChartTypeChart type)
		{
			switch (type)
			{
				case ChartTypeChart.Bar:
				case ChartTypeChart.BarStacked:
				case ChartTypeChart.Bar100PercentStacked:
				case ChartTypeChart.Bar3DClustered:
				case ChartTypeChart.Bar3DStacked:
				case ChartTypeChart.Bar3D100PercentStacked:
				case ChartTypeChart.ConicalBar:
				case ChartTypeChart.ConicalBarStacked:
				case ChartTypeChart.ConicalBar100PercentStacked:
				case ChartTypeChart.CylindricalBar:
				case ChartTypeChart.CylindricalBarStacked:
				case ChartTypeChart.CylindricalBar100PercentStacked:
				case ChartTypeChart.PyramidBar:
				case ChartTypeChart.PyramidBarStacked:
				case ChartTypeChart.PyramidBar100PercentStacked:
					return true;
			}
			return false;
		}

		private static void GetTimeXScales(AbstractGraphics  g,AxisRender2003 axis, Rectangle rect,
			ChartTypeChart chartType, SeriesCollectionRender2003 nSeries, bool isDisplayAxisSameAsBar)
		{
            ChartRender2003 c = axis.Chart;

			//The X scales contain all category labels. It will be filled in this function.
			ArrayList xScales = axis.Scales;
			//the category labels.
			ArrayList labels = new ArrayList();
			if (axis.AxisType == AxisTypeChart.X)
			{
                labels = c.NSeriesInternal.CategoryLabelsInternal;
			}
			else
			{
                labels = c.NSeriesInternal.Category2LabelsInternal;
			}
			// Labels beyond the longest series are removed from the list. For example, count 3
			// with 5 labels removes the last 2.
			int count = GetMaxPointsCount(nSeries.ListSeries);
			
			// If the label is removed, Rebulid it.
			bool needRebulidLabel = false;
			if (labels.Count == 0)
			{
				needRebulidLabel = true;
			}
			//remove the blank labels.
			ArrayList dateList = new ArrayList();
			if (labels.Count > 0)
			{
				if (count < labels.Count)
				{
					labels.RemoveRange(count, labels.Count - count);
				}

				// ArrayList.Clone is shallow, so setting LabelValue on the cloned items below
				// changes the same label objects that labels holds.
				ArrayList clonedLabels = new ArrayList();
				clonedLabels = (ArrayList)labels.Clone();
				bool isAllNull = true;
				for (int i = 0; i < clonedLabels.Count; i++)
				{
					CategoryLabelRender2003 cat = (CategoryLabelRender2003)clonedLabels[i];
					if (!cat.IsNull)
					{
						isAllNull = false;
						break;
					}
				}
				// When every label is flagged IsNull, they are renumbered 1 and then successive
				// GetNextScale steps, so a blank axis still gets increasing day values.
				if (isAllNull)
				{
					int v = 1;
					for (int i = 0; i < clonedLabels.Count; i++)
					{
						CategoryLabelRender2003 cat = (CategoryLabelRender2003)clonedLabels[i];
						cat.LabelValue = v;
						v = AxisHelperChart2003.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, 
							(int)axis.MajorUnit, v, c.IsDate1904);
					}
				}
				// Each convertible label adds its day number to dateList. The first label that
				// cannot convert and is not IsNull discards dateList and labels, and forces the
				// rebuild to 1..count below.
				for (int i = 0; i < clonedLabels.Count; i++)
				{
					CategoryLabelRender2003 cat = (CategoryLabelRender2003)clonedLabels[i];
					int cr;
					if (ConvertObjectToInt(cat.LabelValue, axis.Chart.IsDate1904, out cr))
					{
						dateList.Add(cr);
					}
					else if (!cat.IsNull)
					{
						needRebulidLabel = true;
						dateList.Clear();
						labels.Clear();
						break;
					}
				}
			}
			
			// if the labels is removed, the labels is rebulid.
			// The rebulid label is index of the numbering is inaccurate.
			if (needRebulidLabel)
			{
				// Rebuilt labels take values 1 to count, with a source format chosen by base unit
				// (days, months or otherwise years) and IsCulture off.
				string dateFormat = "";
				if (axis.BaseUnitScale == TimeUnitChart.Days)
					dateFormat = "M/d/yyyy";
				else if (axis.BaseUnitScale == TimeUnitChart.Months)
					dateFormat = "MMM-yy";
				else 
					dateFormat = "yyyy";
	
				for (int i = 1; i <= count; i++)
				{
					CategoryLabelRender2003 cl = new CategoryLabelRender2003(null, i);
					cl.IsCulture = false;
					cl.SourceFormat = dateFormat;
					labels.Add(cl);
					dateList.Add(i);
				}
			}
			
			//add the labels to the chart point
			for(int i = 0; i < nSeries.Count; i++)
			{
				SeriesRender2003 ser = nSeries.GetInternalSeries(i);
				for (int j = 0; j < labels.Count; j++) 
				{
					ChartPointRender2003 point = ser.PointsInternal.getInternalChartPoint(j);
					if( point != null) 
					{
						CategoryLabelRender2003 label = (CategoryLabelRender2003)labels[j];
						int xValue;
						ConvertObjectToInt(label.LabelValue, axis.Chart.IsDate1904, out xValue);
						point.XValue = xValue;
					}
				}
			}
						
			//Sort date list. The min and max date is calculated with it
			ArrayList sortedList = new ArrayList();

			// Sorting a copy keeps dateList in label order. The smallest and largest entries give
			// the automatic min and max, formatted with the base unit current at that moment,
			// because the automatic base unit is only derived afterwards.
			sortedList.AddRange(dateList);
			sortedList.Sort();

			if (axis.IsAutoMaximum && sortedList.Count > 0)
			{
				axis.MaxValue = AxisHelperChart2003.FormatDateTime(axis.BaseUnitScale, 
                         (int)sortedList[sortedList.Count - 1], c.IsDate1904);
			}
			if (axis.IsAutoMinimum && sortedList.Count > 0)
			{	
				axis.MinValue = AxisHelperChart2003.FormatDateTime(axis.BaseUnitScale, 
                           (int)sortedList[0], c.IsDate1904);
			}
			if (axis.IsAutoBaseUnitScale && sortedList.Count > 0)
			{
				TimeUnitChart unitScale = GetBaseUnitScale(sortedList, c.IsDate1904);
				axis.BaseUnitScale = unitScale;
			}

			//calculate the scales
			SetTimeScale(g, axis, rect, chartType, isDisplayAxisSameAsBar, needRebulidLabel);
	
			//fill the major scales
			int min = (int)axis.MinValue;
			int max = (int)axis.MaxValue;
	
			// when BaseUnitScale is months or years, align min and max to the unit.
			if(axis.BaseUnitScale != TimeUnitChart.Days)
			{
                // For month and year base units, min and max are realigned with
                // AxisHelperChart2007.FormatDateTime before stepping.
                min = AxisHelperChart2007.FormatDateTime(axis.BaseUnitScale, min, c.IsDate1904);
                max = AxisHelperChart2007.FormatDateTime(axis.BaseUnitScale, max, c.IsDate1904);
			}
			
			// min is always the first scale, and each GetNextScale result is added while it stays
			// at or below max. If each step added 7, min 100 and max 120 would give 100, 107 and
			// 114.
			int current = min;
			xScales.Clear();
			xScales.Add(min);
			current = AxisHelperChart2003.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, 
				(int)axis.MajorUnit, current, c.IsDate1904);
			int pre = min;
			// When min plus MajorUnit equals 60 and the step lands on 61, current is set back to
			// 60. The loop repeats the same check for each later step.
			if (((min + axis.MajorUnit) == 60d) && current == 61)
			{
				current = 60;
			}
			while (max - current >= 0)
			{
				xScales.Add(current);
				pre = current;
				current = AxisHelperChart2003.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, 
					(int)axis.MajorUnit, current, c.IsDate1904);
				if ((pre + axis.MajorUnit) == 60 && current == 61)
				{
					current = 60;
				}
			}
		}

		/// <summary>
		/// The list is expected sorted. One value gives Days. Otherwise any adjacent gap under 28
		/// days gives Days, which later pairs never undo. Failing that, any gap under one year
		/// gives Months, and else Years. An empty list returns Years.
		/// </summary>
		private static TimeUnitChart GetBaseUnitScale(IList list, bool date1904)
		{
			if (list.Count == 1)
			{
				return TimeUnitChart.Days;
			}
			TimeUnitChart unitScale = TimeUnitChart.Years;
			int days = 28;
			for (int i = 0; i < list.Count - 1; i++)
			{
				DateTime d1 = AxisHelperChart2003.DaysToDateTime((int)list[i], date1904);
				DateTime d2 = AxisHelperChart2003.DaysToDateTime((int)list[i + 1], date1904);
				// AddDays must pass d2 strictly. For example, 1 Feb plus 28 days equals 1 Mar in a
				// non-leap year, so that gap counts toward Months, not Days.
				if (d1.AddDays(days) > d2)
				{
					unitScale = TimeUnitChart.Days;
				}
				else if (d1.AddYears(1) > d2)
				{
					if (unitScale == TimeUnitChart.Years)
						unitScale = TimeUnitChart.Months;
				}
			}
			return unitScale;
		}

		/// <summary>
		/// val starts at -10000, and a null value returns false with that value. Strings and
		/// unlisted types go through UtilDrawing.ConvertObjToInteger.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal static bool ConvertObjectToInt(Object o, bool date1904, out int val)
		{
			val = -10000;
			if (o == null)
			{
				return false;
			}
			switch(Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.String:
					return UtilDrawing.ConvertObjToInteger(o, ref val);
				case TypeCode.Boolean:
				case TypeCode.Int32:
				case TypeCode.Double:
					// Convert.ToInt32 rounds doubles half to even (2.5 gives 2, 3.5 gives 4), maps
					// true to 1, and throws OverflowException for doubles outside the int range.
					val = Convert.ToInt32(o);
					return true;
				case TypeCode.DateTime:
				{
					DateTime dt = (DateTime)o;
					val = AxisHelperChart2003.DateTimeToDays(dt, date1904);
					// A DateTime becomes a day count, and it counts as converted only when that
					// count is positive.
					return val > 0;
				}
				default:					
					return UtilDrawing.ConvertObjToInteger(o, ref val);
			}
		}

		/// <summary>
		/// Validates the axis and throws CellsException on a bad setting. A manual minimum and a
		/// manual maximum must not be negative. Min must not exceed max, but only when both are
		/// manual.
		/// </summary>
		private static void CheckAxis(AxisRender2003 axis)
		{
			if (!axis.IsAutoMinimum)
			{
				if (axis.MinValue < 0)
				{
					throw new CellsException(ExceptionType.Chart, "MinValue of X axis can't be negative!");
				}
				if (!axis.IsAutoMaximum)
				{
					if (axis.MinValue > axis.MaxValue)
					{
						throw new CellsException(ExceptionType.Chart, "MaxValue  of X axis must be great than MinValue  of X axis!");
					}
				}
			}
	
			if (!axis.IsAutoMaximum)
			{
				if (axis.MaxValue < 0)
				{
					throw new CellsException(ExceptionType.Chart, "MaxValue  of X axis can't be negative!");
				}
			}
	
			// A positive unit whose scale is not below the base scale is marked manual before the
			// checks run, so it is then validated like a user-set unit.
			if (axis.MajorUnit > 0 && axis.MajorUnitScale >= axis.BaseUnitScale)
			{
				axis.IsAutoMajorUnit = false;
			}
			if (axis.MinorUnit > 0 && axis.MinorUnitScale >= axis.BaseUnitScale)
			{
				axis.IsAutoMinorUnit = false;
			}
	
			if (!axis.IsAutoMajorUnit)
			{
				if (axis.MajorUnit <= 0)
				{
					throw new CellsException(ExceptionType.Chart, "If MajorUnit is auto, MajorUnit of X must be great than zero!");
				}
	
				// Manual units may not be finer than the base unit. A Months base rejects Days,
				// and a Years base rejects Days and Months.
				if (axis.BaseUnitScale == TimeUnitChart.Months && axis.MajorUnitScale == TimeUnitChart.Days)
				{
					throw new CellsException(ExceptionType.Chart, "If BaseUnitScale is Months, MajorUnitScale of X can not be Days!"); 
				}
				if (axis.BaseUnitScale == TimeUnitChart.Years && 
					(axis.MajorUnitScale == TimeUnitChart.Days || axis.MajorUnitScale == TimeUnitChart.Months))
				{
					throw new CellsException(ExceptionType.Chart, "If BaseUnitScale is Years, MajorUnitScale of X can not be Days or Months!");
				}
			}
			if (!axis.IsAutoMinorUnit)
			{
				if (axis.MinorUnit <= 0)
				{
					throw new CellsException(ExceptionType.Chart, "If MinorUnit is auto, MinorUnit of X must be great than zero!");
				}
				if (axis.BaseUnitScale == TimeUnitChart.Months && axis.MinorUnitScale == TimeUnitChart.Days)
				{
					throw new CellsException(ExceptionType.Chart, "If BaseUnitScale is Months, MinorUnitScale of X can not be Days!");
				}
				if (axis.BaseUnitScale == TimeUnitChart.Years && 
					(axis.MinorUnitScale == TimeUnitChart.Days || axis.MinorUnitScale == TimeUnitChart.Months))
				{
					throw new CellsException(ExceptionType.Chart, "if BaseUnitScale is Years, MinorUnitScale of X can not be Days or Months!");
				}
			}
	
			if (!axis.IsAutoMajorUnit && !axis.IsAutoMinorUnit)
			{
				// Both units are stepped once from day 1. If the major step ends before the minor
				// step, for example 8 against 31, the minor interval is larger and the axis is
				// rejected.
				if (AxisHelperChart2003.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, 
					(int)axis.MajorUnit, 1, axis.Chart.IsDate1904) <
					AxisHelperChart2003.GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, 
					(int)axis.MinorUnit, 1, axis.Chart.IsDate1904))
				{
					throw new CellsException(ExceptionType.Chart, "MinorUnit can't be used because the interval for the minor unit must be less than or equal to the interval for the major unit!");
				}
			}
		}
	}
}
