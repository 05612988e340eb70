/*
 * Works out the size and position of a chart legend, shrinks the plot area to make room for it,
 * and then draws each legend entry's key and text. The placement methods
 * (SetLegendPositionAndAdjustPlot and its Trend variant) call the size methods, which build on
 * GetLegendKeySizeTrend, GetMaxSizeOfEntry, GetAllSizeOfEntries and GetMaxCountOfEntry. Render and
 * RenderTrend then lay entries out in rows and columns inside the legend frame and call the
 * RenderLegendKey overloads. All of these share state through the legend object: the size step
 * sets IsFrameBlankWide, MaxItemCount and DefaultRect, and GetAllSizeOfEntries refills
 * LegendItemSize, which IsCanAddCountOfRow reads. For that reason, sizing and placement must run
 * before the render methods.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Holds only static members, so it is used purely as a container for helper methods and
    /// carries no per-instance data.
    /// </summary>
    internal struct LegendHelperChart2007
    {
        static internal int FRAME_BLANK = 4;
        /// <summary>
        /// Fraction of the key rectangle's height that the point-based key drawing and the
        /// per-series key size use for markers. For example, a key 20 units tall gives a default
        /// marker of 20 × 0.4 = 8.
        /// </summary>
        static internal float RATE_OF_LEGENDMARK = 0.4f;
        #region private
        /// <summary>
        /// Measures every series name with the chart frame font and keeps the largest width and the
        /// largest height separately, so the two may come from different series. An empty series
        /// collection returns 0×0, which GetLegendKeySize treats as "no names".
        /// </summary>
        static private SizeF GetMaxSizeOfSeriesName(AbstractGraphics g, LegendRender2007 legend)
        {
            SeriesRender aSeries;
            SeriesCollectionRender nSeries = legend.ChartFrameInternal.Chart.NSeries;

            SizeF maxSeriesNameSize = new SizeF(0, 0);
            SizeF serieName;
            for (int index = 0; index < nSeries.Count; index++)
            {
                aSeries = nSeries[index];
                serieName = g.MeasureString(aSeries.Name, legend.ChartFrameInternal.Font);
                if (maxSeriesNameSize.Width < serieName.Width)
                {
                    maxSeriesNameSize.Width = serieName.Width;
                }
                if (maxSeriesNameSize.Height < serieName.Height)
                {
                    maxSeriesNameSize.Height = serieName.Height;
                }
            }
            return maxSeriesNameSize;
        }

        /// <summary>
        /// Gives the width of all series names laid end to end, with no keys or spacing, and the
        /// height of the tallest name. For example, names 30 and 45 wide with heights 14 and 16
        /// give 75×16.
        /// </summary>
        static internal SizeF GetAllSizeOfSeriesName(AbstractGraphics g, LegendRender2007 legend)
        {
            SeriesRender aSeries;
            SeriesCollectionRender nSeries = legend.ChartFrameInternal.Chart.NSeries;

            SizeF AllSizeOfSeriesName = new SizeF(0, 0);
            SizeF serieName;
            for (int index = 0; index < nSeries.Count; index++)
            {
                aSeries = nSeries[index];
                serieName = g.MeasureString(aSeries.Name, legend.ChartFrameInternal.Font);

                AllSizeOfSeriesName.Width += serieName.Width;
                if (AllSizeOfSeriesName.Height < serieName.Height)
                {
                    AllSizeOfSeriesName.Height = serieName.Height;
                }
            }
            return AllSizeOfSeriesName;
        }

        /// <summary>
        /// Returns true as soon as one series has a visible line and also draws markers in the
        /// plot. A series like that needs a line-length key instead of a square, and the loop stops
        /// at the first match.
        /// </summary>
        static bool HasWideMark(SeriesCollectionRender2007 nSeries)
        {
            bool flag = false;
            for (int i = 0; i < nSeries.Count; i++)
            {
                SeriesRender2007 serie = nSeries.GetInternalSeries(i);
                if (serie.LineInternal.IsVisible && serie.IsDrawMarkerInPlot)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
        /// <summary>
        /// The key height follows the tallest series name and the width is scaled from it. When any
        /// series needs a line-plus-marker key, the width switches to the fixed automatic line
        /// length instead.
        /// </summary>
        static internal SizeF GetLegendKeySize(AbstractGraphics g, LegendRender2007 legend)
        {
            SizeF maxSeriesNameSize = GetMaxSizeOfSeriesName(g, legend);
            bool hasWideMark = HasWideMark(legend.ChartFrameInternal.Chart.NSeriesInternal);
            // A zero maximum width means there are no series or every name measured empty, so the
            // legend's own font height is used as the key height.
            if (maxSeriesNameSize.Width == 0)
            {
                if (hasWideMark)
                {
                    return new SizeF((float)ChartConstantsChart2007.AutoLengendKeyLineLength, legend.MaxEntryFontHeight);
                }
                else
                {
                    return new SizeF((float)legend.KeyHeight, legend.MaxEntryFontHeight);
                }
            }
            else
            {
                // Example: a tallest name 16 high gives a square key 16 ×
                // SquareMarkerSizeRateInLegend wide and 16 high, unless a wide mark replaces the
                // width.
                float squareWidth = maxSeriesNameSize.Height * ChartConstantsChart2007.SquareMarkerSizeRateInLegend;
                float squareHeight = maxSeriesNameSize.Height;
                if (hasWideMark)
                {
                    squareWidth = ChartConstantsChart2007.AutoLengendKeyLineLength;
                }
                return new SizeF(squareWidth, squareHeight);
            }
        }

        /// <summary>
        /// Only the Left and Right positions change the rectangle here, and both overlay branches
        /// centre it the same way. Top, Bottom, Corner and NotDocked keep the placement already
        /// stored in DefaultRect.
        /// </summary>
        static internal void SetAdjustLegendPosition(LegendRender2007 legend, Rectangle plotRect)
        {
            #region new code
            Size legendSize = legend.ChartFrameInternal.DefaultRect.Size;
            int plotHeight = plotRect.Height;
            int plotWidth = plotRect.Width;
            switch (legend.LegendPosition)
            {
                case LegendPositionTypeChart.Bottom:
                case LegendPositionTypeChart.Top:
                    break;
                case LegendPositionTypeChart.Corner:
                    break;
                case LegendPositionTypeChart.Left:
                case LegendPositionTypeChart.Right:
                    if (legend.ChartFrameInternal.Chart.Title.OverLay)
                    {
                        // Centres the legend vertically on the plot with integer division. For
                        // example, plot Y 50, plot height 300 and legend height 100 give Y = 50 +
                        // (300 − 100) / 2 = 150.
                        legend.ChartFrameInternal.DefaultRect.Y = plotRect.Y + (plotHeight - legendSize.Height) / 2;
                    }
                    else
                    {
                        legend.ChartFrameInternal.DefaultRect.Y = plotRect.Y + (plotHeight - legendSize.Height) / 2;
                    }
                    break;
                case LegendPositionTypeChart.NotDocked:
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Draws the key for one series, using the series' own area and line formatting. Its shape
        /// depends on the series kind: a circle for bubbles, a square when markers are not drawn in
        /// the plot, and otherwise a short line with an optional marker.
        /// </summary>
        static internal void RenderLegendKey(AbstractGraphics g, RectangleF rect, SeriesRender2007 aSeries)
        {
            ChartTypeChart serieType = aSeries.Type;
            // The width clamp below is applied to the object returned by Clone, not to
            // aSeries.LineInternal directly.
            LineRender2007 keyLine = (LineRender2007)((LineRender2007)aSeries.LineInternal).Clone();

            int keyWidth = (int)keyLine.Width;
            // The cast truncates before the cap, so a 5-unit line draws at 2 and a 1.5-unit line
            // draws at 1.
            if (keyWidth > 2) keyWidth = 2;
            keyLine.LineStyleInternal.Width = keyWidth;

            if (aSeries.IsBubbleSeries)
            {
                float size = rect.Width;
                // The circle's diameter is the rectangle's width and it is centred vertically. If
                // the rectangle is wider than it is tall, the offset is negative and the circle
                // extends above the rectangle.
                RectangleF keyRect = new RectangleF(rect.X, rect.Y + (rect.Height - size) / 2, size, size);
                using (GraphicsPath circle = new GraphicsPath())
                {
                    circle.AddEllipse(keyRect);

                    aSeries.AreaInternal.Paint(circle);
                    keyLine.Paint(circle);
                }
            }
            else if (!aSeries.IsDrawMarkerInPlot)
            {
                float width = rect.Width;
                // Makes a square of side rect.Width, centred on the middle of the rectangle's
                // height, and rounds it to whole units before filling and outlining it.
                RectangleF keyRect = new RectangleF(rect.X, rect.Y + (rect.Height - width) / 2, width, width);
                keyRect = UtilDrawing.RoundRect(keyRect);

                aSeries.AreaInternal.Paint(keyRect);
                keyLine.Paint(keyRect);
            }
            else
            {
                if (aSeries.LineInternal.IsVisible)
                {
                    keyLine.Paint(
                        new PointF(rect.X, rect.Y + rect.Height / 2),
                        new PointF(rect.X + rect.Width, rect.Y + rect.Height / 2));
                }
                if (aSeries.MarkerInternal.IsVisible)
                {
                    float pointerX = rect.X + rect.Width / 2;
                    float pointerY = rect.Y + rect.Height / 2;
                    float size;
                    // The marker keeps its own size unless that exceeds the key height times the
                    // square-marker rate, which caps it.
                    float size1 = rect.Height * ChartConstantsChart2007.SquareMarkerSizeRateInLegend;
                    size = aSeries.MarkerInternal.MarkerSize ;
                    if (size > size1) size = size1;
                    aSeries.MarkerInternal.Paint(pointerX, pointerY, size);
                }
            }
        }

        /// <summary>
        /// Picks a marker shape for a series. An index of −1 gives Square and bubble series give
        /// Circle. Any other index cycles through nine shapes: index % 9 + 2 lands in 2..10 for
        /// non-negative values, so 11 → 2 → 4 → Triangle. A negative index other than −1 keeps its
        /// sign under % and falls to None (for example −5 → −3).
        /// </summary>
        static internal ChartMarkerTypeChart GetMarkerTypeOfSepecifiedSeriecs(SeriesRender2007 aSeries, int index)
        {
            if (index == -1)
            {
                return ChartMarkerTypeChart.Square;
            }
            else if (aSeries.Type == ChartTypeChart.Bubble) return ChartMarkerTypeChart.Circle;
            else
            {
                index %= 9;
                index += 2;
                switch (index)
                {
                    case 2:
                        return ChartMarkerTypeChart.Diamond;
                    case 3:
                        return ChartMarkerTypeChart.Square;
                    case 4:
                        return ChartMarkerTypeChart.Triangle;
                    case 5:
                        return ChartMarkerTypeChart.SquareX;
                    case 6:
                        return ChartMarkerTypeChart.SquareStar;
                    case 7:
                        return ChartMarkerTypeChart.Circle;
                    case 8:
                        return ChartMarkerTypeChart.SquarePlus;
                    case 9:
                        return ChartMarkerTypeChart.Dot;
                    case 10:
                        return ChartMarkerTypeChart.Dash;
                    default:
                        return ChartMarkerTypeChart.None;
                }
            }
        }
        /// <summary>
        /// Decides whether the legend lists one entry per data point instead of one per series.
        /// Treemap and sunburst charts always do. Otherwise there must be exactly one series of a
        /// listed type, and that series must vary colours by point, be a solid-filled stacked
        /// column with more than five points, or have points whose formatting differs.
        /// </summary>
        static internal bool IsRenderLengendByPoint(ChartRender2007 chart)
        {
            if (chart.Type == ChartTypeChart.Treemap || chart.Type == ChartTypeChart.Sunburst)
            {
                return true;
            }

            if (chart.NSeriesInternal.Count != 1)
            {
                return false;
            }

            SeriesRender2007 serie = chart.NSeriesInternal.GetInternalSeries(0);
            // The array is rebuilt on every call and searched linearly. Only these types can
            // switch to per-point entries.
            ChartTypeChart[] types =
            {
                 ChartTypeChart.Column,
                 ChartTypeChart.Column100PercentStacked,
                 ChartTypeChart.Column3D,
                 ChartTypeChart.Column3D100PercentStacked,
                 ChartTypeChart.Column3DClustered,
                 ChartTypeChart.Column3DStacked,
                 ChartTypeChart.ColumnStacked,
                 ChartTypeChart.Bar,
                 ChartTypeChart.Bar100PercentStacked,
                 ChartTypeChart.Bar3D100PercentStacked,
                 ChartTypeChart.Bar3DClustered,
                 ChartTypeChart.BarStacked,
                 ChartTypeChart.Line,
                 ChartTypeChart.Line100PercentStacked,
                 ChartTypeChart.Line100PercentStackedWithDataMarkers,
                 ChartTypeChart.Line3D,
                 ChartTypeChart.LineStacked,
                 ChartTypeChart.LineStackedWithDataMarkers,
                 ChartTypeChart.LineWithDataMarkers,
                 ChartTypeChart.Scatter,
                 ChartTypeChart.ScatterConnectedByCurvesWithDataMarker,
                 ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker,
                 ChartTypeChart.ScatterConnectedByLinesWithDataMarker,
                 ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker,
                 ChartTypeChart.Radar,
                 ChartTypeChart.RadarFilled,
                 ChartTypeChart.RadarWithDataMarkers,
                 ChartTypeChart.Bubble,
                 ChartTypeChart.Bubble3D,
                 ChartTypeChart.Cylinder,
                 ChartTypeChart.Cylinder100PercentStacked,
                 ChartTypeChart.CylindricalBar,
                 ChartTypeChart.CylindricalBar100PercentStacked,
                 ChartTypeChart.CylindricalBarStacked,
                 ChartTypeChart.CylindricalColumn3D,
                 ChartTypeChart.CylinderStacked,
                 ChartTypeChart.Cone,
                 ChartTypeChart.Cone100PercentStacked,
                 ChartTypeChart.ConeStacked,
                 ChartTypeChart.ConicalBar,
                 ChartTypeChart.ConicalBar100PercentStacked,
                 ChartTypeChart.ConicalBarStacked,
                 ChartTypeChart.ConicalColumn3D,
                 ChartTypeChart.Pyramid,
                 ChartTypeChart.Pyramid100PercentStacked,
                 ChartTypeChart.PyramidBar,
                 ChartTypeChart.PyramidBar100PercentStacked,
                 ChartTypeChart.PyramidBarStacked,
                 ChartTypeChart.PyramidColumn3D,
                 ChartTypeChart.PyramidStacked
             };
            int i;
            for (i = 0; i < types.Length; i++)
            {
                if (serie.Type == types[i])
                {
                    break;
                }
            }
            // The index reaches types.Length only when the loop finished without a break, meaning
            // the series type is not in the list.
            if (i == types.Length)
            {
                return false;
            }
            else
            {
                ChartPointCollectionRender2007 points = serie.PointsInternal;
                ChartTypeChart type = serie.Type;
                #region

                // Colour variation by point makes the legend per-point straight away, before any
                // formatting comparison.
                if (serie.IsColorVaried) return true;
                if (serie.Area.FillFormat is FillFormatChart)
                {
                    if (((FillFormatChart)serie.Area.FillFormat).FormattingType == FormattingTypeChart.Solid
                        && chart.Type == ChartTypeChart.ColumnStacked && chart.NSeriesInternal.Count == 1
                        && serie.PointsInternal.Count > 5)
                    {
                        return true;
                    }

                }
                #endregion
                // With zero points nothing is compared. With one point PointIsSame returns true,
                // so the legend stays per-series.
                if (points.Count > 0)
                {
                    if (!PointIsSame(points)) return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Compares each point with point 0. A point matches only when its area and its whole
        /// border are equal and its marker is equal too. The first mismatch returns false. The loop
        /// starts at 1, so an empty or one-point collection returns true without reading any point.
        /// </summary>
        static bool PointIsSame(ChartPointCollectionRender2007 points)
        {
            for (int i = 1; i < points.Count; i++)
            {
                if (!(points.getInternalChartPoint(0).AreaInternal.IsEquals(points.getInternalChartPoint(i).AreaInternal)
                    && points.getInternalChartPoint(0).BorderInternal.IsEqualsAll(points.getInternalChartPoint(i).BorderInternal))
                    || !points.getInternalChartPoint(0).MarkerInternal.IsEquals(points.getInternalChartPoint(i).MarkerInternal))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Draws a per-point legend for a single series, so each entry's key uses the formatting of
        /// the point whose index is entry.ID. It refreshes the actual frame rectangle, paints the
        /// frame, and then chooses between one row and a grid of rows and columns. Horizontal and
        /// vertical gaps are spread across the frame before each entry is drawn clipped to it.
        /// </summary>
        static internal void Render(AbstractGraphics g, LegendRender2007 legend, SeriesRender2007 aSeries)
        {
            legend.ChartFrameInternal.SetActualRect();
            LegendEntrieCollectionRender2007 values = legend.DisPlayLegendEntries;
            int numerOFEnties = legend.DisPlayLegendEntries.DisplayEntryCount;
            ChartRender c = legend.ChartFrameInternal.Chart;


            legend.ChartFrameInternal.Paint();
            // One third of the chart height is used as the height limit when measuring wrapped
            // entry text for the grid layout.
            float split = c.Height / 3.0F;

            SizeF oneKeySize = GetLegendKeySizeTrend(g, legend);
            int blank = legend.FrameBlank;
            int textSpan = legend.TextSpan;
            float oneColumnSpan = legend.OneColumnSpan;
            float multiColumnSpan = legend.MultiColumnSpan;
            int textRowNumber = 1;
            int width = legend.ChartFrameInternal.ActualRect.Width;
            int height = legend.ChartFrameInternal.ActualRect.Height;

            int countInOneLine, countOfLine;
            float blankOfTwoItemsInOneLine = 0;
            float allBlankOfItemInMultiLine = 0;
            SizeF maxSizeOfText = SizeF.Empty;
            int maxOneItemSizeWidth = 0;
            SizeF textSize = SizeF.Empty;

            //得到全部的宽度，以判断它是多行还是一行显示
            SizeF allTextSize = LegendHelperChart2007.GetAllSizeOfEntries(g, legend, new SizeF(c.Width, c.Height));

            // The text widths already include textSpan on both sides of each entry. For example,
            // three keys 10 wide plus texts totalling 150 give allWidth = 180.
            int allWidth = (int)(oneKeySize.Width * numerOFEnties + allTextSize.Width);
            bool useFrameBlankWideInMultiLine = false, useFrameBlankWide = false;
            if (allWidth <= width - blank)  // 一行可以显示完
            {
                countInOneLine = numerOFEnties;
                countOfLine = 1;
                // Spreads the leftover width evenly per item. For example, width 300, blank 4 and
                // allWidth 180 give (300 − 4 − 180) / 3 ≈ 38.7 per item.
                blankOfTwoItemsInOneLine = (float)(width - blank - allWidth) / countInOneLine;
                // In the single-row case the vertical padding is whatever frame height remains
                // above one font height.
                allBlankOfItemInMultiLine = (float)(height - legend.MaxEntryFontHeight * countOfLine) / countOfLine;
                useFrameBlankWideInMultiLine = true;
                // The wider left margin is used only when the size step set IsFrameBlankWide and
                // the per-item gap exceeds the item count. The second blank is then taken from the
                // spare width here and added to the starting x below.
                if (blankOfTwoItemsInOneLine > countInOneLine && legend.IsFrameBlankWide)
                {
                    blankOfTwoItemsInOneLine = (float)(width - 2 * blank - allWidth) / countInOneLine;
                    useFrameBlankWide = true;
                }
            }
            else  //先根据宽度判断出每行的个数，再得到行数
            {
                //第一步先根据宽度得到每行的个数
                int countDivide = width - blank;
                // The width left for text in one grid cell after a single key.
                int maxSizeOfTextWidth = countDivide - (int)oneKeySize.Width;
                textSize = new SizeF(maxSizeOfTextWidth, split);
                maxSizeOfText = LegendHelperChart2007.GetMaxSizeOfEntry(g, legend, textSize);
                maxOneItemSizeWidth = (int)(oneKeySize.Width + maxSizeOfText.Width);

                // Columns are the usable width divided by the widest item, rounded down. For
                // example, 296 / 90 gives 3 columns.
                countInOneLine = UtilDrawing.ToFloorInt((float)countDivide / (float)maxOneItemSizeWidth);
                // Forces at least one column even when a single item is wider than the frame.
                if (countInOneLine < 1) countInOneLine = 1; // just a temp fix for 25244

                //第二步再根据每行的个数得到行数
                if (legend.ChartFrameInternal.IsSizeAuto && legend.MaxItemCount > 0 && countInOneLine == 1)
                {
                    countOfLine = legend.MaxItemCount;
                }
                else
                {
                    // Rows are entries divided by columns, rounded up. For example, 7 entries in 3
                    // columns give 3 rows.
                    countOfLine = UtilDrawing.ToCeilingInt((float)numerOFEnties / (float)countInOneLine);
                }

                // For a frame with a fixed size, rows that would overflow produce a negative
                // vertical gap. In that case one extra column is tried, but only if
                // IsCanAddCountOfRow confirms every row still fits the width.
                if (!legend.ChartFrameInternal.IsSizeAuto)
                {
                    allBlankOfItemInMultiLine = (float)(height - maxSizeOfText.Height * countOfLine) / countOfLine;//allBlankOfItemInOneLine
                    int countReSize = width - blank;
                    if (countInOneLine < numerOFEnties && allBlankOfItemInMultiLine < 0 && IsCanAddCountOfRow(legend, countReSize, countInOneLine + 1, oneKeySize.Width))
                    {
                        countInOneLine++;
                        countOfLine = UtilDrawing.ToCeilingInt((float)numerOFEnties / (float)countInOneLine);
                    }
                }

                // When there are more columns than rows, the columns are rebalanced. For example,
                // 5 entries in 4 columns need 2 rows, and ceil(5 / 2) = 3 reduces the columns to
                // 3.
                if (countOfLine > 1)
                {
                    if (countInOneLine > countOfLine)
                    {
                        int temp = (int)Math.Ceiling((float)numerOFEnties / (float)countOfLine);
                        if (temp < countInOneLine)
                            countInOneLine = temp;
                    }
                }

                // Rows that fit are the frame height over the text height, rounded down, plus 15%
                // of that as tolerance. For example, 100 / 28 = 3.57 gives 3, and 3.57 + 0.45 =
                // 4.02 gives 4, which allows a partly clipped last row.
                int heightOfLegend = UtilDrawing.ToFloorInt(height / maxSizeOfText.Height);
                int countForFit = UtilDrawing.ToFloorInt(height / maxSizeOfText.Height + heightOfLegend * 0.15f); // 可显示的文字行数
                if (countForFit == 0) // 如果可显示文字行数为0，则显示个数设置为1。
                {
                    countOfLine = 1;
                }
                else if (countOfLine > countForFit)
                {
                    countOfLine = countForFit; // 如果有足够空间显示数据，则显示相应个数的行
                }

                // Both gaps are recomputed with the final counts. The vertical gap turns negative
                // when the rows do not fully fit.
                blankOfTwoItemsInOneLine = (float)(countDivide - maxOneItemSizeWidth * countInOneLine) / countInOneLine;
                allBlankOfItemInMultiLine = (float)(height - maxSizeOfText.Height * countOfLine) / countOfLine;
                // How many font heights the tallest wrapped text spans. For example, 34 / 16
                // rounds up to 3.
                textRowNumber = UtilDrawing.ToCeilingInt(maxSizeOfText.Height / legend.MaxEntryFontHeight);
            }

            // A negative horizontal gap would pull items left over one another, so it is floored
            // at zero.
            if (blankOfTwoItemsInOneLine < 0)
            {
                blankOfTwoItemsInOneLine = 0;
            }

            // Entries whose text is a single line get at least OneColumnSpan between rows.
            // Multi-line entries keep the computed gap, which may be smaller.
            if (textRowNumber < 2)
            {
                if (allBlankOfItemInMultiLine < oneColumnSpan)
                {
                    allBlankOfItemInMultiLine = oneColumnSpan;
                }
            }

            // The start point is the frame corner plus one blank, a second blank when the wide
            // margin applies, and half a per-item gap, so the gaps are split between both ends of
            // the row.
            float x = legend.ChartFrameInternal.ActualRect.X;
            float y = legend.ChartFrameInternal.ActualRect.Y;

            x += blank;
            if (useFrameBlankWide)
            {
                x += blank;
            }
            x += (float)blankOfTwoItemsInOneLine / 2;

            // Both branches add half the vertical gap. A negative gap moves the first row above
            // the frame top, where the clip hides the overflow.
            if (allBlankOfItemInMultiLine > 0)
            {
                y += allBlankOfItemInMultiLine / 2;
            }
            else
            {
                y += allBlankOfItemInMultiLine / 2;
            }

            // The graphics state is saved and the clip narrowed to the legend frame so that
            // overflowing rows and text are cut off. The state is restored after the loop.
            GraphicsState save = g.Save();
            RectangleF clip = g.ClipBounds;
            g.SetClip(legend.ChartFrameInternal.ActualRect);
            //for some font such as Comic Sans, default GenericTypographic will mix some char when 
            //some japanese rich text occurred and put them together to display.
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            for (int lu = 0; lu < legend.DisPlayLegendEntries.Count; lu++)
            {
                LegendEntryRender2007 entry = (LegendEntryRender2007)legend.DisPlayLegendEntries[lu];
                // A deleted entry draws nothing and does not move x or y.
                if (entry.IsDeleted == true) continue;

                // Drawing stops once the next row would start below the frame.
                if (y > legend.ChartFrameInternal.ActualRect.Bottom) break;

                RectangleF legendRect = new RectangleF(x, y, oneKeySize.Width, oneKeySize.Height);
                // entry.ID is passed as the point index, so the key copies that point's fill,
                // border and marker.
                RenderLegendKey(g, legendRect, aSeries, entry.ID);

                string val = entry.Name;
                PointF temp = new PointF(x + oneKeySize.Width + textSpan, y);
                bool isRtl = UtilDrawing.IsRTL(val);
                // Text that yields direction-aware runs is drawn as rich text built from those
                // runs. Otherwise, when the legend's display font has a combined font name, a
                // one-run rich text is used. In every other case the plain text path below is
                // taken.
                ArrayList runList = UtilDrawing.GetArabicDataFormatRunList(val, legend.TextDirection, legend.ChartFrame.CellFont, false);
                RichCharactersCollection list = null;
                if (runList.Count > 0)
                {
                    list = new RichCharactersCollection();
                    UtilDrawing.ToArabicRichText(runList, list, entry.Font, entry.FontColor, new FontEffectChart());
                }
                else if (entry.CellFont is TextOptions)
                {
                    TextOptions displayFont = c.SourceChart.Legend.GetDisplayFont() as TextOptions;
                    if (displayFont != null && displayFont.IsComboFontName())
                    {
                        list = new RichCharactersCollection();
                        list.Add(entry.Name, entry.Font, entry.FontColor, entry.FontEffect, RichTextTypeChart.Word,
                            displayFont.Spacing);
                    }
                }

                // Single-row flow layout: each entry's text is drawn at its natural width, and x
                // advances by the measured width of that text.
                if (useFrameBlankWideInMultiLine)
                {
                    Size size = legend.ChartFrameInternal.ActualRect.Size;
                    if (list != null)
                    {
                        RenderRichText(g, new RectangleF(temp.X, temp.Y, size.Width, size.Height), list, legend.Rotation,
                            entry.Font, isRtl, legend.ChartFrame.CellFont as TextOptions,
                            c.ImageOptions.WarningCallback, c.IsCallByPdf);
                    }
                    else if (legend.Rotation == 0)
                    {
                        using (SolidBrush brush = new SolidBrush(entry.FontColor))
                        {
                            g.DrawString(val,
                                entry.Font,
                                    brush,
                                        temp.X, temp.Y,
                                        sf);
                        }
                    }
                    else
                    {
                        // Rotated plain text is measured as a bounding box first and then drawn
                        // centred inside a box of that size at the text position.
                        Size borderSize = TextHelperChart2007.GetTextBorderSize(g, val, legend.Rotation, entry.Font, size,
                            TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, 0, c.IsCallByPdf);
                        TextHelperChart2007.RenderText(g, new RectangleF(temp.X, temp.Y, borderSize.Width, borderSize.Height),
                            val, legend.Rotation, entry.Font, entry.FontColor,
                            TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, 0, TextDirectionType.Context);
                    }
                    // Keeps the measuring height at least one unit above the tallest font so the
                    // measurement is not cut off.
                    if (size.Height < legend.MaxEntryFontHeight)
                    {
                        size.Height = UtilDrawing.ToGeneralInt(legend.MaxEntryFontHeight + 1);
                    }
                    // 加了一个1象素的“上标”。1象素大概是0.75磅
                    SizeF textSizeF = UtilDrawing.MeasureString(g, c.IsCallByPdf, val,
                        entry.Font, PalDrawingUtil.ToSizeF(size));
                    // Advances past the key, the measured text and textSpan on both sides. For
                    // example, key 10, text 50, textSpan 3 and gap 20 move x by 86 in total with
                    // the next line.
                    x += oneKeySize.Width + textSizeF.Width + 2 * textSpan;
                    x += (float)blankOfTwoItemsInOneLine;
                }
                else
                {
                    // In grid mode the text rectangle uses the measuring bound chosen earlier
                    // (textSize), not the entry's own measured size, rounded up to whole units.
                    float rectWidth = UtilDrawing.ToCeilingInt(textSize.Width);
                    float rectHeight = UtilDrawing.ToCeilingInt(textSize.Height);
                    RectangleF nameRect = new RectangleF(temp.X, temp.Y, rectWidth, rectHeight);
                    if (list != null)
                    {
                        RenderRichText(g, nameRect, list, legend.Rotation, entry.Font, isRtl,
                            legend.ChartFrame.CellFont as TextOptions, c.ImageOptions.WarningCallback, c.IsCallByPdf);
                    }
                    else
                    {
                        SizeF sizeF = g.MeasureString(val, entry.Font);
                        TextOptions displayFont = c.SourceChart.Legend.GetDisplayFont() as TextOptions;
                        // Plain text wider than its rectangle by more than 2 units, for an entry
                        // that has parent category levels, is drawn as word-wrapped rich text
                        // instead of being cut off.
                        if (sizeF.Width > nameRect.Width + 2 && displayFont != null && entry.parentCount > 0)
                        {
                            list = new RichCharactersCollection();
                            list.Add(entry.Name, entry.Font, entry.FontColor, entry.FontEffect, RichTextTypeChart.Word,
                                displayFont.Spacing);
                            RenderRichText(g, nameRect, list, legend.Rotation, entry.Font, isRtl,
                                legend.ChartFrame.CellFont as TextOptions, c.ImageOptions.WarningCallback, c.IsCallByPdf);
                        }
                        else
                        {
                            using (SolidBrush brush = new SolidBrush(entry.FontColor))
                            {
                                g.DrawString(val,
                                    entry.Font,
                                        brush,
                                            nameRect,
                                            sf);
                            }
                        }
                    }

                    // Grid cells have a fixed width, so every entry moves x by the widest item
                    // plus the gap.
                    x += (float)maxOneItemSizeWidth;
                    x += (float)blankOfTwoItemsInOneLine;

                    // After every countInOneLine entries, x returns to the left margin plus half a
                    // gap (without the wide-margin blank) and y moves down by one text height plus
                    // the vertical gap.
                    if ((lu + 1) % countInOneLine == 0)
                    {
                        x = legend.ChartFrameInternal.ActualRect.X + blank;
                        x += (float)blankOfTwoItemsInOneLine / 2;
                        y += maxSizeOfText.Height;
                        y += allBlankOfItemInMultiLine;
                    }
                    // Drawing stops when the middle of the next row would fall below the frame, so
                    // a row may be at most half clipped.
                    if (y + maxSizeOfText.Height / 2 > legend.ChartFrameInternal.ActualRect.Bottom)
                    {
                        break;
                    }
                }

            }
            sf.Dispose();
            g.Restore(save);
        }

        /// <summary>
        /// Draws rich text with near/near alignment, optionally rotated about the layout's centre.
        /// For rotation, the layout's width and height are swapped and it is centred on the origin,
        /// the origin is moved to the old centre, and the drawing is rotated by −rotation degrees.
        /// For example, a 100×20 box at (0,0) becomes (−10, −50, 20, 100) around (50, 10). The
        /// graphics state is restored afterwards.
        /// </summary>
        static void RenderRichText(AbstractGraphics g, RectangleF layout, IRichCharactersCollection richCharactersList,
            int rotation, Font font, bool isRtl,
            TextOptions textOpt, IWarningCallback warningCallback, bool isCallByPdf)
        {
            GraphicsState save = g.Save();
            if (rotation != 0)
            {  // 旋转点中心。
                float centerX = layout.X + layout.Width / 2;
                float centerY = layout.Y + layout.Height / 2;
                layout = new RectangleF(-layout.Height / 2, -layout.Width / 2, layout.Height, layout.Width);
                g.TranslateTransform(centerX, centerY);
                g.RotateTransform(-rotation);
            }
            RichAlignmentChart alignment = new RichAlignmentChart();

            alignment.TextHorizontalAlignment = StringAlignment.Near;
            alignment.TextVerticalAlignment = StringAlignment.Near;

            RichTextChart richText = new RichTextChart(layout, alignment, richCharactersList,
                font, isRtl, true, true, true);

            richText.TextOpt = textOpt;
            richText.warningCallback = warningCallback;
            richText.Render(g, isCallByPdf);
            g.Restore(save);
        }

        /// <summary>
        /// Draws a per-point key using the formatting of the point at pointIndex. When there is no
        /// point at that index, the series' virtual point is used instead, and if that is also null
        /// nothing is drawn.
        /// </summary>
        static internal void RenderLegendKey(AbstractGraphics g, RectangleF rect, SeriesRender2007 aSeries, int pointIndex)
        {
            ChartTypeChart serieType = aSeries.Type;
            ChartPointRender2007 point = aSeries.PointsInternal.getInternalChartPoint(pointIndex);
            if (point == null)
            {
                point = aSeries.VirtualPointInternal;
                if (point == null)
                {
                    return;
                }
            }
            if (aSeries.IsBubbleSeries)
            {
                // Bubble keys here use the legend's KeyHeight for the circle's size, not the
                // rectangle's width.
                float size = aSeries.Chart.LegendInternal.KeyHeight;
                RectangleF keyRect = new RectangleF(rect.X, rect.Y + (rect.Height - size) / 2, size, size);
                using (GraphicsPath circle = new GraphicsPath())
                {
                    circle.AddEllipse(keyRect);

                    point.AreaInternal.Paint(circle);
                    point.BorderInternal.Paint(circle);
                }
            }
            else if (!aSeries.IsDrawMarkerInPlot)
            {
                float width = rect.Width;
                // The height is set equal to the width on purpose, so the key is a square centred
                // vertically in the rectangle.
                float height = rect.Width;
                RectangleF keyRect = new RectangleF(rect.X, rect.Y + rect.Height / 2 - height / 2, width, height);
                keyRect = UtilDrawing.RoundRect(keyRect);

                point.AreaInternal.Paint(keyRect);
                point.BorderInternal.Paint(keyRect);
            }
            else
            {
                if (aSeries.LineInternal.IsVisible)
                {
                    point.BorderInternal.Paint(
                           rect.X, rect.Y + rect.Height / 2,
                           rect.X + rect.Width, rect.Y + rect.Height / 2);
                }
                if (point.MarkerInternal.IsVisible)
                {
                    float pointerX = rect.X + rect.Width / 2;
                    float pointerY = rect.Y + rect.Height / 2;
                    float size;
                    // Marker size rules: a size of 0 gives 0.4 × key height; a size up to that cap
                    // is used as is; anything larger grows from the cap by markerSize / chart-area
                    // height, limited to 1. For example, key height 20 gives a cap of 8; size 12
                    // in a 400-high area gives 8 × 1.03 = 8.24, and the result never passes 16.
                    if (aSeries.MarkerInternal.MarkerSize == 0)
                    {
                        //默认为最小
                        size = rect.Height*RATE_OF_LEGENDMARK;
                    }
                    else
                    {
                        if (aSeries.MarkerInternal.MarkerSize <= rect.Height*RATE_OF_LEGENDMARK)
                        {

                            size = aSeries.MarkerInternal.MarkerSize ;
                        }
                        else
                        {
                            float rate = (aSeries.MarkerInternal.MarkerSize/ aSeries.Chart.ChartAreaInternal.Height);
                            if (rate > 1) rate = 1;
                            size = rect.Height*RATE_OF_LEGENDMARK*(1 + rate);
                        }
                    }
                    point.MarkerInternal.Paint(pointerX, pointerY, size);
                }
            }
        }

        /// <summary>
        /// Finds the largest per-point legend text. It uses the category labels of the series' axis
        /// group, each formatted together with its parent levels. Points beyond the label count are
        /// measured as a single space. When there are no labels, the numbers 1..N are measured
        /// instead. A zero width returns the legend's font height with width 0.
        /// </summary>
        static internal SizeF GetMaxSizeOfLegendEntity(AbstractGraphics g, LegendRender2007 legend, SeriesRender2007 aSeries)
        {
            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            SizeF maxSizeOfEntity = new SizeF(0, 0);
            SizeF sizeOfEntity;
            ChartRender2007 chart = legend.ChartFrameInternal.Chart;
            ArrayList labels;
            if (aSeries.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                labels = chart.NSeriesInternal.CategoryLabelsInternal;
            }
            else
            {
                labels = chart.NSeriesInternal.Category2LabelsInternal;
            }
            if (labels.Count > 0)
            {
                for (int ia = 0; ia < points.Count; ia++)
                {
                    if (labels.Count > ia)
                    {

                        CategoryLabelRender2007 label = (CategoryLabelRender2007)labels[ia];
                        int temp = 0;
                        // The parent-level count returned through temp is not needed for
                        // measuring, so it is discarded.
                        string strLabel = GetLegendTextWithParent(chart, label, chart.IsDate1904, ref temp);

                        sizeOfEntity = g.MeasureString(strLabel, legend.ChartFrameInternal.Font);
                    }
                    else
                    {
                        sizeOfEntity = g.MeasureString(" ", legend.ChartFrameInternal.Font);
                    }
                    if (maxSizeOfEntity.Width < sizeOfEntity.Width)
                    {
                        maxSizeOfEntity.Width = sizeOfEntity.Width;
                    }
                    if (maxSizeOfEntity.Height < sizeOfEntity.Height)
                    {
                        maxSizeOfEntity.Height = sizeOfEntity.Height;
                    }
                }
            }
            else
            {
                for (int ib = 1; ib <= points.Count; ib++)
                {
                    sizeOfEntity = g.MeasureString(ib.ToString(), legend.ChartFrameInternal.Font);
                    if (maxSizeOfEntity.Width < sizeOfEntity.Width)
                    {
                        maxSizeOfEntity.Width = sizeOfEntity.Width;
                    }
                    if (maxSizeOfEntity.Height < sizeOfEntity.Height)
                    {
                        maxSizeOfEntity.Height = sizeOfEntity.Height;
                    }
                }
            }
            if (maxSizeOfEntity.Width == 0)
            {
                return new SizeF(0, legend.MaxEntryFontHeight);
            }
            return maxSizeOfEntity;
        }

        /// <summary>
        /// Formats a category label and puts each ancestor's formatted text in front of it,
        /// separated by a space, adding one to parentCount per level. For example, "Jan" under
        /// "North" becomes "North Jan" with parentCount increased by 1. An empty label that is a
        /// later child (ChildPos &gt; 0) is returned empty, without its parents.
        /// </summary>
        internal static string GetLegendTextWithParent(ChartRender2007 chart, CategoryLabelRender categoryLabel, bool date1904, ref int parentCount)
        {

            string strLabel = FormatLegendText(chart, categoryLabel, date1904);
            if (string.IsNullOrEmpty(strLabel) && categoryLabel is CategoryLabelRender2007)
            {
                CategoryLabelRender2007 categoryLabel2007 = (CategoryLabelRender2007)categoryLabel;
                if (categoryLabel2007.ChildPos > 0)
                {
                    return strLabel;
                }
            }
            while (categoryLabel.Parent != null)
            {
                categoryLabel = categoryLabel.Parent;
                strLabel = FormatLegendText(chart, categoryLabel, date1904) + " " + strLabel;
                parentCount++;
            }
            return strLabel;
        }

        /// <summary>
        /// Date labels are converted to a serial number, turned into a date using the 1904 or 1900
        /// system and formatted with the label's source format. If the value cannot be converted to
        /// a double, its raw text is returned. Other labels are formatted directly with the source
        /// format.
        /// </summary>
        private static string FormatLegendText(ChartRender2007 chart, CategoryLabelRender categoryLabel, bool date1904)
        {
            DateTime dateTime;
            string sourceFormat = categoryLabel.SourceFormat;
            if (categoryLabel.IsDate)
            {
                double d = 0;
                try
                {
                    d = Convert.ToDouble(categoryLabel.LabelValue);
                }
                catch
                {
                    return categoryLabel.LabelValue.ToString();
                }
                dateTime = UtilDrawing.GetDateTimeFromDouble(d, date1904);
                return CellStringConverterChart.GetConvertedString(chart.FormatRelInfo, dateTime, sourceFormat, date1904);
            }

            return CellStringConverterChart.GetConvertedString(chart.FormatRelInfo, categoryLabel.LabelValue, sourceFormat);

        }



        /// <summary>
        /// Sums the widths of all category-label texts, or of the numbers 1..N when there are no
        /// labels, and keeps the tallest height. This gives the one-row size of a per-point
        /// legend's text.
        /// </summary>
        static internal SizeF GetAllSizeOfLegendEntity(AbstractGraphics g, LegendRender2007 legend, SeriesRender2007 aSeries)
        {
            ChartRender2007 chart = legend.ChartFrameInternal.Chart;
            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            SizeF AllSizeInOneLine = new SizeF(0, 0);
            SizeF AllSizeOfEntity;
            ArrayList labels;
            if (aSeries.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                labels = chart.NSeriesInternal.CategoryLabelsInternal;
            }
            else
            {
                labels = chart.NSeriesInternal.Category2LabelsInternal;
            }
            if (labels.Count > 0)
            {
                for (int lu = 0; lu < labels.Count; lu++)
                {
                    // Labels are measured as text only when there are at least as many labels as
                    // points. Otherwise each label counts as the width of a single space.
                    if (labels.Count >= points.Count)
                    {
                        CategoryLabelRender2007 label = (CategoryLabelRender2007)labels[lu];
                        int temp = 0;
                        string strLabel = GetLegendTextWithParent(legend.ChartFrameInternal.Chart, label, chart.IsDate1904, ref temp);
                        AllSizeOfEntity = g.MeasureString(strLabel, legend.ChartFrameInternal.Font);
                    }
                    else
                    {
                        AllSizeOfEntity = g.MeasureString(" ", legend.ChartFrameInternal.Font);
                    }
                    AllSizeInOneLine.Width += AllSizeOfEntity.Width;
                    if (AllSizeInOneLine.Height < AllSizeOfEntity.Height)
                    {
                        AllSizeInOneLine.Height = AllSizeOfEntity.Height;
                    }
                }
            }
            else
            {
                for (int lu = 1; lu <= points.Count; lu++)
                {
                    AllSizeOfEntity = g.MeasureString(lu.ToString(), legend.ChartFrameInternal.Font);
                    AllSizeInOneLine.Width += AllSizeOfEntity.Width;
                    if (AllSizeInOneLine.Height < AllSizeOfEntity.Height)
                    {
                        AllSizeInOneLine.Height = AllSizeOfEntity.Height;
                    }
                }
            }
            return AllSizeInOneLine;
        }

        /// <summary>
        /// With no measurable label text, the key falls back to KeyHeight × font height. Otherwise
        /// it is 0.4 × the tallest label height wide and that height tall; for example, 20 gives
        /// 8×20.
        /// </summary>
        static internal SizeF GetLegendKeySize(AbstractGraphics g, LegendRender2007 legend, SeriesRender2007 aSeries)
        {
            SizeF maxOfEntity = GetMaxSizeOfLegendEntity(g, legend, aSeries);
            if (maxOfEntity.Width == 0)
            {
                return new SizeF(legend.KeyHeight, legend.MaxEntryFontHeight);
            }
            else
            {
                float squareWidth = maxOfEntity.Height*RATE_OF_LEGENDMARK;
                float squareHeight = maxOfEntity.Height;
                return new SizeF(squareWidth, squareHeight);
            }
        }

        /// <summary>
        /// Computes the legend box size for the per-series-point path. A fixed-size frame, when
        /// customised sizes are allowed, returns its stored pixel size. Top and bottom legends are
        /// laid out horizontally within 90% of the chart width; side legends are stacked vertically
        /// within a third of the chart width.
        /// </summary>
        static internal Size GetLegendSize(AbstractGraphics g, LegendRender2007 legend, SeriesRender2007 aSeries, Rectangle maxRect, bool useCustomizedSzie)
        {
            #region new code
            // The non-short-circuit & evaluates both operands, but the result matches && since
            // both are plain values.
            if (!legend.ChartFrameInternal.IsSizeAuto & useCustomizedSzie)
            {
                return legend.ChartFrameInternal.GetPixelSize();
            }
            ChartRender2007 chart = aSeries.Chart;
            int numerOFEnties = legend.DisPlayLegendEntries.DisplayEntryCount;
            #endregion

            int rectWidth;
            int rectHeight;
            int blank = legend.FrameBlank;
            int heightBlank = legend.HeightBlank;
            if (legend.LegendPosition == LegendPositionTypeChart.Top || legend.LegendPosition == LegendPositionTypeChart.Bottom)
            {
                SizeF oneKeySize = GetLegendKeySizeTrend(g, legend);
                // Text is measured within 90% of the chart width and half the chart-area height
                // minus 10. The key width and textSpan on both sides are then taken from the
                // width.
                SizeF legendKeysSize = new SizeF(
                    legend.ChartFrameInternal.Chart.Width * .9f
                    , legend.ChartFrameInternal.Chart.ChartAreaInternal.Height / 2 - 10);
                int split = UtilDrawing.ToCeilingInt(legendKeysSize.Width);
                legendKeysSize.Width -= 2 * legend.TextSpan;
                legendKeysSize.Width -= oneKeySize.Width;
                SizeF maxSizeOfText = GetMaxSizeOfEntry(g, legend, legendKeysSize);

                // One grid cell is a key plus the widest text, plus 1 so truncation does not
                // under-size it. For example, 10 + 84.6 → 94 + 1 = 95.
                int maxOneItemSizeWidth = (int)(oneKeySize.Width + maxSizeOfText.Width) + 1;
                int countInOneLine = split / maxOneItemSizeWidth;
                if (countInOneLine == 0)
                {
                    countInOneLine = 1; //至少得有一个
                }
                SizeF AllSizeOfTextInOneLine = LegendHelperChart2007.GetAllSizeOfEntries(g, legend, legendKeysSize);


                int AllSizeOfLegendKeysInOneLine = (int)(oneKeySize.Width * numerOFEnties + AllSizeOfTextInOneLine.Width) + 1;

                if (AllSizeOfLegendKeysInOneLine <= split)
                {
                    //这里加了一些宽度，是为了处理一些个字符的 显示问题
                    rectWidth = blank + AllSizeOfLegendKeysInOneLine;
                    // The one-row width adds two blanks per entry on top of all keys and texts.
                    // For example, 4 entries totalling 200 with blank 4 give 232. IsFrameBlankWide
                    // tells the render step to use the wider left margin.
                    rectWidth = AllSizeOfLegendKeysInOneLine + blank * numerOFEnties * 2;
                    legend.IsFrameBlankWide = true;
                    rectHeight = (int)AllSizeOfTextInOneLine.Height + 2 * blank;
                }
                else
                {
                    // Rows come first and then columns are rebalanced. For example, 7 entries with
                    // 5 fitting per row need 2 rows, and ceil(7 / 2) = 4 columns.
                    int rowCount = UtilDrawing.ToCeilingInt((double)numerOFEnties / (double)countInOneLine);
                    int columnCount = UtilDrawing.ToCeilingInt((double)numerOFEnties / (double)rowCount);
                    rectWidth = blank + columnCount * maxOneItemSizeWidth;
                    // Each row is as tall as the tallest entry from the all-entries measurement,
                    // plus blanks above and below.
                    rectHeight = rowCount * (int)AllSizeOfTextInOneLine.Height + 2 * blank;
                }
                // The legend is never taller than the chart area minus 20.
                if (rectHeight > legend.ChartFrameInternal.Chart.ChartAreaInternal.Height - 20)
                {
                    rectHeight = legend.ChartFrameInternal.Chart.ChartAreaInternal.Height - 20;
                }
            }
            else
            {
                // Side legends may use up to 90% of the plot height plus 20 (for example, 300
                // gives 288) and a third of the chart width.
                int maxHeight = (int)((maxRect.Height + 20) * 0.9f);
                int maxWidth = chart.Width / 3;
                SizeF oneKeySize = GetLegendKeySizeTrend(g, legend);
                int splitWidth = UtilDrawing.ToFloorInt(maxWidth - blank - oneKeySize.Width);
                SizeF legendKeysSize = new SizeF(splitWidth, maxHeight);
                SizeF maxSizeOfText = GetMaxSizeOfEntry(g, legend, legendKeysSize);
                rectWidth = (int)(blank + oneKeySize.Width + maxSizeOfText.Width) + 1;
                float oneLineHeight = maxSizeOfText.Height + heightBlank;
                // Stacked height is the entry count times the tallest text plus HeightBlank. For
                // example, 6 × (16 + 4) = 120.
                rectHeight = (int)(numerOFEnties * oneLineHeight);

                if (rectWidth > legend.ChartFrameInternal.Chart.Width)
                {
                    rectWidth = legend.ChartFrameInternal.Chart.Width;
                }
                // If stacking overflows, the number of entries that fit is stored as MaxItemCount
                // for the render step, and the height is rebuilt from the summed entry heights,
                // capped at the maximum.
                if (rectHeight > maxHeight)//减去右边的blank
                {
                    int countRecount = 0;
                    int maxCountOfEntry = GetMaxCountOfEntry(g, legend, legendKeysSize, maxHeight - 2 * blank, ref countRecount);
                    legend.MaxItemCount = maxCountOfEntry;
                    rectHeight = countRecount + 2 * blank;
                    if (rectHeight > maxHeight)
                    {
                        rectHeight = maxHeight;
                    }
                }

            }
            return new Size(rectWidth, rectHeight);
        }

        /// <summary>
        /// Sizes the legend, places it by its docking position relative to chart.Position with a
        /// 10-unit edge offset and an 8-unit gap, and cuts that space out of the plot rectangle
        /// passed by reference and out of PieBlankRect. The final placement is written to
        /// DefaultRect, which the render methods read, so this must run before rendering.
        /// </summary>
        static internal Point SetLegendPositionAndAdjustPlot(AbstractGraphics g, LegendRender2007 legend, SeriesRender2007 aSeries, ref Rectangle rect)
        {
            #region 修改支持NotDocked

            ChartRender2007 chart = legend.ChartFrameInternal.Chart;

            float x = 0;
            float y = 0;
            Size legendSize = GetLegendSize(g, legend, aSeries, rect, false);
            int bottomLevel = 10;
            int xAxisMargin = 8;
            // The size is stored before the switch because SetActualRect in the Bottom case works
            // from DefaultRect.
            legend.ChartFrameInternal.DefaultRect.Size = legendSize;
            switch (legend.LegendPosition)
            {
                case LegendPositionTypeChart.Bottom:
                    // Bottom legends are centred horizontally. For example, chart width 600 and
                    // legend width 200 give x = 200.
                    x = (chart.Width - legendSize.Width) / 2f;
                    y = chart.Position.Bottom - bottomLevel - legendSize.Height;
                    rect.Height -= legendSize.Height + xAxisMargin;
                    chart.PieBlankRect.Height = rect.Bottom - chart.PieBlankRect.Y;
                    legend.ChartFrameInternal.SetActualRect();
                    // After the plot is shortened by the legend height plus the gap, if the legend
                    // frame still starts above the plot bottom, the plot is cut to end at the
                    // legend's top.
                    if (legend.ChartFrameInternal.ActualRect.Y > 0)
                    {
                        if (rect.Bottom > legend.ChartFrameInternal.ActualRect.Y)
                        {
                            rect.Height = legend.ChartFrameInternal.ActualRect.Y - rect.Y;
                        }
                    }

                    break;
                case LegendPositionTypeChart.Corner:
                    x = chart.Position.Right - bottomLevel - legendSize.Width;
                    if (legend.ChartFrameInternal.Chart.TitleInternal.IsVisible)
                    {
                        // Corner legends sit at the top right, pushed below the title when the
                        // title is visible.
                        y = chart.Position.Y + bottomLevel + legend.ChartFrameInternal.Chart.TitleInternal.ChartFrameInternal.DefaultRect.Height + xAxisMargin;
                    }
                    else
                    {
                        y = chart.Position.Y + bottomLevel;
                    }
                    rect.Width -= legendSize.Width + xAxisMargin;
                    break;
                case LegendPositionTypeChart.Left:
                    x = chart.Position.X + bottomLevel;
                    if (chart.TitleInternal.IsVisible && chart.TitleInternal.OverLay == false)
                    {
                        // With a visible, non-overlaid title, side legends centre on the plot.
                        // Otherwise they centre on the whole chart height.
                        y = rect.Y + (rect.Height - xAxisMargin - legendSize.Height) / 2;
                    }
                    else
                    {
                        y = (chart.Height - legendSize.Height) / 2f;
                    }
                    rect.X += legendSize.Width + xAxisMargin;
                    rect.Width -= legendSize.Width + xAxisMargin;
                    // PieBlankRect's left edge follows the shifted plot, less the gap, and its
                    // width shrinks by the same amount, but only when that moves the edge to the
                    // right.
                    if (rect.X - xAxisMargin - chart.PieBlankRect.X > 0)
                    {
                        chart.PieBlankRect.Width -= rect.X - xAxisMargin - chart.PieBlankRect.X;
                        chart.PieBlankRect.X = rect.X - xAxisMargin;
                    }
                    break;
                case LegendPositionTypeChart.Right:
                    x = chart.Position.Right - bottomLevel - legendSize.Width;
                    if (chart.TitleInternal.IsVisible && chart.TitleInternal.OverLay == false)
                    {
                        y = rect.Y + (rect.Height - xAxisMargin - legendSize.Height) / 2;
                    }
                    else
                    {
                        y = (chart.Height - legendSize.Height) / 2f;
                    }
                    rect.Width -= legendSize.Width + xAxisMargin;
                    chart.PieBlankRect.Width = rect.Right - chart.PieBlankRect.X;
                    break;
                case LegendPositionTypeChart.Top:
                    // Top legends use the plot's top blank as their offset instead of the fixed
                    // 10, and sit below the title's height.
                    bottomLevel = chart.BlankHelper.plotBlank.Top;
                    x = (chart.Width - legendSize.Width) / 2f;
                    y = chart.Position.Y + bottomLevel + legend.ChartFrameInternal.Chart.TitleInternal.ChartFrameInternal.DefaultRect.Height + xAxisMargin;
                    rect.Y += legendSize.Height + xAxisMargin;
                    rect.Height -= legendSize.Height + xAxisMargin;
                    if (rect.Y - xAxisMargin - chart.PieBlankRect.Y > 0)
                    {
                        chart.PieBlankRect.Height -= rect.Y - xAxisMargin - chart.PieBlankRect.Y;
                        chart.PieBlankRect.Y = rect.Y - xAxisMargin;
                    }
                    break;
                // A free-floating legend is placed at stored fractions of the chart size and
                // leaves the plot untouched. For example, a ratio of 0.25 on an 800-wide chart
                // gives x = 200.
                case LegendPositionTypeChart.NotDocked:
                    {
                        x = (float)(legend.ChartFrameInternal.XRatioToChart * chart.Position.Width);
                        y = (float)(legend.ChartFrameInternal.YRatioToChart * chart.Position.Height);
                        legend.ChartFrameInternal.DefaultRect.X = (int)x;
                        legend.ChartFrameInternal.DefaultRect.Y = (int)y;
                        legend.ChartFrameInternal.DefaultRect.Size = legendSize;
                        return new Point(
                            legend.ChartFrameInternal.DefaultRect.X,
                            legend.ChartFrameInternal.DefaultRect.Y);
                    }
            }

            legend.ChartFrameInternal.DefaultRect.X = (int)x;
            legend.ChartFrameInternal.DefaultRect.Y = (int)y;
            legend.ChartFrameInternal.DefaultRect.Size = legendSize;
            return new Point(
                legend.ChartFrameInternal.DefaultRect.X,
                legend.ChartFrameInternal.DefaultRect.Y);
            #endregion
        }

        /// <summary>
        /// Trend-path version of placement. It sizes with GetLegendSizeTrend, measures from the
        /// chart's Width and Height instead of its Position, and leaves the plot rectangle alone
        /// when the legend is overlaid.
        /// </summary>
        static internal Point SetLegendPositionAndAdjustPlotTrend(AbstractGraphics g, LegendRender2007 legend, ref Rectangle rect)
        {
            float x = 0;
            float y = 0;
            Size legendSize = GetLegendSizeTrend(g, legend, rect);
            int chartHeight = legend.ChartFrameInternal.Chart.Height;
            int chartWidth = legend.ChartFrameInternal.Chart.Width;
            int bottomLevel = 10;
            int xAxisMargin = 8;
            ChartRender2007 chart = legend.ChartFrameInternal.Chart;
            switch (legend.LegendPosition)
            {
                case LegendPositionTypeChart.Bottom:
                    x = (chartWidth - legendSize.Width) / 2f;
                    y = chartHeight - bottomLevel - legendSize.Height;
                    if (!legend.IsOverLay)
                    {
                        #region new code
                        rect.Height -= legendSize.Height + xAxisMargin;
                        chart.PieBlankRect.Height = rect.Bottom - chart.PieBlankRect.Y;
                        legend.ChartFrameInternal.SetActualRect();
                        Rectangle plotActualRect = legend.ChartFrameInternal.ActualRect;
                        // temp is where the legend's top would be if it ended at the plot's
                        // bottom. For example, plot bottom 400 and legend height 60 give 340; a
                        // legend frame at Y 345 overlaps, so with temp above 50 the plot loses 40%
                        // of 60 = 24 units. A small temp instead snaps the plot bottom to the
                        // legend top.
                        int temp = rect.Bottom - plotActualRect.Height;
                        if (rect.Bottom > plotActualRect.Y)
                        {
                            if (plotActualRect.Y > temp)
                            {
                                if (temp > 50)
                                {
                                    float ratio = 0.4f;
                                    rect.Height -= (int)(legendSize.Height * ratio);
                                }
                                else
                                {
                                    rect.Height = plotActualRect.Y - rect.Y;
                                }
                            }
                        }

                        #endregion
                    }
                    break;
                case LegendPositionTypeChart.Corner:
                    x = chartWidth - bottomLevel - legendSize.Width;
                    if (legend.ChartFrameInternal.Chart.TitleInternal.IsVisible)
                    {
                        y = bottomLevel + legend.ChartFrameInternal.Chart.TitleInternal.ChartFrameInternal.DefaultRect.Height + xAxisMargin;
                    }
                    else
                    {
                        y = bottomLevel;
                    }
                    if (!legend.IsOverLay)
                    {
                        rect.Width -= legendSize.Width + xAxisMargin;
                        // A non-overlaid corner legend also pushes the plot down below it, but
                        // only when the plot is more than three times the legend's height.
                        if (rect.Height > legendSize.Height * 3)
                        {
                            rect.Y += legendSize.Height + xAxisMargin;
                            rect.Height -= legendSize.Height + xAxisMargin;
                        }
                    }

                    break;
                case LegendPositionTypeChart.Left:
                    x = bottomLevel;
                    if (chart.TitleInternal.IsVisible && chart.TitleInternal.OverLay == false)
                    {
                        y = rect.Y + (rect.Height - xAxisMargin - legendSize.Height) / 2;
                    }
                    else
                    {
                        y = (chartHeight - legendSize.Height) / 2f;
                    }
                    if (!legend.IsOverLay)
                    {
                        rect.X += legendSize.Width + xAxisMargin;
                        rect.Width -= legendSize.Width + xAxisMargin;
                        if (rect.X - xAxisMargin - chart.PieBlankRect.X > 0)
                        {
                            chart.PieBlankRect.Width -= rect.X - xAxisMargin - chart.PieBlankRect.X;
                            chart.PieBlankRect.X = rect.X - xAxisMargin;
                        }
                    }

                    break;
                case LegendPositionTypeChart.Right:
                    x = chartWidth - bottomLevel - legendSize.Width;
                    if (chart.TitleInternal.IsVisible && chart.TitleInternal.OverLay == false)
                    {
                        y = rect.Y + (rect.Height - xAxisMargin - legendSize.Height) / 2;
                    }
                    else
                    {
                        y = (chartHeight - legendSize.Height) / 2f;
                    }
                    if (!legend.IsOverLay)
                    {
                        rect.Width -= legendSize.Width + xAxisMargin;
                        chart.PieBlankRect.Width = rect.Right - chart.PieBlankRect.X;
                    }

                    break;
                case LegendPositionTypeChart.Top:
                    x = (chartWidth - legendSize.Width) / 2f;
                    // With no title height, a top legend sits just the 10-unit offset from the top
                    // edge.
                    if (legend.ChartFrameInternal.Chart.TitleInternal.ChartFrameInternal.DefaultRect.Height == 0)
                    {
                        y = bottomLevel;
                    }
                    else
                    {
                        y = bottomLevel + legend.ChartFrameInternal.Chart.TitleInternal.ChartFrameInternal.DefaultRect.Height + xAxisMargin;
                    }
                    if (!legend.IsOverLay)
                    {
                        rect.Y += legendSize.Height + xAxisMargin;
                        rect.Height -= legendSize.Height + xAxisMargin;
                        if (rect.Y - xAxisMargin - chart.PieBlankRect.Y > 0)
                        {
                            chart.PieBlankRect.Height -= rect.Y - xAxisMargin - chart.PieBlankRect.Y;
                            chart.PieBlankRect.Y = rect.Y - xAxisMargin;
                        }
                    }

                    break;
                case LegendPositionTypeChart.NotDocked:
                    // Floating legends take their pixel position straight from the frame and
                    // return early, without touching the plot.
                    x = legend.ChartFrameInternal.GetPixelX();
                    y = legend.ChartFrameInternal.GetPixelY();
                    legend.ChartFrameInternal.DefaultRect.X = (int)x;
                    legend.ChartFrameInternal.DefaultRect.Y = (int)y;
                    legend.ChartFrameInternal.DefaultRect.Size = legendSize;
                    return new Point(
                        legend.ChartFrameInternal.DefaultRect.X,
                        legend.ChartFrameInternal.DefaultRect.Y);
            }
            
            legend.ChartFrameInternal.DefaultRect.X = (int)x;
            legend.ChartFrameInternal.DefaultRect.Y = (int)y;
            legend.ChartFrameInternal.DefaultRect.Size = legendSize;
            return new Point(
                legend.ChartFrameInternal.DefaultRect.X,
                legend.ChartFrameInternal.DefaultRect.Y);

        }

        /// <summary>
        /// Trend-path sizing. Top, bottom and horizontal floating legends get a flowing row or grid
        /// layout; other positions get a single stacked column. The function also sets
        /// IsFrameBlankWide and MaxItemCount for RenderTrend.
        /// </summary>
        private static Size GetLegendSizeTrend(AbstractGraphics g, LegendRender2007 legend, Rectangle maxRect)
        {

            SizeF keySize = GetLegendKeySizeTrend(g, legend);
            ChartRender2007 chart = legend.ChartFrameInternal.Chart;
            ChartFrameRender2007 chartFrameInternal = legend.ChartFrameInternal;
            int blank = legend.FrameBlank;
            int textSpan = legend.TextSpan;
            int heightBlank = legend.HeightBlank;
            SeriesCollectionRender2007 nSeries = legend.ChartFrameInternal.Chart.NSeriesInternal;
            int rectWidth;
            int rectHeight;
            int countOfEntry = legend.DisPlayLegendEntries.DisplayEntryCount;
            SizeF legendKeysSize;
            SizeF maxSizeOfText;
            if (legend.LegendPosition == LegendPositionTypeChart.Top || legend.LegendPosition == LegendPositionTypeChart.Bottom
                || (legend.LegendPosition == LegendPositionTypeChart.NotDocked && !legend.IsVertical))
            {
                legendKeysSize = new SizeF(
                    legend.ChartFrameInternal.Chart.Width * .9f
                    , legend.ChartFrameInternal.Chart.ChartAreaInternal.Height / 2 - 10);
                int split = UtilDrawing.ToCeilingInt(legendKeysSize.Width);
                legendKeysSize.Width -= 2 * legend.TextSpan;
                legendKeysSize.Width -= keySize.Width;
                maxSizeOfText = GetMaxSizeOfEntry(g, legend, legendKeysSize);

                // Cell width is rounded up here instead of adding 1 as GetLegendSize does.
                int maxOneItemSizeWidth = UtilDrawing.ToCeilingInt(keySize.Width + maxSizeOfText.Width);
                int countInOneLine = split / maxOneItemSizeWidth;
                if (countInOneLine == 0)
                {
                    countInOneLine = 1; //至少得有一个
                }
                SizeF AllSizeOfTextInOneLine = LegendHelperChart2007.GetAllSizeOfEntries(g, legend, legendKeysSize);

                int AllSizeOfLegendKeysInOneLine = UtilDrawing.ToCeilingInt(keySize.Width * countOfEntry + AllSizeOfTextInOneLine.Width);

                // The one-row test is strict here: an exact fit with the split width goes to the
                // grid branch.
                if (AllSizeOfLegendKeysInOneLine < split)
                {
                    //这里加了一些宽度，是为了处理一些个字符的 显示问题
                    rectWidth = AllSizeOfLegendKeysInOneLine
                        + (blank + textSpan) * countOfEntry * 2;
                    if (legend.DisPlayLegendEntries.IsWideKey)
                    {
                        int textCount = GetMaxTextCountOfEntry(g, legend);
                        int into = textCount / 3;
                        rectWidth += countOfEntry * (3 + into);
                        if (legend.IsMoreWide())
                        {
                            rectWidth += 2;
                        }
                    }
                    legend.IsFrameBlankWide = true;
                    if (rectWidth > split)
                    {
                        rectWidth = split;
                    }
                    rectHeight = UtilDrawing.ToCeilingInt(AllSizeOfTextInOneLine.Height) + 2 * blank;
                }
                else
                {
                    // Grid width is the full columns of cells plus one blank and one textSpan.
                    rectWidth = blank + (countInOneLine * maxOneItemSizeWidth) + textSpan;
                    // Height is rows × (rounded-up text height + textSpan) + two blanks. For
                    // example, 7 entries in 3 columns with text 15 and span 3 give 3 × 18 + 8 =
                    // 62.
                    rectHeight = UtilDrawing.ToCeilingInt((float)countOfEntry / (float)countInOneLine) *
                        (UtilDrawing.ToCeilingInt(maxSizeOfText.Height) + textSpan) + 2 * blank;
                    // A grid taller than half the chart area minus 10 is reduced by adding one row
                    // at a time. For example, with a limit of 50, rows of 18 and blank 4, heights
                    // go 8, 26, 44 and then count 9 exceeds the 7 entries, so 44 (two rows) is
                    // used. A loop that stops on overshoot drops back one row.
                    int maxAllSpan = chart.ChartAreaInternal.Height / 2 - 10;
                    if (rectHeight > maxAllSpan)
                    {
                        int height = 0;
                        int count = 0;
                        while (height <= maxAllSpan && count <= countOfEntry)
                        {
                            height = UtilDrawing.ToCeilingInt((float)count / (float)countInOneLine) *
                                (UtilDrawing.ToCeilingInt(maxSizeOfText.Height) + textSpan) + 2 * blank;
                            count += countInOneLine;
                        }
                        if (count >= countOfEntry || height == maxAllSpan)
                        {
                            rectHeight = height;
                        }
                        else
                        {
                            if (height > maxAllSpan)
                            {
                                rectHeight = height -
                                    (UtilDrawing.ToCeilingInt(maxSizeOfText.Height) + textSpan);
                            }
                        }
                    }
                }
                // The legend is never taller than the chart area minus 20.
                if (rectHeight > chart.ChartAreaInternal.Height - 20)
                {
                    rectHeight = chart.ChartAreaInternal.Height - 20;
                }

            }
            else
            {
                int maxHeight = (int)((maxRect.Height + 20) * 0.9f);
                int maxWidth = chart.Width / 3;
                int splitWidth = UtilDrawing.ToFloorInt(maxWidth - blank - keySize.Width);
                legendKeysSize = new SizeF(splitWidth, maxHeight);
                maxSizeOfText = GetMaxSizeOfEntry(g, legend, legendKeysSize);

                rectWidth = UtilDrawing.ToCeilingInt(blank + keySize.Width + maxSizeOfText.Width);
                float oneLineHeight = maxSizeOfText.Height + heightBlank;
                rectHeight = UtilDrawing.ToCeilingInt(countOfEntry * oneLineHeight);

                // Unlike GetLegendSize, side legends here are capped at a third of the chart
                // width, not the full width.
                if (rectWidth > maxWidth)
                {
                    rectWidth = maxWidth;
                }
                if (rectHeight > maxHeight)//减去右边的blank
                {
                    int countRecount = 0;
                    int maxCountOfEntry = GetMaxCountOfEntry(g, legend, legendKeysSize, maxHeight - 2 * blank, ref countRecount);
                    legend.MaxItemCount = maxCountOfEntry;
                    rectHeight = countRecount + 2 * blank;
                    if (rectHeight > maxHeight)
                    {
                        rectHeight = maxHeight;
                    }
                }

            }
            return new Size(rectWidth, rectHeight);
        }

        /// <summary>
        /// Get the all SizeF for all entries.
        /// </summary>
        internal static SizeF GetAllSizeOfEntries(AbstractGraphics g, LegendRender2007 legend, SizeF layout)
        {
            // Resets legend.LegendItemSize and appends one size per non-deleted entry, each
            // widened by textSpan on both sides. IsCanAddCountOfRow later reads that list. Entries
            // whose legend display font has a combined font name are measured through a rich-text
            // layout; others are measured as plain strings in the given layout size.
            ChartRender2007 chart = legend.ChartFrameInternal.Chart;
            LegendEntrieCollectionRender2007 values = legend.DisPlayLegendEntries;
            SizeF allsize = new SizeF(0, 0);
            SizeF oneTextSF;
            int textSpan = legend.TextSpan;

            legend.LegendItemSize = new ArrayList();

            for (int index = 0; index < values.Count; index++)
            {
                String val = values[index].Name;
                if (values[index].IsDeleted == true) continue;
                TextOptions displayFont = chart.SourceChart.Legend.GetDisplayFont() as TextOptions;
                if (displayFont != null && displayFont.IsComboFontName())
                {
                    LegendEntryRender2007 render = (LegendEntryRender2007)values[index];
                    RichAlignmentChart alignment = new RichAlignmentChart();
                    alignment.TextHorizontalAlignment = StringAlignment.Near;
                    alignment.TextVerticalAlignment = StringAlignment.Near;
                    RectangleF layOutRect = new RectangleF(0, 0, layout.Width, layout.Height);
                    RichCharactersCollection list = new RichCharactersCollection();
                    list.Add(render.Name, render.Font, render.FontColor, render.FontEffect, RichTextTypeChart.Word,
                        displayFont.Spacing);
                    RichTextChart richtextLayOut = new RichTextChart(layOutRect, alignment, (IRichCharactersCollection)list,
                                render.Font,
                                render.IsRtl, true);
                    richtextLayOut.TextOpt = displayFont;
                    richtextLayOut.warningCallback = chart.ImageOptions.WarningCallback;
                    richtextLayOut.IsAdjustYbyFont = false;
                    //richtext lay out 
                    oneTextSF = richtextLayOut.Calculate(g, chart.IsCallByPdf).Size;
                }
                else
                    oneTextSF = UtilDrawing.MeasureString(g, chart.IsCallByPdf, val, values[index].Font, layout);
                // Adding textSpan on both sides here means callers must not add it again to the
                // total width.
                oneTextSF.Width += 2 * textSpan;
                legend.LegendItemSize.Add(new SizeF(oneTextSF.Width, oneTextSF.Height));

                allsize.Width += oneTextSF.Width;
                if (allsize.Height < oneTextSF.Height)
                {
                    allsize.Height = oneTextSF.Height;
                }
            }
            return allsize;
        }

        /// <summary>
        /// A wide-key collection uses the legend's stored wide key size. Otherwise every key is
        /// KeyHeight wide and one entry font height tall.
        /// </summary>
        internal static SizeF GetLegendKeySizeTrend(AbstractGraphics g, LegendRender2007 legend)
        {
            if (legend.DisPlayLegendEntries.IsWideKey)
            {
                return legend.WideKeySize;
            }
            SizeF oneTextSF = new SizeF(legend.KeyHeight, legend.MaxEntryFontHeight);

            return oneTextSF;
        }

        /// <summary>
        /// Get the Maximum SizeF for all Entry.
        /// </summary>
        internal static SizeF GetMaxSizeOfEntry(AbstractGraphics g, LegendRender2007 legend, SizeF layout)
        {
            // Returns the widest and the tallest entry text, each including textSpan on both
            // sides, taken independently across non-deleted entries. Rich-text entries are
            // measured by their own run layout. Plain entries use the legend display font,
            // replaced by the entry's own text font when it has one.
            ChartRender2007 chart = legend.ChartFrameInternal.Chart;
            layout = new SizeF(layout.Width, layout.Height);
            LegendEntryRender2007 entry;
            LegendEntrieCollectionRender2007 values = legend.DisPlayLegendEntries;
            SizeF maxOneTextSF = new SizeF(0, 0);
            SizeF oneTextSF;
            int textSpan = legend.TextSpan;
            LegendEntryCollection legendEntries = chart.SourceChart.Legend.GetInternalLegendEntries();
            for (int index = 0; index < values.Count; index++)
            {
                entry = (LegendEntryRender2007)values[index];
                String val = entry.Name;
                if (entry.IsDeleted == true) continue;
                if (entry.IsRichText)
                {
                    RichAlignmentChart alignment = new RichAlignmentChart();
                    alignment.TextHorizontalAlignment = StringAlignment.Near;
                    alignment.TextVerticalAlignment = StringAlignment.Near;
                    RectangleF layOutRect = new RectangleF(0, 0, layout.Width, layout.Height);

                    RichTextChart richtextLayOut = new RichTextChart(layOutRect, alignment,
                                entry.RichCharactersList,
                                entry.Font,
                                entry.IsRtl, true);
                    richtextLayOut.TextOpt = entry.CellFont as TextOptions;
                    richtextLayOut.warningCallback = chart.ImageOptions.WarningCallback;

                    //richtext lay out 
                    oneTextSF = richtextLayOut.Calculate(g, chart.IsCallByPdf).Size;
                }
                else
                {
                    TextOptions displayFont = chart.SourceChart.Legend.GetDisplayFont() as TextOptions;
                    // index is the position in the displayed collection, and the same number is
                    // used to look up the source legend entry's font.
                    if (legendEntries != null && legendEntries.GetLegendEntry(index) != null)
                    {
                        System.Drawing.Font legendTextFont = legendEntries.GetLegendEntry(index).GetInternalTextFont();
                        if (legendTextFont != null)
                        {
                            displayFont = legendTextFont as TextOptions;
                        }
                    }
                    // Rich-text measuring is chosen when the text is East Asian and the far-east
                    // font can show it, or when the font name is a combined one. Anything else is
                    // measured as a plain string.
                    bool bComboProcess = (displayFont != null);
                    bComboProcess = bComboProcess && RichTextChart.IsEastAsiaText(entry.Name) && FontConfigsHelper.GetFontCache().IsFontCanShowText(displayFont.FarEastName, entry.Font.Style, entry.Name);
                    if (!bComboProcess && displayFont != null)
                    {
                        if (displayFont.IsComboFontName())
                        {
                            bComboProcess = true;
                        }
                    }
                    if (bComboProcess)
                    {
                        RichAlignmentChart alignment = new RichAlignmentChart();
                        alignment.TextHorizontalAlignment = StringAlignment.Near;
                        alignment.TextVerticalAlignment = StringAlignment.Near;
                        RectangleF layOutRect = new RectangleF(0, 0, layout.Width, layout.Height);
                        RichCharactersCollection list = new RichCharactersCollection();
                        list.Add(entry.Name, entry.Font, entry.FontColor, entry.FontEffect, RichTextTypeChart.Word,
                            displayFont.Spacing);
                        RichTextChart richtextLayOut = new RichTextChart(layOutRect, alignment, (IRichCharactersCollection)list,
                                    entry.Font,
                                    entry.IsRtl, true);
                        richtextLayOut.TextOpt = displayFont;
                        richtextLayOut.warningCallback = chart.ImageOptions.WarningCallback;
                        richtextLayOut.IsAdjustYbyFont = false;
                        //richtext lay out 
                        oneTextSF = richtextLayOut.Calculate(g, chart.IsCallByPdf).Size;
                    }
                    else
                        oneTextSF = UtilDrawing.MeasureString(g, chart.IsCallByPdf, val, entry.Font, layout);
                }
                oneTextSF.Width += 2 * textSpan;
                if (maxOneTextSF.Width < oneTextSF.Width)
                {
                    maxOneTextSF.Width = oneTextSF.Width;
                }
                if (maxOneTextSF.Height < oneTextSF.Height)
                {
                    maxOneTextSF.Height = oneTextSF.Height;
                }
            }
            return maxOneTextSF;
        }

        /// <summary>
        /// Counts how many non-deleted entries fit in a stacked column of maxlegendHeight. Each
        /// entry adds its text height plus HeightBlank, rounded up, to the total passed by
        /// reference, and the first entry that overflows still adds to that total. For example,
        /// limit 100 with entries 22 high gives 22, 44, 66, 88 (count 4) and then 110, so the
        /// function stops with total 110.
        /// </summary>
        private static int GetMaxCountOfEntry(AbstractGraphics g, LegendRender2007 legend, SizeF layout, int maxlegendHeight, ref int allItmesMaxHeight)
        {
            ChartRender2007 chart = legend.ChartFrameInternal.Chart;
            layout = new SizeF(layout.Width, layout.Height);
            LegendEntryRender2007 entry;
            LegendEntrieCollectionRender2007 values = legend.DisPlayLegendEntries;
            SizeF oneTextSF;
            int heightBlank = legend.HeightBlank;
            int count = 0;
            allItmesMaxHeight = 0;
            for (int index = 0; index < values.Count; index++)
            {
                entry = (LegendEntryRender2007)values[index];
                String val = entry.Name;
                if (entry.IsDeleted == true) continue;

                // The plain measurement is replaced by the rich-text layout size for rich-text
                // entries.
                oneTextSF = UtilDrawing.MeasureString(g, chart.IsCallByPdf, val, values[index].Font, layout);
                if (entry.IsRichText)
                {
                    RichAlignmentChart alignment = new RichAlignmentChart();
                    alignment.TextHorizontalAlignment = StringAlignment.Near;
                    alignment.TextVerticalAlignment = StringAlignment.Near;
                    RectangleF layOutRect = new RectangleF(0, 0, layout.Width, layout.Height);

                    RichTextChart richtextLayOut = new RichTextChart(layOutRect, alignment,
                                entry.RichCharactersList,
                                entry.Font,
                                entry.IsRtl, true);
                    richtextLayOut.TextOpt = entry.CellFont as TextOptions;
                    richtextLayOut.warningCallback = chart.ImageOptions.WarningCallback;

                    //richtext lay out 
                    oneTextSF = richtextLayOut.Calculate(g, chart.IsCallByPdf).Size;
                }
                allItmesMaxHeight += UtilDrawing.ToCeilingInt(oneTextSF.Height + heightBlank);
                if (maxlegendHeight - allItmesMaxHeight > 0)
                {
                    count++;
                }
                else
                {
                    if (count < values.Count)
                    {
                        // For limits above 150, an entry that overshoots by less than 2 units is
                        // still counted before stopping.
                        if (maxlegendHeight > 150)
                        {
                            if (allItmesMaxHeight - maxlegendHeight < 2)
                            {
                                count++;
                            }
                        }
                    }
                    break;
                }
            }
            return count;
        }


        /// <summary>
        /// Returns the character length of the longest non-deleted entry name, or 0 when there is
        /// none. It feeds the extra width given to wide keys.
        /// </summary>
        internal static int GetMaxTextCountOfEntry(AbstractGraphics g, LegendRender2007 legend)
        {
            ChartRender2007 chart = legend.ChartFrameInternal.Chart;
            LegendEntryRender entry;
            LegendEntrieCollectionRender2007 values = legend.DisPlayLegendEntries;
            int count = 0;
            for (int index = 0; index < values.Count; index++)
            {
                entry = values[index];
                String val = entry.Name;
                if (entry.IsDeleted == true) continue;
                if (val.Length > count)
                {
                    count = val.Length;
                }

            }
            return count;
        }

        /// <summary>
        /// Draws the general legend, whose entries may be series or trendlines. It follows the same
        /// row and grid scheme as Render, with these changes: the width is capped at the chart's
        /// original width, multi-line text is taken into account, a small overflow tolerance is
        /// allowed, items are spaced evenly, an overlapping last row is dropped, and super- and
        /// subscripts are offset.
        /// </summary>
        static internal void RenderTrend(AbstractGraphics g, LegendRender2007 legend, 
            bool primaryAxisIsDisplayAxisSameAsBar, SeriesRender2007 firstPrimarySeries, bool usePointColor)
        {
            legend.ChartFrameInternal.SetActualRect();
            LegendEntrieCollectionRender2007 values = legend.DisPlayLegendEntries;
            int numerOFEnties = legend.DisPlayLegendEntries.DisplayEntryCount;
            ChartRender2007 c = legend.ChartFrameInternal.Chart;


            legend.ChartFrameInternal.Paint();
            float split = c.Height / 3.0F;

            SizeF oneKeySize = GetLegendKeySizeTrend(g, legend);
            int blank = legend.FrameBlank;
            int textSpan = legend.TextSpan;
            float oneColumnSpan = legend.OneColumnSpan;
            float multiColumnSpan = legend.MultiColumnSpan;
            int textRowNumber = 1;
            int width = legend.ChartFrameInternal.ActualRect.Width;
            int height = legend.ChartFrameInternal.ActualRect.Height;
            //origin area bigger than actual rect area
            if (width > legend.ChartFrameInternal.Chart.OriginalWidth)
            {
                width = legend.ChartFrameInternal.Chart.OriginalWidth;
            }
            int countInOneLine, countOfLine;
            float blankOfTwoItemsInOneLine = 0;
            float allBlankOfItemInMultiLine = 0;
            SizeF maxSizeOfText = SizeF.Empty;
            int maxOneItemSizeWidth = 0;
            SizeF textSize = SizeF.Empty;

            //得到全部的宽度，以判断它是多行还是一行显示
            SizeF allTextSize = GetAllSizeOfEntries(g, legend, new SizeF(c.Width, c.Height));

            int allWidth = (int)(oneKeySize.Width * numerOFEnties + allTextSize.Width);
            //计算判断每图例项的表达文本数量
            int maxWordCount = (int)Math.Round(allTextSize.Height / legend.MaxEntryFontHeight - 0.1f);
            bool useFrameBlankWideInMultiLine = false, useFrameBlankWide = false;
            int minFrameBankEx = 3;
            // Up to 3 units of overflow are tolerated before the grid layout is used. For example,
            // allWidth 299 still fits a 300 frame with blank 4.
            if (allWidth - minFrameBankEx <= width - blank)  // 一行可以显示完
            {
                countInOneLine = numerOFEnties;
                countOfLine = 1;
                // Multi-line entries make the single row tall enough for their line count.
                if (maxWordCount > 1) countOfLine = maxWordCount;
                blankOfTwoItemsInOneLine = (float)(width - blank - allWidth) / countInOneLine;
                allBlankOfItemInMultiLine = (float)(height - legend.MaxEntryFontHeight * countOfLine) / countOfLine;
                useFrameBlankWideInMultiLine = true;
                if (blankOfTwoItemsInOneLine > countInOneLine && legend.IsFrameBlankWide)
                {
                    blankOfTwoItemsInOneLine = (float)(width - 2 * blank - allWidth) / countInOneLine;
                    useFrameBlankWide = true;
                }
                if (countInOneLine >= 2)
                {
                    // With two or more items, the spare width is split into n + 1 equal gaps,
                    // covering both ends and between items. For example, width 300, allWidth 240
                    // and 3 items give gaps of 15, replacing the earlier value.
                    blankOfTwoItemsInOneLine = (float)(width - allWidth) / (countInOneLine + 1);
                }
            }
            else  //先根据宽度判断出每行的个数，再得到行数
            {
                //第一步先根据宽度得到每行的个数
                int countDivide = width - blank;
                int maxSizeOfTextWidth = countDivide - (int)oneKeySize.Width;
                // Text width in a cell also leaves room for one textSpan, which Render does not
                // subtract.
                maxSizeOfTextWidth = maxSizeOfTextWidth - textSpan;
                textSize = new SizeF(maxSizeOfTextWidth, split);
                maxSizeOfText = GetMaxSizeOfEntry(g, legend, textSize);
                maxOneItemSizeWidth = (int)(oneKeySize.Width + maxSizeOfText.Width);

                countInOneLine = UtilDrawing.ToFloorInt((float)countDivide / (float)maxOneItemSizeWidth);
                if (countInOneLine < 1) countInOneLine = 1; // just a temp fix for 25244

                //第二步再根据每行的个数得到行数
                if (legend.ChartFrameInternal.IsSizeAuto && legend.MaxItemCount > 0 && countInOneLine == 1)
                {
                    countOfLine = legend.MaxItemCount;
                }
                else
                {
                    countOfLine = UtilDrawing.ToCeilingInt((float)numerOFEnties / (float)countInOneLine);
                }

                if (!legend.ChartFrameInternal.IsSizeAuto)
                {
                    allBlankOfItemInMultiLine = (float)(height - maxSizeOfText.Height * countOfLine) / countOfLine;//allBlankOfItemInOneLine
                    int countReSize = width - blank;
                    if (countInOneLine < numerOFEnties && allBlankOfItemInMultiLine < 0 && IsCanAddCountOfRow(legend, countReSize, countInOneLine + 1, oneKeySize.Width))
                    {
                        countInOneLine++;
                        countOfLine = UtilDrawing.ToCeilingInt((float)numerOFEnties / (float)countInOneLine);
                        // When the extra column puts everything on one row, the flowing single-row
                        // drawing is used instead of fixed cells.
                        if (countOfLine == 1)
                        {
                            useFrameBlankWideInMultiLine = true;
                        }
                    }
                }

                if (countOfLine > 1)
                {
                    if (countInOneLine > countOfLine)
                    {
                        int temp = (int)Math.Ceiling((float)numerOFEnties / (float)countOfLine);
                        if (temp < countInOneLine)
                            countInOneLine = temp;
                    }
                }

                // Adding 0.5 rounds to the nearest row. For example, 100 / 30 = 3.33 → 3 and 100 /
                // 28 = 3.57 → 4.
                int heightOfLegend = UtilDrawing.ToFloorInt(height / maxSizeOfText.Height + 0.5f);
                int countForFit = UtilDrawing.ToFloorInt(height / maxSizeOfText.Height + heightOfLegend * 0.15f); // 可显示的文字行数
                // The 15% tolerance can round down below the rounded row count, so that count is
                // used as the minimum.
                if (countForFit < heightOfLegend)
                {
                    countForFit = heightOfLegend;// while rendering in bitmap graphics, the mearueString is read from original graphics and cause translate Point change
                }
                if (countForFit == 0) // 如果可显示文字行数为0，则显示个数设置为1。
                {
                    countOfLine = 1;
                }
                else if (countOfLine > countForFit)
                {
                    countOfLine = countForFit; // 如果有足够空间显示数据，则显示相应个数的行
                }

                blankOfTwoItemsInOneLine = (float)(countDivide - maxOneItemSizeWidth * countInOneLine) / countInOneLine;
                allBlankOfItemInMultiLine = (float)(height - maxSizeOfText.Height * countOfLine) / countOfLine;
                #region 调整regin countOfLine
                // A last row that would overlap by more than a quarter of the font height is
                // dropped and the gap is recomputed. For example, font 16 sets the threshold at
                // −4.
                if (countOfLine > 1 && allBlankOfItemInMultiLine < -legend.MaxEntryFontHeight / 4)
                {
                    countOfLine--;
                    allBlankOfItemInMultiLine = (float)(height - maxSizeOfText.Height * countOfLine) / countOfLine;
                }

                #endregion
                textRowNumber = UtilDrawing.ToCeilingInt(maxSizeOfText.Height / legend.MaxEntryFontHeight);
            }

            if (blankOfTwoItemsInOneLine < 0)
            {
                blankOfTwoItemsInOneLine = 0;
            }

            if (textRowNumber < 2)
            {

                if (allBlankOfItemInMultiLine < oneColumnSpan)
                {
                    allBlankOfItemInMultiLine = oneColumnSpan;
                }
            }

            float x = legend.ChartFrameInternal.ActualRect.X;
            float y = legend.ChartFrameInternal.ActualRect.Y;
            #region 图例定位微调(RenderTrend)
            {
                // The evenly spaced row starts one full gap in, matching the n + 1 split above.
                if (useFrameBlankWideInMultiLine && countInOneLine >= 2)
                {
                    x += blank;
                    x += (float)blankOfTwoItemsInOneLine;
                }
                else
                {

                    {
                        x += blank;
                        if (useFrameBlankWide)
                        {
                            x += blank;
                        }
                        x += (float)blankOfTwoItemsInOneLine / 2;
                    }

                }
                #region El5.0规避切割问题 若超出边缘则向上调整
                // Half the vertical gap moves the first row down, less half a unit. With a
                // negative gap, a row that would pass the chart's bottom is nudged up half a unit.
                if (allBlankOfItemInMultiLine > 0)
                {
                    y += allBlankOfItemInMultiLine / 2 - 0.5f;
                }
                else
                {
                    y += allBlankOfItemInMultiLine / 2;
                    if (y + legend.MaxEntryFontHeight > legend.ChartFrameInternal.Chart.Height)
                    {
                        y -= 0.5f;
                    }
                }
                #endregion
            }
            #endregion

            GraphicsState save = g.Save();
            RectangleF clip = g.ClipBounds;
            g.SetClip(legend.ChartFrameInternal.ActualRect);
            //for some font such as Comic Sans, default GenericTypographic will mix some char when 
            //some japanese rich text occurred and put them together to display.
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            // Fetched from the source legend, but the loop below does not read it.
            LegendEntryCollection legendEntries = c.SourceChart.Legend.GetInternalLegendEntries();
            for (int lu = 0; lu < values.Count; lu++)
            {
                LegendEntryRender2007 entry = (LegendEntryRender2007)values[lu];
                if (entry.IsDeleted == true) continue;
                if (y > legend.ChartFrameInternal.ActualRect.Bottom) break;

                RectangleF legendRect = new RectangleF(x, y, oneKeySize.Width, oneKeySize.Height);
                // The key is drawn through the entry-based overload, which handles both trendline
                // and series entries.
                RenderLegendKey(g, legend, legendRect, entry, usePointColor);

                string val = entry.Name;
                PointF temp = new PointF(x + oneKeySize.Width + textSpan, y);

                #region 处理字体 上标下标时偏移量计算
                // For super- and subscripts, y is moved so that the scaled font's ascent ends one
                // unit above the original font's baseline, and then by ScriptOffset percent of the
                // original height. For example, an offset of 30 with a 20-unit height moves it 6
                // units up.
                if (entry.FontEffect.IsSuperscript || entry.FontEffect.IsSubscript)
                {
                    Font originalFont = entry.OriginalFont;
                    float oHeight = g.GraphicsTools.Font_GetHeight(originalFont);
                    float o_h = (float)Math.Ceiling(oHeight);
                    // Ascent, descent and line spacing are scaled from design units: the
                    // rounded-up font height times each metric, divided by the em height.
                    float o_ascent = o_h * originalFont.FontFamily.GetCellAscent(originalFont.Style) / originalFont.FontFamily.GetEmHeight(originalFont.Style);
                    float o_descent = o_h * originalFont.FontFamily.GetCellDescent(originalFont.Style) / originalFont.FontFamily.GetEmHeight(originalFont.Style);
                    float o_sg = o_h * originalFont.FontFamily.GetLineSpacing(originalFont.Style) / originalFont.FontFamily.GetEmHeight(originalFont.Style);
                    float o_linegap = o_sg - o_ascent - o_descent;

                    //point原来的Y
                    float originalBase = temp.Y - (o_sg - o_h) / 2 + o_ascent;


                    Font font = entry.Font;
                    float fHeight = g.GraphicsTools.Font_GetHeight(font);
                    float f_h = (float)Math.Ceiling(fHeight);
                    float f_descent = f_h * font.FontFamily.GetCellDescent(font.Style) / font.FontFamily.GetEmHeight(font.Style);
                    float f_ascent = f_h * font.FontFamily.GetCellAscent(font.Style) / font.FontFamily.GetEmHeight(font.Style);
                    float f_sg = f_h * font.FontFamily.GetLineSpacing(font.Style) / font.FontFamily.GetEmHeight(font.Style);
                    float f_linegap = f_sg - f_ascent - f_descent;
                    float hundredBased = originalBase - f_ascent - 1;//上标的话 beselione = point.Y - originalGad - ascent - 1
                    temp.Y = hundredBased - (float)(entry.FontEffect.ScriptOffset / 100.0 * o_h);
                }
                #endregion

                if (useFrameBlankWideInMultiLine)
                {
                    if (entry.IsRichText)
                    {
                        RichAlignmentChart alignment = new RichAlignmentChart();
                        alignment.TextHorizontalAlignment = StringAlignment.Near;
                        alignment.TextVerticalAlignment = StringAlignment.Near;
                        // The layout box is made effectively unbounded so single-row rich text is
                        // not wrapped. The clip set above still bounds what is drawn.
                        RectangleF layOutRect = new RectangleF(temp.X, temp.Y, 2147483647.0f, 2147483647.0f);
                        RichTextChart richtextLayOut = new RichTextChart(layOutRect, alignment,
                                    entry.RichCharactersList,
                                    entry.Font,
                                    entry.IsRtl, true);
                        richtextLayOut.TextOpt = entry.CellFont as TextOptions;
                        richtextLayOut.warningCallback = c.ImageOptions.WarningCallback;

                        //richtext lay out 
                        richtextLayOut.Render(g, c.IsCallByPdf);
                    }
                    else
                    {
                        // East Asian text that the entry's far-east font can render is drawn as
                        // one-run rich text with the font's spacing. Other plain text is drawn
                        // with DrawString.
                        TextOptions do1 = entry.CellFont as TextOptions;
                        if (do1 != null
                            && RichTextChart.IsEastAsiaText(entry.Name)
                            && FontConfigsHelper.GetFontCache().IsFontCanShowText(do1.FarEastName, entry.Font.Style, entry.Name))
                        {
                            RichAlignmentChart alignment = new RichAlignmentChart();
                            alignment.TextHorizontalAlignment = StringAlignment.Near;
                            alignment.TextVerticalAlignment = StringAlignment.Near;
                            RectangleF layOutRect = new RectangleF(temp.X, temp.Y, 2147483647.0f, 2147483647.0f);
                            RichCharactersCollection list = new RichCharactersCollection();
                            list.Add(entry.Name, entry.Font, entry.FontColor, entry.FontEffect, RichTextTypeChart.Word,
                                do1.Spacing);
                            RichTextChart richtextLayOut = new RichTextChart(layOutRect, alignment, (IRichCharactersCollection)list,
                                        entry.Font,
                                        entry.IsRtl, true);
                            richtextLayOut.TextOpt = do1;
                            richtextLayOut.warningCallback = c.ImageOptions.WarningCallback;
                            richtextLayOut.IsAdjustYbyFont = false;
                            //richtext lay out 
                            richtextLayOut.Render(g, c.IsCallByPdf);
                        }
                        else
                        {
                            using (SolidBrush brush = new SolidBrush(entry.FontColor))
                            {
                                g.DrawString(val,
                                    entry.Font,
                                        brush,
                                            temp.X, temp.Y,
                                            sf);
                            }
                        }
                    }
                    Size size = legend.ChartFrameInternal.ActualRect.Size;
                    if (size.Height < legend.MaxEntryFontHeight)
                    {
                        size.Height = UtilDrawing.ToGeneralInt(legend.MaxEntryFontHeight + 1);
                    }
                    // 加了一个1象素的“上标”。1象素大概是0.75磅
                    SizeF textSizeF = UtilDrawing.MeasureString(g, c.IsCallByPdf, val,
                        entry.Font, PalDrawingUtil.ToSizeF(size));
                    x += oneKeySize.Width + textSizeF.Width + 2 * textSpan;
                    x += (float)blankOfTwoItemsInOneLine;
                }
                else
                {
                    // Unlike Render, only the width of the text rectangle is rounded up; the
                    // height keeps the measuring bound as is.
                    float rectWidth = UtilDrawing.ToCeilingInt(textSize.Width);
                    float rectHeight = textSize.Height;
                    RectangleF nameRect = new RectangleF(temp.X, temp.Y, rectWidth, rectHeight);
                    if (entry.IsRichText)
                    {
                        RichAlignmentChart alignment = new RichAlignmentChart();
                        alignment.TextHorizontalAlignment = StringAlignment.Near;
                        alignment.TextVerticalAlignment = StringAlignment.Near;
                        RichTextChart richtextLayOut = new RichTextChart(nameRect, alignment,
                                    entry.RichCharactersList,
                                    entry.Font,
                                    entry.IsRtl, true);
                        richtextLayOut.TextOpt = entry.CellFont as TextOptions;
                        richtextLayOut.warningCallback = c.ImageOptions.WarningCallback;

                        //richtext lay out 
                        richtextLayOut.Render(g, c.IsCallByPdf);
                    }
                    else
                    {
                        string val2 = entry.Name;
                        Font font = entry.Font;
                        TextOptions do1 = entry.CellFont as TextOptions;
                        bool bComboProcess = (do1 != null);
                        bComboProcess = bComboProcess && RichTextChart.IsEastAsiaText(val2) && FontConfigsHelper.GetFontCache().IsFontCanShowText(do1.FarEastName, font.Style, val2);
                        if (bComboProcess)
                        {
                            RichAlignmentChart alignment = new RichAlignmentChart();
                            alignment.TextHorizontalAlignment = StringAlignment.Near;
                            alignment.TextVerticalAlignment = StringAlignment.Near;
                            RichCharactersCollection list = new RichCharactersCollection();
                            list.Add(val2, font, entry.FontColor, entry.FontEffect, RichTextTypeChart.Word,
                                do1.Spacing);
                            RichTextChart richtextLayOut = new RichTextChart(nameRect, alignment, (IRichCharactersCollection)list,
                                        font,
                                        entry.IsRtl, true);
                            richtextLayOut.TextOpt = do1;
                            richtextLayOut.warningCallback = c.ImageOptions.WarningCallback;
                            richtextLayOut.IsAdjustYbyFont = false;
                            //richtext lay out 
                            richtextLayOut.Render(g, c.IsCallByPdf);
                        }
                        else
                        {
                            using (SolidBrush brush = new SolidBrush(entry.FontColor))
                            {
                                g.DrawString(val2,
                                    font,
                                    brush,
                                    nameRect,
                                    sf);
                            }
                        }

                    }

                    x += (float)maxOneItemSizeWidth;
                    x += (float)blankOfTwoItemsInOneLine;

                    if ((lu + 1) % countInOneLine == 0)
                    {
                        x = legend.ChartFrameInternal.ActualRect.X + blank;
                        x += (float)blankOfTwoItemsInOneLine / 2;
                        y += maxSizeOfText.Height;
                        y += allBlankOfItemInMultiLine;
                    }
                    if (y + maxSizeOfText.Height / 2 > legend.ChartFrameInternal.ActualRect.Bottom)
                    {
                        break;
                    }
                }

            }
            sf.Dispose();
            g.Restore(save);
        }

        /// <summary>
        /// Render the Legend Key.
        /// </summary>
        static internal void RenderLegendKey(AbstractGraphics g, LegendRender2007 legend, RectangleF rect, LegendEntryRender2007 entry, bool usePointColor)
        {
            // Line width for key outlines is capped by the entry's original font size. Trendline
            // entries draw a horizontal line across the middle in the trendline's border style.
            // Series entries draw a circle for bubbles, a line and marker when markers appear in
            // the plot, and otherwise a filled rectangle KeyHeight tall.
            int maxLineWidth = GetMaxLegendKeyLineWidth(entry.OriginalFont);
            if (entry.Type == LegendEntryTypeChart.Trendline)
            {
                PointF PointStart = new PointF(rect.X, rect.Y + rect.Height / 2);
                PointF PointEnd = new PointF(rect.Right, rect.Y + rect.Height / 2);
                LineRender2007 keyLine = (LineRender2007)entry.TrendlineInternal.BorderInternal.Clone();
                if (keyLine.Width > maxLineWidth) keyLine.LineStyleInternal.Width = maxLineWidth;
                keyLine.Paint(PointStart, PointEnd);

            }
            else if (entry.Type == LegendEntryTypeChart.Series)
            {
                SeriesRender2007 aSeries = entry.ASeries;
                LineRender2007 keyLine = (LineRender2007)((LineRender2007)aSeries.LineInternal).Clone();
                if (keyLine.Width > maxLineWidth) keyLine.LineStyleInternal.Width = maxLineWidth;
                if (aSeries.IsBubbleSeries)
                {
                    // The bubble circle uses KeyHeight for both width and height and is centred
                    // vertically in the key rectangle.
                    float size = legend.KeyHeight;
                    RectangleF keyRect = new RectangleF(rect.X, rect.Y + (rect.Height - size) / 2, size, size);
                    using (GraphicsPath circle = new GraphicsPath())
                    {
                        circle.AddEllipse(keyRect);
                        aSeries.AreaInternal.Paint(circle);
                        keyLine.Paint(circle);
                    }
                }
                else if (aSeries.IsDrawMarkerInPlot)
                {
                    if (keyLine.IsVisible)
                    {

                        keyLine.Paint(
                        rect.X, rect.Y + rect.Height / 2,
                        rect.X + rect.Width, rect.Y + rect.Height / 2);

                    }
                    // Markers are drawn whenever a marker style is set. The size is the key height
                    // times the square rate when unset, and otherwise the smaller of the marker's
                    // own size and that cap.
                    if (aSeries.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.None)
                    {
                        float pointerX = rect.X + rect.Width / 2;
                        float pointerY = rect.Y + rect.Height / 2;
                        float markerSize;
                        if (aSeries.MarkerInternal.MarkerSize == 0)
                        {
                            markerSize = rect.Height * ChartConstantsChart2007.SquareMarkerSizeRateInLegend;
                        }
                        else
                        {
                            if (aSeries.MarkerInternal.MarkerSize <= rect.Height * ChartConstantsChart2007.SquareMarkerSizeRateInLegend) markerSize = aSeries.MarkerInternal.MarkerSize;
                            else
                            {
                                markerSize = rect.Height * ChartConstantsChart2007.SquareMarkerSizeRateInLegend;
                            }
                        }

                        aSeries.MarkerInternal.Paint(pointerX, pointerY, markerSize);
                    }
                }
                else
                {
                    float width = rect.Width;
                    float height = legend.KeyHeight;
                    RectangleF keyRect = new RectangleF(rect.X, rect.Y + rect.Height / 2 - height / 2, width, height);
                    keyRect = UtilDrawing.RoundRect(keyRect);
                    // When point colours are requested, the fill comes from the first point's area
                    // instead of the series area. The outline still uses the series line.
                    if (usePointColor == false)
                        aSeries.AreaInternal.Paint(keyRect);
                    else
                    {
                        ChartPointRender2007 point = aSeries.PointsInternal.getInternalChartPoint(0);
                        point.AreaInternal.Paint(keyRect);
                    }
                    keyLine.Paint(keyRect);
                }
            }
        }

        /// <summary>
        /// Steps a font size to a maximum key line width: up to 4 → 1, 6 → 2, 8 → 3, 9 → 4, 10 → 5,
        /// 12 → 6, 13 → 7, 15 → 8. Above 15 the width is the size minus 8, truncated, so 20 gives
        /// 12.
        /// </summary>
        private static int GetMaxLegendKeyLineWidth(Font font)
        {
            float fontSize = font.Size;
            if (fontSize <= 4)
            {
                return 1;
            }
            else if (fontSize <= 6)
            {
                return 2;
            }
            else if (fontSize <= 8)
            {
                return 3;
            }
            else if (fontSize <= 9)
            {
                return 4;
            }
            else if (fontSize <= 10)
            {
                return 5;
            }
            else if (fontSize <= 12)
            {
                return 6;
            }
            else if (fontSize <= 13)
            {
                return 7;
            }
            else if (fontSize <= 15)
            {
                return 8;
            }
            else return (int)(fontSize - 8);
        }

        /// <summary>
        /// Checks whether countOfRow items per row fit within maxTextWidth, using the sizes
        /// GetAllSizeOfEntries stored in LegendItemSize. Every item in a row counts one key width;
        /// all but the row's last item also count the widest stored text, and the last counts its
        /// own width. Any row over the limit returns false. For example, sizes 60, 80, 50 with key
        /// 10 and two per row give a first row of 10 + 80 + 10 + 80 = 180, which fails a limit of
        /// 170.
        /// </summary>
        private static bool IsCanAddCountOfRow(LegendRender2007 legend, int maxTextWidth, int countOfRow, float legendKeySizeWidth)
        {
            float maxSeriesNameWidth = 0;
            for (int i = 0; i < legend.LegendItemSize.Count; i++)
            {
                SizeF temp = (SizeF)legend.LegendItemSize[i];
                // Widths are truncated to whole units before they are compared and stored as the
                // maximum.
                if ((int)temp.Width > maxSeriesNameWidth)
                {
                    maxSeriesNameWidth = (int)temp.Width;
                }
            }
            for (int index = 0; index < legend.LegendItemSize.Count; index += countOfRow)
            {
                float SizeOfOneRow = 0;
                for (int row = 0; row < countOfRow; row++)
                {
                    if (index + row >= legend.LegendItemSize.Count)
                    {
                        break;
                    }
                    SizeOfOneRow += legendKeySizeWidth;
                    if (row < countOfRow - 1)
                    {
                        SizeOfOneRow += maxSeriesNameWidth;
                    }
                    else
                    {
                        SizeF OneLegendItemSize = (SizeF)legend.LegendItemSize[index + row];
                        SizeOfOneRow += OneLegendItemSize.Width;
                    }

                }
                if (SizeOfOneRow > maxTextWidth)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
