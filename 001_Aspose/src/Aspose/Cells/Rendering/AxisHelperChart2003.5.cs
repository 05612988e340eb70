/*
 * Lays out and draws chart axis tick labels for the 2003-style renderer. For a value axis, only
 * the first and last scale values are formatted and measured, and half of their text extent is
 * stored on the axis as overflow past the plot area. For category axes, each level is sized from
 * its widest formatted label. Multi-level categories are drawn one level at a time, and each
 * parent spans its leaf count times the unit width. Time-scale axes turn serial day numbers into
 * DateTime through UtilDrawing, then step or snap them by day, month or year. Rotated text is
 * drawn by saving the graphics state, translating to the label anchor, rotating by the negated
 * angle and restoring, so no transform is left on the caller's graphics.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Charts;
using System.Drawing;
using Aspose.Cells.Rendering.General;

namespace Aspose.Cells.Rendering
{
 
    /// <summary>
    /// Has only static members and no fields, so all state it reads or changes lives on the axis,
    /// chart and graphics objects passed in.
    /// </summary>
    internal struct AxisHelperChart2003
    {

        /// <summary>
        /// Finds the smallest spacing between non-empty custom category labels, counting empty
        /// labels between them as gap slots. For example, with labels "A","","","","B": "A" at
        /// index 0 sets the leading gap to 100, the three empties make the trailing gap 3, and at
        /// "B" the gap becomes min(100, 3/2) = 1.5, giving 1.5+1+1.5 = 4. Only the minimum over all
        /// pairs is kept. Any pair that gives 1 or less returns 1 at once.
        /// </summary>
        private static int GetMaxTickLabelCount(AxisRender2003 axis)
        {
            ChartRender2003 chart = axis.Chart;
            System.Collections.ArrayList renders;
            System.Collections.ArrayList[] Categories;
            bool hasCustomCategoyLabels = false;

            // The X axis reads the primary category lists; every other axis type reads the
            // secondary lists.
            if (axis.AxisType == AxisTypeChart.X)
            {
                renders = chart.NSeriesInternal.CategoryLabelsInternal;
                Categories = chart.NSeriesInternal.Categories;
                hasCustomCategoyLabels = chart.NSeriesInternal.HasCustomCategoryLabels;
            }
            else
            {
                renders = chart.NSeriesInternal.Category2LabelsInternal;
                Categories = chart.NSeriesInternal.Categories2;
                hasCustomCategoyLabels = chart.NSeriesInternal.HasCustomCategory2Labels;
            }

            //如果类别轴不是自定义的，返回1
            if (!hasCustomCategoyLabels)
                return 1;
            //如果类别轴的节点之后小于2个则返回
            if (renders.Count == 1)
                return 1;

            // maxValue starts at Int32.MaxValue as a "nothing found yet" marker, checked again
            // after the loop.
            int retValue = 1;
            int maxValue = Int32.MaxValue;
            float PreSideCount = 0;
            float NextSideCount = 0;
            bool IsPreSide = true;
            //第一次循环，是否有最大刻度值
            for (int i = 0; i < renders.Count; i++)
            {
                CategoryLabelRender2003 render = (CategoryLabelRender2003)renders[i];
                // Null or empty labels are counted into whichever gap is currently open, before or
                // after the last non-empty label.
                if (render.LabelValue == null || render.LabelValue.Equals(""))
                {
                    if (IsPreSide)
                        PreSideCount++;
                    else
                        NextSideCount++;
                    continue;

                }

                if (IsPreSide)
                {
                    // A non-empty label at index 0 has no leading gap, so 100 is used as a cap
                    // large enough that the halved trailing gap decides the minimum.
                    if (i == 0)
                        PreSideCount = 100;
                    if (PreSideCount > 0)
                        IsPreSide = false;
                    else
                        return 1;
                }
                else
                {
                    if (i == renders.Count)
                        NextSideCount = 100;
                    // The trailing gap is halved and capped by the previous gap. The result then
                    // becomes the leading gap for the next pair, and further empties keep adding
                    // to it.
                    NextSideCount = PreSideCount < NextSideCount / 2 ? PreSideCount : NextSideCount / 2;
                    PreSideCount = NextSideCount;
                    retValue = UtilDrawing.ToGeneralInt(PreSideCount + 1 + NextSideCount);
                    if (retValue <= 1)
                        return 1;
                    if (retValue < maxValue)
                        maxValue = retValue;
                }
            }
            // No second non-empty label was reached, so no spacing was measured.
            if (maxValue == Int32.MaxValue)
                return 1;
            return maxValue;

        }

        /// <summary>
        /// 刻度线的标签转出去是否影响图表显示,以此判定图表类型是否显示刻度线的标签值
        /// </summary>
        /// <param name="axis">坐标轴</param>
        /// <param name="firstSeries">  系列</param>
        internal static bool IsMaxLabelEffect(AxisRender2003 axis, SeriesRender2003 firstSeries)
        {
            // Hidden axes and axes whose tick labels are turned off never count, whatever the
            // chart type.
            if (!axis.IsVisible || axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return false;
            //第一种情况为坐标轴为值坐标轴
            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
                return true;

            //第二种情况为散点图或泡泡图
            if (firstSeries.ResembleType == ChartTypeChart.Scatter || firstSeries.ResembleType == ChartTypeChart.Bubble)
                return true;
            //第三种情况：坐标轴是分类轴且刻度线无角度Rotation为0,不是雷达图，不是面积雷达图    
            if (!axis.AxisBetweenCategories && axis.TickLabelsInternal.Rotation == 0
                    && firstSeries.ResembleType != ChartTypeChart.Radar
                    && firstSeries.ResembleType != ChartTypeChart.RadarFilled)
                return true;
            return false;
        }
        /// <summary>
        /// 坐标轴的角度rotation为90，为竖向reverse影响第一个或最后一个分类轴
        /// </summary>
        internal static bool IsFirstOrLastEffect(AxisRender2003 axis, SeriesRender2003 firstSeries)
        {
            // This returns false whenever IsMaxLabelEffect is true, so for a given axis and series
            // at most one of the two tests holds.
            if (!axis.IsVisible || axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return false;
            if (IsMaxLabelEffect(axis, firstSeries))
                return false;
            // True only for X or X2 category axes with AxisBetweenCategories set, a non-radar
            // first series, and a slanted label rotation (neither 0 nor ±90).
            if ((axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                    && axis.AxisBetweenCategories
                    && firstSeries.ResembleType != ChartTypeChart.Radar
                    && firstSeries.ResembleType != ChartTypeChart.RadarFilled
                && Math.Abs(axis.TickLabelsInternal.Rotation) != 90
                && axis.TickLabelsInternal.Rotation != 0)
                return true;
            return false;
        }
        /// <summary>
        /// 得到分类轴列表中标签的最大的大小
        /// </summary>
        /// <param name="categoryList">轴上的分类标签列表</param>
        private static Size GetMaxCategoryListSize(AbstractGraphics g, System.Collections.IList categoryList, int rotation, TickLabelsRender2003 tickLabels, SizeF layoutArea)
        {
            // Returns the largest width and the largest height separately, so the two may come
            // from different labels. An empty list gives Size(0, 0).
            ChartRender2003 chart = tickLabels.Axis.Chart;
            //避免显示区域过小
            layoutArea.Width += 4;

            // The same rotation, font and layout area are used for every label, so the results
            // compare directly.
            int retWWidth = 0; int retHeight = 0;
            for (int i = 0; i < categoryList.Count; i++)
            {
                CategoryLabelRender2003 renderLabel = (CategoryLabelRender2003)categoryList[i];

                // Labels are measured in their displayed form, formatted with their own source
                // format, culture flag and the chart's 1904 date setting.
                string textValue = DataLabelsHelperChart2003.FormatScale(
                    tickLabels.Axis.Chart.FormatRelInfo, renderLabel.LabelValue, 
                    renderLabel.SourceFormat, renderLabel.IsCulture, chart.IsDate1904);


                Size textSize = TextHelperChart2003.GetTextBorderSize(g, textValue, rotation, tickLabels.Font,
                    layoutArea, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                if (textSize.Width > retWWidth)
                    retWWidth = textSize.Width;
                if (textSize.Height > retHeight)
                    retHeight = textSize.Height;
            }

            return new Size(retWWidth, retHeight);

        }
        /// <summary>
        /// Works out how far the first and last value-axis labels stick out beyond the axis ends
        /// and stores these pixel amounts on the axis. Intermediate scale values are skipped
        /// because they cannot reach past the ends. Returns early without touching the stored
        /// values when tick labels are off.
        /// </summary>
        internal static void SetValueAxisLabelOutOfRange(AbstractGraphics g, AxisRender2003 axis, SeriesRender2003 firstSeries, bool isDisplayAxisSameAsBar)
        {
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return;
            ChartRender2003 chart = axis.Chart;
            // 从第一个系列的第一个点得到值格式化字符串
            ChartPointRender2003 firstPoint = firstSeries.PointsInternal.getInternalChartPoint(0);
            ChartTypeChart type = firstSeries.ResembleType;
            TickLabelsRender2003 labels = axis.TickLabelsInternal;

            // With no first point, the format is empty and culture formatting is assumed.
            string format = (firstPoint != null) ? firstPoint.YFormat : "";
            bool isCulture = (firstPoint != null) ? firstPoint.YValueIsCulture : true;
            // 对于分类轴，可能有自带的文本格式
            bool isLinkedSource = false;
            // The point's format is used only when the labels are linked and a point exists.
            // Otherwise the axis's own tick label format is used, through FormatScale.
            if (labels.LinkedSource && firstPoint != null)
            {
                isLinkedSource = true;
            }


            int preWidth = 0;
            int nextWidth = 0;
            for (int i = 0; i < axis.Scales.Count; i++)
            {
                // Only index 0 and the last index are measured. With a single scale value, both
                // branches below run for it.
                if (i != 0 && i != ((int)axis.Scales.Count - 1))
                    continue;

                string text = "";
                // Scale values are stored in display units, so they are scaled back up before
                // formatting. For example, a scale of 5 with a display unit log of 3 formats 5000.
                double val = (double)axis.Scales[i]
                    * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());

                //得到格式化后显示的文本
                if (isLinkedSource)
                {
                    // On a percent axis the linked number format is replaced by "0%".
                    if (axis.IsPercent)
                        format = "0%";

                    text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, 
                        val, format, isCulture, chart.IsDate1904);
                }
                else
                {
                    text = FormatScale(axis, val);
                }

                //计算测出的显示文本的大小
                Size textSize = TextHelperChart2003.GetTextBorderSize(
                    axis.Chart.Graphics, text, labels.Rotation, labels.Font,
                    new SizeF(axis.Chart.PlotAreaInternal.DefaultRect.Width, axis.Chart.PlotAreaInternal.DefaultRect.Height),
                    TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                //判断第一个和最后一个，有些类型前后都有超出情况
                if (i == 0)
                {
                    // In the bar-like layout the first scale's overflow goes to the right/top side
                    // and the last scale's to the left/bottom. The other layout maps them the
                    // other way round.
                    if (isDisplayAxisSameAsBar)
                        nextWidth = textSize.Width / 2;
                    else
                        preWidth = textSize.Height / 2;
                }
                if (i == ((int)axis.Scales.Count - 1))
                {
                    if (isDisplayAxisSameAsBar)
                        preWidth = textSize.Width / 2;
                    else
                        nextWidth = textSize.Height / 2;
                }
            }
            // Reversed plot order puts the first scale at the opposite end, so the two overflows
            // trade places. For example, pre 7 and next 8 become pre 8 and next 7.
            if (axis.IsPlotOrderReversed)
            {
                int temp = preWidth;
                preWidth = nextWidth;
                nextWidth = temp;
            }
            axis.TickMarkLabelOutOfRangeLeftOrBottom = preWidth;
            axis.TickMarkLabelOutOfRangeRightOrTop = nextWidth;
        }

        #region 从Excel中copy来的，没改变

        /// <summary>
        /// 以1900年为起始点，加days天
        /// </summary>
        internal static System.DateTime DaysToDateTime(double val, bool date1904)
        {
            // Converts a serial day number to a DateTime, honouring the 1904 date base when
            // date1904 is true.
            return UtilDrawing.GetDateTimeFromDouble(val, date1904);
        }
        /// <summary>
        /// 以1900年为起始点，相隔dateTime天
        /// </summary>
        internal static int DateTimeToDays(System.DateTime dateTime, bool date1904)
        {
            // The cast truncates any fractional time of day, so the result is the whole serial
            // day.
            return (int)UtilDrawing.GetDoubleFromDateTime(dateTime, date1904);
        }

        /// <summary>
        /// Formats one axis scale value into label text. Time-scale X/X2 axes are treated as dates;
        /// every other axis uses the generic scale formatter with the tick label format and culture
        /// flag.
        /// </summary>
        internal static string FormatScale(AxisRender2003 axis, object scale)
        {
            string format = axis.TickLabelsInternal.Format;
            bool isCulture = axis.TickLabelsInternal.IsCulture;
   
            bool date1904 = axis.Chart.IsDate1904;
            string source = "";

            ChartRender2003 chart = axis.Chart;
            //时间轴处理
            if (
                (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                && axis.CategoryType == CategoryTypeChart.TimeScale)
            {

                // On a time-scale axis the scale must print as an integer, because int.Parse
                // throws on text such as "5.5".
                System.DateTime dateTime = AxisHelperChart2003.DaysToDateTime(int.Parse(scale.ToString()), axis.Chart.IsDate1904);


                //如果格式字符串为空则使用用baseUnitScale获得其格式字符串（原来excel的做法是get代表月、日和年的符号）

                // Initial check to see if we have a User Defined Format in cell.
                if (format != "")
                {
                    // There're bogus formats like "General;General" in xlsx, whose parsing will take long times.
                    try
                    {
                        // The converted string is thrown away. This call only checks whether the
                        // format can be applied to a date, and on any exception the format falls
                        // back to one chosen by base unit.
                        CellStringConverterChart.GetConvertedString(axis.Chart.FormatRelInfo, dateTime, format, chart.IsDate1904);
                    }
                    catch
                    {
                        if (axis.BaseUnitScale == TimeUnitChart.Days)
                        {
                            format = "M/d/yyyy";
                        }
                        else if (axis.BaseUnitScale == TimeUnitChart.Months)
                        {
                            format = "MMM-yy";
                        }
                        else
                        {
                            format = "yyyy";
                        }
                    }
                }
                else
                {
                    // An empty format uses the same defaults as a failing one: days give M/d/yyyy,
                    // months give MMM-yy, and years give yyyy.
                    if (axis.BaseUnitScale == TimeUnitChart.Days)
                    {
                        format = "M/d/yyyy";
                    }
                    else if (axis.BaseUnitScale == TimeUnitChart.Months)
                    {
                        format = "MMM-yy";
                    }
                    else
                    {
                        format = "yyyy";
                    }
                }

                //得到计算出时间的字符串，并经过了本地化处理
                //格式化以前看看是不是日期时，因为Excel对时间的处理有几种bug，这个情况算是一种
                //例如格式化1900-2-28会变成 1900-2-29
                if (Convert.ToInt32(scale) == (int)60)
                {
                    // Serial 60 is formatted from the raw scale value through the overload without
                    // the 1904 flag. The "28" to "29" replacement happens only when the format has
                    // a day component.
                    source = CellStringConverterChart.GetConvertedString(axis.Chart.FormatRelInfo, scale, format);
                    if (format.IndexOf('d') >= 0 && source.IndexOf("28") >= 0)
                    {
                        source = source.Replace("28", "29");
                    }
                }
                else
                {
                    source = CellStringConverterChart.GetConvertedString(axis.Chart.FormatRelInfo, dateTime, format, date1904);

                }
            }
            //非时间轴处理
            else
            {
                // Non-time axes, including all value axes, take the generic path.
                source = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scale, format, isCulture, chart.IsDate1904);
            }

            return source;
        }

        /// <summary>
        /// Counts whole base units between two serial days, ignoring smaller parts. In months, Jan
        /// 31 to Feb 1 counts as 1. In years, Dec 31 2000 to Jan 1 2001 counts as 1.
        /// </summary>
        internal static int GetCountOfbaseUnit(TimeUnitChart baseUnitScale, int maxValue, int minValue, bool date1904)
        {
            int unit;
            System.DateTime maxDate = DaysToDateTime(maxValue, date1904);
            System.DateTime minDate = DaysToDateTime(minValue, date1904);
            if (baseUnitScale == TimeUnitChart.Days)
                unit = maxValue - minValue;
            else if (baseUnitScale == TimeUnitChart.Months)
                unit = (maxDate.Year - minDate.Year) * 12 + maxDate.Month - minDate.Month;
            else
                unit = maxDate.Year - minDate.Year;
            return unit;
        }
        /// <summary>
        /// Like GetCountOfbaseUnit, but a leftover partial unit is rounded up. In months, Jan 10 to
        /// Mar 15 gives 2 plus 1 = 3, while Jan 15 to Mar 10 stays 2 because the day difference is
        /// not positive. In days the plain difference is returned.
        /// </summary>
        internal static int GetCellingCountOfbaseUnit(TimeUnitChart baseUnitScale, int maxValue, int minValue, bool date1904)
        {
            int unit;
            System.DateTime maxDate = DaysToDateTime(maxValue, date1904);
            System.DateTime minDate = DaysToDateTime(minValue, date1904);
            if (baseUnitScale == TimeUnitChart.Days)
                unit = maxValue - minValue;
            else if (baseUnitScale == TimeUnitChart.Months)
            {
                unit = (maxDate.Year - minDate.Year) * 12 + maxDate.Month - minDate.Month;
                // Only a later day of month in the max date adds a month. Equal days mean the span
                // is exactly whole months.
                if (maxDate.Day - minDate.Day > 0)
                    unit++;
            }
            else
            {
                unit = maxDate.Year - minDate.Year;
                // A year is added when the month and day of the max date fall later in the year
                // than those of the min date.
                if (maxDate.Month > minDate.Month || (maxDate.Month == minDate.Month && maxDate.Day > minDate.Day))
                    unit++;
            }
            return unit;
        }
        /// <summary>
        /// 在start上加step个stepScale
        /// </summary>
        internal static int GetNextScale(TimeUnitChart baseUnitScale, TimeUnitChart stepScale, int step, int start, bool date1904)
        {
            // Step units finer than the base unit are not honoured. Under a Months base, any step
            // unit other than Months adds years, and under a Years base every step adds years.
            // DateTime.AddMonths clamps to month end, so Jan 31 plus one month lands on the last
            // day of February.
            System.DateTime retDate = DaysToDateTime(start, date1904);
            if (baseUnitScale == TimeUnitChart.Days)
            {
                if (stepScale == TimeUnitChart.Days)
                    retDate = retDate.AddDays(step);
                else if (stepScale == TimeUnitChart.Months)
                    retDate = retDate.AddMonths(step);
                else
                    retDate = retDate.AddYears(step);
            }
            else if (baseUnitScale == TimeUnitChart.Months)
            {
                if (stepScale == TimeUnitChart.Months)
                    retDate = retDate.AddMonths(step);
                else
                    retDate = retDate.AddYears(step);
            }
            else
            {
                retDate = retDate.AddYears(step);
            }

            return DateTimeToDays(retDate, date1904);
        }

        /// <summary>
        /// 以baseUnit的单位格式化voal
        /// </summary>
        internal static int FormatDateTime(TimeUnitChart baseUnitScale, int val, bool date1904)
        {
            // Snaps a serial day to the start of its base unit. In days the value is returned
            // unchanged.
            if (baseUnitScale == TimeUnitChart.Days)
                return val;//返回原来的
            System.DateTime dateTime = DaysToDateTime(val, date1904);
            if (baseUnitScale == TimeUnitChart.Months)
            {
                // For a Months base, a serial day falling on Mar 17 becomes the serial day of Mar
                // 1 of the same year.
                System.DateTime retDateTime = new System.DateTime(dateTime.Year, dateTime.Month, 1);
                return DateTimeToDays(retDateTime, date1904);
            }
            else
            {
                // For a Years base, the date snaps to Jan 1 of its year.
                System.DateTime retDateTime = new System.DateTime(dateTime.Year, 1, 1);
                return DateTimeToDays(retDateTime, date1904);
            }

        }
        #endregion
        /// <summary>
        /// 取得包括自己和子节点的数量
        /// </summary>
        internal static int GetCategoryChildrenCount(CategoryLabelRender2003 categoryLabel)
        {
            // Returns the number of leaf labels under this label, counting a leaf as 1. For a
            // parent whose children are one leaf and one node with two leaves, the result is 1 + 2
            // = 3. Parent widths on the axis are this count times the unit width.
            int ret = 0;
            // A null or empty child list both mark a leaf.
            if (categoryLabel.Children == null || categoryLabel.Children.Count == 0)
                return 1;
            for (int i = 0; i < categoryLabel.Children.Count; i++)
            {
                CategoryLabelRender2003 childLabel = (CategoryLabelRender2003)(object)categoryLabel.Children[i];
                ret += GetCategoryChildrenCount(childLabel);

            }
            return ret;
        }
        /// <summary>
        /// 得到子节点的层数，没有children返回0
        /// </summary>
        private static int GetCategoryDeep(CategoryLabelRender2003 categoryLabel)
        {
            // Counts levels by following only the first child at each level, so the result matches
            // every branch only when all branches have the same depth.
            int ret = 0;
            while (categoryLabel.Children != null)
            {
                ret++;
                categoryLabel = (CategoryLabelRender2003)(object)categoryLabel.Children[0];

            }
            return ret;
        }
        /// <summary>
        /// 渲染父类Label
        /// </summary>
        private static void RenderParentCategoryLabel(AbstractGraphics g, System.Collections.ArrayList[] categories,
            float labelX, float labelY, float xLabelOffset,
            bool isPlus, AxisRender2003 axis, double unitWidth, TickLabelsRender2003 tickLabels,
             TextAlignmentTypeChart vAlign, float lineStartY, System.Drawing.Rectangle plotAreaRect, bool isDisplayAxisSameAsBar)
        {
            // Draws each parent category level as a row of labels, one row per entry of
            // categories. Rows are stacked away from labelY by the tallest label plus
            // xLabelOffset. Labels are always measured and drawn unrotated.
            int rotation = 0;//目前父类刻度线控制的是普通方式
            float thisLabelY = labelY;
            ChartRender2003 chart = axis.Chart;

            for (int i = 0; i < categories.Length; i++)
            {
                System.Collections.IList categoryList = categories[i];

                //轴方向定义长宽的最大值
                SizeF layoutArea = new SizeF(0, 0);
                // Each label's measuring area is the plot area split across the labels of this
                // level along the axis, with half the plot area across it. The orientation depends
                // on whether the axis runs vertically as in a bar chart.
                if (isDisplayAxisSameAsBar)
                {
                    layoutArea.Height = (float)plotAreaRect.Height / (float)categoryList.Count;
                    layoutArea.Width = (float)plotAreaRect.Width / 2.0f;
                }
                else
                {
                    layoutArea.Width = (float)plotAreaRect.Width / (float)categoryList.Count;
                    layoutArea.Height = (float)plotAreaRect.Height / 2.0f;
                }


                // Every label in the row is given the row's largest size, so the whole row shares
                // one height.
                Size size = GetMaxCategoryListSize(g, categoryList, rotation, tickLabels, layoutArea);
                float unitX = labelX;
                for (int j = 0; j < categoryList.Count; j++)
                {
                    CategoryLabelRender2003 categoryLabel = (CategoryLabelRender2003)categoryList[j];
                    string labelValue = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, categoryLabel.LabelValue,
                        categoryLabel.SourceFormat, categoryLabel.IsCulture,chart.IsDate1904);

                    int childCount = GetCategoryChildrenCount(categoryLabel);
                    // A label spans all its leaf positions. For example, 3 leaves at a unit width
                    // of 20 give 60.
                    float tickLabelWidth = (float)(childCount * unitWidth);


                    float tickLabelX;
                    // The label is centred on its span. With unitX 100, span 60 and label width
                    // 30, it starts at 100+30-15 = 115. In reversed order the span runs leftward,
                    // so it starts at 100-30-15 = 55, centred on 70.
                    if (axis.IsPlotOrderReversed == false)
                        tickLabelX = unitX + tickLabelWidth / 2 - size.Width / (float)2.0;
                    else
                        tickLabelX = unitX - tickLabelWidth / 2 - size.Width / (float)2.0;

                    // isPlus stacks rows downward from labelY. Otherwise a row sits above the
                    // current y, so its top is moved up by its height.
                    float tickLabelY = isPlus ? thisLabelY : thisLabelY - size.Height;
                    //********计算标签区域
                    RectangleF textRect = new RectangleF(tickLabelX, tickLabelY, (float)size.Width, (float)size.Height);

                    //********执行标签的render         
                    RenderLabel(g, Rectangle.Round(textRect), labelValue, rotation, 
                        tickLabels.Font, tickLabels.FontColor, TextAlignmentTypeChart.Center, vAlign);

                    //画左侧坐标轴的短线
                    LineHelperChart2003.RenderLine(g, unitX, lineStartY, unitX, thisLabelY, axis.AxisLineInternal);
                    //右侧
                    if (axis.MajorTickMark != TickMarkTypeChart.None)//画分割方格线的短线
                    {

                        // Child split lines run from the axis line to the far edge of this row, so
                        // they cross the row's label band.
                        float splitLineY = isPlus ? thisLabelY + (xLabelOffset + size.Height) : thisLabelY - (xLabelOffset + size.Height);
                        RenderChildrenSplitLine(g, categoryLabel.Children, unitX, lineStartY, splitLineY, isPlus, axis, unitWidth);
                    }
                    if (axis.IsPlotOrderReversed == false)
                        unitX += tickLabelWidth;
                    else
                        unitX -= tickLabelWidth;
                }
                LineHelperChart2003.RenderLine(g, unitX, lineStartY, unitX, thisLabelY, axis.AxisLineInternal);

                // The next level starts past this row's height plus the offset, in the same
                // stacking direction.
                if (isPlus)
                    thisLabelY += xLabelOffset + size.Height;
                else
                    thisLabelY -= xLabelOffset + size.Height;
            }


        }
        /// <summary>
        /// Draws a separator at the end of each child's span, walking from startX by leaf count
        /// times unitWidth. For example, from 100 with children of 1 and 2 leaves and a unit width
        /// of 20, lines fall at 120 and 160. The last line lands on the parent's own end line.
        /// </summary>
        private static void RenderChildrenSplitLine(AbstractGraphics g,
            System.Collections.Generic.List<CategoryLabelRender> categoryLabelList,
            float startX, float startY, float endY, bool isPlus,
            AxisRender2003 axis, double unitWidth)
        {
            float unitX = startX;

            for (int i = 0; i < categoryLabelList.Count; i++)
            {
                CategoryLabelRender2003 child = (CategoryLabelRender2003)(object)categoryLabelList[i];
                int childCount = GetCategoryChildrenCount(child);
                float labelWidth = (float)(childCount * unitWidth);
                if (axis.IsPlotOrderReversed == false)
                    unitX = unitX + labelWidth;
                else
                    unitX = unitX - labelWidth;
                LineHelperChart2003.RenderLine(g, unitX, startY, unitX, endY, axis.AxisLineInternal);
            }
        }

        /// <summary>
        /// 刻度线的对面轴
        /// </summary>
        internal static AxisRender2003 GetOtherAxis(AxisRender2003 axis)
        {
            // Maps X to the value axis, X2 to the secondary value axis, Y to the category axis and
            // Y2 to the secondary category axis. Any other axis type, such as a series axis,
            // yields null.
            AxisRender2003 otherAxis = null;
            ChartRender2003 chart = axis.Chart;
            if (axis.AxisType == AxisTypeChart.X)
                otherAxis = chart.ValueAxisInternal;
            else if (axis.AxisType == AxisTypeChart.X2)
                otherAxis = chart.Value2AxisInternal;
            else if (axis.AxisType == AxisTypeChart.Y)
                otherAxis = chart.CategoryAxisInternal;
            else if (axis.AxisType == AxisTypeChart.Y2)
                otherAxis = chart.Category2AxisInternal;
            return otherAxis;
        }

        #region 真正处理旋转标签的方法

        /// <summary>
        /// Convenience overload that draws with a fresh default StringFormat.
        /// </summary>
        public static void RenderLabel(AbstractGraphics g, Rectangle rect, string text, 
            int rotation, Font font, Color fontColor, TextAlignmentTypeChart horizontalAlignment, 
            TextAlignmentTypeChart verticalAlignment)
        {
            RenderLabel(g, rect, text, rotation, font,
                fontColor, horizontalAlignment,
                verticalAlignment, null);
        }

        /// <summary>
        /// Draws text in rect at the given rotation, restoring the graphics state afterwards. The
        /// brush and the format copy are disposed here, and the caller's defaultStringFormat is
        /// copied, not changed.
        /// </summary>
        public static void RenderLabel(AbstractGraphics g, Rectangle rect, string text, int rotation, Font font, Color fontColor,
            TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, StringFormat defaultStringFormat)
        {
            StringFormat sft;
            if (defaultStringFormat == null)
                sft = new StringFormat();
            else
                sft = new StringFormat(defaultStringFormat);

            sft.Alignment = TextHelperChart2003.GetStringAlignment(horizontalAlignment);
            sft.LineAlignment = TextHelperChart2003.GetStringAlignment(verticalAlignment);
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            SolidBrush brush = new SolidBrush(fontColor);

            // The switch uses the absolute angle, but the rotation applied keeps the sign. So -90
            // takes the 90 branch and turns the text the other way.
            switch (Math.Abs(rotation))
            {
                case 0:
                    g.DrawString(text, font, brush, rect, sft);
                    break;
                case 90:
                    // For ±90 the origin moves to the rect centre. The box is then rebuilt with
                    // width and height swapped, so after the quarter turn it covers the same
                    // screen area.
                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                    g.RotateTransform(-rotation);
                    Rectangle newRect =
                        new Rectangle(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width);
                    g.DrawString(text, font, brush, newRect, sft);
                    break;
                default:
                    // For other angles the text is measured on one line, no wider than the rect's
                    // diagonal (a 30×40 rect allows 50). It is then drawn at that measured size,
                    // centred on the rect centre, so it may extend past rect.
                    double diameter = Math.Sqrt(Math.Pow(rect.Width, 2) + Math.Pow(rect.Height, 2));
                    sft.FormatFlags = StringFormatFlags.NoWrap;
                    SizeF textSize = g.MeasureString(text, font, (int)diameter, sft);

                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                    g.RotateTransform(-rotation);

                    RectangleF recT = new RectangleF(-textSize.Width / 2f, -textSize.Height / 2f, textSize.Width, textSize.Height);

                    g.DrawString(text, font, brush, recT, sft);
                    break;
            }
            g.Restore(state);
            brush.Dispose();
            sft.Dispose();
        }

        public static void RenderExactLabel(
            AbstractGraphics g, RectangleF rect, string text, int rotation,
            Font font, Color fontColor, TextAlignmentTypeChart horizontalAlignment,
            TextAlignmentTypeChart verticalAlignment)
        {
            RenderExactLabel(g, Rectangle.Round(rect), text, rotation, font, fontColor,
                horizontalAlignment, verticalAlignment, null);
        }
        public static void RenderExactLabel(
          AbstractGraphics g, Rectangle rect, string text, int rotation,
          Font font, Color fontColor, TextAlignmentTypeChart horizontalAlignment,
          TextAlignmentTypeChart verticalAlignment)
        {
            RenderExactLabel(g, rect, text, rotation, font, fontColor,
                horizontalAlignment, verticalAlignment, null);
        }
        public static void RenderExactLabel(AbstractGraphics g, Rectangle rect, string text, int rotation,
            Font font, Color fontColor, TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, StringFormat defaultStringFormat)
        {
            // Same rotation handling as RenderLabel, but it always starts from the typographic
            // StringFormat, which has no extra padding, and takes its alignment mapping from
            // TextHelperChart2007.
            StringFormat sft = new StringFormat(StringFormat.GenericTypographic);
            sft.Alignment = TextHelperChart2007.GetStringAlignment(horizontalAlignment);
            sft.LineAlignment = TextHelperChart2007.GetStringAlignment(verticalAlignment);
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            SolidBrush brush = new SolidBrush(fontColor);
            switch (Math.Abs(rotation))
            {
                case 0:
                    g.DrawString(text, font, brush, rect, sft);
                    break;
                case 90:
                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                    g.RotateTransform(-rotation);
                    rect = new Rectangle(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width);
                    g.DrawString(text, font, brush, rect, sft);
                    break;
                default:
                    double diameter = Math.Sqrt(Math.Pow(rect.Width, 2) + Math.Pow(rect.Height, 2));
                    sft.FormatFlags = StringFormatFlags.NoWrap;
                    SizeF textSize = g.MeasureString(text, font, (int)diameter, sft);

                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                    g.RotateTransform(-rotation);

                    RectangleF recT = new RectangleF(-textSize.Width / 2f, -textSize.Height / 2f, textSize.Width, textSize.Height);
                    g.DrawString(text, font, brush, recT, sft);
                    break;
            }
            g.Restore(state);
            brush.Dispose();
            sft.Dispose();
        }
        /// <summary>
        /// Draws one axis label rotated about the anchor point transForm, placed on the side of the
        /// anchor that matches the axis position. Its width is shrunk so that the rotated text fits
        /// layoutArea.Width across the axis, and ellipsis trimming shortens text that then
        /// overflows.
        /// </summary>
        internal static void RenderAxisLabelByRotation(AbstractGraphics g, string text, PointF transForm, SizeF layoutArea, int rotation,
            Font font, Color fontColor, AxisPositionTypeChart axisPositionType)
        {
            System.Drawing.Drawing2D.GraphicsState state = g.Save();

            using (SolidBrush brush = new SolidBrush(fontColor))
            {
                StringFormat sft = new StringFormat(StringFormat.GenericTypographic);
                sft.Trimming = StringTrimming.EllipsisCharacter;
                double angleValue = Math.Abs(rotation) / 180d * Math.PI;
                StringFormat measureFormat = new StringFormat(StringFormat.GenericTypographic);
                SizeF textSize = g.MeasureString(text, font, transForm, measureFormat);
                measureFormat.Dispose();
                // This is the rotated text's horizontal footprint. With width 100, height 10 and
                // 30°, it is 100×0.866 + 10×0.5 = 91.6.
                float horizontalWidth = (float)(textSize.Width * Math.Cos(angleValue) + textSize.Height * Math.Sin(angleValue));

                float retBorderWidth = 0f;
                if (horizontalWidth <= layoutArea.Width)
                    retBorderWidth = textSize.Width;
                else
                    retBorderWidth = (float)((layoutArea.Width - textSize.Height * Math.Sin(angleValue)) / Math.Cos(angleValue));
                    
               
                // deltaX and deltaY are 40% of the text height projected by the angle. space is a
                // 10% gap between the anchor and the text.
                float deltaX = (float)(textSize.Height * 0.8 * Math.Sin(angleValue)) / 2;
                float deltaY = (float)(textSize.Height * 0.8 * Math.Cos(angleValue)) / 2;
                float space = textSize.Height * 0.1f;

                g.TranslateTransform(transForm.X, transForm.Y);
                //*****那么其rotation为负角
                g.RotateTransform(-rotation);
                RectangleF rect = RectangleF.Empty;
                // On a bottom axis, a positive rotation puts the text ending at the anchor,
                // far-aligned to its left. Zero or negative rotation starts it at the anchor.
                // Either way it is nudged down by deltaY and centred vertically on the anchor
                // line.
                if (axisPositionType == AxisPositionTypeChart.Bottom)
                {
                    if (rotation > 0)
                    {
                        rect = new RectangleF(-retBorderWidth, 0, retBorderWidth, textSize.Height);
                        sft.Alignment = StringAlignment.Far;
                        g.TranslateTransform(-space, deltaY);

                    }
                    else
                    {
                        rect = new RectangleF(0, 0, retBorderWidth, textSize.Height);
                        sft.Alignment = StringAlignment.Near;
                        g.TranslateTransform(space, deltaY);

                    }
                    rect.Y -= textSize.Height / 2f;
                }
                else if (axisPositionType == AxisPositionTypeChart.Top)
                {
                    // A top axis mirrors the bottom case: negative rotation far-aligns the text to
                    // the left of the anchor, and the nudge goes up.
                    if (rotation < 0)
                    {
                        rect = new RectangleF(-retBorderWidth, 0, retBorderWidth, textSize.Height);
                        sft.Alignment = StringAlignment.Far;
                        g.TranslateTransform(-space, -deltaY);

                    }
                    else
                    {
                        rect = new RectangleF(0, 0, retBorderWidth, textSize.Height);
                        sft.Alignment = StringAlignment.Near;
                        g.TranslateTransform(space, -deltaY);
                    }
                    rect.Y -= textSize.Height / 2f;
                }
                else if (axisPositionType == AxisPositionTypeChart.Left)
                {
                    // On a left axis the text always ends at the anchor and is vertically centred.
                    // Any axis position not handled above is treated as right, with the text
                    // starting at the anchor.
                    rect = new RectangleF(-retBorderWidth, -textSize.Height / 2f, retBorderWidth, textSize.Height);
                    sft.Alignment = StringAlignment.Far;
                    g.TranslateTransform(-deltaX, 0);
                }
                else
                {
                    rect = new RectangleF(0, -textSize.Height / 2f, retBorderWidth, textSize.Height);
                    sft.Alignment = StringAlignment.Near;
                    g.TranslateTransform(deltaX, 0);
                }
                rect.Height += 3;

                g.DrawString(text, font, brush, rect, sft);
                sft.Dispose();
            }

            g.Restore(state);
        }

        //渲染非横坐标下的Category
        internal static void SetCategoryOrSeriesTickLabelPosition(ChartRender2003 chart)
        {
            // Acts only on a non-empty plot area with negative elevation. An elevation of 0 or
            // more returns without changes.
            if (chart.PlotAreaInternal.IsEmptySize())
                return;
            bool isEqualtoCategoryAxis = false;
            // The check is an exact equality between the value axis minimum and its cross point.
            if (chart.ValueAxisInternal.MinValue == chart.ValueAxisInternal.CrossAt)
                isEqualtoCategoryAxis = true;
            if (chart.Elevation >= 0)
                return;

            // When the value axis crosses at its minimum, both the category and series axes lose
            // their tick labels and are hidden.
            if (isEqualtoCategoryAxis)
            {
                chart.CategoryAxisInternal.TickLabelPosition = TickLabelPositionTypeChart.None;
                chart.SeriesAxisInternal.TickLabelPosition = TickLabelPositionTypeChart.None;

                chart.CategoryAxisInternal.IsVisible = false;
                chart.SeriesAxisInternal.IsVisible = false;
            }
            else
            {

                // Otherwise only Low-positioned category labels are affected. Both axes lose their
                // tick labels but stay visible.
                if (chart.CategoryAxisInternal.TickLabelPosition != TickLabelPositionTypeChart.Low)
                    return;

                chart.CategoryAxisInternal.TickLabelPosition = TickLabelPositionTypeChart.None;
                chart.SeriesAxisInternal.TickLabelPosition = TickLabelPositionTypeChart.None;
            }
        }
        #endregion

    }
}
