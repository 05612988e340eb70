/*
 * Renders a 3-D pie chart from the first series in order and sizes the plot rectangle the pie is
 * drawn in. Render collects, per point, a fill colour, an absolute value and a label string. It
 * shrinks the default plot rectangle with FixPlotAreaFor3dPie, which also writes
 * chart.SliceRelativeHeight, then hands everything to PieChart3DChart2007 to draw slices and place
 * texts. AdjustPlotByDataLabels builds a throwaway pie on a candidate area and lays out its labels
 * with CaculateDataLabels, which stores each label box in TempRect. CalculateOffset and
 * GetOverstep then read those boxes to shrink the area by the labels' overflow. AdjustRectByPie is
 * a separate inset used only for auto-sized 3-D pie plot areas.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    /// 
    /// A utility class to help rendering the 3-Dimensional pie chart
    /// 
    internal struct Pie3DHelperChart2007
    {
        /// 
        /// A static method to adjust the given rectangle by the size of the pie chart
        /// 
        /// The render chart
        /// A rectangle that may need to be set bigger
        /// The series that may be bigger due to datalabeling
        internal static void AdjustRectByPie(ChartRender2007 chart, ref Rectangle rect, SeriesRender2007 aSeries)
        {
            //Check if the passed in parameters are valid
            if (!(rect.Width > 0 && rect.Height > 0))
                return;

            //This function is only used by pie chart
            if (chart.Type != ChartTypeChart.Pie3D
                && chart.Type != ChartTypeChart.Pie3DExploded)
                return;

            // Only an auto-sized plot area is inset; a manually sized one is returned exactly as
            // passed in.
            if (chart.PlotAreaInternal.IsSizeAuto)
            {
                // A fixed 4-pixel margin on every side: a 200x100 rectangle at (0,0) becomes
                // 192x92 at (4,4).
                int offset = 4;

                rect.X = rect.X + offset;
                rect.Y = rect.Y + offset;
                rect.Width = rect.Width - 2 * offset;
                rect.Height = rect.Height - 2 * offset;

                // Outside-end and automatic labels need room around the pie, so each side loses
                // another 6% of the chart's size, rounded up. Example: a chart 500 wide gives
                // ceiling(30) = 30, so the width shrinks by a further 60.
                if (aSeries.IsDataLabelsShown &&
                    (
                    aSeries.DataLabelsInternal.LabelPosition == LabelPositionTypeChart.OutsideEnd ||
                    aSeries.DataLabelsInternal.LabelPosition == LabelPositionTypeChart.Auto
                    ))
                {
                    int widthOffset = UtilDrawing.ToCeilingInt(chart.Width / 100f * 6f);
                    int heightOffset = UtilDrawing.ToCeilingInt(chart.Height / 100f * 6f);
                    rect.X = rect.X + widthOffset;
                    rect.Y = rect.Y + heightOffset;
                    rect.Width = rect.Width - 2 * widthOffset;
                    rect.Height = rect.Height - 2 * heightOffset;
                }
            }
        }

        /// 
        /// A method to fix the display for chart region
        /// 
        /// The plot area
        private static void FixPlotAreaFor3dPie(ref Rectangle rect, ChartRender2007 chart)
        {
            //Streching the area
            int width = UtilDrawing.ToCeilingInt(rect.Width / 400f * 3f);
            // Each side is inset by 3/400 of the dimension, rounded up. Example: 400x200 gives an
            // inset of 3 horizontally and ceiling(1.5) = 2 vertically, leaving 394x196.
            int height = UtilDrawing.ToCeilingInt(rect.Height / 400f * 3f);
            rect.X = rect.X + width;
            rect.Y = rect.Y + height;
            rect.Width = rect.Width - 2 * width;
            rect.Height = rect.Height - 2 * height;

            // Single scale factor shared by the pieHeight and pieWidth formulas and the final
            // SliceRelativeHeight, so all three stay consistent with HeightPercent.
            double fix = 1 / 7f / Math.Cos(Math.PI / 18d);

            // Elevation is held in degrees; Math.Sin and Math.Cos need radians.
            double elevation = (double)chart.Elevation * System.Math.PI / 180d;
            // pieHeight is the vertical extent needed if the pie uses the full width: a
            // sin(elevation) term for the top face plus a cos(elevation) term for the side wall
            // scaled by HeightPercent. pieWidth is the inverse, the widest pie that fits the full
            // height.
            double pieHeight = rect.Width * (Math.Sin(elevation) + fix * chart.HeightPercent / 100d * Math.Cos(elevation));
            double pieWidth = rect.Height / (Math.Sin(elevation) + fix *
                chart.HeightPercent / 100d * Math.Cos(elevation));

            // Width-limited and height-limited cases: if the full width fits, the height is cut
            // and the pie centred vertically; otherwise the width is cut and centred horizontally.
            // Example: elevation 90 gives sin 1 and cos near 0, so pieHeight equals the width; a
            // 300x200 rectangle then takes the else branch, pieWidth is 200 and X moves right by
            // 50.
            if (pieHeight <= (float)rect.Height)
            {
                rect.Y = UtilDrawing.ToGeneralInt((float)rect.Y + (float)rect.Height / 2f - pieHeight / 2.0);
                rect.Height = UtilDrawing.ToGeneralInt(pieHeight);
            }
            else
            {
                rect.X = UtilDrawing.ToGeneralInt((float)rect.X + (float)rect.Width / 2f - pieWidth / 2.0);
                rect.Width = UtilDrawing.ToGeneralInt(pieWidth);
            }



            // The side-wall height is recomputed from the final width and divided by the final
            // height. SliceRelativeHeight is therefore a fraction of the plot height, not a pixel
            // count.
            double temp1 = rect.Width * fix * chart.HeightPercent / 100d * Math.Cos(elevation);
            double temp2 = temp1 / rect.Height;

            // Overwritten on every call; Render and AdjustPlotByDataLabels both pass this value to
            // PieChart3DChart2007.
            chart.SliceRelativeHeight = (float)temp2;
        }

        /// 
        /// A static method of rendering of 3d pie chart
        /// 
        /// The graphics context
        /// The render chart
        internal static void Render(AbstractGraphics g, ChartRender2007 chart)
        {
            // Only the first series in order is drawn, and the list is indexed without an empty
            // check.
            SeriesRender2007 aSeries = (SeriesRender2007)chart.NSeriesInternal.GetSeriesByOrder()[0];

            ChartPointCollectionRender2007 points = aSeries.PointsInternal;

            // Index-aligned with points; these become the slice fill colours.
            Color[] colors = new Color[points.Count];

            // Theme palette with one colour per point for the chart's style.
            Color[] themeColors = chart.Themes.ThemeColors.GetSeriesColor(chart.StyleIndex, points.Count);

            for (int i = 0; i < points.Count; i++)
            {
                ChartPointRender2007 point = points.getInternalChartPoint(i);

                // With varied colours point i gets theme colour i; otherwise every slice gets the
                // series foreground. The colour stored in colors[i] is read back from the point
                // after the call.
                if (aSeries.IsColorVaried)
                {
                    point.AreaInternal.SetAutomaticForegroundColor(themeColors[i]);
                }
                else
                {
                    point.AreaInternal.SetAutomaticForegroundColor(
                        aSeries.AreaInternal.ForegroundColor);
                }
                colors[i] = point.AreaInternal.ForegroundColor;
            }

            // Slice sizes use absolute values, so -5 and 5 draw equal slices.
            double[] yValues = new double[points.Count];

            for (int i = 0; i < points.Count; i++)
            {
                ChartPointRender2007 point = points.getInternalChartPoint(i);

                yValues[i] = Math.Abs(point.YValue);
            }

            string[] texts = new string[points.Count];

            // The total uses the same absolute values, so percentages add to 1 across all points.
            double sum = 0;
            for (int i = 0; i < points.Count; i++)
            {
                sum += Math.Abs(points[i].YValue);
            }

            // An empty or all-zero series draws nothing. The return comes before g.Save and before
            // any border width is changed, so no state needs undoing.
            if (sum == 0)
            {
                return;
            }

            // Per-point share of the total, for example values 1 and -3 give sum 4 and percents
            // 0.25 and 0.75.
            for (int i = 0; i < points.Count; i++)
            {
                ChartPointRender2007 point = points.getInternalChartPoint(i);

                double m = Math.Abs(point.YValue);
                double percent = 0;
                if (sum != 0)
                {
                    percent = m / (double)sum;
                }

                texts[i] = Pie3DHelperChart2007.GetDataLabels(aSeries, i, percent);
            }

            // Starts from the default plot rectangle. FixPlotAreaFor3dPie must run before the pie
            // is built because it sets the SliceRelativeHeight passed in below.
            Rectangle newPlot = chart.PlotAreaInternal.DefaultRect;

            //Finally fix the plot area
            FixPlotAreaFor3dPie(ref newPlot, chart);

            // Visible borders wider than 1 are halved while drawing, for example 3 becomes 1.5,
            // and the real width is parked in OriginalWidth.
            float shadowWidth = (float)0.5;
            for (int i = 0; i < points.Count; i++)
            {
                ChartPointRender2007 point = points.getInternalChartPoint(i);

                if (!(point.BorderInternal.IsVisible && point.BorderInternal.LineStyleInternal.Width > 1))
                    continue;

                point.BorderInternal.LineStyleInternal.OriginalWidth =
                    point.BorderInternal.LineStyleInternal.Width;
                point.BorderInternal.LineStyleInternal.Width
                    = point.BorderInternal.LineStyleInternal.Width * shadowWidth;
            }

            // The graphics state is saved so the anti-alias setting is undone by the Restore at
            // the end.
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.SetSmoothingMode(
                System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            // The pie is disposed when drawing ends. Init must come before Draw, and PlaceTexts
            // runs after Draw so labels are painted over the slices.
            using (PieChart3DChart2007 pieChart = new PieChart3DChart2007(
                newPlot.X, newPlot.Y, newPlot.Width, newPlot.Height,
                yValues, colors, chart.SliceRelativeHeight, texts, points))
            {
                pieChart.Init(aSeries);

                pieChart.Draw(g);

                pieChart.PlaceTexts(g, aSeries);
            }


            // Puts back the widths parked above; an OriginalWidth of zero means nothing was stored
            // for that point.
            for (int i = 0; i < points.Count; i++)
            {
                ChartPointRender2007 point = points.getInternalChartPoint(i);
                if (!point.BorderInternal.IsVisible)
                    continue;

                if (point.BorderInternal.LineStyleInternal.OriginalWidth == 0)
                    continue;
                point.BorderInternal.LineStyleInternal.Width
                    = point.BorderInternal.LineStyleInternal.OriginalWidth;
            }

            // Returns the graphics context to the state saved before anti-aliasing was turned on.
            g.Restore(state);
        }

        /// 
        /// Get the data label of the point
        /// 
        /// Render series 
        /// The index of the chart point
        /// the percent to display
        /// Return the data label
        private static string GetDataLabels(SeriesRender2007 aSeries, int chartPointIndex, double percent)
        {
            ChartRender2007 chart = aSeries.Chart;
            ChartPointRender2007 point = aSeries.PointsInternal.getInternalChartPoint(chartPointIndex);
            ArrayList categories = aSeries.Chart.NSeriesInternal.CategoryLabelsInternal;
            AxisRender2007 xAxis = chart.CategoryAxisInternal;

            // A point that is N/A or not plotted gets an empty label.
            if (PieHelperChart2007.IsNAOrNotPlottedChartPoint(point))
                return "";

            DataLabelsRender2007 labels = point.DataLabelsInternal;

            string value = aSeries.Name;

            // Showing the percentage forces source linking for the category text and clears the
            // label's own format for it.
            bool isCatLinkToSource = labels.LinkedSource;

            if (labels.IsPercentageShown)
                isCatLinkToSource = true;

            string catFormat = labels.IsPercentageShown ? "" : labels.Format;

            string category = null;
            if (isCatLinkToSource)
            {
                // When linked, the category format and culture come from the category label at
                // this index, or empty and false if the index is out of range.
                catFormat =
                (chartPointIndex >= 0 && chartPointIndex < categories.Count) ? ((CategoryLabelRender2007)categories[chartPointIndex]).SourceFormat : "";
                bool isCatCulture =
                (chartPointIndex >= 0 && chartPointIndex < categories.Count) ? ((CategoryLabelRender2007)categories[chartPointIndex]).IsCulture : false;
                // An index beyond the axis scales yields chart.OtherOfLocalName instead of a
                // formatted category.
                category = (chartPointIndex < 0 || chartPointIndex >= xAxis.Scales.Count) ? chart.OtherOfLocalName : DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, xAxis.Scales[chartPointIndex], catFormat, isCatCulture, chart.IsDate1904);
            }
            else
            {
                category
                  = (chartPointIndex < 0 || chartPointIndex >= xAxis.Scales.Count)
                    ? chart.OtherOfLocalName
                    : DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                         xAxis.Scales[chartPointIndex], catFormat, labels.IsCulture, chart.IsDate1904);
            }
            // The same rule decides the value text: showing the percentage forces the point's own
            // source format.
            bool isValideLinkToSource = labels.LinkedSource;

            if (labels.IsPercentageShown)
                isValideLinkToSource = true;

            string valueFormat = labels.IsPercentageShown ? "" : labels.Format;

            string num;
            if (isValideLinkToSource)
            {
                // When linked, the value uses the point's own YFormat and culture.
                num = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, (object)point.YValue, point.YFormat, point.YValueIsCulture, chart.IsDate1904);
            }
            else
            {
                num = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, (object)point.YValue, valueFormat, labels.IsCulture, chart.IsDate1904);
            }

            string per;
            // The percentage uses "0%" when the label is linked or has no or General format;
            // otherwise the label's own format. Under the usual number-format rules 0.25 becomes
            // "25%" with "0%", or "25.0%" with "0.0%".
            if (labels.LinkedSource || labels.Format == "" || labels.Format == "General")
            {
                //If the format is general, it should be displayed as 0%
                per = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, (object)percent, "0%", false, chart.IsDate1904);
            }
            else
            {
                string f = labels.Format == "" ? "0%" : labels.Format;
                per = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, (object)percent, f,
                    labels.IsCulture, chart.IsDate1904);
            }

            string sp = labels.SeparatorValue;

            // Without custom text, the shown parts are joined in the fixed order series name,
            // category, value, percentage. The separator goes only between non-empty text, so
            // category "East", value "40" and percentage "25%" with separator ", " give "East, 40,
            // 25%".
            string text = "";
            if (labels.Text == null)
            {
                if (labels.IsSeriesNameShown)
                    text += value;
                if (labels.IsCategoryNameShown)
                {
                    if (text != "") text += sp;
                    text += category;
                }
                if (labels.IsValueShown)
                {
                    if (text != "") text += sp;
                    text += num;
                }
                if (labels.IsPercentageShown)
                {
                    if (text != "") text += sp;
                    text += per;
                }
            }
            else if (labels.IsRichText)
            {
                // Rich text: each run replaces at most one placeholder kind, the first matched in
                // this order. The run's Text is overwritten on the label itself, so a later call
                // sees the already substituted text.
                string tempText = "";
                for (int j = 0; j < labels.RichCharactersList.Count; j++)
                {
                    IRichCharactersChart richCharact = labels.RichCharactersList[j];
                    if (richCharact.Text.IndexOf("[SERIES NAME]") >= 0)
                    {
                        richCharact.Text = richCharact.Text.Replace("[SERIES NAME]", value);
                    }
                    else if (richCharact.Text.IndexOf("[CATEGORY NAME]") >= 0)
                    {
                        richCharact.Text = richCharact.Text.Replace("[CATEGORY NAME]", category);
                    }
                    else if (richCharact.Text.IndexOf("[VALUE]") >= 0)
                    {
                        richCharact.Text = richCharact.Text.Replace("[VALUE]", num);
                    }
                    else if (richCharact.Text.IndexOf("[PERCENTAGE]") >= 0)
                    {
                        richCharact.Text = richCharact.Text.Replace("[PERCENTAGE]", per);
                    }

                    tempText += richCharact.Text;
                }
                text = tempText;
            }
            else
            {
                // Plain custom text. An empty string returns at once, and only the first
                // placeholder kind found in this order is replaced. [XVALUE] maps to the category
                // and [YVALUE] to the value text.
                text = labels.Text;

                if (text == "")
                {
                    return "";
                }

                if (text.IndexOf("[SERIES NAME]") >= 0)
                {
                    text = text.Replace("[SERIES NAME]", value);
                }
                else if (text.IndexOf("[CATEGORY NAME]") >= 0)
                {
                    text = text.Replace("[CATEGORY NAME]", category);
                }
                else if (text.IndexOf("[VALUE]") >= 0)
                {
                    text = text.Replace("[VALUE]", num);
                }
                else if (text.IndexOf("[XVALUE]") >= 0)
                {
                    text = text.Replace("[XVALUE]", category);
                }
                else if (text.IndexOf("[YVALUE]") >= 0)
                {
                    text = text.Replace("[YVALUE]", num);
                }
            }
            return text;
        }

        ///  
        /// Replace this chart's plot area, just like latest Excel. 
        ///  
        /// The graphics 
        /// Series 
        /// The default plotarea of this chart.  
        /// Sizes of this pie chart's data labels. 
        /// Return the real available plot area 
        internal static Rectangle AdjustPlotByDataLabels(AbstractGraphics graphics, SeriesRender2007 aSeries, Rectangle plotArea, double[] values, Color[] colors, string[] texts)
        {
            // Measures label placement on a candidate area without drawing anything.
            ChartRender2007 chart = aSeries.Chart;
            ChartPointCollectionRender2007 cps = aSeries.PointsInternal;

            // The pie here is only a layout model and is disposed on return. It uses whatever
            // SliceRelativeHeight the last FixPlotAreaFor3dPie call left.
            using (PieChart3DChart2007 pie = new PieChart3DChart2007(plotArea.X, plotArea.Y,
               plotArea.Width, plotArea.Height, values, colors,
               chart.SliceRelativeHeight, texts, cps))
            {
                pie.Init(aSeries);

                Rectangle real = new Rectangle();

                // When the plot position is not automatic, the candidate area is returned
                // unchanged.
                real = plotArea;

                // Fills each label's TempRect, which CalculateOffset reads next, so this must run
                // first; the returned list is not needed here.
                CaculateDataLabels(graphics, pie);

                if (aSeries.Chart.PlotAreaInternal.IsXAuto)
                {
                    SizeF offset = CalculateOffset(plotArea, aSeries);

                    // Overflow is capped at 30% of each dimension per side. Example: 400 wide with
                    // 150 overflow is capped to 120, leaving a width of 400 - 240 = 160.
                    if (offset.Width > plotArea.Width * 0.3f)
                    {
                        offset.Width = plotArea.Width * 0.3f;
                    }
                    if (offset.Height > plotArea.Height * 0.3f)
                    {
                        offset.Height = plotArea.Height * 0.3f;
                    }

                    // The same offset is removed from both sides so the pie stays centred;
                    // fractional offsets are truncated.
                    real.X = plotArea.X + (int)offset.Width;
                    real.Width = plotArea.Width - 2 * (int)offset.Width;
                    real.Y = plotArea.Y + (int)offset.Height;
                    real.Height = plotArea.Height - 2 * (int)offset.Height;

                    // The reduced area is then fitted to the pie's proportions, which also updates
                    // SliceRelativeHeight.
                    FixPlotAreaFor3dPie(ref real, chart);
                }

                return real;
            }


        }


        /// 
        /// Caculate the location and size of the three dimensions.
        /// 
        /// The Graphics index
        /// The 3D pie chart
        /// return the rendered data label rect
        private static ArrayList CaculateDataLabels(AbstractGraphics graphics, PieChart3DChart2007 pieChart)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            ChartRender2007 chart = pieChart.ChartPoints.Chart;

            // Percentages come from the pie's own Values; a zero sum makes every percent 0 instead
            // of dividing by zero.
            double sum = 0;

            foreach (double v in pieChart.Values)
                sum += (double)v;

            ArrayList labelRects = new ArrayList();

            foreach (PieSliceChart2007 slice in pieChart.Slices)
            {
                // Slices without text get no box, and their label's TempRect keeps its earlier
                // value.
                if (slice == null || slice.Text.Length < 1)
                {
                    continue;
                }

                ChartPointRender2007 point = slice.ChartPoint;

                SeriesRender2007 aSeries = point.ChartPoints.ASeries;

                DataLabelsRender2007 labels = point.DataLabelsInternal;

                double percent;
                if (sum == 0)
                {
                    percent = 0d;
                }
                else
                {
                    percent = (double)Math.Abs(point.YValue) / sum;
                }

                // Width budget for measuring the label: 17.5% of the chart width with a visible
                // frame, 20% without, in both branches. Example: an 800-wide chart gives 140 or
                // 160; the height budget is the full chart height.
                float pieWidth;
                if (chart.PlotAreaInternal.IsXAuto)
                {
                    if (labels.ChartFrameInternal.BorderInternal.IsVisible)
                    {
                        pieWidth = chart.Width * 0.175f;
                    }
                    else
                    {
                        pieWidth = chart.Width * 0.2f;
                    }
                }
                else
                {
                    if (labels.ChartFrameInternal.BorderInternal.IsVisible)
                    {
                        pieWidth = chart.Width * 0.175f;
                    }
                    else
                    {
                        pieWidth = chart.Width * 0.2f;
                    }
                }

                float pieHeight = chart.Height;
                SizeF sizeOfLabel = PieHelperChart2007.GetDataLabelsSize(graphics, chart.NSeriesInternal, aSeries.Index,
                    point.Index, percent, pieWidth, pieHeight, 0);

                RectangleF rect = RectangleF.Empty;
                float angle;
                PointF textLocation;

                // The label box is anchored to the slice's text point differently for each label
                // position.
                switch (labels.LabelPosition)
                {
                    // Center takes the point at 0.25 and centres the label box on it.
                    case LabelPositionTypeChart.Center:
                        textLocation = slice.GetTextPosition(0.25f, out angle);
                        textLocation.X = textLocation.X - sizeOfLabel.Width / 2;
                        textLocation.Y = textLocation.Y - sizeOfLabel.Height / 2;
                        break;
                    // InsideEnd pulls the box back by width times cos(angle) on the right half and
                    // height times sin(angle) for angles in (0,180). Example: at angle 0 the box
                    // moves left by its full width with Y unchanged; at 90 only Y moves, up by the
                    // full height.
                    case LabelPositionTypeChart.InsideEnd:
                        textLocation = slice.GetTextPosition(0.5f, out angle);
                        double cosValue = (double)angle * System.Math.PI / 180;
                        if (angle > 270 || angle < 90)
                        {
                            textLocation.X = textLocation.X - (float)(sizeOfLabel.Width * System.Math.Cos(cosValue));
                        }
                        if (angle > 0 && angle < 180)
                        {
                            textLocation.Y = textLocation.Y - (float)(sizeOfLabel.Height * System.Math.Sin(cosValue));
                        }
                        break;
                    // Other positions: the X shift grows linearly from 0 at 67.5 degrees to the
                    // full width at 112.5, stays full through 247.5, and falls back to 0 by 292.5.
                    // Example: at 90 degrees the shift is 22.5 x width / 45 = width / 2, centring
                    // the box.
                    default:
                        textLocation = slice.GetTextPosition(0.5f, out angle);
                        //We adjust x
                        //If angle is between 67.5 degree and 112.5 degree
                        if (angle > 67.5 && angle < 112.5)
                        {
                            textLocation.X = (float)(textLocation.X - ((angle - 67.5) * sizeOfLabel.Width) / 45);
                        }
                        //if angle is between 112.5 degree and 247.5 degree
                        else if (angle >= 112.5 && angle <= 247.5)
                        {
                            textLocation.X = textLocation.X - sizeOfLabel.Width;
                        }
                        //If angle is between 247.5 degree and 292.5 degree
                        else if (angle > 247.5 && angle < 292.5)
                        {
                            textLocation.X
                                = (float)(textLocation.X - sizeOfLabel.Width + ((angle - 247.5) * sizeOfLabel.Width) / 45);
                        }

                        //We Adjust Y
                        if (angle >= 0 && angle <= 180)
                        {
                            textLocation.Y = textLocation.Y + slice.SliceHeight;
                        }

                        //If angle < 225 degree
                        else if (angle < 225 && angle > 180)
                        {
                            textLocation.Y = (float)(textLocation.Y - ((angle - 135) * sizeOfLabel.Height) / 90);
                        }

                        else if (angle >= 225 && angle <= 315)
                        {
                            textLocation.Y = textLocation.Y - sizeOfLabel.Height;
                        }
                        else if (angle > 315 && angle <= 360)
                        {
                            textLocation.Y = (float)(textLocation.Y - sizeOfLabel.Height + ((angle - 315) * sizeOfLabel.Height) / 90);
                        }


                        break;
                }
                // The box is kept in TempRect for CalculateOffset and also returned in the list.
                rect = new RectangleF(textLocation, sizeOfLabel);
                labels.TempRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
                labelRects.Add(rect);
            }
            format.Dispose();
            return labelRects;
        }

        /// 
        /// Caculate the offset needed by the data labels.
        /// 
        /// The plot area
        /// The series
        /// return the offset of width and height
        private static SizeF CalculateOffset(Rectangle plotArea, SeriesRender2007 aSeries)
        {
            // Converts to floating point so the overflow test compares against label boxes in the
            // same units.
            return CalculateOffset(UtilDrawing.ToRectangleF(plotArea), aSeries);

        }


        /// 
        /// Caculate the offset needed by the data labels.
        /// 
        /// The plot area
        /// The series
        /// return the offset of width and height
        private static SizeF CalculateOffset(RectangleF plotArea, SeriesRender2007 aSeries)
        {
            SizeF offset = new SizeF(0, 0);
            for (int i = 0; i < aSeries.PointsInternal.Count; i++)
            {
                ChartPointRender2007 cp = aSeries.PointsInternal.getInternalChartPoint(i);
                DataLabelsRender2007 labels = cp.DataLabelsInternal;

                // Only Center, OutsideEnd and Custom labels count toward the overflow; every other
                // position is ignored.
                if (labels.LabelPosition == LabelPositionTypeChart.Center ||
                    labels.LabelPosition == LabelPositionTypeChart.OutsideEnd
                    || labels.LabelPosition == LabelPositionTypeChart.Custom)
                    GetOverstep(plotArea, labels.TempRect, ref offset);
            }
            return offset;
        }

        /// 
        /// This function is giving the height and width of label. We reduce the plot area by height and width.
        /// 
        /// The plot Area
        /// The rectangle of the label
        /// the offset of height and width
        private static void GetOverstep(RectangleF plotArea, RectangleF rectLabel, ref SizeF offset)
        {
            // An empty box, such as a label never laid out, adds nothing.
            if (rectLabel.IsEmpty) return;

            // Left and right overflow share offset.Width and top and bottom share offset.Height,
            // keeping the largest value over all labels. The caller trims both sides equally, so
            // labels 8 past the left edge and 12 past the right edge give a width offset of 12.
            if (rectLabel.Left < plotArea.Left)
            {
                float t = plotArea.Left - rectLabel.Left;
                if (t > offset.Width)
                {
                    offset.Width = t;
                }
            }


            if (rectLabel.Right > plotArea.Right)
            {
                float t1 = rectLabel.Right - plotArea.Right;

                if (t1 > offset.Width)
                {
                    offset.Width = t1;
                }
            }

            if (rectLabel.Top < plotArea.Top)
            {
                float t = plotArea.Top - rectLabel.Top;
                if (t > offset.Height)
                {
                    offset.Height = t;
                }
            }

            if (rectLabel.Bottom > plotArea.Bottom)
            {
                float t1 = rectLabel.Bottom - plotArea.Bottom;
                if (t1 > offset.Height)
                {
                    offset.Height = t1;
                }
            }
        }
    }
}
