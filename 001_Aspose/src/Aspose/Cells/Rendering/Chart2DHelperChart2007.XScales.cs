/*
 * Builds the tick list for a chart's category (X or secondary X) axis and, along the way, writes X
 * positions onto series points and fills in automatic axis bounds and units. GetXScales is the
 * entry point and picks one of four paths: a numeric value axis handed to GetYScales, a combined
 * scatter value axis, a time axis, or a plain category axis. Before the time path is taken,
 * SetAxisCategoryType may switch the axis to or from TimeScale using IsTimeCategoryLabels.
 * GetTimeXScales turns labels into day numbers and steps ticks from the minimum to the maximum.
 * Later drawing reads the axis and point state that is changed here, and the shared category label
 * list may be trimmed or extended.
 */
namespace Aspose.Cells.Rendering
{
	using System;
	using System.Collections;
	using System.Drawing;

    /// <summary>
    /// Summary description for Chart2DHelperChart2007.
    /// </summary>
    internal partial struct Chart2DHelperChart2007
	{
		/// <summary>
		/// Fills scales with the axis ticks. As side effects it assigns XValue on points and, when
		/// those settings are automatic, sets MinValue, MaxValue, MajorUnit and MinorUnit. Callers
		/// should read the axis bounds only after this returns.
		/// </summary>
		internal static void GetXScales(AbstractGraphics g, AxisRender2007 axis, ArrayList scales, System.Drawing.Rectangle rect, ChartTypeChart chartType, SeriesCollectionRender2007 nSeries, bool isDisplayAxisSameAsBar)
		{
			Rectangle vRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);

			// DiffWidth is taken off only when the rectangle is wider than it, so the width cannot
			// go to zero or below. For example, width 400 with DiffWidth 20 gives 380, while width
			// 15 is left as it is.
			if(vRect.Width > axis.Chart.DiffWidth)
			{
				vRect.Width -= axis.Chart.DiffWidth;
			}
      // The list is cleared first so each call rebuilds the ticks rather than appending to a
      // previous run.
      scales.Clear();

      ChartRender2007 chart = axis.Chart;
			int maxPointCount = GetMaxPointsCount(nSeries.ListSeries);

