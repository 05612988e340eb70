/*
 * Builds the layout data for 2007-style chart rendering. It generates tick values for logarithmic
 * value axes and estimates how much space their labels need. It rounds scale bounds, flattens
 * multi-level category label trees into per-level lists, and mirrors primary axis and category
 * label settings onto the secondary ones. It also computes normalized tick label rectangles and
 * holds small checks for doughnut legends, stacked-bar category adjustment and gradient fill
 * conversion. Scale values are passed through axis.GetPowerValue before they are formatted as
 * labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;


using Aspose.Cells;

using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Rendering.Shaping;

namespace Aspose.Cells.Rendering
{
	internal partial struct Chart2DHelperChart2007
	{
		/// <summary>
		/// Refills scales with tick values in descending order. Direction 1 steps down from the
		/// maximum, direction 2 steps up from the minimum and then reverses, and any other
		/// direction builds both sides of zero. Each loop can go one step past its bound. When the
		/// user fixed that bound, the overshooting value is replaced by LogMinValue or LogMaxValue.
		/// Example for direction 2 with min 0, max 2.5 and step 1: it adds 0, 1, 2 and 3 (3 &lt;
		/// 3.5), which gives 3, 2, 1, 0 after reversing.
		/// </summary>
		static void GetYScaleForLog(AxisRender2007 axis, int direction, double step, double calculateMinValue, double calculateMaxValue, ArrayList scales, double originalMaxValue, double originalMinValue, bool originalIsAutoMax, bool originalIsAutoMin, bool isPercentChart)
		{
			scales.Clear();
			//OK, Calculate markers positions for the scale, such that it is divided with equal space between adjacent markers
			if (direction == 1)
			{
				double d = calculateMaxValue;
				while (d >= calculateMinValue || UtilDrawing.Reduce2Double(calculateMinValue, d) < step)
				{
					if (!axis.IsAutoMinimum && d < axis.LogMinValue)
					{
						scales.Add(axis.LogMinValue);
					}
					else
					{
						scales.Add(d);
					}
					d -= step;
				}
			}
			else if (direction == 2)
			{
				double d = calculateMinValue;
				while (d <= calculateMaxValue || d < calculateMaxValue + step)
				{
					if (!axis.IsAutoMaximum && d > axis.LogMaxValue)
					{
						scales.Add(axis.LogMaxValue);
					}
					else
					{
						scales.Add(d);
					}
					d += step;
				}
				scales.Reverse();
			}
			else ////Direction could be both ways for log axis too. 
			{
				// Zero is always the first value generated, so it sits between the positive and
				// negative runs.
				double d = 0;

				while (d <= calculateMaxValue || UtilDrawing.Reduce2Double(d, calculateMaxValue) < step)
				{
					if (!axis.IsAutoMaximum && d > axis.LogMaxValue)
					{
						scales.Add(axis.LogMaxValue);
					}
					else
					{
						scales.Add(d);
					}

					d += step;
				}

				// The positives are reversed before the negatives are appended, so the whole list
				// stays descending, for example 2, 1, 0, -1, -2.
				scales.Reverse();

				d = 0 - step;
				while (d >= calculateMinValue || UtilDrawing.Reduce2Double(calculateMinValue, d) < step)
				{
					if (!axis.IsAutoMinimum && d < axis.LogMinValue)
					{
						scales.Add(axis.LogMinValue);
					}
					else
					{
						scales.Add(d);
					}

					d -= step;
				}
			}
		}

		/// <summary>
		/// Rounds away from zero, for example 2.1 becomes 3 and -2.1 becomes -3.
		/// </summary>
		static int ToIntForLog(double val)
		{
			if (val >= 0)
				return (int)Math.Ceiling(val);
			else
				return -(int)Math.Ceiling(-val);
		}

		/// <summary>
		/// Estimates the total extent of all log-axis labels along the axis. It uses widths when
		/// isDisplayAxisSameAsBar is set and heights otherwise. The first and last labels count
		/// half their size minus 1, and interior labels count full size minus 2. Example with
		/// widths 20, 30 and 40: (10-1) + (30-2) + (20-1) = 56. Returns 0 when tick labels are
		/// hidden.
		/// </summary>
		static int GetTickLabelsLengthForLog(AbstractGraphics g, AxisRender2007 axis, bool isDisplayAxisSameAsBar, SeriesRender2007 firstSeries, Rectangle rect)
		{
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.None)
            {
                return 0;
            }
            ChartRender2007 chart = axis.Chart;
            TickLabelsRender2007 tLabels = axis.TickLabelsInternal;
			// Only the first point of the first series supplies the number format and culture
			// flag, and only when the labels are linked to the source.
			ChartPointRender2007 p = firstSeries.PointsInternal.getInternalChartPoint(0);
			string yFormat = p != null ? p.YFormat : null;
			bool yValueIsCulture = p != null && p.YValueIsCulture;
            bool isLinkedSource = false;
			if (tLabels.LinkedSource && p != null)
            {
                isLinkedSource = true;
			}
			int result = 0;
			for (int i = 0; i < axis.Scales.Count; i++)
			{
				double powerValue = axis.GetPowerValue((double)axis.Scales[i]);
                // Percent series show values as fractions with a fixed percent format, so 50 is
                // formatted as 50%.
                if (firstSeries.IsPercentSeries)
                {
                    powerValue = powerValue / 100;
                    yFormat = "0%";
                }

				string s = "";
                if (isLinkedSource)
                {
                    s = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, powerValue, yFormat, yValueIsCulture, chart.IsDate1904);
                }
                else
                {
                    s = AxisHelperChart2007.FormatScale(axis, powerValue);
                }
				// The whole plot rectangle is the layout box, so the size reflects rotation and
				// font but not a per-label slot.
				Size scaleSize = new Size(rect.Width, rect.Height);
				Size szScale = TextHelperChart2007.GetExactTextBorderSize(chart.Graphics, s, tLabels.Rotation, tLabels.Font, scaleSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
				if (isDisplayAxisSameAsBar)
				{
					if (i == 0 || i == axis.Scales.Count - 1)
					{
						result += (szScale.Width / 2);
					}
					else
					{
						result += (szScale.Width );
					}
				}
				else
				{
					if (i == 0 || i == axis.Scales.Count - 1)
					{
						result += (szScale.Height / 2);
					}
					else
					{
						result += (szScale.Height );
					}
				}
				if (i == 0 || i == axis.Scales.Count - 1)
					result -= 1;
				else
					result -= 2;
			}
			return (int)(result + 0.5);
		}

 
		/// <summary>
		/// Rounds toward positive infinity, the same as a ceiling: 2.3 gives 3, 2.0 gives 2 and
		/// -2.5 gives -2.
		/// </summary>
		static double GetMaxScaleForLog(double val)
		{
			bool isPositive = true;
			if (val < 0)
			{
				isPositive = false;
			}
			val=Math.Abs(val);
			double m = Convert.ToInt64(Math.Floor(val));
			if (isPositive)
			{
				if (m != val) m += 1;
				return m;
			}
			else
			{
				return -m;
			}
            
		}

        /// <summary>
        /// Rounds toward negative infinity, the same as a floor: 2.7 gives 2 and -2.5 gives -3. It
        /// pairs with GetMaxScaleForLog to widen a range to whole bounds.
        /// </summary>
        static double GetMinScaleForLog(double val)
        {
			bool isPositive = true;
            if (val < 0)
            {
                isPositive = false;
            }
            val = Math.Abs(val);
            double m = Convert.ToInt64(Math.Floor(val));
            if (isPositive)
            {
                return m;
            }
            else
            {
                if (m != val) m += 1;
                return -m;
            }
        }

		/// <summary>
		/// Returns false when any series is Radar, RadarFilled or RadarWithDataMarkers, even if
		/// other series use the secondary axis. Otherwise it returns true as soon as one series is
		/// plotted on the secondary axis.
		/// </summary>
		static bool IsHasSecondSeries(ChartRender2007 c)
		{
            for (int i = 0; i < c.NSeries.Count; i++)
            {
                SeriesRender s = c.NSeries[i];
                if (!(s.Type != ChartTypeChart.Radar && s.Type != ChartTypeChart.RadarFilled) || s.Type == ChartTypeChart.RadarWithDataMarkers)
                {
                    return false;
                }
            }

			for (int i = 0; i < c.NSeries.Count; i++)
			{
				SeriesRender s = (SeriesRender)c.NSeries[i];
				if (s.PlotOnSecondAxis == true)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Copies scale settings from the primary axis to the secondary axis, but only while the
		/// secondary axis is hidden, so a visible secondary axis keeps its own settings. Explicit
		/// values are copied only where the primary axis is not automatic, so x2 keeps its previous
		/// value for any automatic setting.
		/// </summary>
		static void SetX2SameAsX1(AxisRender x2, AxisRender x1)
		{
            if (x2.IsVisible) return;
            
			x2.AxisBetweenCategories = x1.AxisBetweenCategories;
			x2.CategoryType = x1.CategoryType;
			x2.IsAutoBaseUnitScale = x1.IsAutoBaseUnitScale;
			if (!x1.IsAutoBaseUnitScale)
			{
				x2.BaseUnitScale = x1.BaseUnitScale;
			}

			x2.MajorUnitScale = x1.MajorUnitScale;
			x2.MinorUnitScale = x1.MinorUnitScale;
			x2.IsAutoMajorUnit = x1.IsAutoMajorUnit;

			if (!x1.IsAutoMajorUnit)
			{
				x2.MajorUnit = x1.MajorUnit;
			}

			x2.IsAutoMinorUnit = x1.IsAutoMinorUnit;

			if (!x1.IsAutoMinorUnit)
			{
				x2.MinorUnit = x1.MinorUnit;
			}

			x2.IsAutoMaximum = x1.IsAutoMaximum;

			if (!x1.IsAutoMaximum)
			{
				x2.MaxValue = x1.MaxValue;
			}

			x2.IsAutoMinimum = x1.IsAutoMinimum;

			if (!x1.IsAutoMinimum)
			{
				x2.MinValue = x1.MinValue;
			}
		}

		/// <summary>
		/// Saves copies of the current secondary category labels into OriginalCategory2Labels. It
		/// then replaces the secondary labels with copies of the primary ones. The save must happen
		/// before the Clear, or the original secondary labels would be lost.
		/// </summary>
		static void SetLabel2SameAsLabel1(ChartRender2007 c)
		{
			for (int i = 0; i < ((NSeriesRender2007)c.NSeriesInternal).Category2LabelsInternal.Count; i++)
			{
				CategoryLabelRender label1 = ((NSeriesRender2007)c.NSeriesInternal).Category2LabelsInternal[i] as CategoryLabelRender;
				CategoryLabelRender label2 = new CategoryLabelRender2007(null, label1.LabelValue);
				label2.IsCulture = label1.IsCulture;
				label2.IsDate = label1.IsDate;
				label2.IsNull = label1.IsNull;
				label2.SourceFormat = label1.SourceFormat;

				((NSeriesRender2007)c.NSeriesInternal).OriginalCategory2Labels.Add(label2);
			}

			((NSeriesRender2007)c.NSeriesInternal).Category2LabelsInternal.Clear();

			for (int i = 0; i < ((NSeriesRender2007)c.NSeriesInternal).CategoryLabelsInternal.Count; i++)
			{
				CategoryLabelRender label1 = ((NSeriesRender2007)c.NSeriesInternal).CategoryLabelsInternal[i] as CategoryLabelRender;
				CategoryLabelRender label2 = new CategoryLabelRender2007(null, label1.LabelValue);
				label2.IsCulture = label1.IsCulture;
				label2.IsDate = label1.IsDate;
				label2.IsNull = label1.IsNull;
				label2.SourceFormat = label1.SourceFormat;
				((NSeriesRender2007)c.NSeriesInternal).Category2LabelsInternal.Add(label2);
			}
		}

		/// <summary>
		/// Returns one list per level above the leaf level, with index 0 as the top level and each
		/// list in tree order. Returns null when the labels have one level or none.
		/// </summary>
		internal static ArrayList[] GetParentCategoryLabelList(List<CategoryLabelRender> categoryLabels)
		{
			ArrayList[] lists = null;
			int depth = GetLevel(categoryLabels);
			if (depth > 1)
			{
				lists = new ArrayList[depth - 1];
				for (int i = 0; i < depth - 1; i++)
				{
					lists[i] = new ArrayList();
					GetLevelCategoryLabel(categoryLabels, i, 0, lists[i]);
				}
			}
			return lists;
		}

		/// <summary>
		/// Returns the leaf level, the deepest one. An empty input gives an empty list, because a
		/// target level of -1 never matches during the recursion.
		/// </summary>
		internal static ArrayList GetFirstLevelCategoryLabelList(List<CategoryLabelRender> categoryLabels)
		{
			ArrayList list = null;
			list = new ArrayList();
			int depth = GetLevel(categoryLabels);
			GetLevelCategoryLabel(categoryLabels, depth - 1, 0, list);
			return list;
		}

		/// <summary>
		/// Measures depth only along the chain of first children, so it relies on every branch of
		/// the tree having the same depth.
		/// </summary>
		static int GetLevel(List<CategoryLabelRender> categoryLabels)
		{
			if (categoryLabels.Count == 0)
			{
				return 0;
			}
			CategoryLabelRender c = categoryLabels[0];
			int depth = 1;
			while (c.Children.Count > 0)
			{
				c = (CategoryLabelRender)c.Children[0];
				depth++;
			}
			return depth;
		}

		/// <summary>
		/// Walks the tree depth first and appends every label found at targetLevel, in
		/// left-to-right order. Call it with seekLevel 0 on the top-level labels.
		/// </summary>
		static void GetLevelCategoryLabel(List<CategoryLabelRender> categoryLabels, int targetLevel, int seekLevel, ArrayList list)
		{
			if (targetLevel == seekLevel)
			{
				for (int i = 0; i < categoryLabels.Count; i++)
				{
					CategoryLabelRender c = categoryLabels[i] as CategoryLabelRender;
					list.Add(c);
				}
			}
			else
			{
				for (int i = 0; i < categoryLabels.Count; i++)
				{
					CategoryLabelRender c = categoryLabels[i] as CategoryLabelRender;
					GetLevelCategoryLabel(c.Children, targetLevel, seekLevel + 1, list);
				}
			}
		}

		/// <summary>
		/// Stores each tick label's rectangle as fractions of the chart width and height. If the
		/// category axis has no sizes or scales, the method returns before the value axis is
		/// processed.
		/// </summary>
		static void SetTickLabelsItemsInfo(ChartRender2007 chart)
		{
			if(chart.CategoryAxisInternal == null || chart.CategoryAxisInternal.ScaleSizes == null)
			{
				return ;
			}
			if(chart.CategoryAxisInternal.Scales == null || chart.CategoryAxisInternal.Scales.Count <= 0)
			{
				return;
			}
			
			
			 AxisRender axis = chart.CategoryAxis;
			
				int scalesCount = axis.Scales.Count;
				Size[] scaleSizes = chart.CategoryAxisInternal.ScaleSizes;
				Rectangle plotAreaRect = chart.PlotArea.ActualRect;

				axis.TickLabels.tickLabelItems = new Aspose.Cells.Charts.TickLabelItem[scalesCount];

				int startX = plotAreaRect.Left;
				int startY= plotAreaRect.Bottom;
				// The plot width is split into equal slots and each label is centered in its slot.
				// Example: left 100, width 400 and 4 scales give a slot of 100, so a label 60 wide
				// at index 1 starts at 100 + 100 + 20 = 220 pixels.
				double posX = (double)plotAreaRect.Width / scalesCount;
				// The label offset is rounded to whole pixels and applied below the plot bottom.
				int adjust = (int)(chart.CategoryAxisInternal.TickLabelsInternal.LabelsInstance + 0.5);

				for(int i=0;i<scalesCount;i++)
				{
					axis.TickLabels.tickLabelItems[i] = new Aspose.Cells.Charts.TickLabelItem();
					axis.TickLabels.tickLabelItems[i].m_x = (double)(startX + posX * i + (double)(posX - scaleSizes[i].Width) / 2) / chart.Width;
					axis.TickLabels.tickLabelItems[i].m_y = (double)(startY + adjust) / chart.Height;
					axis.TickLabels.tickLabelItems[i].m_width = (double)scaleSizes[i].Width  / chart.Width;
					axis.TickLabels.tickLabelItems[i].m_height = (double)scaleSizes[i].Height  / chart.Height;
				}
            

            if (chart.ValueAxisInternal == null || chart.ValueAxisInternal.ScaleSizes == null)
            {
                return;
            }
			if(chart.ValueAxisInternal.Scales == null || chart.ValueAxisInternal.Scales.Count <= 0)
			{
				return;
			}
			
                AxisRender vAxis = chart.ValueAxis;
				int scaleCount = chart.ValueAxisInternal.ScaleSizes.Length;
				Size[] sizes = chart.ValueAxisInternal.ScaleSizes;

				vAxis.TickLabels.tickLabelItems = new Aspose.Cells.Charts.TickLabelItem[scaleCount];

				startX = plotAreaRect.Left;
				startY = plotAreaRect.Top;

				// The value labels are spaced over count - 1 intervals, so the first and last
				// labels line up with the top and bottom of the plot.
				double posY = (double)plotAreaRect.Height / (scaleCount - 1);

				adjust = (int)(chart.ValueAxisInternal.TickLabelsInternal.LabelsInstance + 0.5);
				for (int i = 0; i < scaleCount ; i++)
				{
					vAxis.TickLabels.tickLabelItems[i] = new Aspose.Cells.Charts.TickLabelItem();
					vAxis.TickLabels.tickLabelItems[i].m_y = (double)(startY + posY * i - (double)(posY - sizes[i].Height) / 2) / chart.Height;
					// Labels are right-aligned against the plot's left edge, shifted further left
					// by the major tick length and the label offset.
					vAxis.TickLabels.tickLabelItems[i].m_x = (double)( startX - vAxis.MajorTickLength - adjust - sizes[i].Width)  / chart.Width;
					vAxis.TickLabels.tickLabelItems[i].m_width = (double)sizes[i].Width / chart.Width;
					vAxis.TickLabels.tickLabelItems[i].m_height = (double)sizes[i].Height  / chart.Height;
				}
			
		}

		/// <summary>
		/// Applies only when the first primary series is a doughnut with more than one primary
		/// series, or when the chart mixes pie and doughnut. In that case it returns true if colors
		/// are not varied by point, or if this series has fewer points than the chart has series.
		/// </summary>
		static bool CheckDoughnutChartLegendShow(SeriesRender2007 firstPrimarySeries, SeriesRender2007 aSeries, SeriesCollectionRender2007 primarySeries, ChartRender2007 chart)
		{
			bool isdoughnutS = false;
			if ((firstPrimarySeries.ResembleType == ChartTypeChart.Doughnut && primarySeries.Count > 1) || HasPieAndDoughnut(chart))
			{
				if (firstPrimarySeries.IsColorVaried == false)
				{
					isdoughnutS = true;
				}
				else
				{
					if (aSeries.PointsInternal.Count < chart.NSeriesInternal.Count)
					{
						isdoughnutS = true;
					}
				}
			}
			return isdoughnutS;
		}

		/// <summary>
		/// Returns false only for a two-series stacked bar whose plot area is not fully automatic,
		/// where every point's Y value is zero and the first point's Y value is numeric. Any
		/// non-zero Y value returns true at once.
		/// </summary>
		internal static bool GetCategoryAdjustFlag(ChartTypeChart _type, ChartRender2007 _chart)
		{
			bool hasCategoryXVal = true;
			if(_type == ChartTypeChart.BarStacked && _chart.NSeries.Count == 2)
			{
				if(!_chart.PlotArea.IsXAuto || !_chart.PlotArea.IsYAuto)
				{
					for (int i = 0; i < _chart.NSeries.Count; i++)
					{
						for(int j=0; j < _chart.NSeries[i].Points.Count; j++)
						{
							if (_chart.NSeries[i].Points[j].YValue!= 0) 
							{
								return true;
							}
						}
					}
					if(_chart.NSeries[0].Points[0].YValueType == CellValueTypeChart.IsNumeric)
					{
						hasCategoryXVal = false;
					}
				}
				
			}
			return hasCategoryXVal;
		}

		/// <summary>
		/// Copies the angle, fill type and direction, then converts each stop to a resolved display
		/// color at its position.
		/// </summary>
		internal static void ToGradientFill(ChartRender2007 chart, Aspose.Cells.Drawing.GradientFill source, IGradientFillChart dest)
		{
			dest.Angle = source.Angle;
			dest.FillType = ChartsEnumsConverterChart.ToGradientFillType(source.FillType);
			dest.DirectionType = ChartsEnumsConverterChart.ToGradientDirectionType(source.DirectionType);

			for (int i = 0; i < source.GradientStops.Count; i++)
			{
				Aspose.Cells.Drawing.GradientStop s = source.GradientStops[i];
				Color c = s.InternalColor.GetDisplayColor(chart.SourceChart.Worksheet.Workbook, chart.SourceChart);
				// Stop alpha is a percentage mapped to 0 to 255 with integer division, so 50
				// becomes 127.
				c = System.Drawing.Color.FromArgb(s.Alpha * 255 / 100, c);
				dest.GradientStops.Add(c, (float)s.Position);
				if (s.InternalColor != null && s.InternalColor.ColorIsPhClr)
				{
					// Indexing by i assumes dest held no stops before this call. Theme placeholder
					// colors keep their source color object so they can be resolved again later.
					dest.GradientStops[i].ColorInternalColor = s.InternalColor;
				}
			}
		}
	}
}
