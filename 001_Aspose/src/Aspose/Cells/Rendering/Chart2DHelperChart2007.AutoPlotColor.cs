/*
 * Assigns automatic, theme-derived fill, line, marker and point colors to a chart's series,
 * picking line widths and marker sizes from the chart's StyleIndex. Black-and-white charts go to
 * SetAutoPlotColorBlackAndWhite instead. The main loop takes a palette color for each series and
 * pushes it, or a per-point palette color when colors vary by point, down to each point's area,
 * border and marker. Later passes for waterfall, box-and-whisker, treemap/sunburst and Pareto
 * charts then overwrite some of those automatic colors, so they must stay after the main loop.
 */
using System;
using System.Drawing;


namespace Aspose.Cells.Rendering
{
    internal partial struct Chart2DHelperChart2007
    {
        internal static void SetAutoPlotColor(ChartRender2007 c)
        {
            // Black-and-white output uses its own scheme and returns early, so none of the theme
            // palette logic below applies to it.
            if (c.IsBlackAndWhite)
            {
                SetAutoPlotColorBlackAndWhite(c);
                return;
            }

            SeriesCollectionRender2007 seriesC = c.NSeriesInternal;
            int seriesCount = seriesC.Count;
            // The palette length comes from MaxColorCount, not from Count. seriesColors is indexed
            // below by SeriesIndex, DisplayOrder and ParetoLineFormatId, not by the loop position.
            int seriesLength = seriesC.MaxColorCount;

            Color[] seriesColors = c.Themes.ThemeColors.GetSeriesColor(c.StyleIndex, seriesLength);
            // The lt1 and dk1 scheme colors are looked up once and reused for every series and
            // point: lt1 for the border styles 9 to 16 and for treemap/sunburst borders, dk1 as
            // the tint base for style 33.
            Color color2 = c.Themes.ThemeColors.GetSchemeColor("lt1");
            Color color3 = c.Themes.ThemeColors.GetSchemeColor("dk1");

            for (int i = 0; i < seriesCount; i++)
            {
                SeriesRender2007 series = seriesC.GetInternalSeries(i);
                int index = series.SeriesIndex;
                var chartType = series.Type;
                // Treemap series get no series-level color here. The treemap/sunburst pass after
                // this loop colors each of their points instead.
                if (chartType == ChartTypeChart.Treemap)
                {
                    continue;
                }
                Color color;
                Color borderColor;
                // A box-and-whisker series whose first point carries an XFormat is colored by
                // DisplayOrder rather than SeriesIndex. The Points.Count check keeps Points[0]
                // from being read on an empty series.
                if (chartType == ChartTypeChart.BoxWhisker && series.Points.Count > 0 && series.Points[0].XFormat != null)
                {
                    int displayOrder = series.DisplayOrder;
                    color = seriesColors[displayOrder];
                    borderColor = seriesColors[displayOrder];
                }
                else if (chartType == ChartTypeChart.ParetoLine)
                {
                    color = seriesColors[index];
                    borderColor = color;
                }
                else
                {
                    color = seriesColors[index];
                    borderColor = seriesColors[index];
                }
                // color4 keeps the series border color. It is used for the marker border and
                // marker fill, both on the series and on points that do not vary by color.
                Color color4 = borderColor;

                // The series fill is set for every non-treemap series, whether or not it draws
                // markers.
                series.AreaInternal.SetAutomaticForegroundColor(color);

                //Charts with Markers
                if (series.IsDrawMarkerInPlot)
                {
                    series.LineInternal.SetAutomaticLineColor(borderColor);

                    // Series that draw markers get thicker lines as the style index rises: 8 or
                    // less gives width 3, 9 to 24 gives 5, 25 to 32 gives 7, 33 to 48 gives 5.
                    // Above 48 the width is left as it was. The same ladder is repeated for point
                    // borders below.
                    if (c.StyleIndex <= 8)
                    {
                        SetLineWidth(series.LineInternal, 3);
                    }
                    else if (c.StyleIndex <= 24)
                    {
                        SetLineWidth(series.LineInternal, 5);
                    }
                    else if (c.StyleIndex <= 32)
                    {
                        SetLineWidth(series.LineInternal, 7);
                    }
                    else if (c.StyleIndex <= 48)
                    {
                        SetLineWidth(series.LineInternal, 5);
                    }
                }
                else
                {
                    //Charts without markers
                    if (c.StyleIndex >= 9 && c.StyleIndex <= 16)
                    {
                        series.LineInternal.SetAutomaticLineColor(Color.FromArgb(255, FormatSeriesColor(color2)));
                        SetLineWidth(series.LineInternal, 1);
                    }
                    else if (c.StyleIndex == 33)
                    {
                        Color lightColor = c.Themes.ThemeColors.ConvertTint(color3, 0.925);
                        lightColor = Color.FromArgb(255, lightColor);
                        series.LineInternal.SetAutomaticLineColor(lightColor);
                        SetLineWidth(series.LineInternal, 1);
                    }
                    else if (c.StyleIndex == 34)
                    {
                        Color darkColor = c.Themes.ThemeColors.ConvertShade(borderColor, 0.5);
                        darkColor = Color.FromArgb(255, darkColor);
                        series.LineInternal.SetAutomaticLineColor(darkColor);
                        SetLineWidth(series.LineInternal, 1);
                    }

                    // This check stands apart from the chain above, but its range never overlaps
                    // it. Example: StyleIndex 37 gives accentIndex 3, so the line uses accent3
                    // shaded by half and made fully opaque. Styles 35 to 40 map to accent1 to
                    // accent6.
                    if (c.StyleIndex >= 35 && c.StyleIndex <= 40)
                    {
                        int accentIndex = c.StyleIndex - 34;
                        Color accentColor = c.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
                        accentColor = c.Themes.ThemeColors.ConvertShade(accentColor, 0.5);
                        accentColor = Color.FromArgb(255, accentColor);
                        series.LineInternal.SetAutomaticLineColor(accentColor);
                        SetLineWidth(series.LineInternal, 1);
                    }
                }

                //Charts with Markers
                if (series.IsDrawMarkerInPlot)
                {
                    series.MarkerInternal.BorderInternal.SetAutomaticLineColor(color4);

                    // Marker sizes follow the same style bands as the line widths: 7, 9, 13, then
                    // 9 for 33 to 48. Styles above 48 keep the current size.
                    if (c.StyleIndex <= 8)
                    {
                        series.MarkerInternal.SetAutoMarkerSize(7);
                    }
                    else if (c.StyleIndex <= 24)
                    {
                        series.MarkerInternal.SetAutoMarkerSize(9);
                    }
                    else if (c.StyleIndex <= 32)
                    {
                        series.MarkerInternal.SetAutoMarkerSize(13);
                    }
                    else if (c.StyleIndex <= 48)
                    {
                        series.MarkerInternal.SetAutoMarkerSize(9);
                    }
                    // The series-level marker style is chosen from the series index, so each
                    // series in a line chart can get a different automatic marker shape.
                    series.MarkerInternal.SetAutoMarkerStyle(LegendHelperChart2007.GetMarkerTypeOfSepecifiedSeriecs(series, index));

                    // None, Dot and Star markers get an empty fill. Every other marker shape is
                    // filled with the series border color.
                    switch (series.MarkerInternal.MarkerStyle)
                    {
                        case ChartMarkerType.None:
                        case ChartMarkerType.Dot:
                        case ChartMarkerType.Star:
                            series.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
                            break;
                        default:
                            series.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(color4);
                            break;
                    }
                }

                ChartPointCollectionRender2007 pc = series.PointsInternal;
                int count = pc.Count;
                // A palette with one color per point is fetched for each series. It is only read
                // when that series varies its colors by point.
                Color[] cs = c.Themes.ThemeColors.GetSeriesColor(c.StyleIndex, count);

                //Pie and doughnut series vary point colors when IsColorVaried is set;
                //other series only when there is a single series.
                bool isChartFivePies = false;
                // This flag covers pie and doughnut types only, whatever the name says. It decides
                // which rule below allows per-point colors.
                if (series.Type == ChartTypeChart.Pie || series.Type == ChartTypeChart.Pie3D ||
                    series.Type == ChartTypeChart.Pie3DExploded || series.Type == ChartTypeChart.PieBar ||
                    series.Type == ChartTypeChart.PieExploded || series.Type == ChartTypeChart.PiePie ||
                    series.Type == ChartTypeChart.Doughnut || series.Type == ChartTypeChart.DoughnutExploded)
                {
                    isChartFivePies = true;
                }

                int pointsCount = pc.Count;
                for (int pointIndex = 0; pointIndex < pointsCount; pointIndex++)
                {
                    ChartPointRender2007 point = pc.getInternalChartPoint(pointIndex);
                    // Missing points are skipped, so a gap in the collection leaves that position
                    // uncolored.
                    if (point == null)
                    {
                        continue;
                    }
                    // Per-point colors apply to pie or doughnut series whenever IsColorVaried is
                    // set. Other types need IsColorVaried and also exactly one series. Example:
                    // one column series with IsColorVaried gets cs[0], cs[1] and so on for its
                    // points, but with two such series every point takes its series color.
                    if ((isChartFivePies && series.IsColorVaried) ||
                        ((!isChartFivePies) && series.IsColorVaried && seriesCount == 1))
                    {
                        // In varied mode the point's fill, border and marker all use the same
                        // palette entry, cs[pointIndex].
                        Color pointColor = cs[pointIndex];
                        Color color65 = cs[pointIndex];
                        Color color7 = color65;
                        point.AreaInternal.SetAutomaticForegroundColor(pointColor);

                        if (series.IsDrawMarkerInPlot)
                        {
                            point.BorderInternal.SetAutomaticLineColor(color65);

                            // Same width ladder as at series level, applied to the point border so
                            // each varied point's outline matches its own palette color.
                            if (c.StyleIndex <= 8)
                            {
                                SetLineWidth(point.BorderInternal, 3);
                            }
                            else if (c.StyleIndex <= 24)
                            {
                                SetLineWidth(point.BorderInternal, 5);
                            }
                            else if (c.StyleIndex <= 32)
                            {
                                SetLineWidth(point.BorderInternal, 7);
                            }
                            else if (c.StyleIndex <= 48)
                            {
                                SetLineWidth(point.BorderInternal, 5);
                            }
                        }
                        else
                        {
                            //Charts without markers
                            if (c.StyleIndex >= 9 && c.StyleIndex <= 16)
                            {
                                point.BorderInternal.SetAutomaticLineColor(Color.FromArgb(255, FormatSeriesColor(color2)));
                                SetLineWidth(point.BorderInternal, 1);
                            }
                            else if (c.StyleIndex == 33)
                            {
                                Color lightColor = c.Themes.ThemeColors.ConvertTint(color3, 0.925);
                                lightColor = Color.FromArgb(255, lightColor);
                                point.BorderInternal.SetAutomaticLineColor(lightColor);
                                SetLineWidth(point.BorderInternal, 1);
                            }
                            else if (c.StyleIndex == 34)
                            {
                                // For style 34 the varied point border takes its palette color
                                // directly at width 1, without the half shade used at series
                                // level.
                                point.BorderInternal.SetAutomaticLineColor(color65);
                                SetLineWidth(point.BorderInternal, 1);
                            }

                            if (c.StyleIndex >= 35 && c.StyleIndex <= 40)
                            {
                                int accentIndex = c.StyleIndex - 34;
                                Color accentColor = c.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
                                accentColor = c.Themes.ThemeColors.ConvertShade(accentColor, 0.5);
                                accentColor = Color.FromArgb(255, accentColor);
                                point.BorderInternal.SetAutomaticLineColor(accentColor);
                                SetLineWidth(point.BorderInternal, 1);
                            }
                        }


                        //Charts with Markers
                        if (series.IsDrawMarkerInPlot)
                        {
                            // Marker border and fill for a varied point use color7, its own
                            // palette color, not the series color4.
                            point.MarkerInternal.BorderInternal.SetAutomaticLineColor(color7);



                            if (c.StyleIndex <= 8)
                            {
                                point.MarkerInternal.SetAutoMarkerSize(7);
                            }
                            else if (c.StyleIndex <= 24)
                            {
                                point.MarkerInternal.SetAutoMarkerSize(9);
                            }
                            else if (c.StyleIndex <= 32)
                            {
                                point.MarkerInternal.SetAutoMarkerSize(13);
                            }
                            else if (c.StyleIndex <= 48)
                            {
                                point.MarkerInternal.SetAutoMarkerSize(9);
                            }

                            // The marker style here is picked by pointIndex, so markers differ
                            // from point to point within the series, unlike the non-varied branch,
                            // which passes the series index.
                            point.MarkerInternal.SetAutoMarkerStyle(LegendHelperChart2007.GetMarkerTypeOfSepecifiedSeriecs(series, pointIndex));

                            switch (point.MarkerInternal.MarkerStyle)
                            {
                                case ChartMarkerType.None:
                                case ChartMarkerType.Dot:
                                case ChartMarkerType.Star:
                                    point.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
                                    break;
                                default:
                                    point.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(color7);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Non-varied points inherit the series fill and border colors computed
                        // before the point loop, so the point settings repeat the series-level
                        // ones point by point.
                        point.AreaInternal.SetAutomaticForegroundColor(color);

                        if (series.IsDrawMarkerInPlot)
                        {
                            point.BorderInternal.SetAutomaticLineColor(borderColor);

                            if (c.StyleIndex <= 8)
                            {
                                SetLineWidth(point.BorderInternal, 3);
                            }
                            else if (c.StyleIndex <= 24)
                            {
                                SetLineWidth(point.BorderInternal, 5);
                            }
                            else if (c.StyleIndex <= 32)
                            {
                                SetLineWidth(point.BorderInternal, 7);
                            }
                            else if (c.StyleIndex <= 48)
                            {
                                SetLineWidth(point.BorderInternal, 5);
                            }
                        }
                        else
                        {
                            //Charts without markers
                            if (c.StyleIndex >= 9 && c.StyleIndex <= 16)
                            {
                                point.BorderInternal.SetAutomaticLineColor(Color.FromArgb(255, FormatSeriesColor(color2)));
                                SetLineWidth(point.BorderInternal, 1);
                            }
                            else if (c.StyleIndex == 33)
                            {
                                Color lightColor = c.Themes.ThemeColors.ConvertTint(color3, 0.925);
                                lightColor = Color.FromArgb(255, lightColor);
                                point.BorderInternal.SetAutomaticLineColor(lightColor);
                                SetLineWidth(point.BorderInternal, 1);
                            }
                            else if (c.StyleIndex == 34)
                            {
                                // The style 34 border is again derived from the series border
                                // color shaded by half, as at series level.
                                Color darkColor = c.Themes.ThemeColors.ConvertShade(borderColor, 0.5);
                                darkColor = Color.FromArgb(255, darkColor);
                                point.BorderInternal.SetAutomaticLineColor(darkColor);
                                SetLineWidth(point.BorderInternal, 1);
                            }

                            if (c.StyleIndex >= 35 && c.StyleIndex <= 40)
                            {
                                int accentIndex = c.StyleIndex - 34;
                                Color accentColor = c.Themes.ThemeColors.GetSchemeColor("accent" + accentIndex);
                                accentColor = c.Themes.ThemeColors.ConvertShade(accentColor, 0.5);
                                accentColor = Color.FromArgb(255, accentColor);
                                point.BorderInternal.SetAutomaticLineColor(accentColor);
                                SetLineWidth(point.BorderInternal, 1);
                            }
                        }


                        //Charts with Markers
                        if (series.IsDrawMarkerInPlot)
                        {
                            // Marker colors and sizes copy the series-level settings, so every
                            // point's marker matches its series.
                            point.MarkerInternal.BorderInternal.SetAutomaticLineColor(color4);

                            if (c.StyleIndex <= 8)
                            {
                                point.MarkerInternal.SetAutoMarkerSize(7);
                            }
                            else if (c.StyleIndex <= 24)
                            {
                                point.MarkerInternal.SetAutoMarkerSize(9);
                            }
                            else if (c.StyleIndex <= 32)
                            {
                                point.MarkerInternal.SetAutoMarkerSize(13);
                            }
                            else if (c.StyleIndex <= 48)
                            {
                                point.MarkerInternal.SetAutoMarkerSize(9);
                            }

                            // Passing the series index rather than pointIndex gives every point
                            // the same marker shape as its series.
                            point.MarkerInternal.SetAutoMarkerStyle(LegendHelperChart2007.GetMarkerTypeOfSepecifiedSeriecs(series, index));

                            switch (point.MarkerInternal.MarkerStyle)
                            {
                                case ChartMarkerType.None:
                                case ChartMarkerType.Dot:
                                case ChartMarkerType.Star:
                                    point.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
                                    break;
                                default:
                                    point.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(color4);
                                    break;
                            }
                        }
                    }
                }
            }

            // The chart-type passes below run after every point has its automatic color, so the
            // colors they set replace those from the main loop.
            if (c.Type == ChartTypeChart.Waterfall)
            {
                // The three waterfall colors are used as follows: entry 0 for non-negative values,
                // entry 1 for negative values, entry 2 for subtotals.
                Color[] waterFallColors = GetSeriesFmtOvrsColors(c);
                for (int i = 0; i < seriesCount; i++)
                {
                    SeriesRender2007 series = seriesC.GetInternalSeries(i);
                    ChartPointCollectionRender2007 pc = series.PointsInternal;
                    int count = pc.Count;
                    for (int j = 0; j < count; j++)
                    {
                        ChartPointRender2007 point = pc.getInternalChartPoint(j);
                        if (point == null)
                        {
                            continue;
                        }
                        // A negative YValue picks entry 1 and zero or positive picks entry 0. The
                        // border is recolored only while the fill is still automatic, but the
                        // automatic foreground is always updated.
                        if (point.YValue < 0d)
                        {
                            if (point.AreaInternal.IsAutomatic())
                            {
                                point.BorderInternal.SetAutomaticLineColor(waterFallColors[1]);
                            }
                            point.AreaInternal.SetAutomaticForegroundColor(waterFallColors[1]);
                        }
                        else
                        {
                            if (point.AreaInternal.IsAutomatic())
                            {
                                point.BorderInternal.SetAutomaticLineColor(waterFallColors[0]);
                            }
                            point.AreaInternal.SetAutomaticForegroundColor(waterFallColors[0]);
                        }

                        // The subtotal check comes after the sign check, so a subtotal bar ends up
                        // with entry 2 even if its value is negative.
                        if (point.IsSubtotal)
                        {
                            if (point.AreaInternal.IsAutomatic())
                            {
                                point.BorderInternal.SetAutomaticLineColor(waterFallColors[2]);
                            }
                            point.AreaInternal.SetAutomaticForegroundColor(waterFallColors[2]);
                        }
                    }
                }
            }
            else if (c.Type == ChartTypeChart.BoxWhisker)
            {
                // Box-and-whisker colors are indexed by the series position i, not by SeriesIndex
                // or DisplayOrder.
                Color[] boxFormatColors = GetSeriesFmtOvrsColors(c);
                for (int i = 0; i < seriesCount; i++)
                {
                    SeriesRender2007 series = seriesC.GetInternalSeries(i);

                    // Empty series are skipped, because only the first point of each series is
                    // styled and it must exist.
                    if (series.Points.Count == 0)
                    {
                        continue;
                    }
                    // Only point 0 is recolored, and only while its fill is still automatic.
                    ChartPointRender2007 point = series.PointsInternal.getInternalChartPoint(0)!;
                    if (point.AreaInternal.IsAutomatic())
                    {
                        point.BorderInternal.SetAutomaticLineColor(boxFormatColors[i]);
                    }
                    if (point.AreaInternal.IsAutomatic())
                    {
                        point.AreaInternal.SetAutomaticForegroundColor(boxFormatColors[i]);
                    }
                }
            }

            // Treemap and sunburst series get the lt1 color on their series line and on every
            // point border. Each point is filled from a palette sized to the series' point count,
            // so for sunburst this replaces the colors set in the main loop.
            if (c.Type == ChartTypeChart.Treemap || c.Type == ChartTypeChart.Sunburst)
            {
                for (int i = 0; i < seriesCount; i++)
                {
                    SeriesRender2007 series = seriesC.GetInternalSeries(i);
                    series.LineInternal.SetAutomaticLineColor(color2);
                    ChartPointCollectionRender2007 pc = series.PointsInternal;
                    int count = pc.Count;
                    Color[] cs = c.Themes.ThemeColors.GetSeriesColor(c.StyleIndex, count);

                    for (int j = 0; j < count; j++)
                    {
                        ChartPointRender2007 point = pc.getInternalChartPoint(j);
                        if (point == null)
                        {
                            continue;
                        }
                        // The palette is indexed by point position j, so the colors follow the
                        // point order within each series.
                        Color pointColor = cs[j];
                        point.AreaInternal.SetAutomaticForegroundColor(pointColor);
                        point.BorderInternal.SetAutomaticLineColor(color2);
                    }
                }
            }

            // Each series with a Pareto line colors that line from the series palette at
            // ParetoLineFormatId. This sets its automatic line color separately from the series'
            // own fill.
            if (c.Type == ChartTypeChart.ParetoLine)
            {
                for (int i = 0; i < seriesCount; i++)
                {
                    SeriesRender2007 series = seriesC.GetInternalSeries(i);
                    if (series.HasParetoLine)
                    {
                        Color paretoLineColor = seriesColors[series.ParetoLineFormatId];
                        series.ParetoLineInternal.SetAutomaticLineColor(paretoLineColor);
                    }
                }
            }
        }
    }
}