			// A value category that is not combined with scatter is scaled numerically, like a
			// value axis.
			if(IsValueCategory(chartType) && !axis.IsCombineScatter)
			{
				double maxX, minX;
				GetMinMaxXValues(nSeries.ListSeries, out minX, out maxX, axis);
				// 加入默认值
				for(int i = 0; i < nSeries.Count; i++)
				{
					// Each series is checked alone by wrapping it in a one-series collection. If
					// its X range comes back as 0 to 0, it is treated as having no X data.
					SeriesRender2007 series = nSeries.GetInternalSeries(i);
					double minXV = 0, maxXV = 0;
					SeriesCollectionRender2007 seriesColl = new SeriesCollectionRender2007(chart);
					seriesColl.Add(series);
					GetMinMaxXValues(seriesColl.ListSeries, out minXV, out maxXV, axis);
					if(minXV == 0 && maxXV == 0)
					{
						ChartPointCollectionRender2007 pointColl = series.PointsInternal;
						for(int j = 0; j < pointColl.Count; j++)
						{
							ChartPointRender2007 point = series.PointsInternal.getInternalChartPoint(j);
							// Only points without an explicit X get the default 1-based index, so
							// the third point gets 3. On a log axis that index is stored as its
							// logarithm, so with base 10 the value is about 0.477.
							if(!point.IsXValueBeSet)
							{
								point.XValue = j + 1;
								if(axis.IsLogarithmic)
								{
									point.XValue = Math.Log(point.XValue, axis.LogBase);
								}
							}
						}
					}
				}
				bool isAutoMax = axis.IsAutoMaximum;
				bool isAutoMin = axis.IsAutoMinimum;
				// The range is measured again because the defaults above may have changed it. The
				// returned flag tells GetYScales whether the scale is automatic.
				bool isAutoScale = GetMinMaxXValues(nSeries.ListSeries, out minX, out maxX, axis);
				GetYScales(g, axis, maxX, minX, isAutoScale, scales, chartType, vRect, true, nSeries);
			}
			else
			{
				// Category path. The series are split so that scatter series can be scaled apart
				// from the others when the axis is combined with scatter.
				SeriesCollectionRender2007 nScatterSeries = new SeriesCollectionRender2007(chart);
				SeriesCollectionRender2007 nNotScatterSeries = new SeriesCollectionRender2007(chart);
				ArrayList lables = new ArrayList();
				double maxPointsCount2 = 0;
				
				if(axis.IsCombineScatter)
				{
					foreach (SeriesRender2007 series in nSeries)
					{
						if(series.ResembleType == ChartTypeChart.Scatter)
						{
							nScatterSeries.Add(series);
						}
						else
						{
							nNotScatterSeries.Add(series);
						}
					}
					double minX, maxX;
					bool isAutoMax = axis.IsAutoMaximum;
					bool isAutoMin = axis.IsAutoMinimum;
					// maxPointsCount2 receives the largest X over all series, not a point count.
					// It is used below to extend the category labels.
					bool isAutoScale = GetMinMaxXValues(nSeries.ListSeries, out minX, out maxPointsCount2, axis);

                    // A combined axis named "valAx" is scaled as a scatter value axis from only
                    // the scatter series, and the category logic is skipped entirely.
                    if (axis.AxisName == "valAx")//Correct the value error of X axis scale
                    {
                        GetYScales(g, axis, maxPointsCount2, minX, isAutoScale, scales, ChartTypeChart.Scatter, vRect, true, nScatterSeries);
                        return;
                    }
                    
				}
				else
				{
					nNotScatterSeries = nSeries;
				}

				// This may change CategoryType, so it must run before the TimeScale test below.
				SetAxisCategoryType(axis);

				if(axis.CategoryType == CategoryTypeChart.TimeScale) 
				{
					GetTimeXScales(g, axis, vRect, chartType, nNotScatterSeries, isDisplayAxisSameAsBar);
				}
				else
				{
					ArrayList labels;
					// The primary X axis reads the first category labels; any other axis type
					// reads the secondary ones.
					if(axis.AxisType == AxisTypeChart.X)
					{
						labels = chart.NSeriesInternal.CategoryLabelsInternal;
					}
					else
					{
						labels = chart.NSeriesInternal.Category2LabelsInternal;
					}
					if(labels.Count > 0)
					{
						// isTextCategory counts null labels as text, while IsTextCategoryForFormat
						// ignores null and error cells. The second result is stored on the axis
						// for formatting.
						bool isTextCategory = IsTextCategory(labels);
						axis.IsTextCategory = IsTextCategoryForFormat(labels);
						// Ticks stop at whichever is shorter, the labels or the longest series.
						// Labels beyond the last point produce no tick.
						for(int i = maxPointCount, j = 0; (j < labels.Count) && (j < i); j++)
						{
							DateTime  dateTime = System.DateTime.Now;
							CategoryLabelRender2007 label = (CategoryLabelRender2007)labels[j];
							// In a text category, date labels holding a bool, int, double or
							// DateTime are turned into formatted text. Numbers are read as serial
							// days, honouring the 1904 date system. Other value types are added
							// unchanged.
							if(label.IsDate && isTextCategory)
							{
								// 将 数字时间类型 或 日期时间类型 转换为 文本时间
								TypeCode sourceTypecode = System.Type.GetTypeCode(label.LabelValue.GetType());
								switch(sourceTypecode)
								{
									case TypeCode.Boolean:
									case TypeCode.Int32:
									case TypeCode.Double:			
									case TypeCode.DateTime:	
										dateTime = label.LabelValue is DateTime ? (DateTime)label.LabelValue : UtilDrawing.GetDateTimeFromDouble(System.Convert.ToDouble(label.LabelValue), chart.IsDate1904);
										string sourceValue = CellStringConverterChart.GetConvertedString(chart.FormatRelInfo, dateTime, label.SourceFormat, chart.IsDate1904);										
										scales.Add(sourceValue);
										break;
									default:
										scales.Add(label.LabelValue);
										break;
								}
							}
							else
							{
								scales.Add(label.LabelValue);
							}
						}
						
						// Category positions, not label values, place the points, so every point
						// gets its 1-based index.
						for(int i = 0; i < nNotScatterSeries.Count; i++)
						{
							SeriesRender2007 series = nNotScatterSeries.GetInternalSeries(i);
							for(int j = 0; j < series.PointsInternal.Count; j++)
							{
								series.PointsInternal.getInternalChartPoint(j).XValue = j + 1;
							}
						}
					}
					else
					{
						// With no labels, a pie chart gets ticks 1 through the point count of the
						// first series. Synthetic labels are added to the chart's shared label
						// list so later label drawing has entries.
						if(chartType == ChartTypeChart.Pie)
						{
							for(int i = 1; i <= nNotScatterSeries[0].Points.Count; i++)
							{
								scales.Add(Convert.ToDouble(i));
								CategoryLabelRender2007 categoryLable = new CategoryLabelRender2007(null, i);
								labels.Add(categoryLable);
							}
						}
						else
						{
							// 自动类型时，当所有点的X都没有值，Excel以1->size绘图。当显示Excel数据时根据始末范围生成。
							int pointCount = maxPointCount;
							// When both bounds are set by hand on an automatic axis, ticks cover
							// the truncated bounds. For example, min 0 and max 3 give "", 1, 2, 3,
							// because position 0 gets an empty label.
							if(!axis.IsAutoMinimum && !axis.IsAutoMaximum && axis.CategoryType == CategoryTypeChart.AutomaticScale)
							{
								int lMax = (int)axis.MaxValue;
								int lMix = (int)axis.MinValue;
								pointCount = lMax - lMix + 1;
								axis.DiffFromPoint = true;
								for(int i = lMix; i <= lMax; i++)
								{	
									if(i == 0)
									{
										scales.Add("");
										CategoryLabelRender2007 categoryLable = new CategoryLabelRender2007(null, "");
										labels.Add(categoryLable);
									}
									else
									{
										scales.Add(Convert.ToDouble(i));
										CategoryLabelRender2007 categoryLable = new CategoryLabelRender2007(null, i);
										labels.Add(categoryLable);
									}
									
								}
							}
							else
							{
								// Otherwise the ticks run from 1 to the longest series length.
								for(int i = 1; i <= maxPointCount; i++)
								{
									scales.Add(Convert.ToDouble(i));
									CategoryLabelRender2007 categoryLable = new CategoryLabelRender2007(null, i);
									labels.Add(categoryLable);
								}
							}
	
							// On a combined scatter axis, ticks continue past the point count up
							// to the largest scatter X. For example, 5 points with a maximum X of
							// 8 add the ticks 6, 7 and 8.
							if(axis.IsCombineScatter)
							{
								for(int i = maxPointCount + 1; i <= maxPointsCount2; i++)
								{
									scales.Add(Convert.ToDouble(i));
									CategoryLabelRender2007 categoryLable = new CategoryLabelRender2007(null, i);
									labels.Add(categoryLable);
								}
							}
			
							for(int i = 0; i < nNotScatterSeries.Count; i++)
							{
								SeriesRender2007 series = nNotScatterSeries.GetInternalSeries(i);
								for(int j = 0; j < series.PointsInternal.Count; j++)
								{
									series.PointsInternal.getInternalChartPoint(j).XValue = j + 1;
								}
							}
						}
					}
					// The automatic maximum covers both the category points and the scatter range,
					// whichever is larger.
					if(axis.IsCombineScatter)
					{
						if(axis.IsAutoMinimum)
							axis.MinValue = 1;
						if(axis.IsAutoMaximum)
							axis.MaxValue = maxPointCount > maxPointsCount2 ? maxPointCount : maxPointsCount2;
					}
					else
					{
						if(axis.IsAutoMinimum)
							axis.MinValue = 1;
						if(axis.IsAutoMaximum)
							axis.MaxValue = maxPointCount;
					}
					// The automatic major unit is one category, and the automatic minor unit is
					// half the major unit, so 0.5 by default.
					if(axis.IsAutoMajorUnit)
						axis.MajorUnit = 1;
					if(axis.IsAutoMinorUnit)
						axis.MinorUnit = axis.MajorUnit / 2;
					
				}
			}
		}

