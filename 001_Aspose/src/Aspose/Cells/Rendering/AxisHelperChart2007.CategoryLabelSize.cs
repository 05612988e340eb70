/*
 * Measures how much room the tick labels of a category axis need, returning the widest label
 * extent as Width and the tallest as Height, with any multi-level category rows added on the
 * matching side. It first builds the label strings, from linked category formats, from X values
 * scaled by the display unit, or from the axis's own FormatScale. It also works out how many equal
 * slots the axis length is split into and how big one spacing step is. One of four branches,
 * chosen by AutoRotation and the tick label rotation, then measures the labels against a box whose
 * size depends on position, spacing and a cross-axis share. The looping branches adjust
 * TickLabelSpacing, the rotation and that share between passes until a break is reached. Results
 * go into fields of the axis and its tick labels: per-label sizes, wrapped sizes, the pixel
 * offset, first-row and total label sizes, and, in some layouts, how far labels spill past each
 * end of the axis.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Helper for Drawing axis.
    /// </summary>
    internal partial struct AxisHelperChart2007
    {
        #region Method

        #region Internal Methods

        /// <summary>
        /// Get category axis label size
        /// </summary>
        internal static Size GetCategoryAxisLabelSize(AbstractGraphics g, AxisRender2007 axis, Rectangle rect,
            Rectangle maxLabelRect, int maxPointsCount, bool isDisplayAxisSameAsBar, SeriesRender2007 firstSeries)
        {
            // The axis rectangle is copied into a local so that the scaling below changes only
            // that copy; rect keeps its unscaled size and is read again later for a combo-chart
            // size test. When isDisplayAxisSameAsBar is true, the code treats Height as the length
            // along the axis and Width as the room beside it; otherwise the two are swapped.
            Rectangle rectangle = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
            // Only Width and X are divided, and the int cast truncates. With Width 801, X 41 and
            // ScaleWidth 2, the local rectangle becomes Width 400 and X 20, while Height and Y
            // keep their values.
            if (axis.Chart.ScaleWidth > 1f)
            {
                rectangle.Width = (int)(rectangle.Width / axis.Chart.ScaleWidth);
                rectangle.X = (int)(rectangle.X / axis.Chart.ScaleWidth);
            }
            // Hidden axes, axes with no tick labels and empty rectangles return a zero size at
            // once. This happens before ScaleSizes or any other axis field is written, so those
            // keep whatever they held before the call.
            if (!axis.IsVisible || axis.TickLabelPosition == TickLabelPositionTypeChart.None || UtilDrawing.IsEmptySize(rectangle))
            {
                return new Size(0, 0);
            }
            bool isTimeScale = false;
            // A time-scale axis gets a fixed spacing of one and has automatic spacing switched
            // off. Every later block guarded by IsAutoTickLabelSpacing is therefore skipped for
            // it.
            if (axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                isTimeScale = true;
                axis.IsAutoTickLabelSpacing = false;
                axis.TickLabelSpacing = 1;
            }

            // Scales is cloned so that the logarithmic conversion below replaces entries in the
            // copy only. ArrayList.Clone is shallow, but here the entries are only read or
            // replaced, never changed in place.
            ArrayList scales = (ArrayList)axis.Scales.Clone();
            if (axis.IsLogarithmic)
            {
                for (int i = 0; i < scales.Count; i++)
                {
                    // For a logarithmic axis, each stored scale value is turned into a displayed
                    // value through GetPowerValue. This happens before any label text is built, so
                    // every string and measurement below sees the converted numbers.
                    scales[i] = axis.GetPowerValue(Convert.ToDouble(scales[i]));
                }
            }
            // A fresh size array, one slot per scale, is made on every call. Loops below that step
            // by TickLabelSpacing leave the skipped slots at Size.Empty, and the 255 rotation
            // branch fills none of them.
            axis.ScaleSizes = new Size[scales.Count];

            ChartRender2007 chart = axis.Chart;
            bool is3DChart = chart.Is3DChart();

            // Whether all category labels are defined
            // By using custom category labels to find categories, it is easy to get the category's label size
            ArrayList categoryLabels;

            bool hasCustomCategoryLabels = false;

            // The X axis reads the first set of category labels and its custom flag; any other
            // axis type reads the second set. categoryLabels is read by scale index below, so its
            // length may differ from the number of scales; indices past its end fall back to an
            // empty format and no culture.
            if (axis.AxisType == AxisTypeChart.X)
            {
                categoryLabels = chart.NSeriesInternal.CategoryLabelsInternal;
                hasCustomCategoryLabels = chart.NSeriesInternal.HasCustomCategoryLabels;
            }
            else
            {
                categoryLabels = chart.NSeriesInternal.Category2LabelsInternal;
                hasCustomCategoryLabels = chart.NSeriesInternal.HasCustomCategory2Labels;
            }

            //The attribute of series contains category data
            ArrayList[] multiCategories;

            // The same axis test selects the multi-level category lists. Each array element is one
            // level, and the levels are added row by row at the end of the method.
            if (axis.AxisType == AxisTypeChart.X)
            {
                multiCategories = chart.NSeriesInternal.Categories;
            }
            else
            {
                multiCategories = chart.NSeriesInternal.Categories2;
            }
            bool hasMultiCategories;
            // Both a null array and an empty one mean a single-level axis.
            if (multiCategories == null ||multiCategories.Length==0)
                hasMultiCategories=false;
            else
                hasMultiCategories=true;
            //Get the max font to be rendered
            int maxTickLabelCount = GetMaxTickLabelCount(axis, maxPointsCount);
            TickLabelsRender2007 ticklabels = axis.TickLabelsInternal;
            // labelCount is used only as a divisor when turning the tick label Offset into pixels.
            // OffsetPixel is a reference glyph width times Offset over 300, so a glyph width of 6
            // and Offset 100 give 2 pixels.
            int labelCount = 300;

            // The first point of the first series supplies the number format and culture flag for
            // every label built from numeric X values. Index 0 is read without a check, so the
            // series is expected to hold at least one point.
            string format = firstSeries.PointsInternal[0].XFormat;
            bool isCulture = firstSeries.PointsInternal[0].XValueIsCulture;
            // linkedFormat and categoryLabelIsCulture are refilled for each label from its
            // category label's source format and culture flag before the label is formatted.
            string linkedFormat = "";

            bool categoryLabelIsCulture = false;

            // isLinkedSource decides how label text is built: linked labels go through
            // DataLabelsHelperChart2007.FormatScale with per-label or point formats, unlinked ones
            // through this struct's FormatScale.
            bool isLinkedSource = false;

            // For scatter and bubble charts the LinkedSource flag alone decides. For other chart
            // types, linking also needs at least one category label. A multi-level axis with
            // category labels counts as linked even when LinkedSource is off.
            if (firstSeries.ResembleType == ChartTypeChart.Scatter || firstSeries.ResembleType == ChartTypeChart.Bubble)
            {
                if (ticklabels.LinkedSource)
                {
                    isLinkedSource = true;
                }
            }
            else
            {
                if (ticklabels.LinkedSource && categoryLabels.Count > 0)
                {
                    isLinkedSource = true;
                }

                if (hasMultiCategories && categoryLabels.Count > 0)
                {
                    isLinkedSource = true;
                }
            }
            // maxLabelSize is the box each label is measured in. The branches recompute it on
            // every pass, and per label wherever the rotation makes the available room depend on
            // the label's position.
            SizeF maxLabelSize = new SizeF(0f, 0f);

            // tickLabeledCount is the number of equal slots the axis length is split into when a
            // rectangle size is turned into per-label room. It is set once below and divides Width
            // or Height in many places.
            int tickLabeledCount = 0;

            int tickLabelCount = scales.Count;

            // nullLabelsCount is set below to the number of labels whose text is not empty,
            // counted before tickLabelCount is rounded up. It feeds the step value, the
            // single-label slot rule and the two-line split rule.
            int nullLabelsCount = 0;

            #region AxisBoxwhisk
            ArrayList distinctCategory;
            ArrayList boxCounts;
            // Box-and-whisker charts count the distinct categories of the first series instead of
            // the scale values, because the labels follow those categories.
            if (axis.Chart.Type == ChartTypeChart.BoxWhisker)
            {
                BoxWhiskerHelperChart.GetDistinctCategoryForDraw(firstSeries,
                    out distinctCategory, out boxCounts);

                tickLabelCount = distinctCategory.Count;

                for (int i = 0; i < distinctCategory.Count; i++)
                {
                    // Only entries that are strings and empty are dropped from the count. Null
                    // entries and non-string values fail the is-string test and stay counted.
                    if (distinctCategory[i] is string && string.IsNullOrEmpty((string)distinctCategory[i]))
                    {
                        tickLabelCount--;
                    }
                }

                // The count of non-empty labels is kept before rounding. tickLabelCount then
                // becomes half the total (integer division) when fewer than half are non-empty,
                // otherwise the full total. With 10 categories and 3 non-empty it becomes 5; with
                // 7 non-empty it becomes 10.
                nullLabelsCount = tickLabelCount;

                tickLabelCount = tickLabelCount < distinctCategory.Count / 2
                    ? distinctCategory.Count / 2 : distinctCategory.Count; // just for more flexibility
            }
            else
            {
                // Empty categories are not counted.
                for (int i = 0; i < scales.Count; i++)
                {
                    // The same rule for ordinary axes, applied to the scale values: each empty
                    // string lowers the count by one, so 12 scales with 2 empty strings give 10.
                    if (scales[i] is string && string.IsNullOrEmpty((string)scales[i]))
                    {
                        tickLabelCount--;
                    }
                }

                // At least half of tickLabelCount must has labels
                nullLabelsCount = tickLabelCount;

                // Example: 12 scales with 4 non-empty labels give 4 < 6, so tickLabelCount becomes
                // 6; with 10 non-empty labels it becomes 12.
                tickLabelCount = tickLabelCount < scales.Count / 2
                    ? scales.Count / 2 : scales.Count; // just for more flexibility
            }


            #endregion

            // Slots are counted by label placement. Labels between tick marks, or a shown data
            // table, give one slot per counted label. Labels on the tick marks give one fewer,
            // since n marks bound n − 1 gaps. Time-scale axes always use one slot per label.
            if (!isTimeScale)
            {
                if (axis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    tickLabeledCount = tickLabelCount;

                    // when add vertical line , indicator line can neglect space category
                    if (nullLabelsCount == 1)
                    {
                        // With exactly one non-empty label, the axis is treated as a single slot,
                        // so that label gets the whole length.
                        tickLabeledCount = nullLabelsCount;
                    }
                }
                else
                {
                    // Example: 8 labels on tick marks give 7 slots. A single label gives 0, which
                    // is raised to 1 so that the many divisions by tickLabeledCount stay finite.
                    tickLabeledCount = tickLabelCount - 1;
                    if (!(tickLabeledCount > 0))
                    {
                        tickLabeledCount = 1;
                    }
                }
            }
            else
            {
                tickLabeledCount = tickLabelCount;
            }
            // unitCord is how far TickLabelSpacing moves in one adjustment step. On category axes
            // where one slot would be under a pixel, it becomes 10, and 100 when even ten slots
            // give less than a pixel. For bars the first test uses Height and the second Width.
            // Example: Width 300 and 1000 slots give 0.3 px per slot, so the step is 10; ten slots
            // are 3 px, so it stays 10.
            int unitCord = 1;

            if (!firstSeries.IsXValueSeries)
            {
                if (isDisplayAxisSameAsBar)
                {
                    if ((float)rectangle.Height / (float)tickLabeledCount < 1f)
                    {
                        float unitLength = (float)rectangle.Height / (float)tickLabeledCount * 10f;
                        unitCord *= 10;
                        if (unitLength < 1f)
                        {
                            unitLength = (float)rectangle.Width / (float)tickLabeledCount * 10f;
                            unitCord *= 10;
                        }
                    }
                }
                else if ((float)rectangle.Width / (float)tickLabeledCount < 1f)
                {
                    float unitLength = (float)rectangle.Width / (float)tickLabeledCount * 10f;
                    unitCord *= 10;
                    if (unitLength < 1f)
                    {
                        unitLength = (float)rectangle.Width / (float)tickLabeledCount * 10f;
                        unitCord *= 10;
                    }
                }
            }
            // Inner mode applies only when the plot area has a manual size and the chart reports
            // inner mode. It lets label boxes grow into the gap between the axis rectangle and
            // maxLabelRect.
            bool isInnerMode = false;
            if (!chart.PlotAreaInternal.IsSizeAuto && chart.IsInnerMode)
            {
                isInnerMode = true;
            }

            #region first,get the text border size
            // maxWordWidth is the largest GetMaxWordSize result among all labels. It later decides
            // whether a bar label box may widen into the inner-mode gap, or whether the bar shrink
            // rule may run. Bar and 100% stacked bar series skip the measuring and take 45% of the
            // rectangle width instead.
            float maxWordWidth = 0f;

            if (firstSeries.Type == ChartTypeChart.Bar || firstSeries.Type == ChartTypeChart.Bar100PercentStacked)
            {
                maxWordWidth = rectangle.Width * 0.45f;
            }
            else
            {
                for (int i = 0; i < scales.Count; i++)
                {
                    string scaleStr = "";
                    // Label text is built the same way in every branch. Linked labels use the
                    // matching category label's source format and culture flag. Numeric X values
                    // on an axis that is not a combined scatter axis are multiplied by ten to the
                    // display-unit log and use the first point's format. Unlinked labels go
                    // through this struct's FormatScale.
                    if (isLinkedSource)
                    {
                        linkedFormat = i < categoryLabels.Count
                            ? ((CategoryLabelRender2007)categoryLabels[i]).SourceFormat : "";
                        categoryLabelIsCulture = i < categoryLabels.Count
                            ? ((CategoryLabelRender2007)categoryLabels[i]).IsCulture : false;
                        if (firstSeries.IsXValueSeries && !axis.IsCombineScatter)
                        {
                            // Example: a scale of 2.5 with a display-unit log of 3 is formatted as
                            // 2500, using the first point's X format and culture flag.
                            scaleStr = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                Convert.ToDouble(scales[i]) * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()),
                                format, isCulture, chart.IsDate1904);
                        }
                        else
                        {
                            scaleStr = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                 scales[i], linkedFormat, categoryLabelIsCulture, chart.IsDate1904);
                        }
                    }
                    else
                    {
                        scaleStr = FormatScale(axis, scales[i]);
                    }
                    // Each label's single-word measure is taken with the PDF flag and, for 2D
                    // charts only, the last argument set, so 3D charts are measured the other way.
                    float wordSize = TextHelperChart2007.GetMaxWordSize(g, chart.IsCallByPdf, scaleStr,
                        ticklabels.Font, !is3DChart);
                    if (wordSize > maxWordWidth)
                    {
                        maxWordWidth = wordSize;
                    }
                }
            }

            #endregion

            #region Second, define variable
            //Find  axis Label max height of one row and max widthe of one row
            int maxTickLabelHeightOfEveryRow = 0;

            // The two row maxima are named crosswise. maxTickLabelHeightOfEveryRow collects label
            // widths and this one collects label heights. The method returns them as Width and
            // Height in that order.
            int maxTickLabelWidthOfEveryRow = 0;

            // maxTickLabelCount2 and maxTickLabelCount3 hold pixel overflows, not counts: how far
            // labels reach past the start and the far end of the axis. They are swapped for
            // reversed plot order and finally may be written to the out-of-range fields.
            int maxTickLabelCount2 = 0;

            int maxTickLabelCount3 = 0;

            // indent is a pixel slack in the horizontal spacing test of the auto-rotation loop.
            // Each spacing increase there divides it by 3 with integer division, so it goes 5, 1,
            // 0.
            int indent = 5;

            // restart is raised only in the vertical-text branch, when the longest label wraps to
            // more than 2.5 glyph heights. It then trims the end overflows by one slot and makes
            // the final step write those overflows to the axis.
            bool restart = false;

            //Step of Tick mark
            int step = 0;
            // step is scales per non-empty label, using integer division: 20 scales with 4
            // non-empty labels give 5. It stays 0 when no label has text, which also avoids
            // dividing by zero. A step of 4 or more with over 15 scales turns on the wider wrap
            // measurement in the auto-rotation loop.
            if (nullLabelsCount > 0)
            {
                step = scales.Count / nullLabelsCount;
            }
            #endregion 

            #region Third, get max label size and suit label tick spacing

            // Automatic rotation  
            if (ticklabels.AutoRotation)
            {
                // radio is the share of the rectangle's cross-axis size that a label box may use.
                // It starts at 0.55, and each shrink multiplies it by 0.8 (0.55, 0.44, 0.352,
                // ...). 2016-style charts that switch to 45 degrees drop it to 0.25.
                float radio = 0.55f;
                // isReset records that radio was dropped to 0.25. The waterfall rules then put
                // 0.55 back, and the bar shrink rule stays off while it is set.
                bool isReset = false;
                // The record_ values hold the row maxima and box size from the last spacing
                // increase. If a later pass measures exactly the same values, spacing is not
                // raised again, so the loop cannot keep growing spacing with no effect.
                int record_maxTickLabelHeightOfEveryRow = 0;

                int record_maxTickLabelWidthOfEveryRow = 0;

                float record = 0f;

                // Once spacing has been stepped back by one unit, this flag is set. The spacing
                // rules are then skipped, so the loop finishes on the following pass unless
                // another rule continues it.
                bool record_isNeedChangeLabelSpace = false;

                // A lowercase 'a' is the reference glyph. A slot shorter than it triggers a
                // spacing increase, and its exact height decides when labels turn vertical.
                Size labelSize = TextHelperChart2007.GetTextSize(g, "a", ticklabels.Font);

                SizeF labelExactSize = TextHelperChart2007.GetExactTextSize(g, "a", ticklabels.Font);

                // maxDifferenceNumber counts finished passes. From the second pass on, label
                // strings, word measures and plain text sizes are read from the caches below
                // instead of being measured again. Boxed sizes are still measured on every pass,
                // because the box and rotation change.
                int maxDifferenceNumber = 0;

                // This is a per-label cache of two numbers filled on the first pass: the
                // GetMaxWordSize result and the exact text width.
                float[,] fourSides = new float[scales.Count, 2];

                // 0 :wordwidth , 1 : maxLabelWidth

                Size[] wordSizes = new Size[scales.Count];

                // strs holds the formatted label text per scale and is filled on the first pass. A
                // null entry is formatted again on a later pass.
                string[] strs = new string[scales.Count];

                // coffCount lets the stacked-bar coefficient shrink run once and continue. The
                // second time that rule fires, the loop is left at once, skipping the spacing step
                // and the overflow swap.
                int coffCount = 0;

                // Each pass sets the label box, measures all labels in it, and then either changes
                // spacing, rotation or radio and goes round again, or reaches a break. The loop
                // ends only through a break: the one at the end, the waterfall rule or the
                // stacked-bar rule.
                while (true)
                {
                    //Find  axis Label max height of one row and max widthe of one row
                    maxTickLabelHeightOfEveryRow = 0;

                    maxTickLabelWidthOfEveryRow = 0;

                    maxTickLabelCount2 = 0;

                    maxTickLabelCount3 = 0;
                    // Row maxima and overflows are reset every pass, so only the final pass's
                    // measurements reach the axis. maxExactWordWidth becomes the box length along
                    // the axis, and the overlap test compares word widths against it.
                    float maxExactWordWidth = 0f;

                    // Numeric X values sit at interval ends, so the along-axis room is one
                    // interval plus the rounded-up size GetDifferenceTextSize reports for the text
                    // "3". Example: Width 600 and 7 scales give 6 intervals, so 100 pixels plus
                    // that size. Fewer than two scales count as one interval.
                    if (firstSeries.IsXValueSeries)
                    {
                        int intervalCount = scales.Count - 1;
                        if (!(intervalCount > 0))
                        {
                            intervalCount = 1;
                        }
                        SizeF size = TextHelperChart2007.GetDifferenceTextSize(g, "3", ticklabels.Font);
                        if (isDisplayAxisSameAsBar)
                        {
                            maxLabelSize.Height = (float)rectangle.Height / (float)intervalCount;
                            maxLabelSize.Width = (float)rectangle.Width * radio;
                            maxLabelSize.Height += UtilDrawing.ToCeilingInt(size.Height);
                            maxExactWordWidth = maxLabelSize.Height;
                        }
                        else
                        {
                            maxLabelSize.Width = (float)rectangle.Width / (float)intervalCount;
                            maxLabelSize.Height = (float)rectangle.Height * radio;
                            maxLabelSize.Width += UtilDrawing.ToCeilingInt(size.Width);
                            maxExactWordWidth = maxLabelSize.Width;
                        }
                    }
                    else
                    {
                        // On an axis running vertically, each label gets the slot height times the
                        // larger of maxTickLabelCount and the current spacing. Beside the axis it
                        // gets radio times Width. Example: Height 400, 20 slots and spacing 2 give
                        // 40 pixels.
                        if (isDisplayAxisSameAsBar)
                        {
                            if (maxTickLabelCount > axis.TickLabelSpacing)
                            {
                                maxLabelSize.Height = (float)rectangle.Height / (float)tickLabeledCount * maxTickLabelCount;
                            }
                            else
                            {
                                maxLabelSize.Height = (float)rectangle.Height / (float)tickLabeledCount * axis.TickLabelSpacing;
                            }
                            maxLabelSize.Width = (float)rectangle.Width * radio;
                            // In inner mode the label width may grow into the gap between the axis
                            // rectangle and maxLabelRect. For outside labels the gap is to its
                            // right, used when the widest word fits there. For inside labels the
                            // gap is to its left, used when the box is taller than 1.5 font
                            // heights. Either way the result is capped at half of maxLabelRect's
                            // width.
                            if (isInnerMode)
                            {
                                if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.Outside)
                                {
                                    if (maxWordWidth < maxLabelRect.Right - rectangle.Right)
                                    {
                                        maxLabelSize.Width = (float)(maxLabelRect.Right - rectangle.Right);
                                    }
                                }
                                else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.Inside)
                                {
                                    if (maxWordWidth < rectangle.X - maxLabelRect.X)
                                    {
                                        bool flag = maxLabelSize.Height > 1.5 * ticklabels.Font.Height;
                                        if (flag)
                                        {
                                            maxLabelSize.Width = (float)(rectangle.X - maxLabelRect.X);
                                            // For stacked bar series with a font under 15, the
                                            // widened inside width is scaled by 0.954 before the
                                            // cap.
                                            if (firstSeries.Type == ChartTypeChart.Bar100PercentStacked
                                                || firstSeries.Type == ChartTypeChart.BarStacked)
                                            {
                                                if (ticklabels.Font.Size < 15f)
                                                    maxLabelSize.Width *= 0.954f;
                                            }
                                        }
                                    }
                                }
                                if (maxLabelSize.Width > maxLabelRect.Width * 0.5f)
                                {
                                    maxLabelSize.Width = maxLabelRect.Width * 0.5f;
                                }
                            }

                            // With automatic spacing, level text needs a slot at least one 'a'
                            // tall and text at ±90 degrees one at least one 'a' wide. Otherwise
                            // spacing grows by one step and the pass restarts, but only while
                            // spacing is below the slot count. Other angles pass through
                            // unchanged.
                            if (axis.IsAutoTickLabelSpacing)
                            {
                                if (Math.Abs(ticklabels.Rotation) == 0 && axis.TickLabelSpacing < tickLabeledCount)
                                {
                                    if (maxLabelSize.Height < labelSize.Height)
                                    {
                                        axis.TickLabelSpacing += unitCord;
                                        continue;
                                    }
                                }
                                else if (Math.Abs(ticklabels.Rotation) == 90)
                                {
                                    if (maxLabelSize.Height < labelSize.Width && axis.TickLabelSpacing < tickLabeledCount)
                                    {
                                        axis.TickLabelSpacing += unitCord;
                                        continue;
                                    }
                                }
                            }
                            // For the vertical axis, the along-axis room used by the overlap test
                            // is the box height.
                            maxExactWordWidth = maxLabelSize.Height;
                        }
                        else
                        {
                            // On an axis running horizontally, the along-axis room is Width over
                            // the slot count times the larger of maxTickLabelCount and spacing.
                            // For example, Width 600, 20 slots and spacing 3 give 90 pixels.
                            if (maxTickLabelCount > axis.TickLabelSpacing)
                            {
                                maxLabelSize.Width = (float)rectangle.Width / (float)tickLabeledCount * maxTickLabelCount;
                            }
                            else
                            {
                                maxLabelSize.Width = (float)rectangle.Width / (float)tickLabeledCount * axis.TickLabelSpacing;
                                // Two combo-chart cases scale this width. A
                                // stacked-column-with-line combo uses 1.35 when a manual plot area
                                // is taller than 0.68 of the chart, and 0.925 otherwise. A
                                // column-with-marked-line combo whose unscaled rect is over 1500
                                // wide and 200 high uses 0.8. These factors apply only when
                                // spacing, not maxTickLabelCount, set the width.
                                if (chart.NSeries.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line ||
                                    chart.NSeries.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line_Scatter_ScatterConnectedByCurvesWithDataMarker)
                                {
                                    if (!chart.PlotArea.IsSizeAuto && chart.PlotArea.HeightRatioToChart > 0.68)
                                        maxLabelSize.Width *= 1.35f;
                                    else
                                        maxLabelSize.Width *= 0.925f;
                                }
                                else if (chart.NSeries.ComboSeriesType == ComboSeriesTypeChart.Column_LineWithDataMarkers
                                          && rect.Width > 1500 && rect.Height > 200)
                                {
                                    maxLabelSize.Width *= 0.8f;
                                }
                            }
                            // Beside a horizontal axis the box gets radio times Height. Inner mode
                            // may grow it into the gap above the rectangle for outside labels or
                            // below it for inside labels, capped at half of maxLabelRect's height.
                            maxLabelSize.Height = (float)rectangle.Height * radio;
                            if (isInnerMode)
                            {
                                if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.Outside)
                                {
                                    if (maxLabelSize.Height < rectangle.Top - maxLabelRect.Top)
                                    {
                                        maxLabelSize.Height = (float)(rectangle.Top - maxLabelRect.Top);
                                    }
                                }
                                else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.Inside)
                                {
                                    if (maxLabelSize.Height < maxLabelRect.Bottom - rectangle.Bottom)
                                    {
                                        maxLabelSize.Height = (float)(maxLabelRect.Bottom - rectangle.Bottom);
                                    }
                                }
                                if (maxLabelSize.Height > maxLabelRect.Height * 0.5f)
                                {
                                    maxLabelSize.Height = maxLabelRect.Height * 0.5f;
                                }
                            }
                            // For automatic spacing on a horizontal axis, level text needs a slot
                            // at least one 'a' wide. Vertical text needs the exact 'a' height,
                            // minus 2 pixels in 2D. When vertical text doesn't fit, spacing grows
                            // and, on a single-level axis, the labels are also tilted to 45
                            // degrees for the next pass.
                            if (axis.IsAutoTickLabelSpacing)
                            {
                                if (Math.Abs(ticklabels.Rotation) == 0)
                                {
                                    if (maxLabelSize.Width < labelSize.Width)
                                    {
                                        axis.TickLabelSpacing += unitCord;
                                        continue;
                                    }
                                }
                                else if (Math.Abs(ticklabels.Rotation) == 90)
                                {
                                    if ((!chart.Is3DChart() && maxLabelSize.Width < labelExactSize.Height - 2f)
                                        || (chart.Is3DChart() && maxLabelSize.Width < labelExactSize.Height))
                                    {
                                        axis.TickLabelSpacing += unitCord;
                                        if (!hasMultiCategories)
                                        {
                                            ticklabels.Rotation = 45;
                                        }
                                        continue;
                                    }
                                }
                            }
                            maxExactWordWidth = maxLabelSize.Width;
                        }
                    }
                    // singleWidth is the along-axis length per scale, used to place each label
                    // when working out how far slanted text reaches. At 45 degrees it is replaced
                    // by the length per interval (numeric X) or per slot, along Height for a
                    // vertical axis.
                    float singleWidth = (float)rectangle.Width / (float)scales.Count;
                    if (ticklabels.Rotation == 45)
                    {
                        if (firstSeries.IsXValueSeries)
                        {
                            int intervalCount = scales.Count - 1;
                            if (!(intervalCount > 0))
                            {
                                intervalCount = 1;
                            }
                            if (isDisplayAxisSameAsBar)
                            {
                                singleWidth = (float)rectangle.Height / (float)intervalCount;
                            }
                            else
                            {
                                singleWidth = (float)rectangle.Width / (float)intervalCount;
                            }
                        }
                        else
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                singleWidth = (float)rectangle.Height / (float)tickLabeledCount;
                            }
                            else
                            {
                                singleWidth = (float)rectangle.Width / (float)tickLabeledCount;
                            }
                        }
                    }
                    float maxWordWidthIn2Col = 0f;
                    float maxWordWidthIn3Col = 0f;

                    // Every scale is measured on each pass of this loop, whatever the spacing.
                    for (int i = 0; i < scales.Count; i++)
                    {
                        // colNumber counts positions from the far end: with 10 scales, i = 0 gives
                        // 9.
                        int colNumber = scales.Count - 1 - i;
                        // At 45 degrees a label may extend from its slot centre to one end of the
                        // axis, so its room along the axis shrinks with position. Plot order and
                        // rotation sign choose the end. Example: Width 500 and singleWidth 50 give
                        // label 2, measured from the start, 500 − 100 − 25 = 375 pixels. In inner
                        // mode the cross-axis size is left as set above.
                        if (ticklabels.Rotation == 45)
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                if (axis.IsPlotOrderReversed)
                                {
                                    if (ticklabels.Rotation > 0)
                                    {
                                        if (!isInnerMode)
                                        {
                                            maxLabelSize.Width = (float)rectangle.Width * radio;
                                        }
                                        maxLabelSize.Height = (float)rectangle.Height - (float)i * singleWidth - singleWidth / 2f;
                                    }
                                    else
                                    {
                                        if (!isInnerMode)
                                        {
                                            maxLabelSize.Width = (float)rectangle.Width * radio;
                                        }
                                        maxLabelSize.Height = (float)rectangle.Height - (float)colNumber * singleWidth - singleWidth / 2f;
                                    }
                                }
                                else
                                {
                                    if (ticklabels.Rotation > 0)
                                    {
                                        if (!isInnerMode)
                                        {
                                            maxLabelSize.Width = (float)rectangle.Width * radio;
                                        }
                                        maxLabelSize.Height = (float)rectangle.Height - (float)colNumber * singleWidth - singleWidth / 2f;
                                    }
                                    else
                                    {
                                        if (!isInnerMode)
                                        {
                                            maxLabelSize.Width = (float)rectangle.Width * radio;
                                        }
                                        maxLabelSize.Height = (float)rectangle.Height - (float)i * singleWidth - singleWidth / 2f;
                                    }
                                }
                            }
                            else
                            {
                                if (axis.IsPlotOrderReversed)
                                {
                                    if (ticklabels.Rotation > 0)
                                    {
                                        maxLabelSize.Width = (float)rectangle.Width - (float)i * singleWidth - singleWidth / 2f;
                                        if (!isInnerMode)
                                        {
                                            maxLabelSize.Height = (float)rectangle.Height * radio;
                                        }
                                    }
                                    else
                                    {
                                        maxLabelSize.Width = (float)rectangle.Width - (float)colNumber * singleWidth - singleWidth / 2f;
                                        if (!isInnerMode)
                                        {
                                            maxLabelSize.Height = (float)rectangle.Height * radio;
                                        }
                                    }
                                }
                                else
                                {
                                    if (ticklabels.Rotation > 0)
                                    {
                                        maxLabelSize.Width = (float)rectangle.Width - (float)colNumber * singleWidth - singleWidth / 2f;
                                        if (!isInnerMode)
                                        {
                                            maxLabelSize.Height = (float)rectangle.Height * radio;
                                        }
                                    }
                                    else
                                    {
                                        maxLabelSize.Width = (float)rectangle.Width - (float)i * singleWidth - singleWidth / 2f;
                                        if (!isInnerMode)
                                        {
                                            maxLabelSize.Height = (float)rectangle.Height * radio;
                                        }
                                    }
                                }
                            }
                            // The position-based room is never allowed below radio of the
                            // rectangle in either dimension, so labels near the far end still get
                            // a usable box.
                            if (maxLabelSize.Width < rectangle.Width * radio)
                            {
                                maxLabelSize.Width = rectangle.Width * radio;
                            }
                            if (maxLabelSize.Height < rectangle.Height * radio)
                            {
                                maxLabelSize.Height = rectangle.Height * radio;
                            }
                        }
                        // OffsetPixel is set once per call, on the first label of the first pass,
                        // as 'a' width times Offset over 300, kept as a float here.
                        if (i == 0 && !(maxDifferenceNumber > 0))
                        {
                            axis.TickLabelsInternal.OffsetPixel = (float)labelSize.Width * (float)axis.TickLabelsInternal.Offset / labelCount;
                        }
                        string scaleStr = "";

                        // On the first pass, or when no cached text exists yet, the label string
                        // is built and stored in strs.
                        if (maxDifferenceNumber <= 0 || strs[i] == null)
                        {

                            scaleStr = "";
                            if (isLinkedSource)
                            {
                                linkedFormat = i < categoryLabels.Count
                                    ? ((CategoryLabelRender2007)categoryLabels[i]).SourceFormat : "";
                                categoryLabelIsCulture = i < categoryLabels.Count
                                    ? ((CategoryLabelRender2007)categoryLabels[i]).IsCulture : false;
                                if (firstSeries.IsXValueSeries && !axis.IsCombineScatter)
                                {
                                    scaleStr = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                        Convert.ToDouble(scales[i]) * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()),
                                        format, isCulture, chart.IsDate1904);
                                }
                                else
                                {
                                    scaleStr = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                        scales[i], linkedFormat, categoryLabelIsCulture, chart.IsDate1904);
                                }
                            }
                            else
                            {
                                scaleStr = FormatScale(axis, scales[i]);
                            }
                            strs[i] = scaleStr;
                        }
                        else
                        {
                            scaleStr = strs[i];
                        }

                        float maxWordSize;

                        float wordWidth;

                        SizeF exactTextSize;
                        // Word measures and exact widths are taken on the first pass only and
                        // cached in fourSides; later passes read them back.
                        if (!(maxDifferenceNumber > 0))
                        {
                            maxWordSize = TextHelperChart2007.GetMaxWordSize(g, chart.IsCallByPdf, scaleStr,
                                ticklabels.Font, !is3DChart);
                            exactTextSize = TextHelperChart2007.GetExactTextSize(g, scaleStr, ticklabels.Font);
                            wordWidth = exactTextSize.Width;
                            fourSides[i, 0] = maxWordSize;
                            fourSides[i, 1] = wordWidth;
                        }
                        else
                        {
                            maxWordSize = fourSides[i, 0];

                            wordWidth = fourSides[i, 1];
                        }
                        // maxWordWidthIn2Col tracks the largest word measure, and
                        // maxWordWidthIn3Col the largest exact text width, over all labels of this
                        // pass. The first feeds the overlap test and the second the waterfall
                        // rotation test.
                        if (maxWordSize > maxWordWidthIn2Col)
                        {
                            maxWordWidthIn2Col = maxWordSize;
                        }
                        if (wordWidth > maxWordWidthIn3Col)
                        {
                            maxWordWidthIn3Col = wordWidth;
                        }
                        //If rotationgle = 0 get the label size         
                        Size labelRect = Size.Empty;

                        Size wrapSize = Size.Empty;
                        // Labels are measured inside maxLabelSize, where they may wrap or turn,
                        // when there are custom category labels, the text is rotated, or the tick
                        // labels have a format string. Only unformatted, level, non-custom labels
                        // use the plain text size, which is cached in wordSizes.
                        if (!(!hasCustomCategoryLabels && ticklabels.Rotation == 0) || axis.TickLabelsInternal.Format != "")
                        {
                            labelRect = TextHelperChart2007.GetTextBorderSize(g, scaleStr, ticklabels.Rotation,
                                ticklabels.Font, maxLabelSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center,
                                ticklabels.VertType, chart.IsCallByPdf);
                            // With a step of 4 or more and more than 15 scales, the label is also
                            // measured in a box half again as wide. A non-empty result replaces
                            // the stored size for this scale.
                            if (step >= 4 && scales.Count > 15)
                            {
                                SizeF wrapBound = new SizeF(maxLabelSize.Width * 1.5f, maxLabelSize.Height);
                                wrapSize = TextHelperChart2007.GetTextBorderSize(g, scaleStr, ticklabels.Rotation,
                                    ticklabels.Font, wrapBound, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center,
                                    ticklabels.VertType, chart.IsCallByPdf);

                            }

                        }
                        else
                        {
                            if (!(maxDifferenceNumber > 0))
                            {
                                labelRect = TextHelperChart2007.GetTextSize(g, scaleStr, ticklabels.Font);
                                wordSizes[i] = labelRect;
                            }
                            else
                            {
                                labelRect = wordSizes[i];
                            }
                        }
                        // ScaleSizes keeps the size as measured here. The single-line and two-line
                        // adjustments below change only the local copy used for the row maxima,
                        // apart from what they put in ScaleWrapSizes.
                        axis.ScaleSizes[i] = labelRect;
                        if (!wrapSize.IsEmpty)
                        {
                            axis.ScaleSizes[i] = wrapSize;
                        }
                        //use line count judge category is overlap
                        float lineCt = (float)labelRect.Height / (float)ticklabels.Font.Height;
                        // category max is wordheight
                        if (ticklabels.Rotation == 0)
                        {
                            // The ratio of measured height to font height tells how many lines the
                            // text took; between 1.5 and 3 means two lines. On a horizontal axis,
                            // if the unwrapped exact width fits the rounded-up box width and is at
                            // least the wrapped width, the single-line exact size is used instead.
                            if (lineCt > 1.5f && lineCt < 3f && !isDisplayAxisSameAsBar)
                            {
                                SizeF exactSize = TextHelperChart2007.GetExactTextSize(g, scaleStr, ticklabels.Font);
                                if (exactSize.Width <= UtilDrawing.ToCeilingInt(maxLabelSize.Width) && exactSize.Width >= labelRect.Width)
                                {
                                    labelRect.Width = UtilDrawing.ToCeilingInt(exactSize.Width);
                                    labelRect.Height = UtilDrawing.ToCeilingInt(exactSize.Height);

                                }

                            }
                            // When more than one label has text, a label may be split into two
                            // lines. This applies only on a horizontal axis, when the plain width
                            // is from one pixel below to under three pixels above the box width,
                            // the label is one line high, more than half of the axis scales have
                            // text, and the text contains a space.
                            if (nullLabelsCount > 1)
                            {
                                Size actualSize = TextHelperChart2007.GetTextSize(g, scaleStr, ticklabels.Font);
                                if (!isDisplayAxisSameAsBar && actualSize.Width >= (int)maxLabelSize.Width - 1 
                                    && actualSize.Width < (int)maxLabelSize.Width + 3
                                    && labelRect.Width < 2 * maxLabelSize.Width
                                    && labelRect.Height < 1.5 * ticklabels.Font.Height
                                    && nullLabelsCount > axis.Scales.Count / 2
                                   && scaleStr.IndexOf(' ') > -1)
                                {
                                    // If such a label is wider than its slot, the width is halved
                                    // but not below the slot, and the height is doubled. The
                                    // result goes to ScaleWrapSizes, which is created on first
                                    // use. Example: 120 by 16 with a 50-pixel slot becomes 60 by
                                    // 32.
                                    if (labelRect.Width > singleWidth && labelRect.Height < 1.5 * ticklabels.Font.Height)
                                    {
                                        labelRect.Width = (int)(Math.Max(labelRect.Width / 2, singleWidth) + 0.5d);
                                        labelRect.Height = labelRect.Height * 2;
                                        if (axis.ScaleWrapSizes == null)
                                        {
                                            axis.ScaleWrapSizes = new Size[scales.Count];
                                        }
                                        axis.ScaleWrapSizes[i] = labelRect;
                                    }
                                }

                            }
                        }

                        // These are the row maxima for this pass: the widest label width and the
                        // tallest label height.
                        if (labelRect.Width > maxTickLabelHeightOfEveryRow)
                        {
                            maxTickLabelHeightOfEveryRow = labelRect.Width;
                        }

                        if (labelRect.Height > maxTickLabelWidthOfEveryRow)
                        {
                            maxTickLabelWidthOfEveryRow = labelRect.Height;
                        }
                        // When the wider wrap measurement was taken, is wider than the widest
                        // label so far and is shorter than the tallest, its height becomes the row
                        // height.
                        if (!wrapSize.IsEmpty && wrapSize.Width > maxTickLabelHeightOfEveryRow && wrapSize.Height < maxTickLabelWidthOfEveryRow)
                        {
                            maxTickLabelWidthOfEveryRow = wrapSize.Height;
                        }

                        // wordHeight is the running maximum extent along the axis so far, not this
                        // label's own extent: label widths for a horizontal axis, heights for a
                        // vertical one.
                        int wordHeight = maxTickLabelHeightOfEveryRow;
                        if (isDisplayAxisSameAsBar)
                        {
                            wordHeight = maxTickLabelWidthOfEveryRow;
                        }

                        // Only slanted text, neither level nor at ±90 degrees, can reach past the
                        // ends of the axis, so overflows are worked out only then.
                        if (ticklabels.Rotation != 0 && !(Math.Abs(ticklabels.Rotation) == 90))
                        {
                            // For each axis side, the code finds the distance from this label's
                            // slot centre to the end the slanted text leans toward, and records
                            // how far the extent exceeds it. Start-side overflow goes to
                            // maxTickLabelCount2 and far-side to maxTickLabelCount3. Bottom and
                            // left test rotation > 0, top and right rotation < 0, and reversed
                            // plot order swaps i and colNumber. Example: singleWidth 40 and i = 1
                            // give 60; an extent of 100 overflows by 40.
                            switch (axis.AxisPositionType)
                            {
                                case AxisPositionTypeChart.Bottom:
                                    if (axis.IsPlotOrderReversed)
                                    {
                                        if (ticklabels.Rotation > 0)
                                        {
                                            float position = colNumber * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount2)
                                                {
                                                    maxTickLabelCount2 = (int)overflow;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            float position = i * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount3)
                                                {
                                                    maxTickLabelCount3 = (int)overflow;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ticklabels.Rotation > 0)
                                        {
                                            float position = i * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount2)
                                                {
                                                    maxTickLabelCount2 = (int)overflow;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            float position = colNumber * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount3)
                                                {
                                                    maxTickLabelCount3 = (int)overflow;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case AxisPositionTypeChart.Top:
                                    if (axis.IsPlotOrderReversed)
                                    {
                                        if (ticklabels.Rotation < 0)
                                        {
                                            float position = colNumber * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount2)
                                                {
                                                    maxTickLabelCount2 = (int)overflow;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            float position = i * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount3)
                                                {
                                                    maxTickLabelCount3 = (int)overflow;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ticklabels.Rotation < 0)
                                        {
                                            float position = i * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount2)
                                                {
                                                    maxTickLabelCount2 = (int)overflow;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            float position = colNumber * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount3)
                                                {
                                                    maxTickLabelCount3 = (int)overflow;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case AxisPositionTypeChart.Left:
                                    if (axis.IsPlotOrderReversed)
                                    {
                                        if (ticklabels.Rotation > 0)
                                        {
                                            float position = colNumber * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount2)
                                                {
                                                    maxTickLabelCount2 = (int)overflow;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            float position = i * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount3)
                                                {
                                                    maxTickLabelCount3 = (int)overflow;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ticklabels.Rotation > 0)
                                        {
                                            float position = i * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount2)
                                                {
                                                    maxTickLabelCount2 = (int)overflow;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            float position = colNumber * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount3)
                                                {
                                                    maxTickLabelCount3 = (int)overflow;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case AxisPositionTypeChart.Right:
                                    if (axis.IsPlotOrderReversed)
                                    {
                                        if (ticklabels.Rotation < 0)
                                        {
                                            float position = colNumber * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount2)
                                                {
                                                    maxTickLabelCount2 = (int)overflow;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            float position = i * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount3)
                                                {
                                                    maxTickLabelCount3 = (int)overflow;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ticklabels.Rotation < 0)
                                        {
                                            float position = i * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount2)
                                                {
                                                    maxTickLabelCount2 = (int)overflow;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            float position = colNumber * singleWidth + singleWidth / 2f;
                                            if (wordHeight > position)
                                            {
                                                float overflow = wordHeight - position;
                                                if (overflow > maxTickLabelCount3)
                                                {
                                                    maxTickLabelCount3 = (int)overflow;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    // The pass is finished, so later passes use the caches. The first-row sizes on
                    // the axis are refreshed on every pass, which leaves the last pass's values.
                    maxDifferenceNumber++;
                    axis.TickMarkLabelHeightOfFirstRow = maxTickLabelWidthOfEveryRow;
                    axis.TickMarkLabelWidthOfFirstRow = maxTickLabelHeightOfEveryRow;

                    //auto label span
                    int indicatorNumber = 2;

                    // Judge if category label is overlap
                    bool isOverlap = maxWordWidthIn2Col > maxExactWordWidth
                        || (maxWordWidthIn2Col > (int)maxExactWordWidth - indicatorNumber && maxExactWordWidth > 2.5 * maxTickLabelWidthOfEveryRow);

                    // Labels count as overlapping when the largest word is wider than the
                    // along-axis room, or within 2 pixels of it while that room is more than 2.5
                    // label heights. Example: word 52, room 53 and height 18 give 52 > 51 and 53 >
                    // 45, so they overlap. Only axes with custom category labels react here; the
                    // rest go to the radio shrink rules.
                    if (hasCustomCategoryLabels && isOverlap)
                    {
                        if (!isDisplayAxisSameAsBar)
                        {
                            if (!hasMultiCategories)
                            {
                                // On a single-level horizontal axis with level text, labels turn
                                // to 90 degrees when the room, rounded up, is at most 1.36 exact
                                // 'a' heights. Otherwise they tilt to 45, and 2016-style charts
                                // also drop radio to 0.25 and set isReset.
                                float heightRatio = 1.36f;
                                if (ticklabels.Rotation == 0)
                                {
                                    if (Math.Ceiling((double)maxExactWordWidth) <= labelExactSize.Height * heightRatio)
                                    {
                                        ticklabels.Rotation = 90;
                                        continue;
                                    }
                                    ticklabels.Rotation = 45;
                                    if (chart.Is2016Chart && !(ticklabels.Rotation == 90))
                                    {
                                        radio = 0.25f;
                                        isReset = true;
                                    }
                                    continue;
                                }
                                else if (ticklabels.Rotation == 45)
                                {
                                    // When labels are already at 45 degrees, the same narrow-room
                                    // test turns them vertical. Waterfall charts also project the
                                    // widest exact text at 60 degrees: width × cos 60 − 'a' height
                                    // × sin 60. For 200 and 14 that gives 100 − 12.1 = 87.9. More
                                    // than 50 pixels past the room leaves the loop at 45; more
                                    // than 2 pixels past it turns the labels vertical. Either way
                                    // radio returns to 0.55 if it had been reset.
                                    if (Math.Ceiling((double)maxExactWordWidth) <= labelExactSize.Height * heightRatio)
                                    {
                                        ticklabels.Rotation = 90;
                                        continue;
                                    }
                                    if (chart.Type == ChartTypeChart.Waterfall)
                                    {
                                        double radian = 60 / 180d * Math.PI;
                                        double rotatedWidth = maxWordWidthIn3Col * Math.Cos(radian) - labelSize.Height * Math.Sin(radian);
                                        if (rotatedWidth > maxExactWordWidth + 50f)
                                        {
                                            if (isReset)
                                            {
                                                radio = 0.55f;
                                            }
                                            break;
                                        }
                                        if (rotatedWidth > maxExactWordWidth + indicatorNumber)
                                        {
                                            ticklabels.Rotation = 90;
                                            if (isReset)
                                            {
                                                radio = 0.55f;
                                            }
                                            continue;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A multi-level axis with overlapping custom labels goes straight
                                // to 90 degrees, and only once, since the next pass finds it
                                // already vertical.
                                if (!(ticklabels.Rotation == 90))
                                {
                                    ticklabels.Rotation = 90;
                                    continue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // When there is no overlap to handle, radio is shrunk and the pass
                        // repeated if the box is much bigger than the labels, so less room is
                        // reserved beside the axis. On a vertical axis this needs the box more
                        // than 2.5 label heights tall, radio above 0.2, no 0.25 reset, and 80% of
                        // the box width still wider than the widest word.
                        if (isDisplayAxisSameAsBar)
                        {
                            if (firstSeries.Type == ChartTypeChart.Bar)
                            {
                                if (maxLabelSize.Height / (float)maxTickLabelWidthOfEveryRow > 2.5 && radio > 0.2 && !isReset && maxLabelSize.Width * 4 / 5f > maxWordWidth)
                                {
                                    radio = radio * 4f / 5f;
                                    continue;

                                }
                            }
                            else if (maxLabelSize.Height / (float)maxTickLabelWidthOfEveryRow > 2.5 && radio > 0.2 && !isReset && maxLabelSize.Width * 4 / 5f > maxWordWidthIn2Col)
                            {
                                // Stacked bar series scale radio by the coefficient
                                // GetCoffForBarAxis returns for this box and label height, instead
                                // of by 0.8; coffCount limits how often this repeats.
                                if (firstSeries.Type == ChartTypeChart.Bar100PercentStacked
                                    || firstSeries.Type == ChartTypeChart.BarStacked)
                                {
                                    float coff = GetCoffForBarAxis(maxLabelSize.Height, maxTickLabelWidthOfEveryRow);
                                    radio *= coff;

                                    if (coffCount > 0)
                                        break;
                                    coffCount++;
                                    continue;
                                }
                                radio = radio * 4f / 5f;
                                //Refresh size
                                continue;
                            }
                        }
                        else
                        {
                            // On a horizontal axis the shrink repeats while the box is more than
                            // twice the widest label and radio is above 0.3. So 0.55 becomes 0.44,
                            // then 0.352, then 0.2816, where it stops.
                            if (maxLabelSize.Width / (float)maxTickLabelHeightOfEveryRow > 2f && radio > 0.3)
                            {
                                radio = radio * 4f / 5f;
                                continue;

                            }
                        }
                    }
                    // This is the fine-tuning of automatic spacing. While labels still overflow
                    // and the measurements changed since the last increase, spacing grows by one
                    // step. When that stops, spacing is stepped back by one unit (not below 1),
                    // the flag is set, and one more pass runs at that spacing. Example: spacing 1
                    // overflows, 2 overflows, 3 fits; the loop then steps back and finishes at 2.
                    if (axis.IsAutoTickLabelSpacing && !record_isNeedChangeLabelSpace)
                    {
                        if (isDisplayAxisSameAsBar)
                        {
                            if ((maxTickLabelHeightOfEveryRow != record_maxTickLabelHeightOfEveryRow ||
                                maxTickLabelWidthOfEveryRow != record_maxTickLabelWidthOfEveryRow || record != maxLabelSize.Height))
                            {
                                // A vertical axis overflows when the tallest label is taller than
                                // the box height.
                                if (maxTickLabelWidthOfEveryRow > maxLabelSize.Height && axis.TickLabelSpacing < tickLabeledCount)
                                {
                                    record_maxTickLabelHeightOfEveryRow = maxTickLabelHeightOfEveryRow;
                                    record_maxTickLabelWidthOfEveryRow = maxTickLabelWidthOfEveryRow;
                                    record = maxLabelSize.Height;
                                    axis.TickLabelSpacing += unitCord;
                                    continue;
                                }
                            }
                            if (axis.TickLabelSpacing > 1)
                            {
                                axis.TickLabelSpacing -= unitCord;
                                if (axis.TickLabelSpacing < 1)
                                {
                                    axis.TickLabelSpacing = 1;
                                }
                                record_isNeedChangeLabelSpace = true;
                                continue;
                            }
                        }
                        else
                        {
                            // A horizontal axis overflows in 2D when the widest label is within
                            // indent of the box width yet under four 'a' widths, and in 3D when it
                            // is wider than the box. indent then shrinks, so later passes need
                            // closer contact to count.
                            if ((maxTickLabelHeightOfEveryRow != record_maxTickLabelHeightOfEveryRow || maxTickLabelWidthOfEveryRow != record_maxTickLabelWidthOfEveryRow || record != maxLabelSize.Width) &&
                                (!chart.Is3DChart() && maxTickLabelHeightOfEveryRow > maxLabelSize.Width - indent && maxTickLabelHeightOfEveryRow < labelSize.Width * 4
                                || chart.Is3DChart() && maxTickLabelHeightOfEveryRow > maxLabelSize.Width) && axis.TickLabelSpacing < tickLabeledCount)
                            {
                                record_maxTickLabelHeightOfEveryRow = maxTickLabelHeightOfEveryRow;
                                record_maxTickLabelWidthOfEveryRow = maxTickLabelWidthOfEveryRow;
                                record = maxLabelSize.Width;
                                axis.TickLabelSpacing += unitCord;
                                indent /= 3;
                                continue;
                            }
                            if (axis.TickLabelSpacing > 1)
                            {
                                axis.TickLabelSpacing -= unitCord;
                                if (axis.TickLabelSpacing < 1)
                                {
                                    axis.TickLabelSpacing = 1;
                                }
                                record_isNeedChangeLabelSpace = true;
                                continue;
                            }
                        }
                    }
                    // With reversed plot order, the start and far overflows trade places before
                    // the loop is left.
                    if (axis.IsPlotOrderReversed)
                    {
                        int temp = maxTickLabelCount2;
                        maxTickLabelCount2 = maxTickLabelCount3;
                        maxTickLabelCount3 = temp;
                    }
                    break;
                }
            }
            // vertical category
            else if (!(ticklabels.Rotation != 0 && ticklabels.Rotation != 90) || ticklabels.Rotation == -90)
            {

                // This branch is chosen when automatic rotation is off and the rotation is 0, 90
                // or −90. radio starts at 0.5, and labels are measured only at every
                // TickLabelSpacing-th scale.
                float radio = 0.5f;

                // The record_ values play the same role as in the auto-rotation loop: identical
                // measurements after an increase do not raise spacing again.
                int record_maxTickLabelHeightOfEveryRow = 0;

                int record_maxTickLabelWidthOfEveryRow = 0;

                bool record_isNeedChangeLabelSpace = false;

                Size labelSize = TextHelperChart2007.GetTextSize(g, "a", ticklabels.Font);

                int maxDifferenceNumber = 0;



                float[,] fourSides = new float[scales.Count, 2];

                // 0 :wordwidth , 1 : maxLabelWidth

                string[] strs = new string[scales.Count];
                // maxtickLabel is the string GetMaxTickLbael picks from the scales and category
                // labels. It is measured only in the fixed-spacing wrap test below.
                string maxtickLabel = GetMaxTickLbael(axis, scales, isLinkedSource, categoryLabels, firstSeries, ticklabels);
                while (true)
                {
                    //Find  axis Label max height of one row and max widthe of one row
                    maxTickLabelHeightOfEveryRow = 0;
                    maxTickLabelWidthOfEveryRow = 0;
                    maxTickLabelCount2 = 0;
                    maxTickLabelCount3 = 0;
                    // HightTickLabel and WidthTickLabel collect the largest word measure and the
                    // largest exact width among the labels visited in this pass; both are reset at
                    // the start of each pass.
                    float HightTickLabel = 0f;
                    float WidthTickLabel = 0f;
                    if (firstSeries.IsXValueSeries)
                    {
                        int intervalCount = scales.Count - 1;
                        if (!(intervalCount > 0))
                        {
                            intervalCount = 1;
                        }
                        // For numeric X axes the box is built as in the auto-rotation loop: one
                        // interval plus the rounded-up size of "3", with radio of the cross size.
                        SizeF differenceSize = TextHelperChart2007.GetDifferenceTextSize(g, "3", ticklabels.Font);
                        if (isDisplayAxisSameAsBar)
                        {
                            maxLabelSize.Height = (float)rectangle.Height / (float)intervalCount;
                            maxLabelSize.Width = (float)rectangle.Width * radio;
                            maxLabelSize.Height += UtilDrawing.ToCeilingInt(differenceSize.Height);
                        }
                        else
                        {
                            maxLabelSize.Width = (float)rectangle.Width / (float)intervalCount;
                            maxLabelSize.Height = (float)rectangle.Height * radio;
                            maxLabelSize.Width += UtilDrawing.ToCeilingInt(differenceSize.Width);
                        }
                    }
                    else
                    {
                        // On a vertical axis the box is the slot height times spacing, with radio
                        // times Width beside it. Inner mode widens it to the right (outside) or
                        // left (inside) gap when that is larger, capped at half of maxLabelRect's
                        // width.
                        if (isDisplayAxisSameAsBar)
                        {
                            maxLabelSize.Height = (float)rectangle.Height / (float)tickLabeledCount * axis.TickLabelSpacing;
                            maxLabelSize.Width = (float)rectangle.Width * radio;
                            if (isInnerMode)
                            {
                                if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.Outside)
                                {
                                    if (maxLabelSize.Width < maxLabelRect.Right - rectangle.Right)
                                    {
                                        maxLabelSize.Width = (float)(maxLabelRect.Right - rectangle.Right);
                                    }
                                }
                                else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.Inside)
                                {
                                    if (maxLabelSize.Width < rectangle.X - maxLabelRect.X)
                                    {
                                        maxLabelSize.Width = (float)(rectangle.X - maxLabelRect.X);
                                    }
                                }
                                if (maxLabelSize.Width > maxLabelRect.Width * 0.5f)
                                {
                                    maxLabelSize.Width = maxLabelRect.Width * 0.5f;
                                }
                            }
                            // This is the same automatic-spacing minimum as in the auto-rotation
                            // loop: one 'a' height for level text, one 'a' width for text at ±90.
                            if (axis.IsAutoTickLabelSpacing)
                            {
                                if (Math.Abs(ticklabels.Rotation) == 0 && axis.TickLabelSpacing < tickLabeledCount)
                                {
                                    if (maxLabelSize.Height < labelSize.Height)
                                    {
                                        axis.TickLabelSpacing += unitCord;
                                        continue;
                                    }
                                }
                                else if (Math.Abs(ticklabels.Rotation) == 90)
                                {
                                    if (maxLabelSize.Height < labelSize.Width && axis.TickLabelSpacing < tickLabeledCount)
                                    {
                                        axis.TickLabelSpacing += unitCord;
                                        continue;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // indent2 is 3 pixels of slack added to the along-axis room when
                            // spacing, not maxTickLabelCount, sets that room.
                            int indent2 = 3;

                            //indent
                            if (Math.Abs(ticklabels.Rotation) == 0 && !axis.IsAutoTickLabelSpacing)
                            {
                                float width = 0f;

                                if (maxTickLabelCount > axis.TickLabelSpacing)
                                {
                                    width = (float)rectangle.Width / (float)tickLabeledCount * maxTickLabelCount;
                                }
                                else
                                {
                                    width = (float)rectangle.Width / (float)tickLabeledCount * axis.TickLabelSpacing;
                                    if (HightTickLabel == 0f || maxLabelSize.Width < 1.2 * HightTickLabel)
                                    {
                                        width += indent2;
                                    }
                                }
                                Size size = TextHelperChart2007.GetTextBorderSize(g, maxtickLabel, ticklabels.Rotation, ticklabels.Font, new SizeF(width, Int32.MaxValue),
                                        TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, ticklabels.VertType, chart.IsCallByPdf);
                                if (size.Height > 2.5 * labelSize.Height)
                                {
                                    restart = true;
                                    if (maxTickLabelCount < 5 * axis.TickLabelSpacing)
                                    {
                                        maxTickLabelCount = 5 * axis.TickLabelSpacing;
                                    }
                                }
                            }
                            // This is the along-axis room for a horizontal axis: as in the
                            // auto-rotation loop, the larger of maxTickLabelCount and spacing
                            // multiplies the slot width.
                            if (maxTickLabelCount > axis.TickLabelSpacing)
                            {
                                maxLabelSize.Width = (float)rectangle.Width / (float)tickLabeledCount * maxTickLabelCount;
                            }
                            else
                            {
                                maxLabelSize.Width = (float)rectangle.Width / (float)tickLabeledCount * axis.TickLabelSpacing;
                                if (HightTickLabel == 0f || maxLabelSize.Width < 1.2 * HightTickLabel)
                                {
                                    maxLabelSize.Width += indent2;
                                }
                            }
                            // Inner mode in 2D limits the label height to the space below the
                            // plot. It is zero when the rectangle already reaches past
                            // maxLabelRect. Otherwise it is radio of maxLabelRect's height, cut to
                            // the gap minus the rounded LabelsInstance and 4 pixels, but not under
                            // 28% of the rectangle height. Example: bottoms 500 and 460 with
                            // LabelsInstance 5.4 give 31; a 300-pixel rectangle raises that to 84.
                            if ((!chart.PlotAreaInternal.IsSizeAuto && chart.IsInnerMode) && !chart.Is3DChart())
                            {
                                if (rectangle.Bottom > maxLabelRect.Bottom)
                                {
                                    maxLabelSize.Height = 0f;
                                }
                                else
                                {
                                    maxLabelSize.Height = maxLabelRect.Height * radio;
                                    int ticklabels_Y = (int)(axis.TickLabelsInternal.LabelsInstance + 0.5);
                                    int freeSpace = maxLabelRect.Bottom - rectangle.Bottom - ticklabels_Y - 4;
                                    if (maxLabelSize.Height > freeSpace)
                                    {
                                        maxLabelSize.Height = freeSpace;
                                        if (maxLabelSize.Height < rectangle.Height * 0.28f)
                                            maxLabelSize.Height = rectangle.Height * 0.28f;
                                    }
                                }
                            }
                            else
                            {
                                maxLabelSize.Height = rectangle.Height * radio;
                            }

                            // The horizontal minimum is one 'a' width for level text and one 'a'
                            // height for vertical text; otherwise spacing grows and the pass
                            // restarts.
                            if (axis.IsAutoTickLabelSpacing)
                            {
                                if (Math.Abs(ticklabels.Rotation) == 0)
                                {
                                    if (maxLabelSize.Width < labelSize.Width)
                                    {
                                        axis.TickLabelSpacing += unitCord;
                                        continue;
                                    }
                                }
                                else if (Math.Abs(ticklabels.Rotation) == 90)
                                {
                                    if (maxLabelSize.Width < labelSize.Height)
                                    {
                                        axis.TickLabelSpacing += unitCord;
                                        continue;
                                    }
                                }
                            }
                        }
                    }

                    // Only every TickLabelSpacing-th scale is visited, so ScaleSizes stays empty
                    // for the others. The last scale is reached only when its index is a multiple
                    // of the spacing. Example: 10 scales with spacing 3 visit 0, 3, 6 and 9, so
                    // the last is reached; with spacing 4 they visit 0, 4 and 8, and it is not.
                    for (int i = 0; i < scales.Count; i += axis.TickLabelSpacing)
                    {
                        if (i == 0 && !(maxDifferenceNumber > 0))
                        {
                            // Here OffsetPixel is rounded to an integer by ToGeneralInt, and it is
                            // set only on the first pass.
                            axis.TickLabelsInternal.OffsetPixel = UtilDrawing.ToGeneralInt(labelSize.Width * axis.TickLabelsInternal.Offset / labelCount);
                        }
                        string tempTick = "";

                        // Label text is cached in strs exactly as in the auto-rotation loop.
                        if (maxDifferenceNumber <= 0 || strs[i] == null)
                        {
                            tempTick = "";

                            if (isLinkedSource)
                            {
                                linkedFormat = i < categoryLabels.Count
                                    ? ((CategoryLabelRender2007)categoryLabels[i]).SourceFormat : "";
                                categoryLabelIsCulture = i < categoryLabels.Count
                                    ? ((CategoryLabelRender2007)categoryLabels[i]).IsCulture : false;
                                if (firstSeries.IsXValueSeries && !axis.IsCombineScatter)
                                {
                                    tempTick = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                        Convert.ToDouble(scales[i]) * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()),
                                        format, isCulture, chart.IsDate1904);
                                }
                                else
                                {
                                    tempTick = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                            scales[i], linkedFormat, categoryLabelIsCulture, chart.IsDate1904);
                                }
                            }
                            else
                            {
                                tempTick = FormatScale(axis, scales[i]);
                            }
                            strs[i] = tempTick;
                        }
                        else
                        {
                            tempTick = strs[i];
                        }

                        float maxWordSize;

                        float wordWidth;

                        SizeF exactTextSize;
                        if (!(maxDifferenceNumber > 0))
                        {
                            maxWordSize = TextHelperChart2007.GetMaxWordSize(g, chart.IsCallByPdf, tempTick,
                                ticklabels.Font, !is3DChart);
                            exactTextSize = TextHelperChart2007.GetExactTextSize(g, tempTick, ticklabels.Font);
                            wordWidth = exactTextSize.Width;
                            fourSides[i, 0] = maxWordSize;
                            fourSides[i, 1] = wordWidth;
                        }
                        else
                        {
                            maxWordSize = fourSides[i, 0];

                            wordWidth = fourSides[i, 1];
                        }
                        if (maxWordSize > HightTickLabel)
                        {
                            HightTickLabel = maxWordSize;
                        }
                        if (wordWidth > WidthTickLabel)
                        {
                            WidthTickLabel = wordWidth;
                        }


                        // Every visited label is measured inside maxLabelSize with its rotation,
                        // and that size is what ScaleSizes keeps.
                        Size labelRect = TextHelperChart2007.GetTextBorderSize(g, tempTick, ticklabels.Rotation,
                            ticklabels.Font, maxLabelSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center,
                            ticklabels.VertType, chart.IsCallByPdf);

                        axis.ScaleSizes[i] = labelRect;

                        // category max is wordheight
                        if (ticklabels.Rotation == 0)
                        {
                            // Level text that wrapped to two lines is measured again as one line.
                            // That size is used when it fits strictly inside the box width and is
                            // no narrower than the wrapped size.
                            float lineCt = (float)labelRect.Height / (float)ticklabels.Font.Height;
                            if (lineCt > 1.5f && lineCt < 3f)
                            {
                                SizeF exactSize = TextHelperChart2007.GetExactTextSize(g, tempTick, ticklabels.Font);
                                if (exactSize.Width < maxLabelSize.Width && exactSize.Width >= labelRect.Width)
                                {
                                    labelRect.Width = UtilDrawing.ToCeilingInt(exactSize.Width);
                                    labelRect.Height = UtilDrawing.ToCeilingInt(exactSize.Height);
                                }
                            }
                        }
                        else
                        {
                            // For vertical text the lines stack across the width, so the width is
                            // divided by the font height, with a threshold of 1.4. If the one-line
                            // exact width fits the box height, it becomes the label height and the
                            // exact height becomes its width.
                            float lineCt = (float)labelRect.Width / (float)ticklabels.Font.Height;
                            if (lineCt > 1.4f && lineCt < 3f)
                            {
                                SizeF exactSize = TextHelperChart2007.GetExactTextSize(g, tempTick, ticklabels.Font);
                                if (exactSize.Width < maxLabelSize.Height && exactSize.Width >= labelRect.Width)
                                {
                                    labelRect.Height = UtilDrawing.ToCeilingInt(exactSize.Width);
                                    labelRect.Width = UtilDrawing.ToCeilingInt(exactSize.Height);
                                }
                            }
                        }
                        if (labelRect.Width > maxTickLabelHeightOfEveryRow)
                        {
                            // Bar and stacked bar charts with the category axis on the left may
                            // cap the row width at rectangle.X. This also needs the plot area at
                            // the X edge, a crossing type set, level plain text and a chart that
                            // is not a pivot chart. The label width is kept when it plus 10 pixels
                            // fits in rectangle.X, or when rectangle.X is under 80. Example: X 120
                            // and a 130-pixel label give 140 > 120, so the row width becomes 120.
                            if (axis.Chart.SourceChart.PlotArea.IsXEdge &&
                                axis.OriginalCrossType != CrossTypeChart.None
                                && ticklabels.Rotation == 0 && !ticklabels.IsEaVertText && !ticklabels.IsStackedText
                                && axis.AxisPositionType == AxisPositionTypeChart.Left &&
                                (axis.Chart.Type == ChartTypeChart.BarStacked || axis.Chart.Type == ChartTypeChart.Bar) &&
                                !axis.Chart.SourceChart.IsPivotChart)
                            {
                                int labelWidthWithMargin = 10 + labelRect.Width;

                                maxTickLabelHeightOfEveryRow = labelWidthWithMargin <= rectangle.X || rectangle.X < 80 ? labelRect.Width : rectangle.X;
                            }
                            else
                            {
                                maxTickLabelHeightOfEveryRow = labelRect.Width;
                            }
                        }

                        if (labelRect.Height > maxTickLabelWidthOfEveryRow)
                        {
                            maxTickLabelWidthOfEveryRow = labelRect.Height;
                        }

                        // The first and last visited labels spill half their along-axis size past
                        // the axis ends. With restart set, one slot (Width over slots, integer
                        // division) is taken off when the half is larger. Example: a 150-pixel
                        // label gives 75; with 600 over 12 slots the slot is 50, leaving 25.
                        if (i == 0)
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                maxTickLabelCount2 = labelRect.Height / 2;
                            }
                            else
                            {
                                maxTickLabelCount2 = labelRect.Width / 2;
                                if (restart && maxTickLabelCount2 > rectangle.Width / tickLabeledCount)
                                {
                                    maxTickLabelCount2 -= rectangle.Width / tickLabeledCount;

                                }
                            }

                        }
                        // The last label counts only when the spacing lands on the final index.
                        if (i == scales.Count - 1)
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                maxTickLabelCount3 = labelRect.Height / 2;
                            }
                            else
                            {
                                maxTickLabelCount3 = labelRect.Width / 2;
                                if (restart && maxTickLabelCount3 > rectangle.Width / tickLabeledCount)
                                {
                                    maxTickLabelCount3 -= rectangle.Width / tickLabeledCount;

                                }
                            }

                        }

                    }

                    // After the pass, the first-row sizes on the axis are refreshed, as in the
                    // auto-rotation loop.
                    maxDifferenceNumber++;
                    axis.TickMarkLabelHeightOfFirstRow = maxTickLabelWidthOfEveryRow;
                    axis.TickMarkLabelWidthOfFirstRow = maxTickLabelHeightOfEveryRow;

                    // radio shrinks only on axes that are not time scales. A vertical axis shrinks
                    // while the box is over 2.5 label heights tall and radio is above 0.3 (0.5,
                    // 0.4, 0.32, 0.256). A horizontal axis with an automatic plot area shrinks
                    // while the box is over twice the widest label and radio is at least 0.5, so
                    // only once, to 0.4.
                    if (!isTimeScale)
                    {
                        if (isDisplayAxisSameAsBar)
                        {
                            if (maxLabelSize.Height / (float)maxTickLabelWidthOfEveryRow > 2.5 && radio > 0.3)
                            {
                                radio = radio * 4f / 5f;
                                continue;

                            }
                        }
                        else
                        {
                            if (maxLabelSize.Width / (float)maxTickLabelHeightOfEveryRow > 2f && radio >= 0.5 && chart.PlotArea.IsSizeAuto)
                            {
                                radio = radio * 4f / 5f;
                                continue;
                            }
                        }
                    }
                    // Spacing is fine-tuned as in the auto-rotation loop, but with a 5-pixel
                    // margin. A vertical axis grows spacing while the tallest label is within 5
                    // pixels of the box height. A horizontal axis does so only for horizontal text
                    // whose widest label is within 5 pixels of the box width and under twice the
                    // largest word measure.
                    if (axis.IsAutoTickLabelSpacing && !record_isNeedChangeLabelSpace)
                    {
                        if (isDisplayAxisSameAsBar)
                        {

                            if (maxTickLabelHeightOfEveryRow != record_maxTickLabelHeightOfEveryRow ||
                                maxTickLabelWidthOfEveryRow != record_maxTickLabelWidthOfEveryRow)
                            {
                                if (maxTickLabelWidthOfEveryRow > maxLabelSize.Height - 5 && axis.TickLabelSpacing < tickLabeledCount)
                                {
                                    record_maxTickLabelHeightOfEveryRow = maxTickLabelHeightOfEveryRow;
                                    record_maxTickLabelWidthOfEveryRow = maxTickLabelWidthOfEveryRow;

                                    axis.TickLabelSpacing += unitCord;
                                    continue;
                                }
                            }
                            if (axis.TickLabelSpacing > 1)
                            {
                                axis.TickLabelSpacing -= unitCord;
                                if (axis.TickLabelSpacing < 1)
                                {
                                    axis.TickLabelSpacing = 1;
                                }
                                record_isNeedChangeLabelSpace = true;
                                continue;
                            }
                        }
                        else
                        {
                            if (maxTickLabelHeightOfEveryRow != record_maxTickLabelHeightOfEveryRow || maxTickLabelWidthOfEveryRow != record_maxTickLabelWidthOfEveryRow)
                            {
                                if (maxTickLabelHeightOfEveryRow > maxLabelSize.Width - 5 && maxTickLabelHeightOfEveryRow < 2 * HightTickLabel && ticklabels.VertType == TextVerticalTypeChart.Horizontal
                                    && axis.TickLabelSpacing < tickLabeledCount)
                                {
                                    record_maxTickLabelHeightOfEveryRow = maxTickLabelHeightOfEveryRow;
                                    record_maxTickLabelWidthOfEveryRow = maxTickLabelWidthOfEveryRow;
                                    axis.TickLabelSpacing += unitCord;
                                    continue;
                                }
                            }
                            if (axis.TickLabelSpacing > 1)
                            {
                                axis.TickLabelSpacing -= unitCord;
                                if (axis.TickLabelSpacing < 1)
                                {
                                    axis.TickLabelSpacing = 1;
                                }
                                record_isNeedChangeLabelSpace = true;
                                continue;
                            }
                        }
                    }
                    // With reversed plot order, the two end overflows are swapped before the loop
                    // is left.
                    if (axis.IsPlotOrderReversed)
                    {
                        int temp = maxTickLabelCount2;
                        maxTickLabelCount2 = maxTickLabelCount3;
                        maxTickLabelCount3 = temp;
                    }
                    break;
                }
            }
            else if (ticklabels.Rotation == 255)
            {
                // Rotation 255 is handled by counting characters rather than measuring text. Each
                // visited label's string is built and the longest by character count is kept. The
                // size is one 'H' wide by that many 'H' heights tall, capped at half the rectangle
                // height. ScaleSizes is not filled here, and OffsetPixel uses the 'H' width.
                Size labelChSize = TextHelperChart2007.GetTextSize(g, "H", ticklabels.Font);

                string maxStr = "";
                for (int i = 0; i < scales.Count; i += axis.TickLabelSpacing)
                {
                    if (i == 0)
                    {
                        axis.TickLabelsInternal.OffsetPixel = UtilDrawing.ToGeneralInt(labelChSize.Width * axis.TickLabelsInternal.Offset / labelCount);
                    }
                    string tickStr = "";
                    // On a time-scale axis with linked custom labels, the category label whose
                    // value converts to the same integer as the scale supplies the format. Without
                    // a match, the axis's own FormatScale text stays.
                    if (isTimeScale)
                    {
                        if (isLinkedSource && hasCustomCategoryLabels)
                        {
                            tickStr = FormatScale(axis, scales[i]);

                            foreach (CategoryLabelRender2007 categoryLabel in categoryLabels)
                            {
                                int labelValue;
                                if (Chart2DHelperChart2007.ConvertObjectToInt(categoryLabel.LabelValue, chart.IsDate1904, out labelValue)
                                    && labelValue == Convert.ToInt32(scales[i]))
                                {
                                    linkedFormat = categoryLabel.SourceFormat;
                                    categoryLabelIsCulture = categoryLabel.IsCulture;
                                    tickStr = DataLabelsHelperChart2007.FormatScale(axis.Chart.FormatRelInfo,
                                        scales[i], linkedFormat, categoryLabelIsCulture, chart.IsDate1904);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            tickStr = FormatScale(axis, scales[i]);
                        }

                    }
                    else
                    {
                        if (isLinkedSource)
                        {

                            linkedFormat = i < categoryLabels.Count
                                ? ((CategoryLabelRender2007)categoryLabels[i]).SourceFormat : "";
                            categoryLabelIsCulture = i < categoryLabels.Count
                                ? ((CategoryLabelRender2007)categoryLabels[i]).IsCulture : false;
                            if (firstSeries.IsXValueSeries && !axis.IsCombineScatter)
                            {
                                tickStr = DataLabelsHelperChart2007.FormatScale(axis.Chart.FormatRelInfo,
                                    Convert.ToDouble(scales[i]) * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()),
                                    format, isCulture, chart.IsDate1904);
                            }
                            else
                            {
                                tickStr = DataLabelsHelperChart2007.FormatScale(axis.Chart.FormatRelInfo,
                                        scales[i], linkedFormat, categoryLabelIsCulture, chart.IsDate1904);
                            }
                        }
                        else
                        {
                            tickStr = FormatScale(axis, scales[i]);
                        }
                    }

                    // Only character count decides which label is kept, so wide characters don't
                    // affect the choice.
                    if ((tickStr.Length > maxStr.Length))
                    {
                        maxStr = tickStr;
                    }
                }

                // Example: a 6-character longest label with an 'H' 15 pixels tall gives 90; a
                // rectangle 150 high caps it at 75.
                maxTickLabelHeightOfEveryRow = labelChSize.Width;

                maxTickLabelWidthOfEveryRow = maxStr.Length * labelChSize.Height;

                if (maxTickLabelWidthOfEveryRow > rectangle.Height / 2)
                    maxTickLabelWidthOfEveryRow = rectangle.Height / 2;

                axis.TickMarkLabelHeightOfFirstRow = maxTickLabelWidthOfEveryRow;
                axis.TickMarkLabelWidthOfFirstRow = maxTickLabelHeightOfEveryRow;

            }
            else
            {
                // For other fixed angles, radio stays 0.5 and nothing is re-measured; the while
                // loop only settles the spacing before a single measuring pass.
                float radio = 0.5f;

                float singleWidth = 0f;

                Size labelSize = TextHelperChart2007.GetTextSize(g, "a", ticklabels.Font);
                // With automatic spacing on a category axis, spacing grows until one spaced slot
                // is at least 1.325 'a' heights long, or until it reaches the slot count. Numeric
                // X axes use the interval length plus the size of "3", without rounding.
                while (true)
                {

                    if (firstSeries.IsXValueSeries)
                    {
                        int intervalCount = scales.Count - 1;
                        if (!(intervalCount > 0))
                        {
                            intervalCount = 1;
                        }
                        SizeF differenceSize = TextHelperChart2007.GetDifferenceTextSize(g, "3", ticklabels.Font);
                        if (isDisplayAxisSameAsBar)
                        {
                            singleWidth = (float)rectangle.Height / (float)intervalCount;

                            singleWidth += differenceSize.Height;
                        }
                        else
                        {
                            singleWidth = (float)rectangle.Width / (float)intervalCount;
                            singleWidth += differenceSize.Width;
                        }
                    }
                    else
                    {
                        if (isDisplayAxisSameAsBar)
                        {
                            singleWidth = (float)rectangle.Height / (float)tickLabeledCount * axis.TickLabelSpacing;
                        }
                        else
                        {
                            singleWidth = (float)rectangle.Width / (float)tickLabeledCount * axis.TickLabelSpacing;
                        }
                        if (axis.IsAutoTickLabelSpacing)
                        {
                            if (axis.TickLabelSpacing < tickLabeledCount && singleWidth < labelSize.Height * 1.325)
                            {
                                axis.TickLabelSpacing += unitCord;
                                continue;
                            }
                        }
                    }
                    break;
                }
                // All scales are measured here, each in a box whose along-axis room runs from its
                // slot centre to one end of the axis, as in the 45-degree case, floored at radio
                // of each dimension.
                for (int i = 0; i < scales.Count; i++)
                {
                    int colNumber = scales.Count - 1 - i;
                    if (isDisplayAxisSameAsBar)
                    {
                        if (axis.IsPlotOrderReversed)
                        {
                            if (ticklabels.Rotation > 0)
                            {
                                maxLabelSize.Width = (float)rectangle.Width * radio;
                                maxLabelSize.Height = (float)rectangle.Height - (float)i * singleWidth - singleWidth / 2f;
                            }
                            else
                            {
                                maxLabelSize.Width = (float)rectangle.Width * radio;
                                maxLabelSize.Height = (float)rectangle.Height - (float)colNumber * singleWidth - singleWidth / 2f;
                            }
                        }
                        else
                        {
                            if (ticklabels.Rotation > 0)
                            {
                                maxLabelSize.Width = (float)rectangle.Width * radio;
                                maxLabelSize.Height = (float)rectangle.Height - (float)colNumber * singleWidth - singleWidth / 2f;
                            }
                            else
                            {
                                maxLabelSize.Width = (float)rectangle.Width * radio;
                                maxLabelSize.Height = (float)rectangle.Height - (float)i * singleWidth - singleWidth / 2f;
                            }
                        }
                    }
                    else
                    {
                        if (axis.IsPlotOrderReversed)
                        {
                            if (ticklabels.Rotation > 0)
                            {
                                maxLabelSize.Width = (float)rectangle.Width - (float)i * singleWidth - singleWidth / 2f;
                                maxLabelSize.Height = (float)rectangle.Height * radio;
                            }
                            else
                            {
                                maxLabelSize.Width = (float)rectangle.Width - (float)colNumber * singleWidth - singleWidth / 2f;
                                maxLabelSize.Height = (float)rectangle.Height * radio;
                            }
                        }
                        else
                        {
                            if (ticklabels.Rotation > 0)
                            {
                                maxLabelSize.Width = (float)rectangle.Width - (float)colNumber * singleWidth - singleWidth / 2f;
                                maxLabelSize.Height = (float)rectangle.Height * radio;
                            }
                            else
                            {
                                maxLabelSize.Width = (float)rectangle.Width - (float)i * singleWidth - singleWidth / 2f;
                                maxLabelSize.Height = (float)rectangle.Height * radio;
                            }
                        }
                    }
                    if (maxLabelSize.Width < rectangle.Width * radio)
                    {
                        maxLabelSize.Width = rectangle.Width * radio;
                    }
                    if (maxLabelSize.Height < rectangle.Height * radio)
                    {
                        maxLabelSize.Height = rectangle.Height * radio;
                    }
                    // OffsetPixel is worked out from 'a' as elsewhere and then doubled: an 'a'
                    // width of 7 and Offset 100 give 7 × 100 / 300 × 2 ≈ 4.67 pixels.
                    if (i == 0)
                    {
                        labelSize = TextHelperChart2007.GetTextSize(g, "a", ticklabels.Font);
                        axis.TickLabelsInternal.OffsetPixel = (float)labelSize.Width * (float)axis.TickLabelsInternal.Offset / labelCount;
                        axis.TickLabelsInternal.OffsetPixel = axis.TickLabelsInternal.OffsetPixel * 2;
                    }
                    string scaleStr = "";
                    if (isLinkedSource)
                    {
                        linkedFormat = i < categoryLabels.Count
                            ? ((CategoryLabelRender2007)categoryLabels[i]).SourceFormat : "";
                        categoryLabelIsCulture = i < categoryLabels.Count
                            ? ((CategoryLabelRender2007)categoryLabels[i]).IsCulture : false;
                        if (firstSeries.IsXValueSeries && !axis.IsCombineScatter)
                        {
                            scaleStr = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                Convert.ToDouble(scales[i]) * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()),
                                format, isCulture, chart.IsDate1904);
                        }
                        else
                        {
                            scaleStr = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                scales[i], linkedFormat, categoryLabelIsCulture, chart.IsDate1904);
                        }
                    }
                    else
                    {
                        scaleStr = FormatScale(axis, scales[i]);
                    }
                    Size labelRect = TextHelperChart2007.GetTextBorderSize(g, scaleStr, ticklabels.Rotation, ticklabels.Font,
                        maxLabelSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, ticklabels.VertType, chart.IsCallByPdf);

                    if (labelRect.Width > maxTickLabelHeightOfEveryRow)
                    {
                        maxTickLabelHeightOfEveryRow = labelRect.Width;
                    }

                    if (labelRect.Height > maxTickLabelWidthOfEveryRow)
                    {
                        maxTickLabelWidthOfEveryRow = labelRect.Height;
                    }
                    axis.ScaleSizes[i] = labelRect;
                    // maxlabelWidt is the running maximum extent along the axis, like wordHeight
                    // in the auto-rotation loop: widths for a horizontal axis, heights for a
                    // vertical one.
                    int maxlabelWidt = maxTickLabelHeightOfEveryRow;
                    if (isDisplayAxisSameAsBar)
                    {
                        maxlabelWidt = maxTickLabelWidthOfEveryRow;
                    }
                    // Overflow past the axis ends is worked out as in the auto-rotation loop, but
                    // the label position is its slot start, moved to the slot centre only when
                    // labels sit between tick marks. Example: singleWidth 40 and i = 2 give 100
                    // between categories and 80 on tick marks.
                    switch (axis.AxisPositionType)
                    {
                        case AxisPositionTypeChart.Bottom:
                            if (axis.IsPlotOrderReversed)
                            {
                                if (ticklabels.Rotation > 0)
                                {
                                    float position = colNumber * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount2)
                                        {
                                            maxTickLabelCount2 = (int)overflow;
                                        }
                                    }
                                }
                                else
                                {
                                    float position = i * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount3)
                                        {
                                            maxTickLabelCount3 = (int)overflow;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (ticklabels.Rotation > 0)
                                {
                                    float position = i * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount2)
                                        {
                                            maxTickLabelCount2 = (int)overflow;
                                        }
                                    }
                                }
                                else
                                {
                                    float position = colNumber * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount3)
                                        {
                                            maxTickLabelCount3 = (int)overflow;
                                        }
                                    }
                                }
                            }
                            break;
                        case AxisPositionTypeChart.Top:
                            if (axis.IsPlotOrderReversed)
                            {
                                if (ticklabels.Rotation < 0)
                                {
                                    float position = colNumber * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount2)
                                        {
                                            maxTickLabelCount2 = (int)overflow;
                                        }
                                    }
                                }
                                else
                                {
                                    float position = i * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount3)
                                        {
                                            maxTickLabelCount3 = (int)overflow;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (ticklabels.Rotation < 0)
                                {
                                    float position = i * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount2)
                                        {
                                            maxTickLabelCount2 = (int)overflow;
                                        }
                                    }
                                }
                                else
                                {
                                    float position = colNumber * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount3)
                                        {
                                            maxTickLabelCount3 = (int)overflow;
                                        }
                                    }
                                }
                            }
                            break;
                        case AxisPositionTypeChart.Left:
                            if (axis.IsPlotOrderReversed)
                            {
                                if (ticklabels.Rotation > 0)
                                {
                                    float position = colNumber * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount2)
                                        {
                                            maxTickLabelCount2 = (int)overflow;
                                        }
                                    }
                                }
                                else
                                {
                                    float position = i * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount3)
                                        {
                                            maxTickLabelCount3 = (int)overflow;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (ticklabels.Rotation > 0)
                                {
                                    float position = i * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount2)
                                        {
                                            maxTickLabelCount2 = (int)overflow;
                                        }
                                    }
                                }
                                else
                                {
                                    float position = colNumber * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount3)
                                        {
                                            maxTickLabelCount3 = (int)overflow;
                                        }
                                    }
                                }
                            }
                            break;
                        case AxisPositionTypeChart.Right:
                            if (axis.IsPlotOrderReversed)
                            {
                                if (ticklabels.Rotation < 0)
                                {
                                    float position = colNumber * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount2)
                                        {
                                            maxTickLabelCount2 = (int)overflow;
                                        }
                                    }
                                }
                                else
                                {
                                    float position = i * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount3)
                                        {
                                            maxTickLabelCount3 = (int)overflow;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (ticklabels.Rotation < 0)
                                {
                                    float position = i * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount2)
                                        {
                                            maxTickLabelCount2 = (int)overflow;
                                        }
                                    }
                                }
                                else
                                {
                                    float position = colNumber * singleWidth;
                                    if (axis.AxisBetweenCategories)
                                    {
                                        position += singleWidth / 2f;
                                    }
                                    if (maxlabelWidt > position)
                                    {
                                        float overflow = maxlabelWidt - position;
                                        if (overflow > maxTickLabelCount3)
                                        {
                                            maxTickLabelCount3 = (int)overflow;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
                // This branch writes the first-row sizes once, after its single measuring loop.
                axis.TickMarkLabelWidthOfFirstRow = maxTickLabelHeightOfEveryRow;
                axis.TickMarkLabelHeightOfFirstRow = maxTickLabelWidthOfEveryRow;
            }


            // Multi-level category labels add to the label size.
            if (hasMultiCategories && categoryLabels.Count > 0)
            {

                #region Mutil category

                // The extra rows for multi-level categories are measured once, after the main
                // label layout. singleWidth is the length per interval (numeric X) or per slot,
                // and is passed to GetMaxCategoryListSize.
                float singleWidth = 0f;
                if (firstSeries.IsXValueSeries)
                {
                    int intervalCount = scales.Count - 1;
                    if (!(intervalCount > 0))
                    {
                        intervalCount = 1;
                    }
                    if (isDisplayAxisSameAsBar)
                    {
                        singleWidth = (float)rectangle.Height / (float)intervalCount;
                    }
                    else
                    {
                        singleWidth = (float)rectangle.Width / (float)intervalCount;
                    }
                }
                else
                {
                    if (isDisplayAxisSameAsBar)
                    {
                        singleWidth = (float)rectangle.Height / (float)tickLabeledCount;
                    }
                    else
                    {
                        singleWidth = (float)rectangle.Width / (float)tickLabeledCount;
                    }
                }

                // Level rows along a vertical axis are measured at 90 degrees; along a horizontal
                // axis they stay level.
                int angle = 0;
                if (isDisplayAxisSameAsBar)
                {
                    angle = 90;
                }
                for (int i = 0; i < multiCategories.Length; i++)
                {
                    // Each level's box splits the axis length by that level's item count and gives
                    // half of the cross size beside it.
                    ArrayList categoryList = multiCategories[i];
                    if (isDisplayAxisSameAsBar)
                    {
                        maxLabelSize.Height = (float)rectangle.Height / (float)categoryList.Count;
                        maxLabelSize.Width = rectangle.Width * 0.5f;

                    }
                    else
                    {
                        maxLabelSize.Width = (float)rectangle.Width / (float)categoryList.Count;
                        maxLabelSize.Height = rectangle.Height * 0.5f;
                    }
                    Size bound = GetMaxCategoryListSize(g, categoryList, angle, ticklabels, maxLabelSize, singleWidth);
                    // On a horizontal axis with more than two levels, a level row taller than 50
                    // pixels is cut to 25 (30 for high-low-close stock charts).
                    int cellMargin = 25;
                    if (bound.Height > cellMargin * 2 && angle == 0 &&
                        multiCategories.Length > 2)
                    {
                        bound.Height = cellMargin;
                        if (axis.Chart.Type == ChartTypeChart.StockHighLowClose)
                        {
                            bound.Height += 5;
                        }
                    }
                    // Each level adds its cross-axis extent: its width to the widths total for a
                    // vertical axis, its height to the heights total otherwise. Example: base
                    // labels 18 high plus two levels of 20 give 58.
                    if (isDisplayAxisSameAsBar)
                    {
                        maxTickLabelHeightOfEveryRow += bound.Width;

                    }
                    else
                    {
                        maxTickLabelWidthOfEveryRow += bound.Height;

                    }


                }

                #endregion


            }

            // The totals, including multi-level rows, go to TickMarkLabelWidth and
            // TickMarkLabelHeight, while the first-row fields set earlier keep the single-row
            // sizes.
            axis.TickMarkLabelWidth = maxTickLabelHeightOfEveryRow;
            axis.TickMarkLabelHeight = maxTickLabelWidthOfEveryRow;
            // The first rule that applies sets the out-of-range amounts. When
            // IsMaxLabelEffectOnTick holds, half the along-axis extent spills each way, so 120
            // gives 60. Otherwise IsMaxLabelEffectBetween spills half of what exceeds a slot, plus
            // 2: extent 90 and slot 50 give 22. Otherwise the measured start and far overflows are
            // used. If no rule applies, or the second finds no excess, the axis fields are left
            // unchanged.
            if (IsMaxLabelEffectOnTick(axis, firstSeries))
            {
                if (isDisplayAxisSameAsBar)
                {
                    axis.TickMarkLabelOutOfRangeLeftOrBottom = (float)maxTickLabelWidthOfEveryRow / (float)2;
                }
                else
                {
                    axis.TickMarkLabelOutOfRangeLeftOrBottom = (float)maxTickLabelHeightOfEveryRow / (float)2;

                }
                axis.TickMarkLabelOutOfRangeRightOrTop = axis.TickMarkLabelOutOfRangeLeftOrBottom;
            }
            else if (IsMaxLabelEffectBetween(axis, firstSeries))
            {
                float tickWidth;
                if (isDisplayAxisSameAsBar)
                {
                    tickWidth = (float)rectangle.Height / (float)tickLabeledCount;
                }
                else
                {
                    tickWidth = (float)rectangle.Width / (float)tickLabeledCount;
                }
                float outwidth = 0;

                if (isDisplayAxisSameAsBar)
                {
                    outwidth = (maxTickLabelWidthOfEveryRow - tickWidth) / 2;
                }
                else
                {
                    outwidth = (maxTickLabelHeightOfEveryRow - tickWidth) / 2;
                }
                if (outwidth > 0)
                {
                    axis.TickMarkLabelOutOfRangeLeftOrBottom = outwidth + 2;
                    axis.TickMarkLabelOutOfRangeRightOrTop = outwidth + 2;
                }
            }

            // Some empty tick labels maybe  be left or right of the axis
            else if (IsFirstOrLastEffect(axis, firstSeries) || restart)
            {
                // maxTickLabelCount2 goes to the left-or-bottom side and maxTickLabelCount3 to the
                // right-or-top side, after any swap for reversed plot order made in the loops.
                axis.TickMarkLabelOutOfRangeLeftOrBottom = maxTickLabelCount2;

                axis.TickMarkLabelOutOfRangeRightOrTop = maxTickLabelCount3;

            }

            #endregion



            // Width is the widest label extent and Height the tallest, each including multi-level
            // rows on the matching side.
            return new Size(maxTickLabelHeightOfEveryRow, maxTickLabelWidthOfEveryRow);
        }
        #endregion
        #endregion
    }
}
