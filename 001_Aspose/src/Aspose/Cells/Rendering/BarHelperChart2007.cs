/*
 * Lays out and paints horizontal bar charts: clustered, stacked and 100% stacked bars in 2D, and
 * the same three kinds drawn as 3D shapes. Each public entry point picks the primary or secondary
 * axes, then hands off to a time-scale variant when the category axis uses dates. Otherwise it
 * spaces bars evenly over the category slots, sizes each bar from the value axis and draws it
 * through RenderBar or RenderBarShape3D. Every entry point returns a list of object arrays
 * describing where data labels belong. The label methods read those arrays back in exactly the
 * layout the matching bar method built, so the bars must be rendered before their labels. Along
 * the way the code writes per-point state that other code reads: error-bar anchors, PositionRect,
 * and the TopPoints and BottomPoints outlines.
 */
namespace Aspose.Cells.Rendering {
    /// <summary>
    /// A stateless helper: every member is static and the struct holds no fields, so it is never
    /// instantiated to keep data between calls.
    /// </summary>
    internal struct BarHelperChart2007 {
        /// <summary>
        /// Draws one series of a clustered 2D bar chart inside rect and returns label parameters,
        /// each an object[4] of {series index, point index, clipped bar RectangleF,
        /// isAtCategoryAxisUp}, in the layout RenderBarDataLabels unpacks. categoryAxisX is the
        /// pixel X where bars start, and categoryAxisCrossAt is the value at that position.
        /// maxPointsCount decides how many category slots divide the plot height.
        /// </summary>
        internal static System.Collections.ArrayList RenderBars(AbstractGraphics g, ChartRender2007 chart, SeriesRender2007 aSeries, System.Drawing.Rectangle rect, float categoryAxisX, double categoryAxisCrossAt, int maxPointsCount) {
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            ChartTypeChart chartType = ChartTypeChart.Bar;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            AxisRender2007 valueAxis, categoryAxis;
            int seriesCount;
            // Bars in one category are shared only among series of type Bar on the same axis
            // group, so seriesCount counts just those. The secondary branch reads the second
            // category and value axes in the same way.
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis) {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, ChartTypeChart.Bar);
            } else {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, ChartTypeChart.Bar);
            }
            // Date category axes position bars by date value rather than by point index, so they
            // take a separate path that does not use maxPointsCount.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale) {
                return RenderTimeScaleBars(g, chart, aSeries, rect, categoryAxisX, categoryAxisCrossAt);
            } else {
                // On a logarithmic value axis the bounds, major unit and crossing value are all
                // moved into log space, so the linear pixel mapping below works on exponents.
                // categoryAxisCrossAt is overwritten here, and later code sees only the converted
                // value.
                double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
                double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
                double majorUnit = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MajorUnit) : valueAxis.MajorUnit;
                categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
                // Overlap and GapWidth arrive as percentages and are turned into fractions of one
                // bar height. For example, a gap width of 150 becomes 1.5, meaning the gap is one
                // and a half bars tall.
                float overlap = aSeries.Overlap / 100f;
                float gapWidth = aSeries.GapWidth / 100f;
                System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
                int categoryCount;
                // When bars sit between tick marks, each point gets its own slot. When they sit on
                // the tick marks, n points span only n-1 intervals. One point would then give zero
                // slots and a division by zero, so the count is forced to 1. For example, 5 points
                // over 400 px give 80 px slots between categories, or 100 px slots on ticks.
                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown) {
                    categoryCount = maxPointsCount;
                } else {
                    categoryCount = maxPointsCount - 1;
                    if (categoryCount == 0) categoryCount = 1;
                }
                double categoryHeight = (double)rect.Height / (double)categoryCount;
                float offset = 0f;
                // A display order of -1 means this series is not among the Bar series of its axis
                // group. Nothing is drawn and an empty list is returned, so no labels are queued
                // either.
                int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder((SeriesRender)aSeries, axisGroup, chartType);
                if (displayOrder == -1) {
                    return new System.Collections.ArrayList();
                } else {
                    int seriesIndex = aSeries.Index;
                    ChartPointCollectionRender2007 points = aSeries.PointsInternal;
                    for (int pointIndex = 0; pointIndex < points.Count; pointIndex++) {
                        ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
                        // The slot holds seriesCount bars, with each neighbour pulled in by the
                        // overlap, plus one gap. Example: a 100 px slot, 3 series, overlap 0 and
                        // gap 1.5 give a denominator of 4.5, so each bar is 22.22 px and the gap
                        // 33.33 px. With overlap 0.5 the denominator is 3.5, giving 28.57 px bars
                        // that step 14.29 px apart.
                        float barHeight = (float)categoryHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth);
                        float overlapHeight = barHeight * overlap;
                        float gapHeight = barHeight * gapWidth;
                        // Each series earlier in display order pushes this bar along by one bar
                        // height minus the overlapped part. Overlapping series therefore share
                        // pixels, and a zero overlap places bars edge to edge.
                        offset = displayOrder * (barHeight - overlapHeight);
                        // This Y is measured from the start of the category axis, not in screen
                        // space. Example: slot 100, gap 33.33, point 0 and display order 0 give
                        // 16.67 px, which is half the gap before the first bar.
                        float barY = (float)categoryHeight * pointIndex + gapHeight / 2f + offset;
                        // When categories sit on the tick marks, each bar group is centred on its
                        // tick, so the slot start moves back by half a slot.
                        if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown) barY -= (float)(categoryHeight / 2d);
                        // On a normal axis, point 0 belongs at the bottom of the plot, so the
                        // local offset is mirrored. Example: rect.Y 0, height 300, offset 16.67
                        // and bar 22.22 give a screen Y of 261.11, so the bar's bottom edge sits
                        // 16.67 px above the plot's bottom.
                        if (!categoryAxis.IsPlotOrderReversed) {
                            barY = rect.Y + rect.Height - barY - barHeight;
                        } else {
                            barY = rect.Y + barY;
                        }
                        // Missing points and points flagged NotPlotted get no bar, no error-bar
                        // entry and no label.
                        if (point != null && !point.NotPlotted) {
                            double yValue = point.YValue;
                            // The result is negative when the value lies beyond the crossing value
                            // and positive when it lies short of it. Example: an axis from 0 to
                            // 100 over 400 px, crossing at 0, with value 25 gives -100, meaning a
                            // bar 100 px long.
                            float barWidth = (float)((categoryAxisCrossAt - yValue) / (maxValue - minValue) * rect.Width);
                            // Bars shorter than a pixel are widened to a full pixel so tiny values
                            // stay visible. They collapse to zero only when they are under 0.1 px
                            // and the value is negligible against the major unit. Example: -0.8 px
                            // becomes -1. The negative side uses a 1e8 ratio test, the positive
                            // side 1e7.
                            if (barWidth < 0f && barWidth > -1f) {
                                if (System.Math.Abs(barWidth) < 0.1 && majorUnit / System.Math.Abs(yValue) > 1e+08) {
                                    barWidth = 0f;
                                } else {
                                    barWidth = -1f;
                                }
                            }
                            if (barWidth > 0f && barWidth < 1f) {
                                if (System.Math.Abs(barWidth) < 0.1 && majorUnit / System.Math.Abs(yValue) > 1e+07) {
                                    barWidth = 0f;
                                } else {
                                    barWidth = 1f;
                                }
                            }
                            // The zero-width flag is taken before the sign is normalised. A
                            // zero-width bar later skips RenderBar but can still receive a label.
                            bool isZeroWidth = false;
                            if (barWidth == 0f) {
                                isZeroWidth = true;
                            }
                            ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
                            // The error bar is anchored at the vertical middle of the bar. It
                            // starts at the category axis and is moved to the bar's far end below.
                            System.Drawing.PointF errorBarPoint = new System.Drawing.PointF(categoryAxisX, barY + barHeight / 2f);
                            double minusAmount = 0d;
                            double plusAmount = 0d;
                            float minusLength = 0f;
                            float plusLength = 0f;
                            float barX;
                            System.Drawing.RectangleF barRect, originalRect;
                            bool isClippedToEmpty;
                            // Error amounts are computed only when an error bar exists, has a
                            // display type and the point's value is not an error. Otherwise the
                            // lengths stay zero. On a log axis the lengths are measured relative
                            // to the pixel length of the value itself instead of from zero.
                            if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError) {
                                UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, pointIndex, aSeries.PointsInternal, maxPointsCount, ref minusAmount, ref plusAmount);
                                if (!valueAxis.IsLogarithmic) {
                                    minusLength = (float)minusAmount / (float)(maxValue - minValue) * rect.Width;
                                    plusLength = (float)plusAmount / (float)(maxValue - minValue) * rect.Width;
                                } else {
                                    float valueLength = (float)yValue / (float)(maxValue - minValue) * rect.Width;
                                    minusLength = valueLength - (float)minusAmount / (float)(maxValue - minValue) * rect.Width;
                                    plusLength = (float)plusAmount / (float)(maxValue - minValue) * rect.Width - valueLength;
                                }
                                // The anchor is moved using the still-signed barWidth. A negative
                                // width of -100 therefore moves the anchor 100 px to the right on
                                // a normal axis, which is the bar's end. A reversed value axis
                                // mirrors the direction.
                                if (!valueAxis.IsPlotOrderReversed) {
                                    errorBarPoint.X -= barWidth;
                                } else {
                                    errorBarPoint.X += barWidth;
                                }
                            }
                            // An anchor is recorded for every plotted point. When no error amounts
                            // apply, both lengths passed are zero.
                            errorBar.AddErrorBarInfo(errorBarPoint, minusLength, plusLength);
                            // barWidth is made positive and barX becomes the bar's left edge. On a
                            // normal axis a negative width (a value past the crossing) grows
                            // rightwards from the axis, while a positive one ends at the axis and
                            // grows leftwards. A reversed axis swaps the two cases.
                            barX = categoryAxisX;
                            if (valueAxis.IsPlotOrderReversed) {
                                if (barWidth < 0f) {
                                    barWidth = -barWidth;
                                    barX -= barWidth;
                                }
                            } else {
                                if (barWidth < 0f) {
                                    barWidth = -barWidth;
                                } else {
                                    barX -= barWidth;
                                }
                            }
                            barRect = new System.Drawing.RectangleF(barX, barY, barWidth, barHeight);
                            // An unclipped copy is kept because the label-side test below needs
                            // the bar's true centre, even after clipping has trimmed it.
                            originalRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                            isClippedToEmpty = false;
                            // Bars that stick out past the left plot edge are trimmed to it. A bar
                            // left with exactly zero width whose original X was negative is marked
                            // as clipped to empty, and that flag can make RenderBar draw a
                            // hairline for it.
                            if (barRect.X < rect.X) {
                                barRect.Width -= rect.X - barRect.X;
                                if (barRect.Width == 0f && barRect.X < 0f) {
                                    isClippedToEmpty = true;
                                }
                                barRect.X = rect.X;
                            }
                            // The right edge is trimmed only when the bar goes more than one pixel
                            // past the plot, so rounding does not shave the last pixel off
                            // full-length bars.
                            if (barRect.Right > rect.Right + 1) {
                                barRect.Width -= barRect.Right - rect.Right;
                            }
                            // Bars lying wholly above or below the plot are skipped entirely, with
                            // no drawing and no label. Bars that straddle an edge have the outside
                            // part cut away.
                            if (barRect.Bottom >= rect.Y && barRect.Y <= rect.Bottom) {
                                if (barRect.Y < rect.Y) {
                                    barRect.Height -= rect.Y - barRect.Y;
                                    barRect.Y = rect.Y;
                                } else if (barRect.Bottom > rect.Bottom) {
                                    barRect.Height -= barRect.Bottom - rect.Bottom;
                                }
                                // A partly hidden bar is drawn only if roughly a third of its
                                // height is still visible. Example: a 22.22 px bar needs at least
                                // 6.07 px left, because (22.22 - 1) / 3 = 7.07 and the check adds
                                // 1 to the clipped height.
                                if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                                    if (!isZeroWidth) {
                                        // A zero-width bar skips painting, but the label code
                                        // below still runs for it.
                                        RenderBar(g, point, barRect, categoryAxisX, valueAxis, rect, GetDrawBarFlag(categoryAxis.Scales, pointIndex, isClippedToEmpty));
                                    }
                                    object[] labelParam = new object[4];
                                    bool isAtCategoryAxisUp;
                                    // isAtCategoryAxisUp is false when the bar's unclipped centre
                                    // lies left of the category axis and the bar still has width,
                                    // meaning it grows leftwards. A zero value has no direction,
                                    // so it counts as growing left only on a reversed value axis.
                                    // The label placement reads this flag to choose a side.
                                    if (originalRect.X + barWidth / 2f < categoryAxisX && barRect.Width > 0f) {
                                        isAtCategoryAxisUp = false;
                                    } else {
                                        if (!(yValue == 0d)) {
                                            isAtCategoryAxisUp = true;
                                        } else {
                                            if (valueAxis.IsPlotOrderReversed) {
                                                isAtCategoryAxisUp = false;
                                            } else {
                                                isAtCategoryAxisUp = true;
                                            }
                                        }
                                    }
                                    // This layout of {series index, point index, bar rect,
                                    // direction} must match the casts in RenderBarDataLabels.
                                    labelParam[0] = seriesIndex;
                                    labelParam[1] = pointIndex;
                                    labelParam[2] = barRect;
                                    labelParam[3] = isAtCategoryAxisUp;
                                    bool isInRange = true;
                                    // Labels are dropped for values below the axis minimum when
                                    // the axis starts above zero, or above the maximum when it
                                    // ends below zero. The comparison allows a tolerance of about
                                    // 1e-6, so values sitting exactly on a bound are still
                                    // labelled.
                                    if (!(!(minValue > 0d) || !(yValue + 9.999999974752427e-07 < minValue)) || maxValue < 0d && yValue - 9.999999974752427e-07 > maxValue) {
                                        isInRange = false;
                                    }
                                    if (isInRange) {
                                        // A bar clipped to zero width while its left edge was
                                        // negative gets no label. Every other in-range bar is
                                        // queued.
                                        if (barRect.Width == 0f && barX < 0f) {
                                        } else {
                                            dataLabelParams.Add(labelParam);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return dataLabelParams;
                }
            }
        }
        /// <summary>
        /// Paints one 2D bar rectangle with the point's fill and border, clipped to the plot.
        /// drawFlag lets a zero-width bar still show a 0.11 px sliver of fill.
        /// </summary>
        private static void RenderBar(AbstractGraphics g, ChartPointRender2007 point, System.Drawing.RectangleF rectBar, float categoryAxisX, AxisRender2007 axis, System.Drawing.Rectangle plotRect, bool drawFlag) {
            // The clip is one pixel larger than the plot on every side, so borders of bars
            // touching the plot edge are not cut in half.
            System.Drawing.Rectangle clipRect = new System.Drawing.Rectangle(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height);
            clipRect.Inflate(1, 1);
            // The graphics state is saved before the clip is set and restored at the end. Without
            // this, the clip would stay active for whatever is drawn next.
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.SetClip(clipRect);
            // PositionRect is recorded only for points that have a fill setting or a visible
            // border. It stores the already clipped rectangle.
            if ((int)point.AreaInternal.Formatting != 0 || point.BorderInternal.IsVisible) {
                point.PositionRect = new System.Drawing.RectangleF(rectBar.X, rectBar.Y, rectBar.Width, rectBar.Height);
            }
            ColumnHelperChart2007.SetInvertBar(point);
            if ((int)point.AreaInternal.Formatting != 0) {
                // A picture or texture fill is told it is filling a bar and receives the point's
                // value, before the area is painted.
                if (point.AreaInternal.IsFillFormat && point.AreaInternal.FillFormatInternal.FormattingType == FormattingTypeChart.PictureOrTexture) {
                    point.AreaInternal.FillFormatInternal.TextureFillInernal.IsBar = true;
                    point.AreaInternal.FillFormatInternal.TextureFillInernal.YValue = point.YValue;
                }
                System.Drawing.RectangleF fillRect = new System.Drawing.RectangleF(rectBar.X, rectBar.Y, rectBar.Width, rectBar.Height);
                // With drawFlag set, a zero-width bar is widened to 0.11 px. That is just above
                // the 0.1 px cut-off below, so it gets painted.
                if (fillRect.Width == 0f & drawFlag) {
                    float minWidth = 0.11f;
                    fillRect.Width = minWidth;
                }
                // Fills 0.1 px wide or narrower are skipped. The border below is still painted
                // using the unwidened rectangle.
                if (fillRect.Width > 0.1f) {
                    point.AreaInternal.Paint(fillRect);
                }
            }
            point.BorderInternal.Paint(rectBar);
            g.Restore(state);
        }
        /// <summary>
        /// Decides whether a zero-width bar should be drawn as a hairline. _flag must be true, the
        /// category scale entry at _index must have non-empty text, and the scale list must hold
        /// fewer than 9 entries. Only RenderBars can pass true; every other caller passes false,
        /// which always yields false.
        /// </summary>
        private static bool GetDrawBarFlag(System.Collections.ArrayList _scales, int _index, bool _flag) {
            bool result = false;
            string scaleText = null;
            // The scale list is not read at all when _flag is false.
            if (!_flag) {
                return false;
            } else {
                if (_scales[_index] != null) {
                    scaleText = _scales[_index].ToString();
                }
                if (!string.IsNullOrEmpty(scaleText) && _scales.Count < 9) {
                    result = true;
                }
                return result;
            }
        }
        /// <summary>
        /// Draws the labels queued by the 2D bar methods, reading each object[4] in the order it
        /// was built. updateAllPoints is passed on to SetSourceDataLabels. When plotRect is empty,
        /// nothing is drawn.
        /// </summary>
        internal static void RenderBarDataLabels(AbstractGraphics g, ChartRender2007 chart, System.Drawing.Rectangle plotRect, System.Collections.ArrayList paramOfDataLabels, bool updateAllPoints) {
            if (UtilDrawing.IsEmptySize(plotRect)) {
            } else {
                SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
                for (int index = 0; index < paramOfDataLabels.Count; index++) {
                    object[] param = (object[])paramOfDataLabels[index];
                    int seriesIndex = (int)param[0];
                    int pointIndex = (int)param[1];
                    System.Drawing.RectangleF rectPoint = (System.Drawing.RectangleF)param[2];
                    bool isAtCategoryAxisUp = (bool)param[3];
                    // The series is looked up by its index rather than its display order, because
                    // the queued arrays store aSeries.Index.
                    SeriesRender2007 series = nSeries.GetInternalSeries(seriesIndex);
                    AxisGroupTypeChart axisGroup = series.AxisGroup;
                    AxisRender2007 categoryAxis;
                    // The label placement reads the category axis for tick-label position and plot
                    // order, so it must be the axis of the series' own group.
                    if (axisGroup == AxisGroupTypeChart.PrimaryAxis) {
                        categoryAxis = chart.CategoryAxisInternal;
                    } else {
                        categoryAxis = chart.Category2AxisInternal;
                    }
                    // The source label settings are attached first, because the size calculation
                    // and the offset logic in RenderDataLabelsForBar read SourceDataLabels.
                    DataLabelsHelperChart2007.SetSourceDataLabels(chart, seriesIndex, pointIndex, updateAllPoints);
                    RenderDataLabelsForBar(g, categoryAxis, nSeries, seriesIndex, pointIndex, rectPoint, isAtCategoryAxisUp, plotRect.Width);
                }
            }
        }
        /// <summary>
        /// Places one bar's data label beside or inside its bar according to LabelPosition, applies
        /// any manual offset and draws it unless it falls outside the chart. rectPoint is the
        /// clipped bar from the queue, and scaleWidth is the plot width used when measuring the
        /// label.
        /// </summary>
        private static void RenderDataLabelsForBar(AbstractGraphics g, AxisRender2007 axisX, SeriesCollectionRender2007 nSeries, int seriesIndex, int chartPointIndex, System.Drawing.RectangleF rectPoint, bool isAtCategoryAxisUp, int scaleWidth) {
            SeriesRender2007 series = nSeries.GetInternalSeries(seriesIndex);
            ChartPointRender2007 point = nSeries.GetInternalSeries(seriesIndex).PointsInternal.getInternalChartPoint(chartPointIndex);
            DataLabelsRender2007 dataLabels = point.DataLabelsInternal;
            System.Drawing.SizeF labelSize = DataLabelsHelperChart2007.GetDataLabelsSize(g, axisX, nSeries, seriesIndex, chartPointIndex, scaleWidth, 0);
            float labelX = 0f;
            // The label is centred vertically on the bar. For example, a bar 20 px tall with a 12
            // px label puts the label 4 px below the bar's top.
            float labelY = rectPoint.Y + (rectPoint.Height - labelSize.Height) / 2f;
            int offsetX = 0;
            int insideOffset = 0;
            LabelPositionTypeChart position = dataLabels.LabelPosition;
            // A Custom position falls back to the automatic position for the series type, so it
            // takes one of the cases below.
            if (position == LabelPositionTypeChart.Custom) position = DataLabelsHelperChart2007.GetAutoLabelPosition(nSeries.GetInternalSeries(seriesIndex).Type);
            bool isWithinMax = false;
            switch (position) {
            case LabelPositionTypeChart.Center:
                // The label's centre matches the bar's horizontal centre, so a label wider than
                // the bar overhangs both ends equally.
                labelX = rectPoint.X + rectPoint.Width / 2f - labelSize.Width / 2f;
                break;
            case LabelPositionTypeChart.InsideBase:
                // Inside at the base means next to the category axis. For a right-growing bar that
                // is 5 px in from its left edge. For a left-growing bar the label is right-aligned
                // to the bar's right edge.
                if (isAtCategoryAxisUp) {
                    labelX = rectPoint.X;
                    offsetX = 5;
                    labelX += offsetX;
                } else {
                    labelX = rectPoint.X + rectPoint.Width - labelSize.Width;
                }
                break;
            case LabelPositionTypeChart.InsideEnd:
                // Inside at the end means against the bar's far end. A right-growing bar puts the
                // label's right edge 1 px inside it. A zero-width, non-stacked bar has no inside,
                // so the label starts 6 px right of it. Left-growing bars start 6 px inside their
                // left end.
                if (isAtCategoryAxisUp) {
                    if (rectPoint.Width == 0f && (!series.IsStatckedSeries && !series.IsPercentSeries)) {
                        labelX = rectPoint.X;
                        insideOffset = 6;
                        labelX += insideOffset;
                    } else {
                        labelX = rectPoint.X + rectPoint.Width - labelSize.Width;
                        offsetX = -1;
                        labelX += offsetX;
                    }
                } else {
                    labelX = rectPoint.X;
                    insideOffset = 6;
                    labelX += insideOffset;
                }
                // For non-stacked bars with width, the label is pushed back so it keeps FrameBlank
                // of padding from the bar's base edge. This can move the label outside the bar
                // when the bar is shorter than the label.
                if (rectPoint.Width != 0f && (!series.IsStatckedSeries && !series.IsPercentSeries)) {
                    if (isAtCategoryAxisUp) {
                        if (labelX - DataLabelsHelperChart2007.FrameBlank < rectPoint.X) {
                            labelX += rectPoint.X - (labelX - DataLabelsHelperChart2007.FrameBlank);
                        }
                    } else {
                        if (labelX + DataLabelsHelperChart2007.FrameBlank + labelSize.Width > rectPoint.Right) {
                            labelX -= labelX + DataLabelsHelperChart2007.FrameBlank + labelSize.Width - rectPoint.Right;
                        }
                    }
                }
                break;
            default:
                // Outside-end labels record whether the point's value is within the other axis's
                // maximum. Such labels are exempt from the off-chart test at the end of this
                // method.
                if (point.YValue <= axisX.GetOtherAxis().MaxValue) {
                    isWithinMax = true;
                }
                // Outside the end means 5 px past the bar's far end: to the right of a
                // right-growing bar, or to the left of a left-growing bar minus the label's width.
                if (isAtCategoryAxisUp) {
                    labelX = rectPoint.X + rectPoint.Width;
                    offsetX = 5;
                    labelX += offsetX;
                } else {
                    labelX = rectPoint.X - labelSize.Width;
                    offsetX = -5;
                    labelX += offsetX;
                }
                break;
            }
            float adjustX;
            bool isOutside;
            System.Drawing.Rectangle actualRect;
            System.Drawing.PointF corner;
            int margin;
            // Offsets are applied only when the source label's OffsetPosType equals 2007. An edge
            // flag makes the frame's pixel value an absolute coordinate. Otherwise it is added as
            // an offset, mirrored horizontally for left-growing bars so a positive offset still
            // points away from the axis.
            if (dataLabels.SourceDataLabels != null && dataLabels.SourceDataLabels.OffsetPosType == 2007) {
                if (dataLabels.SourceDataLabels.IsXEdge) {
                    labelX = dataLabels.ChartFrameInternal.GetPixelX();
                } else {
                    labelX += (isAtCategoryAxisUp ? 1 : -1) * dataLabels.ChartFrameInternal.GetPixelX();
                }
                if (dataLabels.SourceDataLabels.IsYEdge) {
                    labelY = dataLabels.ChartFrameInternal.GetPixelY();
                } else {
                    // The vertical offset is inverted when the category axis's
                    // TickMarkLabelPosition is 2, or when it is 3 and the axis plot order is
                    // reversed.
                    int direction = 1;
                    if (axisX.TickMarkLabelPosition == 2) direction = -1; else if (axisX.TickMarkLabelPosition == 3) {
                        if (axisX.IsPlotOrderReversed) {
                            direction = -1;
                        }
                    }
                    labelY += direction * dataLabels.ChartFrameInternal.GetPixelY();
                }
            }
            // The adjust point lies on the bar's vertical centre, one label width in from the
            // bar's far end. It is stored on the labels object before the frame rectangles are
            // computed.
            adjustX = isAtCategoryAxisUp ? rectPoint.Right - labelSize.Width : rectPoint.X + labelSize.Width;
            dataLabels.AdjustPoint = new System.Drawing.PointF(adjustX, rectPoint.Y + rectPoint.Height / 2f);
            // DefaultRect and IsBarAtCategoryAxisUp must be set before SetActualRect, because
            // ActualRect is derived from them. The outside test and the drawing both use
            // ActualRect.
            dataLabels.ChartFrameInternal.DefaultRect = new System.Drawing.Rectangle(UtilDrawing.ToGeneralInt(labelX), UtilDrawing.ToGeneralInt(labelY), UtilDrawing.ToCeilingInt(labelSize.Width), UtilDrawing.ToCeilingInt(labelSize.Height));
            dataLabels.ChartFrameInternal.IsBarAtCategoryAxisUp = isAtCategoryAxisUp;
            dataLabels.ChartFrameInternal.SetActualRect();
            isOutside = false;
            actualRect = dataLabels.ChartFrameInternal.ActualRect;
            corner = new System.Drawing.PointF(actualRect.X + actualRect.Width, actualRect.Y + actualRect.Height);
            margin = 5;
            // A label counts as outside when isWithinMax is false and its bottom-right corner is
            // left of or above the chart, below the chart, or more than the 5 px margin past the
            // chart's right edge. Outside labels are not drawn.
            if (!isWithinMax && (!(!(corner.X < 0f) && !(corner.X - margin > axisX.Chart.Width) && !(corner.Y < 0f)) || corner.Y > axisX.Chart.Height)) {
                isOutside = true;
            }
            if (!isOutside) {
                DataLabelsHelperChart2007.RenderDataLabels(g, axisX, nSeries, seriesIndex, chartPointIndex, actualRect);
            }
        }
        /// <summary>
        /// Time-scale version of RenderBars. Each bar's vertical position comes from its category's
        /// date value, measured in base units from the axis minimum, so gaps between dates leave
        /// empty space. It returns the same object[4] label layout.
        /// </summary>
        private static System.Collections.ArrayList RenderTimeScaleBars(AbstractGraphics g, ChartRender2007 chart, SeriesRender2007 aSeries, System.Drawing.Rectangle rect, float categoryAxisX, double categoryAxisCrossAt) {
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            ChartTypeChart chartType = ChartTypeChart.Bar;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            AxisRender2007 valueAxis;
            int seriesCount;
            AxisRender2007 categoryAxis;
            Aspose.Cells.Collections.IntArrayList categoryValues;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis) {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, ChartTypeChart.Bar);
                // Category labels are turned into integer date values, using the workbook's 1904
                // date system when set. The secondary group reads the second category labels.
                categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            } else {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, ChartTypeChart.Bar);
                categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }
            double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double majorUnit = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MajorUnit) : valueAxis.MajorUnit;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            float overlap = aSeries.Overlap / 100f;
            float gapWidth = aSeries.GapWidth / 100f;
            System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
            // The loop runs over the category values rather than the series' point count. Each
            // index is assumed to line up with the series point of the same index.
            int pointCount = categoryValues.Count;
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
            // Axis bounds are truncated to whole numbers so they can be compared with the integer
            // date values.
            int minDate = (int)categoryAxis.MinValue;
            int maxDate = (int)categoryAxis.MaxValue;
            int unitCount;
            // unitCount is the number of base units between the axis minimum and maximum. It gets
            // one extra slot when bars sit between tick marks. On-tick layouts with zero units
            // fall back to 1 to avoid a zero divisor.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown) {
                unitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904) + 1;
            } else {
                unitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904);
                if (unitCount == 0) unitCount = 1;
            }
            double unitHeight = (double)rect.Height / (double)unitCount;
            for (int pointIndex = 0; pointIndex < pointCount; pointIndex++) {
                ChartPointRender2007 point = aSeries.PointsInternal.getInternalChartPoint(pointIndex);
                // The bar-height split matches RenderBars, but it divides the height of one base
                // unit instead of a category slot.
                float barHeight = (float)(unitHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth));
                float overlapHeight = barHeight * overlap;
                float gapHeight = barHeight * gapWidth;
                int dateValue = categoryValues[pointIndex];
                // The date is first normalised to the axis's base unit. Its slot index is then the
                // number of base units from minDate, so two dates falling in the same unit share a
                // slot.
                dateValue = AxisHelperChart2007.FormatDateTime(baseUnit, dateValue, chart.IsDate1904);
                int unitIndex = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, dateValue, minDate, chart.IsDate1904);
                float unitOffset = (float)(unitHeight * unitIndex);
                // When categories sit on the tick marks, each bar group is centred on its tick.
                if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown) {
                    unitOffset -= (float)(unitHeight / 2d);
                }
                float barY = 0f;
                // Unlike RenderBars, screen Y is built directly. A reversed axis counts down from
                // the plot top, while a normal one counts up from the bottom, subtracting the bar
                // height so the bar's bottom edge sits on the offset.
                if (categoryAxis.IsPlotOrderReversed) {
                    barY = rect.Y + unitOffset + gapHeight / 2f;
                } else {
                    barY = rect.Y + rect.Height - barHeight - unitOffset - gapHeight / 2f;
                }
                // The display order is looked up on every pass with the same arguments. A -1
                // returns an empty list, discarding any labels gathered so far.
                int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder((SeriesRender)aSeries, axisGroup, chartType);
                if (displayOrder == -1) return new System.Collections.ArrayList();
                int seriesIndex = aSeries.Index;
                // Later series move towards the bottom on a reversed axis and towards the top on a
                // normal one, by one bar height minus the overlap.
                if (categoryAxis.IsPlotOrderReversed) {
                    barY += displayOrder * (barHeight - overlapHeight);
                } else {
                    barY -= displayOrder * (barHeight - overlapHeight);
                }
                if (point != null && !point.NotPlotted) {
                    double yValue = point.YValue;
                    // The sub-pixel snapping and the sign conventions for barWidth are the same as
                    // in RenderBars.
                    float barWidth = (float)((categoryAxisCrossAt - yValue) / (maxValue - minValue) * rect.Width);
                    if (barWidth < 0f && barWidth > -1f) {
                        if (System.Math.Abs(barWidth) < 0.1 && majorUnit / System.Math.Abs(yValue) > 1e+08) {
                            barWidth = 0f;
                        } else {
                            barWidth = -1f;
                        }
                    }
                    if (barWidth > 0f && barWidth < 1f) {
                        if (System.Math.Abs(barWidth) < 0.1 && majorUnit / System.Math.Abs(yValue) > 1e+07) {
                            barWidth = 0f;
                        } else {
                            barWidth = 1f;
                        }
                    }
                    bool isZeroWidth = false;
                    if (barWidth == 0f) {
                        isZeroWidth = true;
                    }
                    float barX = categoryAxisX;
                    ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
                    System.Drawing.PointF errorBarPoint = new System.Drawing.PointF(categoryAxisX, barY + barHeight / 2f);
                    double minusAmount = 0d;
                    double plusAmount = 0d;
                    float minusLength = 0f;
                    float plusLength = 0f;
                    System.Drawing.RectangleF barRect;
                    if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError) {
                        // The error amount uses the category value count as the point count, where
                        // RenderBars uses maxPointsCount.
                        UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, pointIndex, aSeries.PointsInternal, pointCount, ref minusAmount, ref plusAmount);
                        if (!valueAxis.IsLogarithmic) {
                            minusLength = (float)minusAmount / (float)(maxValue - minValue) * rect.Width;
                            plusLength = (float)plusAmount / (float)(maxValue - minValue) * rect.Width;
                        } else {
                            float valueLength = (float)yValue / (float)(maxValue - minValue) * rect.Width;
                            minusLength = valueLength - (float)minusAmount / (float)(maxValue - minValue) * rect.Width;
                            plusLength = (float)plusAmount / (float)(maxValue - minValue) * rect.Width - valueLength;
                        }
                        if (!valueAxis.IsPlotOrderReversed) {
                            errorBarPoint.X -= barWidth;
                        } else {
                            errorBarPoint.X += barWidth;
                        }
                    }
                    errorBar.AddErrorBarInfo(errorBarPoint, minusLength, plusLength);
                    // Direction handling matches RenderBars. barX ends as the left edge and
                    // barWidth as a positive width.
                    if (!valueAxis.IsPlotOrderReversed) {
                        if (barWidth < 0f) {
                            barWidth = -barWidth;
                        } else {
                            barX -= barWidth;
                        }
                    } else {
                        if (barWidth < 0f) {
                            barWidth = -barWidth;
                            barX -= barWidth;
                        }
                    }
                    barRect = new System.Drawing.RectangleF(barX, barY, barWidth, barHeight);
                    // The clipping order here differs from RenderBars. The top is always trimmed
                    // first, then the bottom if it overhangs the plot by more than one pixel, and
                    // only the horizontal overlap decides whether anything is drawn.
                    if (barRect.Y < rect.Y) {
                        barRect.Height -= rect.Y - barRect.Y;
                        barRect.Y = rect.Y;
                    }
                    if (barRect.Bottom > rect.Bottom + 1) {
                        barRect.Height -= barRect.Bottom - rect.Bottom;
                    }
                    // A bar wholly left or right of the plot is skipped with no label. Otherwise
                    // the side that overhangs is trimmed.
                    if (barRect.Right >= rect.X && barRect.Left <= rect.Right) {
                        if (barRect.X < rect.X) {
                            barRect.Width -= rect.X - barRect.X;
                            barRect.X = rect.X;
                        } else if (barRect.Right > rect.Right) {
                            barRect.Width -= barRect.Right - rect.Right;
                        }
                        if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                            // The hairline flag is always false here, so zero-width time-scale
                            // bars are never painted.
                            if (!isZeroWidth) RenderBar(g, point, barRect, categoryAxisX, valueAxis, rect, GetDrawBarFlag(categoryAxis.Scales, pointIndex, false));
                            object[] labelParam = new object[4];
                            bool isAtCategoryAxisUp;
                            // The direction test uses the clipped left edge, not the bar's centre.
                            // Any bar starting left of the axis counts as growing left.
                            if (barRect.X < categoryAxisX) {
                                isAtCategoryAxisUp = false;
                            } else {
                                if (!(yValue == 0d)) {
                                    isAtCategoryAxisUp = true;
                                } else {
                                    if (valueAxis.IsPlotOrderReversed) {
                                        isAtCategoryAxisUp = false;
                                    } else {
                                        isAtCategoryAxisUp = true;
                                    }
                                }
                            }
                            labelParam[0] = seriesIndex;
                            labelParam[1] = pointIndex;
                            labelParam[2] = barRect;
                            labelParam[3] = isAtCategoryAxisUp;
                            bool isInRange = true;
                            // The range test is the same as in RenderBars but without the small
                            // tolerance, and zero-width bars are not excluded.
                            if (!(!(minValue > 0d) || !(yValue < minValue)) || maxValue < 0d && yValue > maxValue) {
                                isInRange = false;
                            }
                            if (isInRange) {
                                dataLabelParams.Add(labelParam);
                            }
                        }
                    }
                }
            }
            return dataLabelParams;
        }
        /// <summary>
        /// Draws one series of a stacked 2D bar chart. Each point's bar starts where the same
        /// category's earlier series (in display order) end, with positive and negative values
        /// stacked separately on each side of zero. Series lines between consecutive categories are
        /// drawn as it goes. It returns object[4] label parameters for RenderBarDataLabels.
        /// </summary>
        internal static System.Collections.ArrayList RenderBarStackeds(AbstractGraphics g, ChartRender2007 chart, SeriesRender2007 aSeries, System.Drawing.Rectangle rect, int maxPointsCount) {
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            ChartTypeChart chartType = ChartTypeChart.BarStacked;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            AxisRender2007 valueAxis, categoryAxis;
            int seriesCount;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis) {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, chartType);
            } else {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, chartType);
            }
            // The category axis sits at the pixel of value zero. Example: an axis from -50 to 150
            // over 400 px starting at X 0 puts it at 400 - 150/200*400 = 100. A reversed axis puts
            // it at 0 + 300.
            float categoryAxisX = 0f;
            if (valueAxis.IsPlotOrderReversed) {
                categoryAxisX = rect.X + (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
            } else {
                categoryAxisX = rect.Right - (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
            }
            // Date category axes go to the time-scale stacked renderer, which receives the zero
            // position computed above.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale) {
                return RenderTimeScaleBarStackeds(g, chart, aSeries, rect, categoryAxisX);
            } else {
                float overlap = aSeries.Overlap / 100f;
                float gapWidth = aSeries.GapWidth / 100f;
                System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
                int categoryCount;
                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown) {
                    categoryCount = maxPointsCount;
                } else {
                    categoryCount = maxPointsCount - 1;
                    if (categoryCount == 0) categoryCount = 1;
                }
                double categoryHeight = (double)rect.Height / (double)categoryCount;
                float offset = 0f;
                // orderedSeries lists the stacked-bar series of this group in display order.
                // Indexes below displayOrder are the series already stacked beneath this one.
                System.Collections.IList orderedSeries = nSeries.GetSpecifiedSeriesListByOrder(axisGroup, chartType);
                int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder((SeriesRender)aSeries, axisGroup, chartType);
                if (displayOrder == -1) return new System.Collections.ArrayList(); else {
                    int seriesIndex = aSeries.Index;
                    ChartPointCollectionRender2007 points = aSeries.PointsInternal;
                    // previousLine carries the last drawn bar from one category to the next, so
                    // RenderSeriesLine can join them.
                    System.Collections.ArrayList previousLine = new System.Collections.ArrayList();
                    for (int pointIndex = 0; pointIndex < points.Count; pointIndex++) {
                        ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
                        float barHeight = (float)categoryHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth);
                        float overlapHeight = barHeight * overlap;
                        float gapHeight = barHeight * gapWidth;
                        offset = displayOrder * (barHeight - overlapHeight);
                        float barY = (float)categoryHeight * pointIndex + gapHeight / 2f + offset;
                        if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown) barY -= (float)(categoryHeight / 2d);
                        if (!categoryAxis.IsPlotOrderReversed) {
                            barY = rect.Y + rect.Height - barY - barHeight;
                        } else {
                            barY = rect.Y + barY;
                        }
                        System.Collections.ArrayList currentLine = new System.Collections.ArrayList();
                        // Only missing points are skipped. A point flagged NotPlotted still stacks
                        // and is still drawn, and the flag only suppresses its label.
                        if (point != null) {
                            double yValue = point.YValue;
                            double stackedValue = yValue;
                            float barWidth, stackEdge;
                            bool isZeroWidth;
                            ErrorBarRender2007 errorBar;
                            System.Drawing.PointF errorBarPoint;
                            double minusAmount, plusAmount;
                            float minusLength, plusLength;
                            System.Drawing.RectangleF barRect, originalRect;
                            // Positive values sum only the earlier positive values and negative
                            // values sum only the earlier values that are zero or below. Example
                            // with series A = 10, B = -5, C = 20 in that order: C stacks to 30,
                            // while B stays at -5 because A is positive.
                            if (yValue >= 0d) {
                                for (int order = 0; order < displayOrder; order++) {
                                    ChartPointRender2007 prevPoint = ((SeriesRender2007)orderedSeries[order]).PointsInternal.getInternalChartPoint(pointIndex);
                                    if (prevPoint != null) {
                                        double prevValue = prevPoint.YValue;
                                        if (prevValue > 0d) {
                                            stackedValue += prevValue;
                                        }
                                    }
                                }
                            } else {
                                for (int order = 0; order < displayOrder; order++) {
                                    ChartPointRender2007 prevPoint = ((SeriesRender2007)orderedSeries[order]).PointsInternal.getInternalChartPoint(pointIndex);
                                    if (prevPoint != null) {
                                        double prevValue = prevPoint.YValue;
                                        if (prevValue <= 0d) {
                                            stackedValue += prevValue;
                                        }
                                    }
                                }
                            }
                            // barWidth is this segment's length, and stackEdge is the length from
                            // zero to the far end of the stack so far. Both are absolute pixel
                            // lengths. The value axis is mapped linearly here, with no log
                            // conversion.
                            barWidth = (float)(System.Math.Abs(yValue) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Width);
                            stackEdge = (float)(System.Math.Abs(stackedValue) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Width);
                            isZeroWidth = false;
                            if (barWidth == 0f) {
                                isZeroWidth = true;
                            }
                            errorBar = aSeries.YErrorBarInternal;
                            errorBarPoint = new System.Drawing.PointF(categoryAxisX, barY + barHeight / 2f);
                            minusAmount = 0d;
                            plusAmount = 0d;
                            minusLength = 0f;
                            plusLength = 0f;
                            // The error bar anchor is moved to the far end of the accumulated
                            // stack, not to the end of this segment alone.
                            if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError) {
                                UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, pointIndex, aSeries.PointsInternal, aSeries.PointsInternal.Count, ref minusAmount, ref plusAmount);
                                minusLength = (float)minusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
                                plusLength = (float)plusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
                                if (!valueAxis.IsPlotOrderReversed) {
                                    if (yValue <= 0d) {
                                        errorBarPoint.X -= stackEdge;
                                    } else {
                                        errorBarPoint.X += stackEdge;
                                    }
                                } else {
                                    if (yValue <= 0d) {
                                        errorBarPoint.X += stackEdge;
                                    } else {
                                        errorBarPoint.X -= stackEdge;
                                    }
                                }
                            }
                            errorBar.AddErrorBarInfo(errorBarPoint, minusLength, plusLength);
                            // stackEdge becomes the bar's left X so that the segment ends at the
                            // stack total. Example on 0–100 over 400 px: C has width 80 and edge
                            // 120, so it spans axis+40 to axis+120, just past A's 40 px. Negative
                            // segments start at axis - edge and run back towards the axis.
                            if (!valueAxis.IsPlotOrderReversed) {
                                if (yValue >= 0d) {
                                    stackEdge = categoryAxisX + stackEdge - barWidth;
                                } else {
                                    stackEdge = categoryAxisX - stackEdge;
                                }
                            } else {
                                if (yValue >= 0d) {
                                    stackEdge = categoryAxisX - stackEdge;
                                } else {
                                    stackEdge = categoryAxisX + stackEdge - barWidth;
                                }
                            }
                            barRect = new System.Drawing.RectangleF(stackEdge, barY, barWidth, barHeight);
                            originalRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                            // Clipping follows RenderBars: left, right with a 1 px tolerance, then
                            // the vertical overlap test and trimming. There is no clipped-to-empty
                            // flag here.
                            if (barRect.X < rect.X) {
                                barRect.Width -= rect.X - barRect.X;
                                barRect.X = rect.X;
                            }
                            if (barRect.Right > rect.Right + 1) {
                                barRect.Width -= barRect.Right - rect.Right;
                            }
                            if (barRect.Bottom >= rect.Y && barRect.Y <= rect.Bottom) {
                                if (barRect.Y < rect.Y) {
                                    barRect.Height -= rect.Y - barRect.Y;
                                    barRect.Y = rect.Y;
                                } else if (barRect.Bottom > rect.Bottom) {
                                    barRect.Height -= barRect.Bottom - rect.Bottom;
                                }
                                if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                                    if (!isZeroWidth) {
                                        // The hairline flag is always false, so zero-length
                                        // segments are never painted.
                                        RenderBar(g, point, barRect, categoryAxisX, valueAxis, rect, GetDrawBarFlag(categoryAxis.Scales, pointIndex, false));
                                    }
                                    object[] labelParam = new object[4];
                                    bool isAtCategoryAxisUp;
                                    // The direction test uses the clipped bar's centre. On a
                                    // stacked chart this reflects which side of zero the segment
                                    // lies on.
                                    if (barRect.X + barRect.Width / 2f < categoryAxisX) {
                                        isAtCategoryAxisUp = false;
                                    } else {
                                        if (!(yValue == 0d)) {
                                            isAtCategoryAxisUp = true;
                                        } else {
                                            if (valueAxis.IsPlotOrderReversed) {
                                                isAtCategoryAxisUp = false;
                                            } else {
                                                isAtCategoryAxisUp = true;
                                            }
                                        }
                                    }
                                    labelParam[0] = seriesIndex;
                                    labelParam[1] = pointIndex;
                                    labelParam[2] = barRect;
                                    labelParam[3] = isAtCategoryAxisUp;
                                    // Whether a label is queued is decided on the unclipped
                                    // rectangle, so a segment that started left of the plot but
                                    // still reaches into it can keep its label.
                                    if (!point.NotPlotted && IsColumnDataLabelShown(originalRect, rect, point.DataLabelsInternal, isZeroWidth)) {
                                        dataLabelParams.Add(labelParam);
                                    }
                                    // Only drawn segments are recorded for series lines, as a
                                    // {RectangleF, bool} pair that RenderSeriesLine unpacks in
                                    // that order.
                                    if (aSeries.HasSeriesLines) {
                                        currentLine.Add(barRect);
                                        currentLine.Add(isAtCategoryAxisUp);
                                    }
                                }
                            }
                        }
                        // This runs for every category, including ones with nothing recorded. An
                        // empty current list leaves previousLine untouched, so the next drawn
                        // segment links back to the last one drawn.
                        RenderSeriesLine(g, aSeries, ref previousLine, currentLine);
                    }
                    return dataLabelParams;
                }
            }
        }
        /// <summary>
        /// Decides whether a stacked segment's label is shown. It is shown when the chart shows
        /// labels beyond the maximum, when the label sits inside the base, or when the segment's
        /// right edge is past the plot's left edge. A zero-width segment exactly on the plot's left
        /// edge also qualifies. Every other case, meaning segments wholly left of the plot, returns
        /// false.
        /// </summary>
        private static bool IsColumnDataLabelShown(System.Drawing.RectangleF rectDataLabel, System.Drawing.Rectangle plotRect, DataLabelsRender2007 dl, bool isHeightNull) {
            ChartRender2007 chart = dl.ChartFrameInternal.Chart;
            if (chart.ShowDLblsOverMax) {
                return true;
            } else if (dl.LabelPosition == LabelPositionTypeChart.InsideBase) {
                return true;
            } else if (rectDataLabel.Right > plotRect.Left) {
                return true;
            } else if (rectDataLabel.X == plotRect.Left & isHeightNull) {
                return true;
            } else return false;
        }
        /// <summary>
        /// Draws one series line joining this series' segment in the previous category to its
        /// segment in the current one, then moves current into previous. Both lists hold
        /// {RectangleF, bool direction}. previous is passed by ref so the caller's variable is
        /// replaced.
        /// </summary>
        private static void RenderSeriesLine(AbstractGraphics g, SeriesRender2007 aSeries, ref System.Collections.ArrayList previous, System.Collections.ArrayList current) {
            if (previous.Count > 0 && current.Count > 0 && aSeries.HasSeriesLines) {
                System.Drawing.RectangleF previousRect = (System.Drawing.RectangleF)previous[0];
                bool previousUp = (bool)previous[1];
                System.Drawing.RectangleF currentRect = (System.Drawing.RectangleF)current[0];
                bool currentUp = (bool)current[1];
                System.Drawing.PointF start, end;
                // When the previous segment is higher on screen, the line runs from its bottom
                // edge to the current segment's top. Otherwise it runs from top to bottom. Within
                // each edge it uses the right corner of right-growing segments and the left corner
                // of left-growing ones, which is the segment's far end.
                if (previousRect.Y < currentRect.Y) {
                    if (previousUp) {
                        start = new System.Drawing.PointF(previousRect.Right, previousRect.Bottom);
                    } else {
                        start = new System.Drawing.PointF(previousRect.Left, previousRect.Bottom);
                    }
                    if (currentUp) {
                        end = new System.Drawing.PointF(currentRect.Right, currentRect.Top);
                    } else {
                        end = new System.Drawing.PointF(currentRect.Left, currentRect.Top);
                    }
                } else {
                    if (previousUp) {
                        start = new System.Drawing.PointF(previousRect.Right, previousRect.Top);
                    } else {
                        start = new System.Drawing.PointF(previousRect.Left, previousRect.Top);
                    }
                    if (currentUp) {
                        end = new System.Drawing.PointF(currentRect.Right, currentRect.Bottom);
                    } else {
                        end = new System.Drawing.PointF(currentRect.Left, currentRect.Bottom);
                    }
                }
                aSeries.SeriesLinesInternal.Paint(start, end);
            }
            // previous is replaced only when the current category produced a segment, so a gap
            // category does not break the chain.
            if (current.Count > 0) {
                previous = current;
            }
        }
        /// <summary>
        /// Time-scale version of RenderBarStackeds. Vertical slots come from date values, as in
        /// RenderTimeScaleBars, while stacking, placement, labels and series lines follow the
        /// stacked rules. It returns object[4] label parameters.
        /// </summary>
        private static System.Collections.ArrayList RenderTimeScaleBarStackeds(AbstractGraphics g, ChartRender2007 chart, SeriesRender2007 aSeries, System.Drawing.Rectangle rect, float categoryAxisX) {
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            ChartTypeChart chartType = ChartTypeChart.BarStacked;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            AxisRender2007 valueAxis;
            int seriesCount;
            AxisRender2007 categoryAxis;
            Aspose.Cells.Collections.IntArrayList categoryValues;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis) {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, chartType);
                categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            } else {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, chartType);
                categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }
            float overlap = aSeries.Overlap / 100f;
            float gapWidth = aSeries.GapWidth / 100f;
            System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
            int pointCount = categoryValues.Count;
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
            int minDate = (int)categoryAxis.MinValue;
            int maxDate = (int)categoryAxis.MaxValue;
            int unitCount;
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown) {
                unitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904) + 1;
            } else {
                unitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904);
                if (unitCount == 0) unitCount = 1;
            }
            double unitHeight = (double)rect.Height / (double)unitCount;
            System.Collections.ArrayList previousLine = new System.Collections.ArrayList();
            for (int pointIndex = 0; pointIndex < pointCount; pointIndex++) {
                ChartPointRender2007 point = aSeries.PointsInternal.getInternalChartPoint(pointIndex);
                float barHeight = (float)(unitHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth));
                float overlapHeight = barHeight * overlap;
                float gapHeight = barHeight * gapWidth;
                int dateValue = categoryValues[pointIndex];
                dateValue = AxisHelperChart2007.FormatDateTime(baseUnit, dateValue, chart.IsDate1904);
                int unitIndex = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, dateValue, minDate, chart.IsDate1904);
                float unitOffset = (float)(unitHeight * unitIndex);
                if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown) {
                    unitOffset -= (float)(unitHeight / 2d);
                }
                float barY = 0f;
                if (categoryAxis.IsPlotOrderReversed) {
                    barY = rect.Y + unitOffset + gapHeight / 2f;
                } else {
                    barY = rect.Y + rect.Height - barHeight - unitOffset - gapHeight / 2f;
                }
                // The ordered series list and display order are fetched on every pass with the
                // same arguments. A -1 order returns an empty list at once.
                System.Collections.IList orderedSeries = nSeries.GetSpecifiedSeriesListByOrder(axisGroup, chartType);
                int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder((SeriesRender)aSeries, axisGroup, chartType);
                if (displayOrder == -1) return new System.Collections.ArrayList();
                int seriesIndex = aSeries.Index;
                if (categoryAxis.IsPlotOrderReversed) {
                    barY += displayOrder * (barHeight - overlapHeight);
                } else {
                    barY -= displayOrder * (barHeight - overlapHeight);
                }
                System.Collections.ArrayList currentLine = new System.Collections.ArrayList();
                if (point != null) {
                    double yValue = point.YValue;
                    double stackedValue = yValue;
                    float barWidth, stackEdge;
                    bool isZeroWidth;
                    ErrorBarRender2007 errorBar;
                    System.Drawing.PointF errorBarPoint;
                    double minusAmount, plusAmount;
                    float minusLength, plusLength;
                    System.Drawing.RectangleF barRect, originalRect;
                    if (yValue >= 0d) {
                        for (int order = 0; order < displayOrder; order++) {
                            ChartPointRender2007 prevPoint = ((SeriesRender2007)orderedSeries[order]).PointsInternal.getInternalChartPoint(pointIndex);
                            if (prevPoint != null) {
                                double prevValue = prevPoint.YValue;
                                if (prevValue > 0d) {
                                    stackedValue += prevValue;
                                }
                            }
                        }
                    } else {
                        for (int order = 0; order < displayOrder; order++) {
                            ChartPointRender2007 prevPoint = ((SeriesRender2007)orderedSeries[order]).PointsInternal.getInternalChartPoint(pointIndex);
                            if (prevPoint != null) {
                                double prevValue = prevPoint.YValue;
                                if (prevValue <= 0d) {
                                    stackedValue += prevValue;
                                }
                            }
                        }
                    }
                    barWidth = (float)(System.Math.Abs(yValue) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Width);
                    stackEdge = (float)(System.Math.Abs(stackedValue) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Width);
                    isZeroWidth = false;
                    if (barWidth == 0f) {
                        isZeroWidth = true;
                    }
                    errorBar = aSeries.YErrorBarInternal;
                    errorBarPoint = new System.Drawing.PointF(categoryAxisX, barY + barHeight / 2f);
                    minusAmount = 0d;
                    plusAmount = 0d;
                    minusLength = 0f;
                    plusLength = 0f;
                    if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError) {
                        // Error amounts are computed with the category value count as the point
                        // count.
                        UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, pointIndex, aSeries.PointsInternal, pointCount, ref minusAmount, ref plusAmount);
                        minusLength = (float)minusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
                        plusLength = (float)plusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
                        if (!valueAxis.IsPlotOrderReversed) {
                            if (yValue <= 0d) {
                                errorBarPoint.X -= stackEdge;
                            } else {
                                errorBarPoint.X += stackEdge;
                            }
                        } else {
                            if (yValue <= 0d) {
                                errorBarPoint.X += stackEdge;
                            } else {
                                errorBarPoint.X -= stackEdge;
                            }
                        }
                    }
                    errorBar.AddErrorBarInfo(errorBarPoint, minusLength, plusLength);
                    if (!valueAxis.IsPlotOrderReversed) {
                        if (yValue >= 0d) {
                            stackEdge = categoryAxisX + stackEdge - barWidth;
                        } else {
                            stackEdge = categoryAxisX - stackEdge;
                        }
                    } else {
                        if (yValue >= 0d) {
                            stackEdge = categoryAxisX - stackEdge;
                        } else {
                            stackEdge = categoryAxisX + stackEdge - barWidth;
                        }
                    }
                    barRect = new System.Drawing.RectangleF(stackEdge, barY, barWidth, barHeight);
                    originalRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                    // Clipping follows RenderTimeScaleBars: the vertical edges are trimmed first,
                    // then horizontal overlap gates drawing and labels.
                    if (barRect.Y < rect.Y) {
                        barRect.Height -= rect.Y - barRect.Y;
                        barRect.Y = rect.Y;
                    }
                    if (barRect.Bottom > rect.Bottom + 1) {
                        barRect.Height -= barRect.Bottom - rect.Bottom;
                    }
                    if (barRect.Right >= rect.X && barRect.Left <= rect.Right) {
                        if (barRect.X < rect.X) {
                            barRect.Width -= rect.X - barRect.X;
                            barRect.X = rect.X;
                        } else if (barRect.Right > rect.Right) {
                            barRect.Width -= barRect.Right - rect.Right;
                        }
                        if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                            if (!isZeroWidth) {
                                RenderBar(g, point, barRect, categoryAxisX, valueAxis, rect, GetDrawBarFlag(categoryAxis.Scales, pointIndex, false));
                            }
                            object[] labelParam = new object[4];
                            bool isAtCategoryAxisUp;
                            if (barRect.X + barRect.Width / 2f < categoryAxisX) {
                                isAtCategoryAxisUp = false;
                            } else {
                                if (!(yValue == 0d)) {
                                    isAtCategoryAxisUp = true;
                                } else {
                                    if (valueAxis.IsPlotOrderReversed) {
                                        isAtCategoryAxisUp = false;
                                    } else {
                                        isAtCategoryAxisUp = true;
                                    }
                                }
                            }
                            labelParam[0] = seriesIndex;
                            labelParam[1] = pointIndex;
                            labelParam[2] = barRect;
                            labelParam[3] = isAtCategoryAxisUp;
                            if (!point.NotPlotted && IsColumnDataLabelShown(originalRect, rect, point.DataLabelsInternal, isZeroWidth)) {
                                dataLabelParams.Add(labelParam);
                            }
                            if (aSeries.HasSeriesLines) {
                                currentLine.Add(barRect);
                                currentLine.Add(isAtCategoryAxisUp);
                            }
                        }
                    }
                }
                // Series lines are updated once per category, after the segment has been drawn.
                RenderSeriesLine(g, aSeries, ref previousLine, currentLine);
            }
            return dataLabelParams;
        }
        /// <summary>
        /// Draws one series of a 100% stacked 2D bar chart. Each segment's length is its share of
        /// the category total of absolute values, and segments stack from zero as in
        /// RenderBarStackeds. The axis range is applied on top of that share. It returns object[4]
        /// label parameters.
        /// </summary>
        internal static System.Collections.ArrayList RenderBar100PercentStackeds(AbstractGraphics g, ChartRender2007 chart, SeriesRender2007 aSeries, System.Drawing.Rectangle rect, int maxPointsCount) {
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            ChartTypeChart chartType = ChartTypeChart.Bar100PercentStacked;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            AxisRender2007 valueAxis, categoryAxis;
            int seriesCount;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis) {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, chartType);
            } else {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, chartType);
            }
            // The zero position is derived from the axis bounds in the same way as in
            // RenderBarStackeds.
            float categoryAxisX = 0f;
            if (valueAxis.IsPlotOrderReversed) {
                categoryAxisX = rect.X + (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
            } else {
                categoryAxisX = rect.Right - (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
            }
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale) {
                return RenderTimeScaleBar100PercentStackeds(g, chart, aSeries, rect, categoryAxisX);
            } else {
                float overlap = aSeries.Overlap / 100f;
                float gapWidth = aSeries.GapWidth / 100f;
                System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
                int categoryCount;
                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown) {
                    categoryCount = maxPointsCount;
                } else {
                    categoryCount = maxPointsCount - 1;
                    if (categoryCount == 0) categoryCount = 1;
                }
                double categoryHeight = (double)rect.Height / (double)categoryCount;
                float offset = 0f;
                System.Collections.IList orderedSeries = nSeries.GetSpecifiedSeriesListByOrder(axisGroup, chartType);
                int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder((SeriesRender)aSeries, axisGroup, chartType);
                if (displayOrder == -1) return new System.Collections.ArrayList(); else {
                    int seriesIndex = aSeries.Index;
                    ChartPointCollectionRender2007 points = aSeries.PointsInternal;
                    System.Collections.ArrayList previousLine = new System.Collections.ArrayList();
                    for (int pointIndex = 0; pointIndex < points.Count; pointIndex++) {
                        ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
                        float barHeight = (float)categoryHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth);
                        float overlapHeight = barHeight * overlap;
                        float gapHeight = barHeight * gapWidth;
                        offset = displayOrder * (barHeight - overlapHeight);
                        float barY = (float)categoryHeight * pointIndex + gapHeight / 2f + offset;
                        if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown) barY -= (float)(categoryHeight / 2d);
                        if (!categoryAxis.IsPlotOrderReversed) {
                            barY = rect.Y + rect.Height - barY - barHeight;
                        } else {
                            barY = rect.Y + barY;
                        }
                        System.Collections.ArrayList currentLine = new System.Collections.ArrayList();
                        if (point != null) {
                            double yValue = point.YValue;
                            double stackedValue = yValue;
                            double total = 0d;
                            float barWidth, stackEdge;
                            bool isZeroWidth;
                            ErrorBarRender2007 errorBar;
                            System.Drawing.PointF errorBarPoint;
                            double minusAmount, plusAmount;
                            float minusLength, plusLength;
                            System.Drawing.RectangleF barRect, originalRect;
                            if (yValue >= 0d) {
                                for (int order = 0; order < displayOrder; order++) {
                                    ChartPointRender2007 prevPoint = ((SeriesRender2007)orderedSeries[order]).PointsInternal.getInternalChartPoint(pointIndex);
                                    if (prevPoint != null) {
                                        double prevValue = prevPoint.YValue;
                                        if (prevValue > 0d) {
                                            stackedValue += prevValue;
                                        }
                                    }
                                }
                            } else {
                                for (int order = 0; order < displayOrder; order++) {
                                    ChartPointRender2007 prevPoint = ((SeriesRender2007)orderedSeries[order]).PointsInternal.getInternalChartPoint(pointIndex);
                                    if (prevPoint != null) {
                                        double prevValue = prevPoint.YValue;
                                        if (prevValue <= 0d) {
                                            stackedValue += prevValue;
                                        }
                                    }
                                }
                            }
                            // The total adds the absolute values of every series in this group at
                            // this point, including this series and those after it. It is the 100%
                            // reference for the category.
                            for (int order = 0; order < orderedSeries.Count; order++) {
                                ChartPointRender2007 otherPoint = ((SeriesRender2007)orderedSeries[order]).PointsInternal.getInternalChartPoint(pointIndex);
                                if (otherPoint != null) {
                                    double otherValue = otherPoint.YValue;
                                    total += System.Math.Abs(otherValue);
                                }
                            }
                            // A category whose values are all zero is skipped with continue. That
                            // also skips RenderSeriesLine, so previousLine carries over to the
                            // next category.
                            if (total == 0d) {
                                continue;
                            }
                            // Each length is a share of the total scaled by the axis range.
                            // Example: values 30, 10 and 60 give a total of 100. On an axis from 0
                            // to 1 over 400 px, the third segment is 240 px long and its stack
                            // edge is 400 px, so it spans axis+160 to axis+400.
                            barWidth = (float)(System.Math.Abs(yValue) / total / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Width);
                            stackEdge = (float)(System.Math.Abs(stackedValue) / total / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Width);
                            isZeroWidth = false;
                            if (barWidth == 0f) {
                                isZeroWidth = true;
                            }
                            errorBar = aSeries.YErrorBarInternal;
                            errorBarPoint = new System.Drawing.PointF(categoryAxisX, barY + barHeight / 2f);
                            minusAmount = 0d;
                            plusAmount = 0d;
                            minusLength = 0f;
                            plusLength = 0f;
                            if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError) {
                                UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, pointIndex, aSeries.PointsInternal, maxPointsCount, ref minusAmount, ref plusAmount);
                                // Error amounts are turned into shares of the same total, so they
                                // scale like the bar itself.
                                plusAmount /= total;
                                minusAmount /= total;
                                minusLength = (float)minusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
                                plusLength = (float)plusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
                                if (!valueAxis.IsPlotOrderReversed) {
                                    // Here only negative values move the anchor towards the
                                    // negative side. A zero value moves it the positive way, while
                                    // the plain stacked code sends zeros the other way.
                                    if (yValue < 0d) {
                                        errorBarPoint.X -= stackEdge;
                                    } else {
                                        errorBarPoint.X += stackEdge;
                                    }
                                } else {
                                    if (yValue < 0d) {
                                        errorBarPoint.X += stackEdge;
                                    } else {
                                        errorBarPoint.X -= stackEdge;
                                    }
                                }
                            }
                            errorBar.AddErrorBarInfo(errorBarPoint, minusLength, plusLength);
                            if (!valueAxis.IsPlotOrderReversed) {
                                if (yValue >= 0d) {
                                    stackEdge = categoryAxisX + stackEdge - barWidth;
                                } else {
                                    stackEdge = categoryAxisX - stackEdge;
                                }
                            } else {
                                if (yValue >= 0d) {
                                    stackEdge = categoryAxisX - stackEdge;
                                } else {
                                    stackEdge = categoryAxisX + stackEdge - barWidth;
                                }
                            }
                            barRect = new System.Drawing.RectangleF(stackEdge, barY, barWidth, barHeight);
                            originalRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                            if (barRect.X < rect.X) {
                                barRect.Width -= rect.X - barRect.X;
                                barRect.X = rect.X;
                            }
                            if (barRect.Right > rect.Right + 1) {
                                barRect.Width -= barRect.Right - rect.Right;
                            }
                            if (barRect.Bottom >= rect.Y && barRect.Y <= rect.Bottom) {
                                if (barRect.Y < rect.Y) {
                                    barRect.Height -= rect.Y - barRect.Y;
                                    barRect.Y = rect.Y;
                                } else if (barRect.Bottom > rect.Bottom) {
                                    barRect.Height -= barRect.Bottom - rect.Bottom;
                                }
                                if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                                    if (!isZeroWidth) {
                                        RenderBar(g, point, barRect, categoryAxisX, valueAxis, rect, GetDrawBarFlag(categoryAxis.Scales, pointIndex, false));
                                    }
                                    object[] labelParam = new object[4];
                                    bool isAtCategoryAxisUp;
                                    if (barRect.X + barRect.Width / 2f < categoryAxisX) {
                                        isAtCategoryAxisUp = false;
                                    } else {
                                        if (!(yValue == 0d)) {
                                            isAtCategoryAxisUp = true;
                                        } else {
                                            if (valueAxis.IsPlotOrderReversed) {
                                                isAtCategoryAxisUp = false;
                                            } else {
                                                isAtCategoryAxisUp = true;
                                            }
                                        }
                                    }
                                    labelParam[0] = seriesIndex;
                                    labelParam[1] = pointIndex;
                                    labelParam[2] = barRect;
                                    labelParam[3] = isAtCategoryAxisUp;
                                    if (!point.NotPlotted && IsColumnDataLabelShown(originalRect, rect, point.DataLabelsInternal, isZeroWidth)) {
                                        dataLabelParams.Add(labelParam);
                                    }
                                    if (aSeries.HasSeriesLines) {
                                        currentLine.Add(barRect);
                                        currentLine.Add(isAtCategoryAxisUp);
                                    }
                                }
                            }
                        }
                        RenderSeriesLine(g, aSeries, ref previousLine, currentLine);
                    }
                    return dataLabelParams;
                }
            }
        }
        /// <summary>
        /// Time-scale version of RenderBar100PercentStackeds. It places category slots by date
        /// value and sizes segments as shares of the category's absolute total. It returns
        /// object[4] label parameters.
        /// </summary>
        private static System.Collections.ArrayList RenderTimeScaleBar100PercentStackeds(AbstractGraphics g, ChartRender2007 chart, SeriesRender2007 aSeries, System.Drawing.Rectangle rect, float categoryAxisX) {
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            ChartTypeChart chartType = ChartTypeChart.Bar100PercentStacked;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            AxisRender2007 valueAxis;
            int seriesCount;
            AxisRender2007 categoryAxis;
            Aspose.Cells.Collections.IntArrayList categoryValues;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis) {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, chartType);
                categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            } else {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                seriesCount = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, chartType);
                categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }
            float overlap = aSeries.Overlap / 100f;
            float gapWidth = aSeries.GapWidth / 100f;
            System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
            int pointCount = categoryValues.Count;
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
            int minDate = (int)categoryAxis.MinValue;
            int maxDate = (int)categoryAxis.MaxValue;
            int unitCount;
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown) {
                unitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904) + 1;
            } else {
                unitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904);
                if (unitCount == 0) unitCount = 1;
            }
            double unitHeight = (double)rect.Height / (double)unitCount;
            System.Collections.ArrayList previousLine = new System.Collections.ArrayList();
            for (int pointIndex = 0; pointIndex < pointCount; pointIndex++) {
                ChartPointRender2007 point = aSeries.PointsInternal.getInternalChartPoint(pointIndex);
                float barHeight = (float)(unitHeight / (seriesCount - overlap * (seriesCount - 1) + gapWidth));
                float overlapHeight = barHeight * overlap;
                float gapHeight = barHeight * gapWidth;
                int dateValue = categoryValues[pointIndex];
                dateValue = AxisHelperChart2007.FormatDateTime(baseUnit, dateValue, chart.IsDate1904);
                int unitIndex = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, dateValue, minDate, chart.IsDate1904);
                float unitOffset = (float)(unitHeight * unitIndex);
                if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown) {
                    unitOffset -= (float)(unitHeight / 2d);
                }
                float barY = 0f;
                if (categoryAxis.IsPlotOrderReversed) {
                    barY = rect.Y + unitOffset + gapHeight / 2f;
                } else {
                    barY = rect.Y + rect.Height - barHeight - unitOffset - gapHeight / 2f;
                }
                System.Collections.IList orderedSeries = nSeries.GetSpecifiedSeriesListByOrder(axisGroup, chartType);
                int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder((SeriesRender)aSeries, axisGroup, chartType);
                if (displayOrder == -1) return new System.Collections.ArrayList();
                int seriesIndex = aSeries.Index;
                if (categoryAxis.IsPlotOrderReversed) {
                    barY += displayOrder * (barHeight - overlapHeight);
                } else {
                    barY -= displayOrder * (barHeight - overlapHeight);
                }
                System.Collections.ArrayList currentLine = new System.Collections.ArrayList();
                if (point != null) {
                    double yValue = point.YValue;
                    double stackedValue = yValue;
                    double total = 0d;
                    float barWidth, stackEdge;
                    bool isZeroWidth;
                    ErrorBarRender2007 errorBar;
                    System.Drawing.PointF errorBarPoint;
                    double minusAmount, plusAmount;
                    float minusLength, plusLength;
                    System.Drawing.RectangleF barRect, originalRect;
                    if (yValue >= 0d) {
                        for (int order = 0; order < displayOrder; order++) {
                            ChartPointRender2007 prevPoint = ((SeriesRender2007)orderedSeries[order]).PointsInternal.getInternalChartPoint(pointIndex);
                            if (prevPoint != null) {
                                double prevValue = prevPoint.YValue;
                                if (prevValue > 0d) {
                                    stackedValue += prevValue;
                                }
                            }
                        }
                    } else {
                        for (int order = 0; order < displayOrder; order++) {
                            ChartPointRender2007 prevPoint = ((SeriesRender2007)orderedSeries[order]).PointsInternal.getInternalChartPoint(pointIndex);
                            if (prevPoint != null) {
                                double prevValue = prevPoint.YValue;
                                if (prevValue <= 0d) {
                                    stackedValue += prevValue;
                                }
                            }
                        }
                    }
                    // The reference total is rebuilt for each category from all series of this
                    // group at the same point index.
                    for (int order = 0; order < orderedSeries.Count; order++) {
                        ChartPointRender2007 otherPoint = ((SeriesRender2007)orderedSeries[order]).PointsInternal.getInternalChartPoint(pointIndex);
                        if (otherPoint != null) {
                            double otherValue = otherPoint.YValue;
                            total += System.Math.Abs(otherValue);
                        }
                    }
                    // An all-zero category is skipped before any drawing or series-line update.
                    if (total == 0d) {
                        continue;
                    }
                    barWidth = (float)(System.Math.Abs(yValue) / total / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Width);
                    stackEdge = (float)(System.Math.Abs(stackedValue) / total / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Width);
                    isZeroWidth = false;
                    if (barWidth == 0f) {
                        isZeroWidth = true;
                    }
                    errorBar = aSeries.YErrorBarInternal;
                    errorBarPoint = new System.Drawing.PointF(categoryAxisX, barY + barHeight / 2f);
                    minusAmount = 0d;
                    plusAmount = 0d;
                    minusLength = 0f;
                    plusLength = 0f;
                    if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError) {
                        UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, pointIndex, aSeries.PointsInternal, pointCount, ref minusAmount, ref plusAmount);
                        plusAmount /= total;
                        minusAmount /= total;
                        minusLength = (float)minusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
                        plusLength = (float)plusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Width;
                        if (!valueAxis.IsPlotOrderReversed) {
                            if (yValue < 0d) {
                                errorBarPoint.X -= stackEdge;
                            } else {
                                errorBarPoint.X += stackEdge;
                            }
                        } else {
                            if (yValue < 0d) {
                                errorBarPoint.X += stackEdge;
                            } else {
                                errorBarPoint.X -= stackEdge;
                            }
                        }
                    }
                    errorBar.AddErrorBarInfo(errorBarPoint, minusLength, plusLength);
                    if (!valueAxis.IsPlotOrderReversed) {
                        if (yValue >= 0d) {
                            stackEdge = categoryAxisX + stackEdge - barWidth;
                        } else {
                            stackEdge = categoryAxisX - stackEdge;
                        }
                    } else {
                        if (yValue >= 0d) {
                            stackEdge = categoryAxisX - stackEdge;
                        } else {
                            stackEdge = categoryAxisX + stackEdge - barWidth;
                        }
                    }
                    barRect = new System.Drawing.RectangleF(stackEdge, barY, barWidth, barHeight);
                    originalRect = new System.Drawing.RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                    if (barRect.Y < rect.Y) {
                        barRect.Height -= rect.Y - barRect.Y;
                        barRect.Y = rect.Y;
                    }
                    if (barRect.Bottom > rect.Bottom + 1) {
                        barRect.Height -= barRect.Bottom - rect.Bottom;
                    }
                    if (barRect.Right >= rect.X && barRect.Left <= rect.Right) {
                        if (barRect.X < rect.X) {
                            barRect.Width -= rect.X - barRect.X;
                            barRect.X = rect.X;
                        } else if (barRect.Right > rect.Right) {
                            barRect.Width -= barRect.Right - rect.Right;
                        }
                        if (barRect.Height + 1f >= (barHeight - 1f) / 3f) {
                            if (!isZeroWidth) {
                                RenderBar(g, point, barRect, categoryAxisX, valueAxis, rect, GetDrawBarFlag(categoryAxis.Scales, pointIndex, false));
                            }
                            object[] labelParam = new object[4];
                            bool isAtCategoryAxisUp;
                            if (barRect.X + barRect.Width / 2f < categoryAxisX) {
                                isAtCategoryAxisUp = false;
                            } else {
                                if (!(yValue == 0d)) {
                                    isAtCategoryAxisUp = true;
                                } else {
                                    if (valueAxis.IsPlotOrderReversed) {
                                        isAtCategoryAxisUp = false;
                                    } else {
                                        isAtCategoryAxisUp = true;
                                    }
                                }
                            }
                            labelParam[0] = seriesIndex;
                            labelParam[1] = pointIndex;
                            labelParam[2] = barRect;
                            labelParam[3] = isAtCategoryAxisUp;
                            if (!point.NotPlotted && IsColumnDataLabelShown(originalRect, rect, point.DataLabelsInternal, isZeroWidth)) {
                                dataLabelParams.Add(labelParam);
                            }
                            if (aSeries.HasSeriesLines) {
                                currentLine.Add(barRect);
                                currentLine.Add(isAtCategoryAxisUp);
                            }
                        }
                    }
                }
                RenderSeriesLine(g, aSeries, ref previousLine, currentLine);
            }
            return dataLabelParams;
        }
        /// <summary>
        /// Draws every series of a clustered 3D bar chart inside the chart walls, category by
        /// category. Within a category, series sit side by side in display order. It returns
        /// object[5] label parameters {series index, point index, label point, isAtCategoryAxisUp,
        /// leader point} for RenderDataLabelsForBar3D. Only the primary category and value axes are
        /// used.
        /// </summary>
        internal static System.Collections.ArrayList RenderBar3DClustereds(AbstractGraphics g, ChartRender2007 chart, float categoryAxisX, double categoryAxisCrossAt, int maxPointsCount) {
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            // All series in the collection share the clustered slots, not just those of one axis
            // group.
            int seriesCount = nSeries.Count;
            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale) {
                return RenderTimeBar3DClustereds(g, chart, categoryAxisX, categoryAxisCrossAt);
            } else {
                System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
                // Each point gets an equal share of the wall height. maxPointsCount must be
                // non-zero.
                float categoryHeight = chart.WallsInternal.Height / maxPointsCount;
                double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
                double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
                categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
                // The shape width is the wall's per-series width for this many points and series,
                // and depth comes from the walls. The gap is a percentage of one shape's width.
                float shapeWidth = chart.WallsInternal.GetShapeWidth(true, maxPointsCount, seriesCount);
                float shapeDepth = chart.WallsInternal.GetShapeDepth();
                float gapWidth = shapeWidth * chart.GapWidth / 100f;
                for (int categoryIndex = 0; categoryIndex < maxPointsCount; categoryIndex++) {
                    // The series list is fetched again for every category. On a reversed category
                    // axis its order is flipped, so series stack in the opposite direction.
                    System.Collections.ArrayList seriesList = nSeries.GetSeriesByOrder();
                    if (categoryAxis.IsPlotOrderReversed) {
                        seriesList.Reverse();
                    }
                    for (int seriesOrder = 0; seriesOrder < seriesList.Count; seriesOrder++) {
                        SeriesRender2007 series = (SeriesRender2007)seriesList[seriesOrder];
                        int seriesIndex = series.Index;
                        // Series move up by one shape width for each step in display order. shapeY
                        // is then taken upwards from the wall's Y, so larger offsets lie higher on
                        // screen.
                        float seriesOffset = seriesOrder * shapeWidth;
                        float shapeY = categoryHeight * categoryIndex + gapWidth / 2f + seriesOffset;
                        shapeY = chart.WallsInternal.Y - shapeY;
                        ChartPointCollectionRender2007 points = series.PointsInternal;
                        // On a reversed category axis, slot 0 shows the last point, so points are
                        // read from the opposite end.
                        int pointIndex = categoryIndex;
                        if (categoryAxis.IsPlotOrderReversed) {
                            pointIndex = maxPointsCount - 1 - pointIndex;
                        }
                        ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
                        if (point != null && !point.NotPlotted) {
                            // The value is passed through the axis limit helper before it is
                            // measured from the crossing value. On a logarithmic axis the crossing
                            // value was already converted above.
                            double yValue = valueAxis.GetLimitYValue(point.YValue);
                            // The signed length runs from the crossing value. Example: an axis
                            // from 0 to 100, crossing at 0, walls 400 px wide and value 25 give
                            // +100 px. A reversed value axis flips the sign so the shape grows the
                            // other way.
                            float barLength = (float)((yValue - categoryAxisCrossAt) / (maxValue - minValue) * chart.WallsInternal.Width);
                            if (valueAxis.IsPlotOrderReversed) {
                                barLength = -barLength;
                            }
                            // NaN is passed as the stack total because only stacked and percent
                            // series use it when working out taper rates.
                            RenderBarShape3D(g, point, chart, shapeY, shapeWidth, shapeDepth, categoryAxisX, barLength, double.NaN);
                            bool isAtCategoryAxisUp = true;
                            // Shapes with a negative length count as growing away from the axis's
                            // upper side. The label method puts their labels on the left.
                            if (UtilDrawing.Reduce2Double(barLength, 0d) < 0d) {
                                isAtCategoryAxisUp = false;
                            }
                            // The label point and the leader point are computed with the same
                            // arguments: the shape's vertical centre at the far end of the bar.
                            System.Drawing.PointF labelPoint = GetDataLabelRectLeaderline(chart, shapeY - shapeWidth / 2f, shapeDepth, categoryAxisX + barLength);
                            System.Drawing.PointF leaderPoint = GetDataLabelRectLeaderline(chart, shapeY - shapeWidth / 2f, shapeDepth, categoryAxisX + barLength);
                            object[] labelParam = new object[5];
                            labelParam[0] = seriesIndex;
                            labelParam[1] = pointIndex;
                            labelParam[2] = labelPoint;
                            labelParam[3] = isAtCategoryAxisUp;
                            labelParam[4] = leaderPoint;
                            dataLabelParams.Add(labelParam);
                        }
                    }
                }
                return dataLabelParams;
            }
        }
        /// <summary>
        /// Time-scale version of RenderBar3DClustereds. Category slots come from date values
        /// counted in base units from the axis minimum, and the series within a slot step upwards.
        /// It returns the same object[5] label layout.
        /// </summary>
        private static System.Collections.ArrayList RenderTimeBar3DClustereds(AbstractGraphics g, ChartRender2007 chart, float categoryAxisX, double categoryAxisCrossAt) {
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            WallsRender2007 walls = chart.WallsInternal;
            int seriesCount = nSeries.Count;
            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
            int maxDate = (int)categoryAxis.MaxValue;
            int minDate = (int)categoryAxis.MinValue;
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
            // A slot is always reserved for both end dates here, with no on-tick variant as in the
            // 2D code.
            int unitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904) + 1;
            float unitHeight = walls.Height / unitCount;
            double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            float shapeWidth = chart.WallsInternal.GetShapeWidth(true, unitCount, seriesCount);
            float shapeDepth = chart.WallsInternal.GetShapeDepth();
            float gapWidth = shapeWidth * chart.GapWidth / 100f;
            Aspose.Cells.Collections.IntArrayList categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            for (int count = categoryValues.Count, index = 0; index < count; index++) {
                int dateValue = categoryValues[index];
                dateValue = AxisHelperChart2007.FormatDateTime(baseUnit, dateValue, chart.IsDate1904);
                int unitIndex = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, dateValue, (int)categoryAxis.MinValue, chart.IsDate1904);
                float unitOffset = unitHeight * unitIndex;
                // shapeY starts one shape width below the slot's first position, because the
                // series loop subtracts one width before placing each series. The first series
                // therefore lands exactly at the slot start.
                float shapeY = unitOffset + gapWidth / 2f;
                shapeY = chart.WallsInternal.Y - shapeY + shapeWidth;
                System.Collections.IList seriesList = nSeries.GetSeriesByOrder();
                for (int seriesOrder = 0; seriesOrder < seriesList.Count; seriesOrder++) {
                    SeriesRender2007 series = (SeriesRender2007)seriesList[seriesOrder];
                    int seriesIndex = series.Index;
                    float step = shapeWidth;
                    shapeY -= step;
                    ChartPointCollectionRender2007 points = series.PointsInternal;
                    int pointIndex = index;
                    // Only the point index is mirrored on a reversed axis. The slot still comes
                    // from the date at the unmirrored index, and series order is not reversed.
                    if (categoryAxis.IsPlotOrderReversed) {
                        pointIndex = count - 1 - pointIndex;
                    }
                    ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
                    if (point != null && !point.NotPlotted) {
                        double yValue = valueAxis.GetLimitYValue(point.YValue);
                        float barLength = (float)((yValue - categoryAxisCrossAt) / (maxValue - minValue) * chart.WallsInternal.Width);
                        if (valueAxis.IsPlotOrderReversed) {
                            barLength = -barLength;
                        }
                        RenderBarShape3D(g, point, chart, shapeY, shapeWidth, shapeDepth, categoryAxisX, barLength, double.NaN);
                        bool isAtCategoryAxisUp = true;
                        if (UtilDrawing.Reduce2Double(barLength, 0d) < 0d) {
                            isAtCategoryAxisUp = false;
                        }
                        System.Drawing.PointF labelPoint = GetDataLabelRectLeaderline(chart, shapeY - shapeWidth / 2f, shapeDepth, categoryAxisX + barLength);
                        System.Drawing.PointF leaderPoint = GetDataLabelRectLeaderline(chart, shapeY - shapeWidth / 2f, shapeDepth, categoryAxisX + barLength);
                        object[] labelParam = new object[5];
                        labelParam[0] = seriesIndex;
                        labelParam[1] = pointIndex;
                        labelParam[2] = labelPoint;
                        labelParam[3] = isAtCategoryAxisUp;
                        labelParam[4] = leaderPoint;
                        dataLabelParams.Add(labelParam);
                    }
                }
            }
            return dataLabelParams;
        }
        /// <summary>
        /// Draws a stacked 3D bar chart. For each category, every series' segment is sized and
        /// placed from its stack total, then all segments are sorted by where they end and drawn in
        /// that order, so later shapes overlap earlier ones. It returns object[5] label parameters
        /// {series index, point index, label centre, leader start, leader end} for
        /// RenderDataLabelsForStackedAndPercentBar3D.
        /// </summary>
        internal static System.Collections.ArrayList RenderBar3DStacks(AbstractGraphics g, ChartRender2007 chart, double categoryAxisCrossAt, int maxPointsCount) {
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            System.Collections.ArrayList seriesList = nSeries.GetSeriesByOrder();
            // The point value type chooses where stacks start. Type 1 starts them at the axis
            // minimum, type 2 at the axis maximum, and any other value at zero.
            int pointValueType = Chart2DHelperChart2007.GetPointValueType(seriesList);
            double shapeStartVal = 0d;
            if (pointValueType == 1) {
                shapeStartVal = valueAxis.MinValue;
            } else if (pointValueType == 2) {
                shapeStartVal = valueAxis.MaxValue;
            }
            // The base position is the pixel of the stack start value. Example: an axis from 0 to
            // 100 with start 0 puts it on the wall's left edge, while type 2 (start 100) puts it
            // on the right edge. A reversed axis measures from the maximum instead.
            float categoryAxisX = 0f;
            if (chart.ValueAxisInternal.IsPlotOrderReversed) {
                categoryAxisX = chart.WallsInternal.X + (float)System.Math.Abs((valueAxis.MaxValue - shapeStartVal) / (float)(valueAxis.MaxValue - valueAxis.MinValue)) * chart.WallsInternal.Width;
            } else {
                categoryAxisX = chart.WallsInternal.X + (float)System.Math.Abs((valueAxis.MinValue - shapeStartVal) / (float)(valueAxis.MaxValue - valueAxis.MinValue)) * chart.WallsInternal.Width;
            }
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale) {
                return RenderTimeBar3DStacks(g, chart, categoryAxisX, categoryAxisCrossAt, pointValueType, shapeStartVal);
            } else {
                System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
                float categoryHeight = chart.WallsInternal.Height / maxPointsCount;
                double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
                double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
                // Stacked shapes use a single series slot per category, since segments share one
                // bar.
                float shapeWidth = chart.WallsInternal.GetShapeWidth(true, maxPointsCount, 1);
                float shapeDepth = chart.WallsInternal.GetShapeDepth();
                float gapWidth = shapeWidth * chart.GapWidth / 100f;
                for (int categoryIndex = 0; categoryIndex < maxPointsCount; categoryIndex++) {
                    // Shapes are gathered per category so they can be sorted before drawing. The
                    // list is cleared after each category.
                    System.Collections.ArrayList shapes = new System.Collections.ArrayList();
                    for (int seriesOrder = 0; seriesOrder < seriesList.Count; seriesOrder++) {
                        SeriesRender2007 series = (SeriesRender2007)seriesList[seriesOrder];
                        int seriesIndex = series.Index;
                        // Every series in a category shares the same shapeY, because the segments
                        // line up along one bar.
                        float shapeY = categoryHeight * categoryIndex + gapWidth / 2f;
                        shapeY = chart.WallsInternal.Y - shapeY;
                        ChartPointCollectionRender2007 points = series.PointsInternal;
                        int pointIndex = categoryIndex;
                        if (categoryAxis.IsPlotOrderReversed) {
                            pointIndex = maxPointsCount - 1 - pointIndex;
                        }
                        ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
                        int stackIndex = seriesOrder;
                        if (point != null && !point.NotPlotted) {
                            double value = point.YValue;
                            double total;
                            // The stacking helper may change value and supplies the stack total
                            // for this series at this point. A false result skips the point with
                            // no shape and no label.
                            bool hasValue = ChartUtil.GetStackedValTotal(ref value, out total, seriesList, stackIndex, pointIndex, valueAxis.MaxValue, valueAxis.MinValue);
                            if (!hasValue) {
                                continue;
                            }
                            // Only the first series has the start value subtracted, so the bottom
                            // segment begins at the stack start rather than at zero. Both non-zero
                            // types apply the same subtraction.
                            if (pointValueType == 1 && seriesOrder == 0) {
                                value -= shapeStartVal;
                            } else if (pointValueType == 2 && seriesOrder == 0) {
                                value -= shapeStartVal;
                            }
                            // The segment is placed so it ends at the stack total. Example: total
                            // 80 and value 50 on an axis from 0 to 100 over 400 px with start 0
                            // give a length of 200 and a total length of 320, so the segment
                            // starts at axis+120.
                            float barLength = (float)(value / (maxValue - minValue) * chart.WallsInternal.Width);
                            float totalLength = (float)((total - shapeStartVal) / (maxValue - minValue) * chart.WallsInternal.Width);
                            float barStart;
                            if (valueAxis.IsPlotOrderReversed) {
                                barStart = categoryAxisX - (totalLength - barLength);
                                barLength = -barLength;
                            } else {
                                barStart = categoryAxisX + (totalLength - barLength);
                            }
                            float barEnd = barStart + barLength;
                            // Both ends are clamped to the wall's horizontal extent and the length
                            // is recomputed. A segment entirely outside the walls ends up with
                            // zero length at the nearest edge.
                            if (barStart < chart.WallsInternal.X) barStart = chart.WallsInternal.X;
                            if (barStart > chart.WallsInternal.X + chart.WallsInternal.Width) barStart = chart.WallsInternal.X + chart.WallsInternal.Width;
                            if (barEnd < chart.WallsInternal.X) barEnd = chart.WallsInternal.X;
                            if (barEnd > chart.WallsInternal.X + chart.WallsInternal.Width) barEnd = chart.WallsInternal.X + chart.WallsInternal.Width;
                            barLength = barEnd - barStart;
                            // This {point, shapeY, start X, signed length, total} layout is what
                            // the drawing loop below casts back, and what AddShapeToList reads at
                            // indexes 2 and 3.
                            object[] shapeParam = new object[5];
                            shapeParam[0] = point;
                            shapeParam[1] = shapeY;
                            shapeParam[2] = barStart;
                            shapeParam[3] = barLength;
                            shapeParam[4] = total;
                            AddShapeToList(value, shapeParam, shapes, valueAxis);
                            // The label is centred on the clamped segment's middle, at the shape's
                            // vertical centre.
                            System.Drawing.PointF labelCenter = GetDataLabelRectCenterForStack(chart, shapeY, shapeWidth, shapeDepth, barStart, barLength);
                            float leaderDepth = shapeDepth;
                            // Smooth series (cylinders and cones) use zero depth for their leader
                            // anchors, while plane shapes use the full shape depth.
                            if (series.IsSmoothShape()) {
                                leaderDepth = 0f;
                            }
                            // The two leader anchors sit at the segment's horizontal middle, one
                            // on each horizontal edge of the shape. The label method later picks
                            // whichever is nearer the label.
                            System.Drawing.PointF leaderStart = GetDataLabelRectLeaderline(chart, shapeY - shapeWidth, leaderDepth, barStart + barLength / 2f);
                            System.Drawing.PointF leaderEnd = GetDataLabelRectLeaderline(chart, shapeY, leaderDepth, barStart + barLength / 2f);
                            object[] labelParam = new object[5];
                            labelParam[0] = seriesIndex;
                            labelParam[1] = pointIndex;
                            labelParam[2] = labelCenter;
                            labelParam[3] = leaderStart;
                            labelParam[4] = leaderEnd;
                            dataLabelParams.Add(labelParam);
                        }
                    }
                    // Shapes are drawn in the order AddShapeToList left them, ascending by end X,
                    // so a shape reaching further right is painted over those before it.
                    for (int shapeIndex = 0; shapeIndex < shapes.Count; shapeIndex++) {
                        object[] param = (object[])shapes[shapeIndex];
                        ChartPointRender2007 shapePoint = (ChartPointRender2007)param[0];
                        RenderBarShape3D(g, shapePoint, chart, (float)param[1], shapeWidth, shapeDepth, (float)param[2], (float)param[3], (double)param[4]);
                    }
                    shapes.Clear();
                }
                return dataLabelParams;
            }
        }
        /// <summary>
        /// Time-scale version of RenderBar3DStacks. Category slots come from date values, while
        /// stacking, clamping, sort order and label layout match the category version.
        /// pointValueType and shapeStartVal are taken from the caller rather than recomputed.
        /// </summary>
        private static System.Collections.ArrayList RenderTimeBar3DStacks(AbstractGraphics g, ChartRender2007 chart, float categoryAxisX, double categoryAxisCrossAt, int pointValueType, double shapeStartVal) {
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
            int maxDate = (int)categoryAxis.MaxValue;
            int minDate = (int)categoryAxis.MinValue;
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
            // The slot count always includes both end dates.
            int unitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904) + 1;
            float unitHeight = chart.WallsInternal.Height / unitCount;
            double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            float shapeWidth = chart.WallsInternal.GetShapeWidth(true, unitCount, 1);
            float shapeDepth = chart.WallsInternal.GetShapeDepth();
            float gapWidth = shapeWidth * chart.GapWidth / 100f;
            Aspose.Cells.Collections.IntArrayList categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            for (int count = categoryValues.Count, index = 0; index < count; index++) {
                System.Collections.ArrayList shapes = new System.Collections.ArrayList();
                int dateValue = categoryValues[index];
                dateValue = AxisHelperChart2007.FormatDateTime(baseUnit, dateValue, chart.IsDate1904);
                int unitIndex = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, dateValue, (int)categoryAxis.MinValue, chart.IsDate1904);
                float unitOffset = unitHeight * unitIndex;
                // Unlike the clustered time-scale version, no extra shape width is added. Every
                // series in the slot shares this one Y.
                float shapeY = unitOffset + gapWidth / 2f;
                shapeY = chart.WallsInternal.Y - shapeY;
                System.Collections.IList seriesList = nSeries.GetSeriesByOrder();
                for (int seriesOrder = 0; seriesOrder < seriesList.Count; seriesOrder++) {
                    SeriesRender2007 series = (SeriesRender2007)seriesList[seriesOrder];
                    int seriesIndex = series.Index;
                    ChartPointCollectionRender2007 points = series.PointsInternal;
                    int pointIndex = index;
                    if (categoryAxis.IsPlotOrderReversed) {
                        pointIndex = count - 1 - pointIndex;
                    }
                    ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
                    int stackIndex = seriesOrder;
                    if (point != null && !point.NotPlotted) {
                        double value = point.YValue;
                        double total;
                        bool hasValue = ChartUtil.GetStackedValTotal(ref value, out total, seriesList, stackIndex, pointIndex, valueAxis.MaxValue, valueAxis.MinValue);
                        if (!hasValue) {
                            continue;
                        }
                        if (pointValueType == 1 && seriesOrder == 0) {
                            value -= shapeStartVal;
                        } else if (pointValueType == 2 && seriesOrder == 0) {
                            value -= shapeStartVal;
                        }
                        float barLength = (float)(value / (maxValue - minValue) * chart.WallsInternal.Width);
                        float totalLength = (float)((total - shapeStartVal) / (maxValue - minValue) * chart.WallsInternal.Width);
                        float barStart;
                        if (valueAxis.IsPlotOrderReversed) {
                            barStart = categoryAxisX - (totalLength - barLength);
                            barLength = -barLength;
                        } else {
                            barStart = categoryAxisX + (totalLength - barLength);
                        }
                        float barEnd = barStart + barLength;
                        if (barStart < chart.WallsInternal.X) barStart = chart.WallsInternal.X;
                        if (barStart > chart.WallsInternal.X + chart.WallsInternal.Width) barStart = chart.WallsInternal.X + chart.WallsInternal.Width;
                        if (barEnd < chart.WallsInternal.X) barEnd = chart.WallsInternal.X;
                        if (barEnd > chart.WallsInternal.X + chart.WallsInternal.Width) barEnd = chart.WallsInternal.X + chart.WallsInternal.Width;
                        barLength = barEnd - barStart;
                        object[] shapeParam = new object[5];
                        shapeParam[0] = point;
                        shapeParam[1] = shapeY;
                        shapeParam[2] = barStart;
                        shapeParam[3] = barLength;
                        shapeParam[4] = total;
                        AddShapeToList(value, shapeParam, shapes, valueAxis);
                        System.Drawing.PointF labelCenter = GetDataLabelRectCenterForStack(chart, shapeY, shapeWidth, shapeDepth, barStart, barLength);
                        float leaderDepth = shapeDepth;
                        if (series.IsSmoothShape()) {
                            leaderDepth = 0f;
                        }
                        System.Drawing.PointF leaderStart = GetDataLabelRectLeaderline(chart, shapeY - shapeWidth, leaderDepth, barStart + barLength / 2f);
                        System.Drawing.PointF leaderEnd = GetDataLabelRectLeaderline(chart, shapeY, leaderDepth, barStart + barLength / 2f);
                        object[] labelParam = new object[5];
                        labelParam[0] = seriesIndex;
                        labelParam[1] = pointIndex;
                        labelParam[2] = labelCenter;
                        labelParam[3] = leaderStart;
                        labelParam[4] = leaderEnd;
                        dataLabelParams.Add(labelParam);
                    }
                }
                for (int shapeIndex = 0; shapeIndex < shapes.Count; shapeIndex++) {
                    object[] param = (object[])shapes[shapeIndex];
                    ChartPointRender2007 shapePoint = (ChartPointRender2007)param[0];
                    RenderBarShape3D(g, shapePoint, chart, (float)param[1], shapeWidth, shapeDepth, (float)param[2], (float)param[3], (double)param[4]);
                }
                shapes.Clear();
            }
            return dataLabelParams;
        }
        /// <summary>
        /// Draws a 100% stacked 3D bar chart. Each segment's length and stack position are shares
        /// of the category's overall total, and shapes are sorted and drawn per category as in
        /// RenderBar3DStacks. It returns the same object[5] label layout.
        /// </summary>
        internal static System.Collections.ArrayList RenderBar3DStack100s(AbstractGraphics g, ChartRender2007 chart, double categoryAxisCrossAt, int maxPointsCount) {
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            // The base is the pixel of value zero: the maximum's share of the range, measured from
            // the wall's left edge when the axis is reversed and from its right edge otherwise.
            float categoryAxisX = 0f;
            if (chart.ValueAxisInternal.IsPlotOrderReversed) {
                categoryAxisX = chart.WallsInternal.X + (float)System.Math.Abs(valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue)) * chart.WallsInternal.Width;
            } else {
                categoryAxisX = chart.WallsInternal.X + chart.WallsInternal.Width - (float)System.Math.Abs(valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue)) * chart.WallsInternal.Width;
            }
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale) {
                return RenderTimeBar3DStack100s(g, chart, categoryAxisX, categoryAxisCrossAt);
            } else {
                System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
                float categoryHeight = chart.WallsInternal.Height / maxPointsCount;
                double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
                double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
                float shapeWidth = chart.WallsInternal.GetShapeWidth(true, maxPointsCount, 1);
                float shapeDepth = chart.WallsInternal.GetShapeDepth();
                float gapWidth = shapeWidth * chart.GapWidth / 100f;
                for (int categoryIndex = 0; categoryIndex < maxPointsCount; categoryIndex++) {
                    System.Collections.ArrayList shapes = new System.Collections.ArrayList();
                    System.Collections.IList seriesList = nSeries.GetSeriesByOrder();
                    for (int seriesOrder = 0; seriesOrder < seriesList.Count; seriesOrder++) {
                        SeriesRender2007 series = (SeriesRender2007)seriesList[seriesOrder];
                        int seriesIndex = series.Index;
                        float shapeY = categoryHeight * categoryIndex + gapWidth / 2f;
                        shapeY = chart.WallsInternal.Y - shapeY;
                        ChartPointCollectionRender2007 points = series.PointsInternal;
                        int pointIndex = categoryIndex;
                        if (categoryAxis.IsPlotOrderReversed) {
                            pointIndex = maxPointsCount - 1 - pointIndex;
                        }
                        ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
                        int stackIndex = seriesOrder;
                        if (point != null && !point.NotPlotted) {
                            // The category's overall total is fetched for each point. A zero total
                            // skips this series at this point.
                            double totalAll = ChartUtil.GetStackedPercentTotalAll(seriesList, pointIndex);
                            if (totalAll == 0d) {
                                continue;
                            }
                            double value = point.YValue;
                            double total = value;
                            // The helper may change value and sets total to this series'
                            // cumulative position in the stack. A false result skips the point.
                            bool hasValue = ChartUtil.GetStackedPercentValTotal(ref value, out total, seriesList, stackIndex, pointIndex, valueAxis, totalAll);
                            if (!hasValue) {
                                continue;
                            }
                            // Both lengths are shares of the overall total scaled by the axis
                            // range. Example: value 25 and stack total 75 out of 100, on an axis
                            // from 0 to 1 over 400 px, give a length of 100 and a total length of
                            // 300, so the segment starts at axis+200.
                            float barLength = (float)(value / totalAll / (maxValue - minValue) * chart.WallsInternal.Width);
                            float totalLength = (float)(total / totalAll / (maxValue - minValue) * chart.WallsInternal.Width);
                            float barStart;
                            if (valueAxis.IsPlotOrderReversed) {
                                barStart = categoryAxisX - (totalLength - barLength);
                                barLength = -barLength;
                            } else {
                                barStart = categoryAxisX + (totalLength - barLength);
                            }
                            float barEnd = barStart + barLength;
                            if (barStart < chart.WallsInternal.X) barStart = chart.WallsInternal.X;
                            if (barStart > chart.WallsInternal.X + chart.WallsInternal.Width) barStart = chart.WallsInternal.X + chart.WallsInternal.Width;
                            if (barEnd < chart.WallsInternal.X) barEnd = chart.WallsInternal.X;
                            if (barEnd > chart.WallsInternal.X + chart.WallsInternal.Width) barEnd = chart.WallsInternal.X + chart.WallsInternal.Width;
                            barLength = barEnd - barStart;
                            object[] shapeParam = new object[5];
                            shapeParam[0] = point;
                            shapeParam[1] = shapeY;
                            shapeParam[2] = barStart;
                            shapeParam[3] = barLength;
                            shapeParam[4] = total;
                            AddShapeToList(value, shapeParam, shapes, valueAxis);
                            System.Drawing.PointF labelCenter = GetDataLabelRectCenterForStack(chart, shapeY, shapeWidth, shapeDepth, barStart, barLength);
                            float leaderDepth = shapeDepth;
                            if (series.IsSmoothShape()) {
                                leaderDepth = 0f;
                            }
                            System.Drawing.PointF leaderStart = GetDataLabelRectLeaderline(chart, shapeY - shapeWidth, leaderDepth, barStart + barLength / 2f);
                            System.Drawing.PointF leaderEnd = GetDataLabelRectLeaderline(chart, shapeY, leaderDepth, barStart + barLength / 2f);
                            object[] labelParam = new object[5];
                            labelParam[0] = seriesIndex;
                            labelParam[1] = pointIndex;
                            labelParam[2] = labelCenter;
                            labelParam[3] = leaderStart;
                            labelParam[4] = leaderEnd;
                            dataLabelParams.Add(labelParam);
                        }
                    }
                    for (int shapeIndex = 0; shapeIndex < shapes.Count; shapeIndex++) {
                        object[] param = (object[])shapes[shapeIndex];
                        ChartPointRender2007 shapePoint = (ChartPointRender2007)param[0];
                        RenderBarShape3D(g, shapePoint, chart, (float)param[1], shapeWidth, shapeDepth, (float)param[2], (float)param[3], (double)param[4]);
                    }
                    shapes.Clear();
                }
                return dataLabelParams;
            }
        }
        /// <summary>
        /// Time-scale version of RenderBar3DStack100s. Category slots come from date values, and
        /// segments are shares of each category's overall total. It returns the same object[5]
        /// label layout.
        /// </summary>
        private static System.Collections.ArrayList RenderTimeBar3DStack100s(AbstractGraphics g, ChartRender2007 chart, float categoryAxisX, double categoryAxisCrossAt) {
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            System.Collections.ArrayList dataLabelParams = new System.Collections.ArrayList();
            int maxDate = (int)categoryAxis.MaxValue;
            int minDate = (int)categoryAxis.MinValue;
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
            int unitCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904) + 1;
            float unitHeight = chart.WallsInternal.Height / unitCount;
            double maxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            float shapeWidth = chart.WallsInternal.GetShapeWidth(true, unitCount, 1);
            float shapeDepth = chart.WallsInternal.GetShapeDepth();
            float gapWidth = shapeWidth * chart.GapWidth / 100f;
            Aspose.Cells.Collections.IntArrayList categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            for (int count = categoryValues.Count, index = 0; index < count; index++) {
                System.Collections.ArrayList shapes = new System.Collections.ArrayList();
                int dateValue = categoryValues[index];
                dateValue = AxisHelperChart2007.FormatDateTime(baseUnit, dateValue, chart.IsDate1904);
                int unitIndex = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, dateValue, (int)categoryAxis.MinValue, chart.IsDate1904);
                float unitOffset = unitHeight * unitIndex;
                float shapeY = unitOffset + gapWidth / 2f;
                shapeY = chart.WallsInternal.Y - shapeY;
                System.Collections.IList seriesList = nSeries.GetSeriesByOrder();
                for (int seriesOrder = 0; seriesOrder < seriesList.Count; seriesOrder++) {
                    SeriesRender2007 series = (SeriesRender2007)seriesList[seriesOrder];
                    int seriesIndex = series.Index;
                    ChartPointCollectionRender2007 points = series.PointsInternal;
                    int pointIndex = index;
                    if (categoryAxis.IsPlotOrderReversed) {
                        pointIndex = count - 1 - pointIndex;
                    }
                    ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
                    int stackIndex = seriesOrder;
                    if (point != null && !point.NotPlotted) {
                        // The overall total depends only on the point index, so all series in a
                        // category are shares of the same sum.
                        double totalAll = ChartUtil.GetStackedPercentTotalAll(seriesList, pointIndex);
                        if (totalAll == 0d) {
                            continue;
                        }
                        double value = point.YValue;
                        double total = value;
                        bool hasValue = ChartUtil.GetStackedPercentValTotal(ref value, out total, seriesList, stackIndex, pointIndex, valueAxis, totalAll);
                        if (!hasValue) {
                            continue;
                        }
                        float barLength = (float)(value / totalAll / (maxValue - minValue) * chart.WallsInternal.Width);
                        float totalLength = (float)(total / totalAll / (maxValue - minValue) * chart.WallsInternal.Width);
                        float barStart;
                        if (valueAxis.IsPlotOrderReversed) {
                            barStart = categoryAxisX - (totalLength - barLength);
                            barLength = -barLength;
                        } else {
                            barStart = categoryAxisX + (totalLength - barLength);
                        }
                        float barEnd = barStart + barLength;
                        if (barStart < chart.WallsInternal.X) barStart = chart.WallsInternal.X;
                        if (barStart > chart.WallsInternal.X + chart.WallsInternal.Width) barStart = chart.WallsInternal.X + chart.WallsInternal.Width;
                        if (barEnd < chart.WallsInternal.X) barEnd = chart.WallsInternal.X;
                        if (barEnd > chart.WallsInternal.X + chart.WallsInternal.Width) barEnd = chart.WallsInternal.X + chart.WallsInternal.Width;
                        barLength = barEnd - barStart;
                        object[] shapeParam = new object[5];
                        shapeParam[0] = point;
                        shapeParam[1] = shapeY;
                        shapeParam[2] = barStart;
                        shapeParam[3] = barLength;
                        shapeParam[4] = total;
                        AddShapeToList(value, shapeParam, shapes, valueAxis);
                        System.Drawing.PointF labelCenter = GetDataLabelRectCenterForStack(chart, shapeY, shapeWidth, shapeDepth, barStart, barLength);
                        float leaderDepth = shapeDepth;
                        if (series.IsSmoothShape()) {
                            leaderDepth = 0f;
                        }
                        System.Drawing.PointF leaderStart = GetDataLabelRectLeaderline(chart, shapeY - shapeWidth, leaderDepth, barStart + barLength / 2f);
                        System.Drawing.PointF leaderEnd = GetDataLabelRectLeaderline(chart, shapeY, leaderDepth, barStart + barLength / 2f);
                        object[] labelParam = new object[5];
                        labelParam[0] = seriesIndex;
                        labelParam[1] = pointIndex;
                        labelParam[2] = labelCenter;
                        labelParam[3] = leaderStart;
                        labelParam[4] = leaderEnd;
                        dataLabelParams.Add(labelParam);
                    }
                }
                for (int shapeIndex = 0; shapeIndex < shapes.Count; shapeIndex++) {
                    object[] param = (object[])shapes[shapeIndex];
                    ChartPointRender2007 shapePoint = (ChartPointRender2007)param[0];
                    RenderBarShape3D(g, shapePoint, chart, (float)param[1], shapeWidth, shapeDepth, (float)param[2], (float)param[3], (double)param[4]);
                }
                shapes.Clear();
            }
            return dataLabelParams;
        }
        /// <summary>
        /// Inserts one shape record into a list kept in ascending order of end X (start + length),
        /// so drawing in list order paints farther-reaching shapes last. An empty list takes the
        /// record directly.
        /// </summary>
        private static void AddShapeToList(double val, object[] aParamOfColumns, System.Collections.ArrayList paramOfColumns, AxisRender2007 valueAxis) {
            float end = (float)aParamOfColumns[2] + (float)aParamOfColumns[3];
            if (paramOfColumns.Count == 0) {
                paramOfColumns.Add(aParamOfColumns);
            } else {
                for (int index = 0; index < paramOfColumns.Count; index++) {
                    object[] existing = (object[])paramOfColumns[index];
                    float existingEnd = (float)existing[2] + (float)existing[3];
                    // The record goes before the first existing shape that ends further right.
                    if (end < existingEnd) {
                        paramOfColumns.Insert(index, aParamOfColumns);
                        break;
                    }
                    // On equal ends, a negative value goes first on a normal axis and a positive
                    // value goes first on a reversed axis. All others go just after the match.
                    if (end == existingEnd) {
                        if (valueAxis.IsPlotOrderReversed) {
                            if (val > 0d) {
                                paramOfColumns.Insert(index, aParamOfColumns);
                                break;
                            }
                            paramOfColumns.Insert(index + 1, aParamOfColumns);
                            break;
                        }
                        if (val < 0d) {
                            paramOfColumns.Insert(index, aParamOfColumns);
                            break;
                        }
                        paramOfColumns.Insert(index + 1, aParamOfColumns);
                        break;
                    }
                    // Reaching the last record without finding a place appends the new shape at
                    // the end.
                    if (index == paramOfColumns.Count - 1) {
                        paramOfColumns.Add(aParamOfColumns);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Maps a horizontal wall position to a projected 3D point. The distance from the wall's
        /// centre, doubled, is passed as a width to the column helper. The side argument is 0 for
        /// positions at or left of the centre and 1 for positions right of it. Example: centre 200
        /// and x 150 give width 100 on side 0.
        /// </summary>
        private static System.Drawing.PointF GetDataLabelRectLeaderline(ChartRender2007 chart, float y, float shapeDepth, float x) {
            float width;
            float centerX = chart.WallsInternal.xCenter;
            if (x <= centerX) {
                width = 2f * (centerX - x);
                return ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, width, shapeDepth, 0);
            } else {
                width = 2f * (x - centerX);
                return ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, width, shapeDepth, 1);
            }
        }
        /// <summary>
        /// Projects the middle of a stacked segment for its label. x is moved by half of height,
        /// which here is the segment's signed length, and y is the shape's vertical centre. The
        /// left-or-right side choice works as in GetDataLabelRectLeaderline.
        /// </summary>
        private static System.Drawing.PointF GetDataLabelRectCenterForStack(ChartRender2007 chart, float shapeY, float shapeWidth, float shapeDepth, float x, float height) {
            x += height / 2f;
            float width;
            float centerX = chart.WallsInternal.xCenter;
            if (x <= centerX) {
                width = 2f * (centerX - x);
                return ColumnHelperChart2007.GetOneColumn3DPoint(chart, shapeY - shapeWidth / 2f, width, shapeDepth, 0);
            } else {
                width = 2f * (x - centerX);
                return ColumnHelperChart2007.GetOneColumn3DPoint(chart, shapeY - shapeWidth / 2f, width, shapeDepth, 1);
            }
        }
        /// <summary>
        /// Draws the labels queued by the clustered 3D bar methods, unpacking each object[5] in the
        /// order they built it. Each label is placed beside the bar end, shifted by any manual
        /// offset, drawn, and linked by a leader line when it has been moved from its automatic
        /// position.
        /// </summary>
        internal static void RenderDataLabelsForBar3D(AbstractGraphics g, ChartRender2007 chart, System.Collections.ArrayList paramOfDataLabels) {
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            for (int index = 0; index < paramOfDataLabels.Count; index++) {
                object[] param = (object[])paramOfDataLabels[index];
                int seriesIndex = (int)param[0];
                int pointIndex = (int)param[1];
                System.Drawing.PointF labelPoint = (System.Drawing.PointF)param[2];
                bool isAtCategoryAxisUp = (bool)param[3];
                System.Drawing.PointF leaderPoint = (System.Drawing.PointF)param[4];
                SeriesRender2007 series = nSeries.GetInternalSeries(seriesIndex);
                DataLabelsRender2007 dataLabels = series.PointsInternal.getInternalChartPoint(pointIndex).DataLabelsInternal;
                DataLabelsHelperChart2007.SetSourceDataLabels(chart, seriesIndex, pointIndex, false);
                // The label is measured against the wall width, and its index in the queue is
                // passed as the last argument.
                System.Drawing.SizeF labelSize = DataLabelsHelperChart2007.GetDataLabelsSize(g, chart.CategoryAxisInternal, nSeries, seriesIndex, pointIndex, (int)chart.WallsInternal.Width, index);
                float labelY = labelPoint.Y - labelSize.Height / 2f;
                float labelX;
                float spacing = 4f;
                // Labels sit 4 px past the bar end: to the right for bars growing right, and to
                // the left, less the label's width, otherwise.
                if (isAtCategoryAxisUp) {
                    labelX = labelPoint.X + spacing;
                } else {
                    labelX = labelPoint.X - labelSize.Width - spacing;
                }
                bool isAutoPosition;
                // Manual offsets follow the same rules as the 2D labels. They apply only when
                // OffsetPosType is 2007, with edge flags giving absolute coordinates and the
                // vertical direction inverted for tick-label positions 2 and, on a reversed axis,
                // 3.
                if (dataLabels.SourceDataLabels != null && dataLabels.SourceDataLabels.OffsetPosType == 2007) {
                    if (dataLabels.SourceDataLabels.IsXEdge) {
                        labelX = dataLabels.ChartFrameInternal.GetPixelX();
                    } else {
                        labelX += (isAtCategoryAxisUp ? 1 : -1) * dataLabels.ChartFrameInternal.GetPixelX();
                    }
                    if (dataLabels.SourceDataLabels.IsYEdge) {
                        labelY = dataLabels.ChartFrameInternal.GetPixelY();
                    } else {
                        int direction = 1;
                        if (chart.CategoryAxisInternal.TickMarkLabelPosition == 2) {
                            direction = -1;
                        } else if (chart.CategoryAxisInternal.TickMarkLabelPosition == 3) {
                            if (chart.CategoryAxisInternal.IsPlotOrderReversed) {
                                direction = -1;
                            }
                        }
                        labelY += direction * dataLabels.ChartFrameInternal.GetPixelY();
                    }
                }
                dataLabels.ChartFrameInternal.DefaultRect = new System.Drawing.Rectangle(UtilDrawing.ToGeneralInt(labelX), UtilDrawing.ToGeneralInt(labelY), UtilDrawing.ToCeilingInt(labelSize.Width), UtilDrawing.ToCeilingInt(labelSize.Height));
                dataLabels.ChartFrameInternal.SetActualRect();
                DataLabelsHelperChart2007.RenderDataLabels(g, chart.CategoryAxisInternal, nSeries, seriesIndex, pointIndex, dataLabels.ChartFrameInternal.ActualRect);
                // A leader line is drawn only when the series has leader lines and at least one of
                // the label's X or Y positions is not automatic, meaning the label was moved away
                // from its default spot.
                isAutoPosition = dataLabels.ChartFrameInternal.IsXAuto && dataLabels.ChartFrameInternal.IsYAuto;
                if (series.HasLeaderLines && !isAutoPosition) {
                    DataLabelsHelperChart2007.DrawLeaderLine(g, series.LeaderLinesInternal, dataLabels.ChartFrameInternal.ActualRect, leaderPoint, 4f, System.Drawing.RectangleF.Empty);
                }
            }
        }
        /// <summary>
        /// Draws the labels queued by the stacked and 100% stacked 3D bar methods, each centred on
        /// its segment. A leader line runs to the nearer of the two anchors when the series has
        /// leader lines and the label is not fully auto-positioned.
        /// </summary>
        internal static void RenderDataLabelsForStackedAndPercentBar3D(AbstractGraphics g, ChartRender2007 chart, System.Collections.ArrayList paramOfDataLabels) {
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            for (int index = 0; index < paramOfDataLabels.Count; index++) {
                object[] param = (object[])paramOfDataLabels[index];
                int seriesIndex = (int)param[0];
                int pointIndex = (int)param[1];
                System.Drawing.PointF center = (System.Drawing.PointF)param[2];
                System.Drawing.PointF leaderStart = (System.Drawing.PointF)param[3];
                System.Drawing.PointF leaderEnd = (System.Drawing.PointF)param[4];
                SeriesRender2007 series = nSeries.GetInternalSeries(seriesIndex);
                DataLabelsRender2007 dataLabels = series.PointsInternal.getInternalChartPoint(pointIndex).DataLabelsInternal;
                DataLabelsHelperChart2007.SetSourceDataLabels(chart, seriesIndex, pointIndex, false);
                System.Drawing.SizeF labelSize = DataLabelsHelperChart2007.GetDataLabelsSize(g, chart.CategoryAxisInternal, nSeries, seriesIndex, pointIndex, (int)chart.WallsInternal.Width, index);
                // The default rectangle is centred on the projected segment centre. There is no
                // offset handling here, unlike the clustered label method.
                dataLabels.ChartFrameInternal.DefaultRect = new System.Drawing.Rectangle(UtilDrawing.ToGeneralInt(center.X - labelSize.Width / 2f), UtilDrawing.ToGeneralInt(center.Y - labelSize.Height / 2f), UtilDrawing.ToCeilingInt(labelSize.Width), UtilDrawing.ToCeilingInt(labelSize.Height));
                dataLabels.ChartFrameInternal.SetActualRect();
                DataLabelsHelperChart2007.RenderDataLabels(g, chart.CategoryAxisInternal, nSeries, seriesIndex, pointIndex, dataLabels.ChartFrameInternal.ActualRect);
                bool isAutoPosition = dataLabels.ChartFrameInternal.IsXAuto && dataLabels.ChartFrameInternal.IsYAuto;
                if (series.HasLeaderLines && !isAutoPosition) {
                    // When the label's centre is below the midpoint between the two anchors, the
                    // leader uses the end anchor's Y, otherwise the start anchor's. The X always
                    // comes from the start anchor.
                    float labelCenterY = dataLabels.ChartFrameInternal.ActualRect.Y + dataLabels.ChartFrameInternal.ActualRect.Height / 2f;
                    float leaderMidY = (leaderStart.Y + leaderEnd.Y) / 2f;
                    System.Drawing.PointF leaderPoint = new System.Drawing.PointF(leaderStart.X, leaderStart.Y);
                    if (labelCenterY > leaderMidY) {
                        leaderPoint.Y = leaderEnd.Y;
                    }
                    DataLabelsHelperChart2007.DrawLeaderLine(g, series.LeaderLinesInternal, dataLabels.ChartFrameInternal.ActualRect, leaderPoint, 4f, System.Drawing.RectangleF.Empty);
                }
            }
        }
        /// <summary>
        /// Works out how much a 3D bar narrows along its length for the series' bar shape, then
        /// draws it as a flat-faced or a smooth shape. Rates scale the shape's cross-section at the
        /// base (bottomRate) and the far end (topRate), with 1 meaning full size. totalValue is the
        /// stack total and is read only for stacked or percent series. Shapes outside the listed
        /// cases draw nothing.
        /// </summary>
        private static void RenderBarShape3D(AbstractGraphics g, ChartPointRender2007 chartPoint, ChartRender2007 chart, float shapeY, float shapeWidth, float wallsDepth, float categoryAxisX, float height, double totalValue) {
            SeriesRender2007 series = chartPoint.ChartPoints.ASeries;
            double topRate = 1d;
            double bottomRate = 1d;
            switch (series.BarShape) {
            case Bar3DShapeTypeChart.Box:
                RenderBarPlaneShape3D(g, chartPoint, chart, shapeY, shapeWidth, wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
                break;
            case Bar3DShapeTypeChart.PyramidToPoint:
                // Stacked pyramids share one taper over the whole stack, so each segment's rates
                // come from where it starts and ends relative to the stack maximum, or the minimum
                // for negatives. Example: maximum 100, total 60 and value 20 give top 0.4 and base
                // 0.6. A zero maximum or minimum gives 1 instead of dividing by zero.
                if (series.IsStatckedSeries || series.IsPercentSeries) {
                    double maxValue, minValue;
                    ColumnHelperChart2007.GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                    if (chartPoint.YValue > 0d) {
                        topRate = maxValue == 0d ? 1d : (maxValue - totalValue) / maxValue;
                        bottomRate = maxValue == 0d ? 1d : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                    } else {
                        topRate = minValue == 0d ? 1d : (minValue - totalValue) / minValue;
                        bottomRate = minValue == 0d ? 1d : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                    }
                } else {
                    // A non-stacked pyramid narrows to a point at its far end.
                    topRate = 0d;
                }
                RenderBarPlaneShape3D(g, chartPoint, chart, shapeY, shapeWidth, wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
                break;
            case Bar3DShapeTypeChart.PyramidToMax:
                // Stacked pyramids to the maximum use the stacked maximum from
                // GetMaxYValueStacked, while percent series use the per-index variant. Otherwise
                // the taper formulas match the to-point case.
                if (series.IsStatckedSeries) {
                    double maxValue, minValue;
                    ColumnHelperChart2007.GetMaxYValueStacked(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                    if (chartPoint.YValue > 0d) {
                        topRate = maxValue == 0d ? 1d : (maxValue - totalValue) / maxValue;
                        bottomRate = maxValue == 0d ? 1d : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                    } else {
                        topRate = minValue == 0d ? 1d : (minValue - totalValue) / minValue;
                        bottomRate = minValue == 0d ? 1d : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                    }
                } else if (series.IsPercentSeries) {
                    double maxValue, minValue;
                    ColumnHelperChart2007.GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                    if (chartPoint.YValue > 0d) {
                        topRate = maxValue == 0d ? 1d : (maxValue - totalValue) / maxValue;
                        bottomRate = maxValue == 0d ? 1d : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                    } else {
                        topRate = minValue == 0d ? 1d : (minValue - totalValue) / minValue;
                        bottomRate = minValue == 0d ? 1d : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                    }
                } else {
                    // A non-stacked pyramid to the maximum takes its far-end rate from the column
                    // helper and keeps a full-size base.
                    topRate = (float)ColumnHelperChart2007.GetToMaxDepthRate(chartPoint);
                    bottomRate = 1d;
                }
                RenderBarPlaneShape3D(g, chartPoint, chart, shapeY, shapeWidth, wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
                break;
            case Bar3DShapeTypeChart.Cylinder:
                // Cylinders keep both rates at 1, so they do not taper.
                RenderBarSmoothShape3D(g, chartPoint, chart, shapeY, shapeWidth, wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
                break;
            case Bar3DShapeTypeChart.ConeToPoint:
                // Cones taper exactly like pyramids but are drawn with the smooth renderer.
                if (series.IsStatckedSeries || series.IsPercentSeries) {
                    double maxValue, minValue;
                    ColumnHelperChart2007.GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                    if (chartPoint.YValue > 0d) {
                        topRate = maxValue == 0d ? 1d : (maxValue - totalValue) / maxValue;
                        bottomRate = maxValue == 0d ? 1d : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                    } else {
                        topRate = minValue == 0d ? 1d : (minValue - totalValue) / minValue;
                        bottomRate = minValue == 0d ? 1d : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                    }
                } else {
                    topRate = 0d;
                }
                RenderBarSmoothShape3D(g, chartPoint, chart, shapeY, shapeWidth, wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
                break;
            case Bar3DShapeTypeChart.ConeToMax:
                if (series.IsStatckedSeries) {
                    double maxValue, minValue;
                    ColumnHelperChart2007.GetMaxYValueStacked(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                    if (chartPoint.YValue > 0d) {
                        topRate = maxValue == 0d ? 1d : (maxValue - totalValue) / maxValue;
                        bottomRate = maxValue == 0d ? 1d : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                    } else {
                        topRate = minValue == 0d ? 1d : (minValue - totalValue) / minValue;
                        bottomRate = minValue == 0d ? 1d : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                    }
                } else if (series.IsPercentSeries) {
                    double maxValue, minValue;
                    ColumnHelperChart2007.GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                    if (chartPoint.YValue > 0d) {
                        topRate = maxValue == 0d ? 1d : (maxValue - totalValue) / maxValue;
                        bottomRate = maxValue == 0d ? 1d : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                    } else {
                        topRate = minValue == 0d ? 1d : (minValue - totalValue) / minValue;
                        bottomRate = minValue == 0d ? 1d : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                    }
                } else {
                    topRate = (float)ColumnHelperChart2007.GetToMaxDepthRate(chartPoint);
                    bottomRate = 1d;
                }
                RenderBarSmoothShape3D(g, chartPoint, chart, shapeY, shapeWidth, wallsDepth, categoryAxisX, height, (float)topRate, (float)bottomRate);
                break;
            }
        }
        /// <summary>
        /// Draws a flat-faced 3D bar (box or pyramid) from 8 projected corners, scaling the base
        /// face by paraBottom and the far face by paraTop. It fills and outlines the front and
        /// upper faces and one end face, and records the corners on the point. height is the signed
        /// horizontal length of the bar.
        /// </summary>
        private static void RenderBarPlaneShape3D(AbstractGraphics g, ChartPointRender2007 chartPoint, ChartRender2007 chart, float shapeY, float shapeWidth, float wallsDepth, float categoryAxisX, float height, float paraTop, float paraBottom) {
            AreaRender2007 area = chartPoint.AreaInternal;
            LineRender2007 border = chartPoint.BorderInternal;
            System.Drawing.PointF[] corners = new System.Drawing.PointF[8];
            // Corners 0 and 3 belong to the base end and corners 1 and 2 to the far end. Corners 4
            // to 7 are those four points raised by the face width, so 0-1-5-4 is the front face
            // and 4-5-6-7 the upper face.
            UtilDrawing.InitPointFArray(corners);
            float width;
            float centerX = chart.WallsInternal.xCenter;
            float x = categoryAxisX;
            int offsetIndex = 3;
            // A scaled face keeps its centre fixed. Example: shape width 20 and rate 0.5 give a
            // face 10 px tall that starts 5 px above shapeY, so it is centred on the full face's
            // middle.
            float depth = wallsDepth * paraBottom;
            float faceWidth = shapeWidth * paraBottom;
            float y = shapeY - shapeWidth * (1f - paraBottom) / 2f;
            for (int step = 0; step < 2; step++) {
                if (x <= centerX) {
                    width = 2f * (centerX - x);
                    corners[step] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, width, depth, 0);
                    corners[step + 4].X = corners[step].X;
                    corners[step + 4].Y = corners[step].Y - faceWidth;
                    corners[step + offsetIndex] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, width, depth, 3);
                    corners[step + offsetIndex + 4].X = corners[step + offsetIndex].X;
                    corners[step + offsetIndex + 4].Y = corners[step + offsetIndex].Y - faceWidth;
                } else {
                    width = 2f * (x - centerX);
                    corners[step] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, width, depth, 1);
                    corners[step + 4].X = corners[step].X;
                    corners[step + 4].Y = corners[step].Y - faceWidth;
                    corners[step + offsetIndex] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, width, depth, 2);
                    corners[step + offsetIndex + 4].X = corners[step + offsetIndex].X;
                    corners[step + offsetIndex + 4].Y = corners[step + offsetIndex].Y - faceWidth;
                }
                // After the base pass, the loop moves to the far end: x moves by the signed
                // length, and depth, width and Y switch to the paraTop scaling.
                offsetIndex = 1;
                x += height;
                y = shapeY - shapeWidth * (1f - paraTop) / 2f;
                depth = wallsDepth * paraTop;
                faceWidth = shapeWidth * paraTop;
            }
            // TopPoints receives corners 0 to 3 and BottomPoints receives corners 4 to 7, in that
            // order.
            chartPoint.TopPoints.Add(new System.Drawing.PointF(corners[0].X, corners[0].Y));
            chartPoint.TopPoints.Add(new System.Drawing.PointF(corners[1].X, corners[1].Y));
            chartPoint.TopPoints.Add(new System.Drawing.PointF(corners[2].X, corners[2].Y));
            chartPoint.TopPoints.Add(new System.Drawing.PointF(corners[3].X, corners[3].Y));
            chartPoint.BottomPoints.Add(new System.Drawing.PointF(corners[4].X, corners[4].Y));
            chartPoint.BottomPoints.Add(new System.Drawing.PointF(corners[5].X, corners[5].Y));
            chartPoint.BottomPoints.Add(new System.Drawing.PointF(corners[6].X, corners[6].Y));
            chartPoint.BottomPoints.Add(new System.Drawing.PointF(corners[7].X, corners[7].Y));
            // A zero-length bar skips its front and upper faces. The upper face is painted darker,
            // at brightness 0.6666667.
            if (!(height == 0f)) {
                System.Drawing.Drawing2D.GraphicsPath frontPath = new System.Drawing.Drawing2D.GraphicsPath();
                frontPath.AddPolygon(new System.Drawing.PointF[]{corners[0], corners[1], corners[5], corners[4]});
                area.Paint(frontPath);
                System.Drawing.Drawing2D.GraphicsPath topPath = new System.Drawing.Drawing2D.GraphicsPath();
                topPath.AddPolygon(new System.Drawing.PointF[]{corners[4], corners[5], corners[6], corners[7]});
                area.Paint(topPath, 0.6666667f);
                border.Paint(frontPath);
                border.Paint(topPath);
            }
            // Only the end face pointing towards the viewer is painted. A positive length shows
            // the far end at brightness 0.5, a negative one shows the base end at 0, and zero
            // length shows the base end at 0.5.
            if (height > 0f) {
                System.Drawing.Drawing2D.GraphicsPath endPath = new System.Drawing.Drawing2D.GraphicsPath();
                endPath.AddPolygon(new System.Drawing.PointF[]{corners[1], corners[2], corners[6], corners[5]});
                area.Paint(endPath, 0.5f);
                border.Paint(endPath);
            } else if (height < 0f) {
                System.Drawing.Drawing2D.GraphicsPath startPath = new System.Drawing.Drawing2D.GraphicsPath();
                startPath.AddPolygon(new System.Drawing.PointF[]{corners[0], corners[3], corners[7], corners[4]});
                area.Paint(startPath, 0f);
                border.Paint(startPath);
            } else {
                System.Drawing.Drawing2D.GraphicsPath zeroPath = new System.Drawing.Drawing2D.GraphicsPath();
                zeroPath.AddPolygon(new System.Drawing.PointF[]{corners[0], corners[3], corners[7], corners[4]});
                area.Paint(zeroPath, 0.5f);
                border.Paint(zeroPath);
            }
        }
        /// <summary>
        /// Draws a smooth 3D bar (cylinder or cone) as two projected ellipses joined by shaded
        /// strips. Each ellipse is sampled at whole degrees into a table keyed 0 to 360. The
        /// visible half of the side is filled in 7.5-degree strips with brightness varying by
        /// angle, then an end ellipse and the outline are painted. Rates scale each end's ellipse
        /// as in the plane renderer.
        /// </summary>
        private static void RenderBarSmoothShape3D(AbstractGraphics g, ChartPointRender2007 chartPoint, ChartRender2007 chart, float shapeY, float shapeWidth, float wallsDepth, float categoryAxisX, float height, float paraTop, float paraBottom) {
            AreaRender2007 area = chartPoint.AreaInternal;
            float x = categoryAxisX;
            float width;
            float centerX = chart.WallsInternal.xCenter;
            System.Collections.Hashtable bottomPoints = new System.Collections.Hashtable();
            System.Collections.Hashtable topPoints = new System.Collections.Hashtable();
            // Both ellipses are centred on the middle of the shape's vertical extent.
            float centerY = shapeY - shapeWidth / 2f;
            System.Drawing.PointF bottomMax, bottomMin;
            int bottomMaxAngle, bottomMinAngle;
            System.Drawing.PointF topMax, topMin;
            int topMaxAngle, topMinAngle;
            LineRender2007 border;
            System.Drawing.PointF[] bottomCurve, topCurve;
            System.Drawing.Drawing2D.GraphicsPath bottomPath, topPath;
            // For each angle from 0 to 90, four symmetric keys are filled: 180-a and a on the
            // upper half, 180+a and 360-a on the lower half. Depth follows the cosine and height
            // the sine, so keys 0 and 180 are the depth extremes and 90 and 270 the top and
            // bottom.
            for (int angle = 0; !(angle > 90); angle++) {
                double radian = angle * 3.141592653589793 / 180d;
                float depth = (float)(wallsDepth * paraBottom * System.Math.Cos(radian));
                float upperY = (float)(centerY - shapeWidth * paraBottom / 2f * System.Math.Sin(radian));
                float lowerY = (float)(centerY + shapeWidth * paraBottom / 2f * System.Math.Sin(radian));
                if (x <= centerX) {
                    width = 2f * (centerX - x);
                    // Keys repeat at 0 and 90 degrees, such as 180 and 90. The first value stored
                    // is kept, so the table ends with 361 entries, and key 360 matches key 0.
                    if (!bottomPoints.ContainsKey(180 - angle)) {
                        bottomPoints.Add(180 - angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, upperY, width, depth, 0));
                    }
                    if (!bottomPoints.ContainsKey(180 + angle)) {
                        bottomPoints.Add(180 + angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, lowerY, width, depth, 0));
                    }
                    if (!bottomPoints.ContainsKey(angle)) {
                        bottomPoints.Add(angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, upperY, width, depth, 3));
                    }
                    if (!bottomPoints.ContainsKey(360 - angle)) {
                        bottomPoints.Add(360 - angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, lowerY, width, depth, 3));
                    }
                } else {
                    width = 2f * (x - centerX);
                    if (!bottomPoints.ContainsKey(180 - angle)) {
                        bottomPoints.Add(180 - angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, upperY, width, depth, 1));
                    }
                    if (!bottomPoints.ContainsKey(180 + angle)) {
                        bottomPoints.Add(180 + angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, lowerY, width, depth, 1));
                    }
                    if (!bottomPoints.ContainsKey(angle)) {
                        bottomPoints.Add(angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, upperY, width, depth, 2));
                    }
                    if (!bottomPoints.ContainsKey(360 - angle)) {
                        bottomPoints.Add(360 - angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, lowerY, width, depth, 2));
                    }
                }
                // The far-end ellipse is sampled the same way at x + height, using paraTop for its
                // size.
                float topX = x + height;
                float topDepth = (float)(wallsDepth * paraTop * System.Math.Cos(radian));
                upperY = (float)(centerY - shapeWidth * paraTop / 2f * System.Math.Sin(radian));
                lowerY = (float)(centerY + shapeWidth * paraTop / 2f * System.Math.Sin(radian));
                if (topX <= centerX) {
                    width = 2f * (centerX - topX);
                    if (!topPoints.ContainsKey(180 - angle)) {
                        topPoints.Add(180 - angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, upperY, width, topDepth, 0));
                    }
                    if (!topPoints.ContainsKey(180 + angle)) {
                        topPoints.Add(180 + angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, lowerY, width, topDepth, 0));
                    }
                    if (!topPoints.ContainsKey(angle)) {
                        topPoints.Add(angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, upperY, width, topDepth, 3));
                    }
                    if (!topPoints.ContainsKey(360 - angle)) {
                        topPoints.Add(360 - angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, lowerY, width, topDepth, 3));
                    }
                } else {
                    width = 2f * (topX - centerX);
                    if (!topPoints.ContainsKey(180 - angle)) {
                        topPoints.Add(180 - angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, upperY, width, topDepth, 1));
                    }
                    if (!topPoints.ContainsKey(180 + angle)) {
                        topPoints.Add(180 + angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, lowerY, width, topDepth, 1));
                    }
                    if (!topPoints.ContainsKey(angle)) {
                        topPoints.Add(angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, upperY, width, topDepth, 2));
                    }
                    if (!topPoints.ContainsKey(360 - angle)) {
                        topPoints.Add(360 - angle, ColumnHelperChart2007.GetOneColumn3DPoint(chart, lowerY, width, topDepth, 2));
                    }
                }
            }
            // The point's outlines receive keys 0 to 359. Key 360 is left out because it repeats
            // key 0.
            for (int index = 0; index < 360; index++) {
                chartPoint.BottomPoints.Add(bottomPoints[index]);
                chartPoint.TopPoints.Add(topPoints[index]);
            }
            // The lowest and highest projected points of each ellipse become the ends of the side
            // silhouette. Their angle keys are used for the half arcs drawn later.
            GetMaxMinYPoint(bottomPoints, out bottomMax, out bottomMin, out bottomMaxAngle, out bottomMinAngle);
            GetMaxMinYPoint(topPoints, out topMax, out topMin, out topMaxAngle, out topMinAngle);
            // The side is drawn only for bars with non-zero length, in strips running from 90
            // minus elevation to 270 minus elevation degrees. Example: elevation 15 gives 75 to
            // 255.
            if (!(height == 0f)) {
                int startAngle = 90;
                int endAngle = 270;
                float brightness = 0.5f;
                int elevation = chart.Elevation;
                for (float step = 7.5f, current = startAngle - elevation; current <= endAngle - elevation; current += step) {
                    int currentKey = (int)(current % 360f);
                    System.Drawing.PointF bottomStart = (System.Drawing.PointF)bottomPoints[currentKey];
                    System.Drawing.PointF topStart = (System.Drawing.PointF)topPoints[currentKey];
                    // The first strip starts at the ellipses' extreme points rather than the
                    // sampled key, so the side lines up with the silhouette.
                    if (current == startAngle - elevation) {
                        bottomStart = bottomMin;
                        topStart = topMin;
                    }
                    float span = step;
                    bool isDoubleStep;
                    // Some strips span two steps: at 30 degrees past the start when elevation is
                    // 30 or less, at 75, and at 120 when elevation exceeds 30.
                    if ((current - startAngle == 30f && elevation <= 30) || current - startAngle == 75f) {
                        isDoubleStep = true;
                    } else {
                        isDoubleStep = current - startAngle == 120f && elevation > 30;
                    }
                    if (isDoubleStep) {
                        span = 2f * step;
                    }
                    // If the elevation is not a multiple of 7.5, the first strip is shortened so
                    // the following strips fall on multiples of 7.5. Example: elevation 20 starts
                    // at 70 with a 5-degree strip, so the next one starts at 75.
                    if (current == startAngle - elevation && !(elevation % step == 0f)) {
                        span = elevation % step;
                    }
                    // The end key is capped at the final angle, and a strip reaching or passing it
                    // ends at the extreme points, closing the side against the silhouette.
                    int nextKey = current + span > endAngle - elevation ? (endAngle - elevation) % 360 : (int)((current + span) % 360f);
                    System.Drawing.PointF bottomEnd = (System.Drawing.PointF)bottomPoints[nextKey];
                    System.Drawing.PointF topEnd = (System.Drawing.PointF)topPoints[nextKey];
                    if (current + span >= endAngle - elevation) {
                        bottomEnd = bottomMax;
                        topEnd = topMax;
                    }
                    System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                    Aspose.Cells.Internal.Rendering.GarmenixPen pen;
                    path.AddLine(bottomStart, bottomEnd);
                    path.AddLine(bottomEnd, topEnd);
                    path.AddLine(topEnd, topStart);
                    path.AddLine(topStart, bottomStart);
                    // Brightness rises with angle, peaks at 1 and then falls. For elevations from
                    // 0 to 30 the peak is at 30 degrees past the start, otherwise at 120. Example:
                    // 15 degrees past the start at low elevation gives 0.9166667 + 0.0416667 =
                    // 0.9583334.
                    if (elevation >= 0 && !(elevation > 30)) {
                        if (current - startAngle <= 30f) {
                            brightness = 0.9166667f + 0.5f * ((current - startAngle) / 180f);
                        } else {
                            brightness = 1.0833334f - 0.5f * ((current - startAngle) / 180f);
                        }
                    } else {
                        if (current - startAngle <= 120f) {
                            brightness = 0.6666666f + 0.5f * ((current - startAngle) / 180f);
                        } else {
                            brightness = 1.3333334f - 0.5f * ((current - startAngle) / 180f);
                        }
                    }
                    // A brightness of exactly 1 is nudged down slightly, to about 0.9889.
                    if (brightness == 1f) {
                        brightness -= 0.011111111f;
                    }
                    // Each strip's outline is stroked with a pen made from the strip's own brush,
                    // then the strip is filled at the same brightness. The pen and brush are
                    // disposed before the fill.
                    System.Drawing.Brush brush = area.GetBrush(path, brightness);
                    pen = new Aspose.Cells.Internal.Rendering.GarmenixPen(brush);
                    g.DrawLine(pen, bottomStart, topStart);
                    g.DrawLine(pen, bottomEnd, topEnd);
                    g.DrawLine(pen, topEnd, topStart);
                    g.DrawLine(pen, bottomStart, bottomEnd);
                    pen.Dispose();
                    brush.Dispose();
                    area.Paint(path, brightness);
                    // This cancels the loop's fixed 7.5 step, so current advances by the actual
                    // span of the strip just drawn.
                    current += span - step;
                }
            }
            border = chartPoint.BorderInternal;
            // The curve arrays hold all 361 keys, including 360, so each spline closes back on its
            // starting point.
            bottomCurve = new System.Drawing.PointF[bottomPoints.Count];
            topCurve = new System.Drawing.PointF[topPoints.Count];
            UtilDrawing.InitPointFArray(bottomCurve);
            UtilDrawing.InitPointFArray(topCurve);
            for (int index = 0; !(index > 360); index++) {
                bottomCurve[index] = (System.Drawing.PointF)bottomPoints[index];
                topCurve[index] = (System.Drawing.PointF)topPoints[index];
            }
            bottomPath = new System.Drawing.Drawing2D.GraphicsPath();
            bottomPath.AddCurve(bottomCurve);
            topPath = new System.Drawing.Drawing2D.GraphicsPath();
            topPath.AddCurve(topCurve);
            // With rotation, a positive length shows the far-end ellipse at brightness 0.7, a
            // negative one shows the base ellipse at 0, and zero length shows the base ellipse at
            // 0.7. The non-zero cases also draw a half arc through the column helper.
            if (chart.Rotation != 0) {
                if (height > 0f) {
                    area.Paint(topPath, 0.7f);
                    border.Paint(topPath);
                    ColumnHelperChart2007.DrawHalfArc(g, chartPoint, bottomMaxAngle, bottomMinAngle, bottomPoints);
                } else if (height < 0f) {
                    area.Paint(bottomPath, 0f);
                    border.Paint(bottomPath);
                    ColumnHelperChart2007.DrawHalfArc(g, chartPoint, bottomMaxAngle, bottomMinAngle, topPoints);
                } else {
                    area.Paint(bottomPath, 0.7f);
                    border.Paint(bottomPath);
                }
            } else {
                // At zero rotation each ellipse is seen edge-on, so it is drawn as a straight line
                // between its extreme points.
                border.Paint(bottomMin.X, bottomMin.Y, bottomMax.X, bottomMax.Y);
                border.Paint(topMin.X, topMin.Y, topMax.X, topMax.Y);
            }
            // The two silhouette lines join the matching extreme points of the base and far
            // ellipses along the bar's length.
            if (!(height == 0f)) {
                border.Paint(bottomMin.X, bottomMin.Y, topMin.X, topMin.Y);
                border.Paint(bottomMax.X, bottomMax.Y, topMax.X, topMax.Y);
            }
        }
        /// <summary>
        /// Scans a table of projected points for the largest and smallest Y, returning the points
        /// and their angle keys. The hashtable's enumeration order settles ties between equal Y
        /// values.
        /// </summary>
        private static void GetMaxMinYPoint(System.Collections.Hashtable htPoint, out System.Drawing.PointF max, out System.Drawing.PointF min, out int maxAngle, out int minAngle) {
            max = System.Drawing.PointF.Empty;
            min = System.Drawing.PointF.Empty;
            maxAngle = 0;
            minAngle = 0;
            System.Collections.IDictionaryEnumerator enumerator = htPoint.GetEnumerator();
            while (enumerator.MoveNext()) {
                System.Drawing.PointF point = (System.Drawing.PointF)enumerator.Value;
                // PointF.Empty doubles as the "not set yet" marker, so a point that is exactly
                // (0,0) is always replaced by the next point seen.
                if (max == System.Drawing.PointF.Empty || point.Y > max.Y) {
                    max = point;
                    maxAngle = (int)enumerator.Key;
                }
                if (min == System.Drawing.PointF.Empty || point.Y < min.Y) {
                    min = point;
                    minAngle = (int)enumerator.Key;
                }
            }
        }
    }
}