		/// <summary>
		/// Returns true at the first label that is null or a string. An empty list gives false.
		/// </summary>
		private static bool IsTextCategory(ArrayList categoryLabels)
		{
			for(int i = 0; i < categoryLabels.Count; i++)
			{
				CategoryLabelRender2007 label = (CategoryLabelRender2007) categoryLabels[i];
				if(label.LabelValue == null) 
				{
					return true;
				}
				TypeCode sourceTypecode = System.Type.GetTypeCode(label.LabelValue.GetType());
				if(sourceTypecode == TypeCode.String)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Unlike IsTextCategory, null and error cells are skipped, so only an actual string value
		/// makes the category text.
		/// </summary>
		private static bool IsTextCategoryForFormat(ArrayList categoryLabels)
		{
			for(int i = 0; i < categoryLabels.Count; i++)
			{
				CategoryLabelRender2007 label = (CategoryLabelRender2007) categoryLabels[i];
				if(label.CellValueType != CellValueTypeChart.IsNull && label.LabelValue != null && label.CellValueType != CellValueTypeChart.IsError)
				{
					TypeCode sourceTypecode = System.Type.GetTypeCode(label.LabelValue.GetType());
					if(sourceTypecode == TypeCode.String)
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Sets CategoryType from the labels. Multi-level categories (a non-null categories array)
		/// or an empty label list leave it unchanged. An automatic axis becomes TimeScale when the
		/// labels are time values. A non-automatic axis becomes CategoryScale when they are not,
		/// including one that was explicitly set to TimeScale.
		/// </summary>
		private static void SetAxisCategoryType(AxisRender2007 axis)
		{
			ChartRender2007 chart = axis.Chart;
			ArrayList labels;
			ArrayList[] categories;
			if(axis.AxisType == AxisTypeChart.X)
			{
				labels = chart.NSeriesInternal.CategoryLabelsInternal;
				categories = chart.NSeriesInternal.Categories;
			}
			else 
			{
				labels = chart.NSeriesInternal.Category2LabelsInternal;
				categories = chart.NSeriesInternal.Categories2;
			}
			// 检查是不是time category
			if(categories != null)
			{
				return;
			}

			if(labels.Count == 0 )
			{
				return;
			}

			bool isTime = IsTimeCategoryLabels(axis.Chart, labels, axis.CategoryType);
			if(axis.CategoryType == CategoryTypeChart.AutomaticScale)
			{
				if(isTime)
				{
					axis.CategoryType = CategoryTypeChart.TimeScale;
				}
			}
			else
			{
				if(!isTime && labels.Count > 0)
				{
					axis.CategoryType = CategoryTypeChart.CategoryScale;
				}
			}
		}

		/// <summary>
		/// Answers the same question as SetAxisCategoryType without changing the axis. With no
		/// labels, an automatic axis gives false, but an axis explicitly set to TimeScale gives
		/// true.
		/// </summary>
		internal static bool IsTimeCategoryType(AxisRender2007 axis)
		{
			if(axis.CategoryType == CategoryTypeChart.CategoryScale)
			{
				return false;
			}
			ChartRender2007 chart = axis.Chart;
			ArrayList labels;
			ArrayList[] categories;
			if(axis.AxisType == AxisTypeChart.X)
			{
				labels = chart.NSeriesInternal.CategoryLabelsInternal;
				categories = chart.NSeriesInternal.Categories;
			}
			else 
			{
				labels = chart.NSeriesInternal.Category2LabelsInternal;
				categories = chart.NSeriesInternal.Categories2;
			}
			// 检查是不是time category
			if(categories != null)
			{
				return false;
			}

			bool isTime = IsTimeCategoryLabels(chart, labels, axis.CategoryType);
			if(axis.CategoryType == CategoryTypeChart.AutomaticScale)
			{
				if(isTime)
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
				if(!isTime && labels.Count > 0)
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
		/// A label counts as time only if it is null, a date, an error or numeric, and its source
		/// format is also a date number format.
		/// </summary>
		private static bool CategoryLabelIsTime(ChartRender2007 c, CategoryLabelRender2007 label)
		{
			if((label.IsNull || label.IsDate
			|| label.CellValueType == CellValueTypeChart.IsError
			|| label.CellValueType == CellValueTypeChart.IsNumeric)
				&& CellStringConverterChart.IsDateNumberFormat(c.FormatRelInfo, label.SourceFormat, label.LabelValue))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The first non-null label is the sample; if all labels are null, label 0 is used. Only
		/// when the sample looks like time, or TimeScale is forced, are all labels scanned. The
		/// scan skips null, #N/A and error cells. A non-empty value must be a bool, int, double or
		/// DateTime, and on an automatic axis it must also be flagged as a date or have a date
		/// format. An empty value must be flagged as a date. The method returns true only if at
		/// least one label was examined and none failed.
		/// </summary>
		private static bool IsTimeCategoryLabels(ChartRender2007 c, ArrayList categoryLabels, CategoryTypeChart categoryType)
		{
			if(categoryLabels.Count > 0)
			{
				CategoryLabelRender2007 label = (CategoryLabelRender2007) categoryLabels[0];
				for(int i = 0; i < categoryLabels.Count; i++)
				{
					CategoryLabelRender2007 labelTemp = (CategoryLabelRender2007) categoryLabels[i];
					if(!labelTemp.IsNull)
					{
						label = labelTemp;
						break;
					}
				}
				if(CategoryLabelIsTime(c, label)||categoryType == CategoryTypeChart.TimeScale)
				{
					bool isTime = true;
					bool isOnlyNull = true;
					for(int i = 0; i < categoryLabels.Count; i++)
					{
						CategoryLabelRender2007 labelTemp = (CategoryLabelRender2007) categoryLabels[i];
						if(labelTemp.IsNull) continue;
						if(labelTemp.IsErrorNA) continue;
						if(labelTemp.CellValueType == CellValueTypeChart.IsError) continue;
						isOnlyNull = false;
						bool isLabelNull = false;
						if (labelTemp.LabelValue == null) isLabelNull = true;
						else if (labelTemp.LabelValue.Equals("")) isLabelNull = true;

						if(!isLabelNull)
						{
							bool isTypeOK = false;
							TypeCode sourceTypecode = System.Type.GetTypeCode(labelTemp.LabelValue.GetType());
							switch(sourceTypecode)
							{
								case TypeCode.Boolean:
								case TypeCode.Int32:				 
								case TypeCode.Double:			
								case TypeCode.DateTime:	
									isTypeOK = true;
									break;
							}
							if(!isTypeOK)
							{
								isTime = false;
								break;
							}
							if(categoryType == CategoryTypeChart.AutomaticScale)
							{
								if(!labelTemp.IsDate && !CellStringConverterChart.IsDateNumberFormat(c.FormatRelInfo, labelTemp.SourceFormat, labelTemp.LabelValue))
								{
									isTime = false;
									break;
								}
							}

						}
						else
						{
							if(!labelTemp.IsDate)
							{
								isTime = false;
								break;
							}
						}
					}
					if(isTime && !isOnlyNull)
					{
						return true;
					}
				}
			}	
			return false;
		}
		// 在这最小值和最大值将以日期time scale为标准
		private static void GetTimeXScales(AbstractGraphics g, AxisRender2007 axis, Rectangle rect, ChartTypeChart chartType, SeriesCollectionRender2007 nSeries, bool isDisplayAxisSameAsBar)
		{
			ChartRender2007 chart = axis.Chart;
			ArrayList scales = axis.Scales;
			ArrayList labels;
			if(axis.AxisType == AxisTypeChart.X)
			{
				labels = chart.NSeriesInternal.CategoryLabelsInternal;
			}
			else
			{
				labels = chart.NSeriesInternal.Category2LabelsInternal;
			}
			int maxPointCount = GetMaxPointsCount(nSeries.ListSeries);
			bool isOnlyNull = false;
			
			if(labels.Count == 0)
			{
				isOnlyNull = true;
			}

			ArrayList daysList = new ArrayList();
			if(labels.Count > 0)
			{
				// Trims the chart's shared label list to the longest series, so labels with no
				// matching point are removed for later users as well.
				while(labels.Count > maxPointCount)
				{
					labels.RemoveAt(labels.Count - 1);
				}

				for(int i = 0; i < labels.Count; i++)
				{
					CategoryLabelRender2007 label = (CategoryLabelRender2007) labels[i];
					if(label.IsErrorNA || label.IsErrorValue)
					{
						continue;
					}

					// Error cells other than #N/A and #VALUE are forced to 0 so that they convert
					// to day 0.
					if(label.CellValueType == CellValueTypeChart.IsError)
					{
						label.LabelValue = 0;
					}
					int day;
					if(ConvertObjectToInt(label.LabelValue, axis.Chart.IsDate1904, out day))
					{
						daysList.Add(day);
					}
					else if(!label.IsNull)
					{
						// One non-null label that cannot be read as a day makes the method discard
						// all labels and fall back to synthetic ones.
						isOnlyNull = true;
						daysList.Clear();
						labels.Clear();
						break;
					}


				}
			}

			// The synthetic labels 1 through maxPointCount use a display format matched to the
			// base unit.
			if(isOnlyNull)
			{
				string defaultFormat = "";
				if(axis.BaseUnitScale == TimeUnitChart.Days)
				{
					defaultFormat = "M/d/yyyy";
				}
				else if(axis.BaseUnitScale == TimeUnitChart.Months)
				{
					defaultFormat = "MMM-yy";
				}
				else
				{
					defaultFormat = "yyyy";
				}
				for(int i = 1; i <= maxPointCount; i++)
				{
					CategoryLabelRender2007 categoryLable = new CategoryLabelRender2007(null, i);
					categoryLable.IsCulture = false;
					categoryLable.SourceFormat = defaultFormat;
					labels.Add(categoryLable);
					daysList.Add(i);
				}
			}

			double forward = 0;
			double backward = 0;
			for(int i = 0; i < nSeries.Count; i++)
			{
				SeriesRender2007 series = nSeries.GetInternalSeries(i);

				for(int j = 0; j < labels.Count ; j++)
				{
					// Each point takes the day of the label at its index as XValue and keeps the
					// original value and cell type. A failed conversion leaves the day at the
					// converter's -10000 default. Indexes past the end of a series return null and
					// are skipped.
					ChartPointRender2007 point = series.PointsInternal.getInternalChartPoint(j);
					if(point != null)
					{
						CategoryLabelRender2007 label = (CategoryLabelRender2007) labels[j];
						int day;
						ConvertObjectToInt(label.LabelValue, axis.Chart.IsDate1904, out day);						
						point.XValueOriginal = label.LabelValue;
						point.XValueType = label.CellValueType;
						point.XValue = day;
					}
				}

				// 如果有趋势线，判断超前、滞后的值
				for(int j = 0; j < series.TrendlinesInternal.Count; j++)
				{
					TrendlineRender2007 trendline = series.TrendlinesInternal.GetInternalTrendline(j);
					if(!trendline.BorderInternal.IsVisible)
					{
						continue;
					}
					if(trendline.Forward > forward)
					{
						forward = trendline.Forward;
					}
					if(trendline.Backward > backward)
					{
						backward = trendline.Backward;
					}
				}
			}

			// A sorted copy is used so that the first and last entries are the earliest and latest
			// days, while daysList keeps the label order.
			ArrayList day1 = new ArrayList();
			day1.AddRange(daysList);
			day1.Sort();
			if(axis.IsAutoBaseUnitScale)
			{
				TimeUnitChart baseScale = GetBaseUnitScale(day1, chart.IsDate1904);
				axis.BaseUnitScale = baseScale;
			}
			
			if(axis.IsAutoMaximum)
			{
				// The automatic maximum is the last day expressed in the base unit, plus the
				// forward trendline period converted from days into that unit. The minimum below
				// subtracts the backward period the same way.
				double scale = AxisHelperChart2007.GetNextScale(TimeUnitChart.Days, axis.BaseUnitScale, (int)forward, 0, chart.IsDate1904);
				axis.MaxValue = AxisHelperChart2007.FormatDateTime(axis.BaseUnitScale, (int)day1[day1.Count - 1], chart.IsDate1904) + scale;
			}
			if(axis.IsAutoMinimum)
			{
				double scale = AxisHelperChart2007.GetNextScale(TimeUnitChart.Days, axis.BaseUnitScale, (int)backward, 0, chart.IsDate1904);
				axis.MinValue = AxisHelperChart2007.FormatDateTime(axis.BaseUnitScale, (int)day1[0], chart.IsDate1904) - scale;
			}
			
			// SetTimeScale may adjust the bounds, so they are read back afterwards.
			SetTimeScale(g, axis, rect, chartType, isDisplayAxisSameAsBar, isOnlyNull);
			int minVal = (int)axis.MinValue;
			int maxVal = (int)axis.MaxValue;

			// For months or years, the day bounds are converted into the base unit before
			// stepping.
			if(axis.BaseUnitScale != TimeUnitChart.Days)
			{
				minVal = AxisHelperChart2007.FormatDateTime(axis.BaseUnitScale, minVal, chart.IsDate1904);
				maxVal = AxisHelperChart2007.FormatDateTime(axis.BaseUnitScale, maxVal, chart.IsDate1904);
			}

			int temp = minVal;
			scales.Clear();
			scales.Add(minVal);

			// Ticks start at the minimum and advance by MajorUnit in MajorUnitScale. They are
			// added while they do not exceed the maximum, so the maximum itself can be a tick.
			temp = AxisHelperChart2007.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, temp, chart.IsDate1904);
			//2008-11-05 5：25:00---2010-11-05    5:30:00时，计算刻度的日期出错 
			double lastVal = minVal; //添加lastVal，保证ATTime结果不会重复
			// A step that lands on 61 when the previous tick plus the major unit is 60 is pulled
			// back to 60, keeping the tick on the intended value.
			if((minVal + axis.MajorUnit == 60) && (temp == 61))
			{
				temp = 60;
			}
			while((maxVal - temp) >= 0)
			{
				scales.Add(temp);
				lastVal = temp;
                temp = AxisHelperChart2007.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, temp, chart.IsDate1904);
				//2008-11-05 5：25:00---2010-11-05    5:30:00时，计算刻度的日期出错 
				if((lastVal + axis.MajorUnit == 60) && (temp == 61))
				{
					temp = 60;
				}
			}

			// If only one tick resulted and the axis does not sit between categories, the next
			// step is added so the axis spans two ticks, and MaxValue is moved to it plus the
			// forward period. For days, this happens only when the next step is exactly one past
			// the last data day.
			if(scales.Count == 1 && 
				!axis.AxisBetweenCategories && 
				(axis.BaseUnitScale != TimeUnitChart.Days || (axis.BaseUnitScale == TimeUnitChart.Days && temp == (int)day1[day1.Count - 1] + 1)))// time 为日的，且最大值在区域，ok
			{
				scales.Add(temp);
				double scale = AxisHelperChart2007.GetNextScale(TimeUnitChart.Days, axis.BaseUnitScale, (int)forward, 0, chart.IsDate1904);
				axis.MaxValue = AxisHelperChart2007.FormatDateTime(axis.BaseUnitScale, (int)scales[scales.Count - 1], chart.IsDate1904) + scale;
			}
		}

		/// <summary>
		/// Chooses Days for a single entry. Otherwise it starts at Years, drops to Months for any
		/// adjacent gap shorter than a year, and drops to Days for any gap shorter than 28 days.
		/// Days is never raised again. For example, gaps of 31 days give Months, gaps of 10 days
		/// give Days, and gaps of 400 days stay at Years. An empty list returns Years.
		/// </summary>
		private static TimeUnitChart GetBaseUnitScale(IList list, bool date1904)
		{
			if(list.Count == 1)
			{
				return TimeUnitChart.Days;
			}
			else
			{
				TimeUnitChart returnValue = TimeUnitChart.Years;
				int spanDay = 28;
				for(int i = 0; i < list.Count - 1; i++)
				{
					DateTime date = AxisHelperChart2007.DaysToDateTime((int)list[i], date1904);
					DateTime date1 = AxisHelperChart2007.DaysToDateTime((int)list[i + 1], date1904);

					if(date.AddDays(spanDay) > date1)
					{
						returnValue = TimeUnitChart.Days;
					}
					else if(date.AddYears(1)  > date1)
					{
						if(returnValue == TimeUnitChart.Years)
							returnValue = TimeUnitChart.Months;
					}
				}
				return returnValue;
			}
		}

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal static bool ConvertObjectToInt(object o, bool date1904, out int val)
        {
			val = -10000;
            if (o == null)
            {
                return false;
            }

			TypeCode typeCode = System.Type.GetTypeCode(o.GetType());
            switch (typeCode)
            {
                case TypeCode.String:
                    return UtilDrawing.ConvertObjToInteger(o, ref val);
				case TypeCode.Boolean:
				case TypeCode.Int32:				 
				case TypeCode.Double:
					val = Convert.ToInt32(o);
					return true;
                case TypeCode.DateTime:
                    DateTime dt = (DateTime)o;

                    val = AxisHelperChart2007.DateTimeToDays(dt, date1904);
                    return val > 0;
                case TypeCode.Decimal:
                    break;
            }
            return UtilDrawing.ConvertObjToInteger(o, ref val);
		}

		/// <summary>
		/// Validates hand-set time axis settings and throws CellsException on the first rule
		/// broken. A positive unit whose scale is at least as coarse as the base unit is first
		/// marked as not automatic. Then each manual unit must be positive and must not use a finer
		/// scale than the base unit.
		/// </summary>
		private static void CheckAxis(AxisRender2007 axis)
		{
			// 检查各项属性是否正确
			if(!axis.IsAutoMinimum)
			{
				if(axis.MinValue < 0)
					throw new CellsException(ExceptionType.Chart, "MinValue of X axis can't be negative!");
				if(!axis.IsAutoMaximum && axis.MinValue > axis.MaxValue)
					throw new CellsException(ExceptionType.Chart, "MaxValue  of X axis must be great than MinValue  of X axis!");
			}
			if(!axis.IsAutoMaximum)
			{
				if(axis.MaxValue < 0)
					throw new CellsException(ExceptionType.Chart, "MaxValue  of X axis can't be negative!");
			}
			if(axis.MajorUnit > 0 && axis.MajorUnitScale >= axis.BaseUnitScale)
			{
				axis.IsAutoMajorUnit = false;
			}
			if(axis.MinorUnit > 0 && axis.MinorUnitScale >= axis.BaseUnitScale)
			{
				axis.IsAutoMinorUnit = false;
			}
			if(!axis.IsAutoMajorUnit)
			{
				if(axis.MajorUnit <= 0)
				{
					throw new CellsException(ExceptionType.Chart, "If MajorUnit is auto, MajorUnit of X must be great than zero!");
				}
				// 如果MajorUnitScale为days，不合理
				if(axis.BaseUnitScale ==  TimeUnitChart.Months 
					&& axis.MajorUnitScale == TimeUnitChart.Days)
				{
					throw new CellsException(ExceptionType.Chart, "If BaseUnitScale is Months, MajorUnitScale of X can not be Days!");
				}
				// baseUnitScale和MajorUnitScale不匹配
				if(axis.BaseUnitScale ==  TimeUnitChart.Years 
					&& (axis.MajorUnitScale == TimeUnitChart.Days||axis.MajorUnitScale == TimeUnitChart.Months))
				{
					throw new CellsException(ExceptionType.Chart, "If BaseUnitScale is Years, MajorUnitScale of X can not be Days or Months!");
				}
			}
			if(!axis.IsAutoMinorUnit)
			{
				if(axis.MinorUnit <= 0)
				{
					throw new CellsException(ExceptionType.Chart, "If MinorUnit is auto, MinorUnit of X must be great than zero!");
				}
				// 如果MinorUnitScale为days，不合理
				if(axis.BaseUnitScale ==  TimeUnitChart.Months 
					&& axis.MinorUnitScale == TimeUnitChart.Days)
				{
					throw new CellsException(ExceptionType.Chart, "If BaseUnitScale is Months, MinorUnitScale of X can not be Days!");
				}
				// baseUnitScale和MinorUnitScale不匹配
				if(axis.BaseUnitScale ==  TimeUnitChart.Years 
					&& (axis.MinorUnitScale == TimeUnitChart.Days  || axis.MinorUnitScale == TimeUnitChart.Months ))
				{
					throw new CellsException(ExceptionType.Chart, "if BaseUnitScale is Years, MinorUnitScale of X can not be Days or Months!");
				}
			}
			if(!axis.IsAutoMajorUnit && !axis.IsAutoMinorUnit)
			{
				// Both intervals are measured by stepping from day 1, so the minor and major units
				// are compared in days even when their scales differ.
				if(AxisHelperChart2007.GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, 1, axis.Chart.IsDate1904) 
					< 
					AxisHelperChart2007.GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, 1, axis.Chart.IsDate1904))
				{
					throw new CellsException(ExceptionType.Chart, "MinorUnit can't be used because the interval for the minor unit must be less than or equal to the interval for the major unit!");
				}
			}
		}
	}
}
