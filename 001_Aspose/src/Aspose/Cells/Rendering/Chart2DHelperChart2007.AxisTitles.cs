/*
 * Applies black-and-white automatic formatting to a chart's series and data points, sizes axis
 * tick marks from the tick-label font, and lays out axis titles around the plot area.
 * SetAutoPlotColorBlackAndWhite first gives each series and point a theme series color as its
 * automatic fill. It then switches fills, lines and markers to their black-and-white form, with
 * line widths, border colors and marker sizes chosen from the chart style index. Waterfall,
 * Treemap/Sunburst and ParetoLine charts get an extra pass afterwards. The axis-title helpers
 * share one rule: the bar-orientation flag is inverted for Y and Y2 axes, so a true flag
 * afterwards means the title sits to the left or right of the plot and is rotated 90 degrees.
 * AdjustRectByAxisTitle reserves space by shrinking the plot rectangle, SetAxisTitlePosition
 * centres the title along the plot, and SetAxisTitlePositionForPlotAreaNotIsAuto places it just
 * outside a fixed plot rectangle.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct Chart2DHelperChart2007
    {
        /// <summary>
        /// Works in two phases per series: it assigns automatic theme colors, then converts them to
        /// black and white, so each SetBlackAndWhite call comes after the matching
        /// SetAutomaticForegroundColor call. Data points are handled inside the series loop because
        /// a point either takes its own color or inherits the series color and black-and-white mode
        /// computed just before it.
        /// </summary>
        private static void SetAutoPlotColorBlackAndWhite(ChartRender2007 c)
        {
            SeriesCollectionRender2007 coll = c.NSeriesInternal;
            int count = coll.Count;

            // The series palette is sized by MaxColorCount and indexed by each series' SeriesIndex
            // (and later by ParetoLineFormatId), so those indexes must stay below this count.
            int colorCount = coll.MaxColorCount;

            Color[] foreColors = c.Themes.ThemeColors.GetSeriesColor(c.StyleIndex, colorCount);

            // The theme's lt1 and dk1 scheme colors feed the style 9–16 and style 33 border
            // colors, and lt1 is also the Treemap/Sunburst outline color.
            Color lt1 = c.Themes.ThemeColors.GetSchemeColor("lt1");
            Color dk1 = c.Themes.ThemeColors.GetSchemeColor("dk1");

            for (int i = 0; i < count; i++)
            {
                SeriesRender2007 serie = coll.GetInternalSeries(i);
                int serieIndex = serie.SeriesIndex;


                ChartTypeChart serieType = serie.Type;
                // Treemap series get no per-series pass here; the Treemap/Sunburst block after
                // this loop colors their points.
                if (serieType == ChartTypeChart.Treemap)
                {
                    continue;
                }

                // The color comes from SeriesIndex, not loop position i, so a series keeps its
                // palette slot whatever order the collection returns.
                Color fore = foreColors[serieIndex];

                Color black = System.Drawing.Color.Black;
                Color white = black;

                serie.AreaInternal.SetAutomaticForegroundColor(fore);

                // Remembered so that points which do not vary their color can follow the series'
                // choice between the indexed and plain black-and-white conversion.
                bool blackWhiteMode = false;
                // Automatic or accent fills use the indexed conversion, keyed by the series'
                // position i. The line is reset to automatic black only when its Formatting is
                // non-zero, so a line whose Formatting is zero keeps that setting. An explicit
                // fill takes the plain conversion and always gets an automatic black line.
                if (serie.AreaInternal.IsAutomatic() || serie.AreaInternal.IsAccentColor)
                {
                    blackWhiteMode = true;
                    serie.AreaInternal.SetBlackAndWhite(i);

                    if (serie.LineInternal.Formatting != 0)
                    {
                        serie.LineInternal.Formatting = FormattingTypeChart.Automatic;
                        serie.LineInternal.SetAutomaticLineColor(black);
                    }
                }
                else
                {
                    serie.AreaInternal.SetBlackAndWhite();
                    serie.LineInternal.Formatting = FormattingTypeChart.Automatic;
                    serie.LineInternal.SetAutomaticLineColor(black);
                }

                // With markers drawn, the series line width follows the style band: 1–8 gives 3,
                // 9–24 gives 5, 25–32 gives 7 and 33–48 gives 5. For example, style 20 gives width
                // 5. Styles above 48 leave the width unchanged.
                if (serie.IsDrawMarkerInPlot)
                {
                    serie.LineInternal.SetAutomaticLineColor(black);
                    if (c.StyleIndex <= 8)
                    {
                        SetLineWidth(serie.LineInternal, 3);
                    }
                    else if (c.StyleIndex <= 24)
                    {
                        SetLineWidth(serie.LineInternal, 5);
                    }
                    else if (c.StyleIndex <= 32)
                    {
                        SetLineWidth(serie.LineInternal, 7);
                    }
                    else if (c.StyleIndex <= 48)
                    {
                        SetLineWidth(serie.LineInternal, 5);
                    }
                }
                else
                {
                    // Without markers, only some styles recolor the line, each at width 1. Styles
                    // 9–16 use lt1 passed through FormatSeriesColor and forced opaque. Style 33
                    // uses dk1 tinted by 0.925, and style 34 uses black shaded by 0.5. Every other
                    // style keeps the black set above.
                    if (c.StyleIndex >= 9 && c.StyleIndex <= 16)
                    {
                        serie.LineInternal.SetAutomaticLineColor(Color.FromArgb(255, FormatSeriesColor(lt1)));
                        SetLineWidth(serie.LineInternal, 1);
                    }
                    else if (c.StyleIndex == 33)
                    {
                        Color c0 = c.Themes.ThemeColors.ConvertTint(dk1, 0.925);
                        c0 = Color.FromArgb(255, c0);
                        serie.LineInternal.SetAutomaticLineColor(c0);
                        SetLineWidth(serie.LineInternal, 1);
                    }
                    else if (c.StyleIndex == 34)
                    {
                        Color ca = c.Themes.ThemeColors.ConvertShade(black, 0.5);
                        ca = Color.FromArgb(255, ca);
                        serie.LineInternal.SetAutomaticLineColor(ca);
                        SetLineWidth(serie.LineInternal, 1);
                    }

                    // Styles 35–40 map to accent1–accent6 by subtracting 34; for example, style 37
                    // gives k = 3 and "accent3". The accent is shaded by half and made opaque.
                    if (c.StyleIndex >= 35 && c.StyleIndex <= 40)
                    {
                        int k = c.StyleIndex - 34;
                        Color c0 = c.Themes.ThemeColors.GetSchemeColor("accent" + k);
                        c0 = c.Themes.ThemeColors.ConvertShade(c0, 0.5);
                        c0 = Color.FromArgb(255, c0);

                        serie.LineInternal.SetAutomaticLineColor(c0);
                        SetLineWidth(serie.LineInternal, 1);
                    }
                }

                // Marker sizes use the same style bands as the line widths: 7 for 1–8, 9 for 9–24,
                // 13 for 25–32 and 9 for 33–48.
                if (serie.IsDrawMarkerInPlot)
                {
                    serie.MarkerInternal.BorderInternal.SetAutomaticLineColor(white);
                    if (c.StyleIndex <= 8)
                    {
                        serie.MarkerInternal.SetAutoMarkerSize(7);
                    }
                    else if (c.StyleIndex <= 24)
                    {
                        serie.MarkerInternal.SetAutoMarkerSize(9);
                    }
                    else if (c.StyleIndex <= 32)
                    {
                        serie.MarkerInternal.SetAutoMarkerSize(13);
                    }
                    else if (c.StyleIndex <= 48)
                    {
                        serie.MarkerInternal.SetAutoMarkerSize(9);
                    }

                    // The marker shape comes from the legend helper with the series index, so a
                    // series' marker matches the legend entry it is drawn with.
                    serie.MarkerInternal.SetAutoMarkerStyle(LegendHelperChart2007.GetMarkerTypeOfSepecifiedSeriecs(serie, serieIndex));

                    // Circle, square and 8-point star markers get an empty automatic fill. Every
                    // other shape gets a filled marker that goes through the same
                    // automatic-or-accent test as the series area.
                    switch (serie.MarkerInternal.MarkerStyle)
                    {
                        case MarkerStyleChart.Circle:
                        case MarkerStyleChart.Square:
                        case MarkerStyleChart.StarStyle8Point:
                            serie.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
                            break;
                        default:
                            serie.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(white);
                            if (serie.MarkerInternal.AreaInternal.IsAutomatic() || serie.MarkerInternal.AreaInternal.IsAccentColor)
                            {
                                serie.MarkerInternal.AreaInternal.SetBlackAndWhite(i);
                            }
                            else
                            {
                                serie.MarkerInternal.AreaInternal.SetBlackAndWhite();
                                serie.MarkerInternal.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                                serie.MarkerInternal.BorderInternal.SetAutomaticLineColor(white);
                            }
                            break;
                    }
                }

                // auto points fill color
                ChartPointCollectionRender2007 pcoll = serie.PointsInternal;
                int count2 = pcoll.Count;

                // A second palette is sized by the point count and indexed by point position j,
                // for points that carry their own color.
                Color[] foreColors2 = c.Themes.ThemeColors.GetSeriesColor(c.StyleIndex, count2);

                bool isPointAreaAutomatic = false;
                // Pie and doughnut variants are the chart types whose points color individually
                // whenever the series varies colors.
                if (
                    serie.Type == ChartTypeChart.Pie ||
                    serie.Type == ChartTypeChart.Pie3D ||
                    serie.Type == ChartTypeChart.Pie3DExploded ||
                    serie.Type == ChartTypeChart.PieBar ||
                    serie.Type == ChartTypeChart.PieExploded ||
                    serie.Type == ChartTypeChart.PiePie ||
                    serie.Type == ChartTypeChart.Doughnut ||
                    serie.Type == ChartTypeChart.DoughnutExploded)
                {
                    isPointAreaAutomatic = true;
                }

                // Points can be null in the collection, for example with no point object at that
                // index, and such points are skipped.
                int count3 = pcoll.Count;
                for (int j = 0; j < count3; j++)
                {
                    ChartPointRender2007 point = pcoll.getInternalChartPoint(j);
                    if (point == null)
                    {
                        continue;
                    }

                    // A point gets its own palette color when the series varies colors and it is a
                    // pie or doughnut, or when it is another type with exactly one series in the
                    // chart. For example, a column chart with two series and IsColorVaried set
                    // fails both tests, so its points follow the series color in the else branch.
                    if (isPointAreaAutomatic && serie.IsColorVaried ||
                        !isPointAreaAutomatic && serie.IsColorVaried && count == 1)
                    {
                        Color fore2 = foreColors2[j];
                        Color black2 = System.Drawing.Color.Black;
                        Color white2 = black2;

                        // The point fill uses palette entry j, so adjacent slices or bars step
                        // through the theme colors.
                        point.AreaInternal.SetAutomaticForegroundColor(fore2);

                        if (point.AreaInternal.IsAutomatic() || point.AreaInternal.IsAccentColor)
                        {
                            // The conversion is keyed by the point position j here, where
                            // series-level fills use the series position.
                            point.AreaInternal.SetBlackAndWhite(j);
                            point.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                            point.BorderInternal.SetAutomaticLineColor(black2);
                        }
                        else
                        {
                            point.AreaInternal.SetBlackAndWhite();
                            point.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                            point.BorderInternal.SetAutomaticLineColor(black);
                        }

                        // Point borders use the same style-band widths as the series line: 3, 5, 7
                        // or 5.
                        if (serie.IsDrawMarkerInPlot)
                        {
                            point.BorderInternal.SetAutomaticLineColor(black2);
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
                            if (c.StyleIndex >= 9 && c.StyleIndex <= 16)
                            {
                                point.BorderInternal.SetAutomaticLineColor(Color.FromArgb(255, FormatSeriesColor(lt1)));
                                SetLineWidth(point.BorderInternal, 1);
                            }
                            else if (c.StyleIndex == 33)
                            {
                                Color c0 = c.Themes.ThemeColors.ConvertTint(dk1, 0.925);
                                c0 = Color.FromArgb(255, c0);

                                point.BorderInternal.SetAutomaticLineColor(c0);
                                SetLineWidth(point.BorderInternal, 1);
                            }
                            else if (c.StyleIndex == 34)
                            {
                                // For style 34, the point border in this branch is set to black at
                                // width 1.
                                point.BorderInternal.SetAutomaticLineColor(black2);
                                SetLineWidth(point.BorderInternal, 1);
                            }

                            if (c.StyleIndex >= 35 && c.StyleIndex <= 40)
                            {
                                int k = c.StyleIndex - 34;
                                Color c0 = c.Themes.ThemeColors.GetSchemeColor("accent" + k);
                                c0 = c.Themes.ThemeColors.ConvertShade(c0, 0.5);
                                c0 = Color.FromArgb(255, c0);

                                point.BorderInternal.SetAutomaticLineColor(c0);

                                SetLineWidth(point.BorderInternal, 1);
                            }
                        }

                        // Point markers get the same band sizes as series markers.
                        if (serie.IsDrawMarkerInPlot)
                        {
                            point.MarkerInternal.BorderInternal.SetAutomaticLineColor(white2);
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

                            // The marker shape is taken by point position j, so each point can get
                            // a different marker shape from the legend helper.
                            point.MarkerInternal.SetAutoMarkerStyle(LegendHelperChart2007.GetMarkerTypeOfSepecifiedSeriecs(serie, j));

                            switch (point.MarkerInternal.MarkerStyle)
                            {
                                case MarkerStyleChart.Circle:
                                case MarkerStyleChart.Square:
                                case MarkerStyleChart.StarStyle8Point:
                                    point.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
                                    break;
                                default:
                                    point.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(white2);
                                    if (point.MarkerInternal.AreaInternal.IsAutomatic() || point.MarkerInternal.AreaInternal.IsAccentColor)
                                    {
                                        point.MarkerInternal.AreaInternal.SetBlackAndWhite(i);
                                    }
                                    else
                                    {
                                        point.MarkerInternal.AreaInternal.SetBlackAndWhite();
                                        point.MarkerInternal.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                                        point.MarkerInternal.BorderInternal.SetAutomaticLineColor(black2);
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Points that don't vary their color inherit the series' palette color and
                        // the series' black-and-white mode recorded in blackWhiteMode. The
                        // conversion is keyed by the series position i, so every such point
                        // converts like its series.
                        point.AreaInternal.SetAutomaticForegroundColor(fore);
                        if (blackWhiteMode)
                        {
                            point.AreaInternal.SetBlackAndWhite(i);
                            // As with the series line, the border is reset to automatic black only
                            // when its Formatting is non-zero.
                            if (point.BorderInternal.Formatting != 0)
                            {
                                point.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                                point.BorderInternal.SetAutomaticLineColor(black);
                            }
                        }
                        else
                        {
                            point.AreaInternal.SetBlackAndWhite();
                            point.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                            point.BorderInternal.SetAutomaticLineColor(black);
                        }

                        // This branch repeats the series-level width, border color and marker
                        // rules so that inherited points render like their series.
                        if (serie.IsDrawMarkerInPlot)
                        {
                            point.BorderInternal.SetAutomaticLineColor(black);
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
                            if (c.StyleIndex >= 9 && c.StyleIndex <= 16)
                            {
                                point.BorderInternal.SetAutomaticLineColor(Color.FromArgb(255, FormatSeriesColor(lt1)));
                                SetLineWidth(point.BorderInternal, 1);
                            }
                            else if (c.StyleIndex == 33)
                            {
                                Color c0 = c.Themes.ThemeColors.ConvertTint(dk1, 0.925);
                                c0 = Color.FromArgb(255, c0);

                                point.BorderInternal.SetAutomaticLineColor(c0);
                                SetLineWidth(point.BorderInternal, 1);
                            }
                            else if (c.StyleIndex == 34)
                            {
                                Color ca = c.Themes.ThemeColors.ConvertShade(black, 0.5);
                                ca = Color.FromArgb(255, ca);
                                point.BorderInternal.SetAutomaticLineColor(ca);
                                SetLineWidth(point.BorderInternal, 1);
                            }

                            if (c.StyleIndex >= 35 && c.StyleIndex <= 40)
                            {
                                int k = c.StyleIndex - 34;
                                Color c0 = c.Themes.ThemeColors.GetSchemeColor("accent" + k);
                                c0 = c.Themes.ThemeColors.ConvertShade(c0, 0.5);
                                c0 = Color.FromArgb(255, c0);

                                point.BorderInternal.SetAutomaticLineColor(c0);

                                SetLineWidth(point.BorderInternal, 1);
                            }
                        }

                        if (serie.IsDrawMarkerInPlot)
                        {
                            point.MarkerInternal.BorderInternal.SetAutomaticLineColor(white);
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

                            // The marker shape comes from SeriesIndex, so all non-varied points of
                            // a series share one marker shape.
                            point.MarkerInternal.SetAutoMarkerStyle(LegendHelperChart2007.GetMarkerTypeOfSepecifiedSeriecs(serie, serieIndex));

                            switch (point.MarkerInternal.MarkerStyle)
                            {
                                case MarkerStyleChart.Circle:
                                case MarkerStyleChart.Square:
                                case MarkerStyleChart.StarStyle8Point:
                                    point.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
                                    break;
                                default:
                                    point.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(white);
                                    if (point.MarkerInternal.AreaInternal.IsAutomatic() || point.MarkerInternal.AreaInternal.IsAccentColor)
                                    {
                                        point.MarkerInternal.AreaInternal.SetBlackAndWhite(i);
                                    }
                                    else
                                    {
                                        point.MarkerInternal.AreaInternal.SetBlackAndWhite();
                                        point.MarkerInternal.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                                        point.MarkerInternal.BorderInternal.SetAutomaticLineColor(white);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }



            // Waterfall points are colored by value class from the format-override colors: entry 0
            // for non-negative values, entry 1 for negative ones and entry 2 for subtotals, so the
            // array must hold at least three colors. The series area and line are converted as
            // they stand.
            if (c.Type == ChartTypeChart.Waterfall)
            {
                Color[] colors = GetSeriesFmtOvrsColors(c);

                for (int i = 0; i < count; i++)
                {
                    SeriesRender2007 serie = coll.GetInternalSeries(i);

                    serie.AreaInternal.SetBlackAndWhite();
                    serie.LineInternal.SetBlackAndWhite();

                    ChartPointCollectionRender2007 pcoll = serie.PointsInternal;
                    int count2 = pcoll.Count;
                    for (int j = 0; j < count2; j++)
                    {
                        ChartPointRender2007 point = pcoll.getInternalChartPoint(j);
                        if (point == null)
                        {
                            continue;
                        }

                        // A negative value, for example -5, takes colors[1]. A value of 0 counts
                        // as non-negative and takes colors[0]. The border follows the fill color
                        // only when the area is automatic.
                        if (point.YValue < 0)
                        {
                            if (point.AreaInternal.IsAutomatic())
                            {
                                point.BorderInternal.SetAutomaticLineColor(colors[1]);
                            }
                            point.AreaInternal.SetAutomaticForegroundColor(colors[1]);
                        }
                        else
                        {
                            if (point.AreaInternal.IsAutomatic())
                            {
                                point.BorderInternal.SetAutomaticLineColor(colors[0]);
                            }

                            point.AreaInternal.SetAutomaticForegroundColor(colors[0]);
                        }

                        // Checked after the sign test, so a subtotal's color replaces its positive
                        // or negative color.
                        if (point.IsSubtotal)
                        {
                            if (point.AreaInternal.IsAutomatic())
                            {
                                point.BorderInternal.SetAutomaticLineColor(colors[2]);
                            }

                            point.AreaInternal.SetAutomaticForegroundColor(colors[2]);
                        }


                        // The conversion runs after the final color is chosen, so it sees the
                        // subtotal color when one applies.
                        point.AreaInternal.SetBlackAndWhite();
                        point.BorderInternal.SetBlackAndWhite();
                    }
                }
            }

            // Treemap and Sunburst points each take a palette color by position j with an lt1
            // outline. The series line is also lt1 before conversion.
            if (c.Type == ChartTypeChart.Treemap || c.Type == ChartTypeChart.Sunburst)
            {
                for (int i = 0; i < count; i++)
                {
                    SeriesRender2007 serie = coll.GetInternalSeries(i);

                    serie.LineInternal.SetAutomaticLineColor(lt1);
                    serie.LineInternal.SetBlackAndWhite();

                    ChartPointCollectionRender2007 pcoll = serie.PointsInternal;
                    int count2 = pcoll.Count;

                    Color[] foreColors3 = c.Themes.ThemeColors.GetSeriesColor(c.StyleIndex, count2);

                    for (int j = 0; j < count2; j++)
                    {
                        ChartPointRender2007 point = pcoll.getInternalChartPoint(j);
                        if (point == null)
                        {
                            continue;
                        }

                        Color fore = foreColors3[j];
                        point.AreaInternal.SetAutomaticForegroundColor(fore);

                        point.BorderInternal.SetAutomaticLineColor(lt1);

                        point.AreaInternal.SetBlackAndWhite();
                        point.BorderInternal.SetBlackAndWhite();
                    }
                }

            }

            // The Pareto line color comes from the series palette at ParetoLineFormatId, so that
            // id must fall within MaxColorCount.
            if (c.Type == ChartTypeChart.ParetoLine)
            {
                for (int i = 0; i < count; i++)
                {
                    SeriesRender2007 serie = coll.GetInternalSeries(i);

                    if (serie.HasParetoLine)
                    {
                        Color fore = foreColors[serie.ParetoLineFormatId];
                        serie.ParetoLineInternal.SetAutomaticLineColor(fore);
                        serie.ParetoLineInternal.SetBlackAndWhite();
                    }

                    serie.AreaInternal.SetBlackAndWhite();
                    serie.LineInternal.SetBlackAndWhite();
                }
            }
        }

        /// <summary>
        /// Returns the color darkened by a few steps when all three channels are non-zero and their
        /// sum exceeds 30; otherwise it returns the color unchanged. The channel wrappers are
        /// objects, since the foreach below assigns to their members. The list therefore holds
        /// r_color, g_color and b_color themselves, and changes made through minColor, middleColor
        /// and maxColor reach the returned color.
        /// </summary>
        private static Color FormatSeriesColor(Color color)
        {

            ColorRgbChart2007 r_color = new ColorRgbChart2007("r", color.R);
            ColorRgbChart2007 g_color = new ColorRgbChart2007("g", color.G);
            ColorRgbChart2007 b_color = new ColorRgbChart2007("b", color.B);

            if (r_color.Val != 0 && g_color.Val != 0 && b_color.Val != 0)
            {
                ArrayList arrayList1 = new ArrayList();

                arrayList1.Add(r_color);
                arrayList1.Add(g_color);
                arrayList1.Add(b_color);

                // Sorting uses ColorRgbChart2007's own comparison. The code then takes the entries
                // at positions 0, 1 and 2 as the min, middle and max channels.
                arrayList1.Sort();

                ColorRgbChart2007 minColor = (ColorRgbChart2007)arrayList1[0];
                ColorRgbChart2007 middleColor = (ColorRgbChart2007)arrayList1[1];
                ColorRgbChart2007 maxColor = (ColorRgbChart2007)arrayList1[2];

                int value = minColor.Val;
                foreach (ColorRgbChart2007 color2 in arrayList1)
                {
                    // ToMax is each channel's difference from the min channel's value, so the min
                    // entry always gets 0. A maxColor.ToMax of 0 means all three channels are
                    // equal, as in a gray.
                    color2.ToMax = value - color2.Val;
                }




                int threeNumberSum = 42;
                int actualSum = minColor.Val + middleColor.Val + maxColor.Val;
                int maxSum = minColor.ToMax + middleColor.ToMax + maxColor.ToMax;
                // The total darkening, sumD, is the channel sum divided by 42 and converted by
                // ToGeneralInt. For gray 200,200,200, the sum is 600 and the quotient is about
                // 14.3.
                int sumD = UtilDrawing.ToGeneralInt(actualSum / (float)threeNumberSum);
                if (actualSum > 30)
                {
                    // Equal channels are darkened evenly by sumD/3 rounded up. With a sumD of 14,
                    // len is 5, so 200,200,200 becomes 195,195,195 and stays gray.
                    if (maxColor.ToMax == 0)
                    {
                        int len = UtilDrawing.ToCeilingInt(sumD / 3.0f);
                        minColor.Val -= len;
                        middleColor.Val -= len;
                        maxColor.Val -= len;
                    }
                    else
                    {
                        // Unequal channels: min always drops by 1. If middle equals min, middle
                        // also drops by 1 and max takes whatever remains of sumD, or 1 if nothing
                        // remains.
                        minColor.Val -= 1;
                        sumD--;
                        if (middleColor.ToMax == 0)
                        {
                            middleColor.Val -= 1;
                            sumD--;
                            if (sumD > 0)
                            {
                                maxColor.Val -= sumD;
                            }
                            else
                            {
                                maxColor.Val -= 1;
                            }
                        }
                        else
                        {
                            // Otherwise middle drops by its share of the ToMax total times the
                            // remaining sumD, rounded up. Max takes the rest, or 1 if the share
                            // used it all.
                            int len = UtilDrawing.ToCeilingInt(middleColor.ToMax / (float)maxSum * sumD);
                            middleColor.Val -= len;
                            sumD -= len;
                            if (sumD > 0)
                            {
                                maxColor.Val -= sumD;
                            }
                            else
                            {
                                maxColor.Val -= 1;
                            }
                        }
                    }
                }
            }
            return Color.FromArgb(r_color.Val, g_color.Val, b_color.Val);
        }

        ///<summary>
        ///Set up the axis tick length by the fontsize of the tick labels.
        ///Method for help.
        ///</summary>
        internal static void SetTickLengthByFont(ChartRender2007 c)
        {
            // Sets tick lengths on the category, value, secondary category, secondary value and
            // series axes in turn. Each axis is computed only from its own tick-label font.
            SetTickLengthByFont(c.CategoryAxisInternal);
            SetTickLengthByFont(c.ValueAxisInternal);

            SetTickLengthByFont(c.Category2AxisInternal);
            SetTickLengthByFont(c.Value2AxisInternal);

            SetTickLengthByFont(c.SeriesAxisInternal);
        }

        /// <summary>
        /// The major length grows by one for every three points of font size. Fonts under 6 points
        /// use a half-size rule instead. The minor length is about 70% of the major, always shorter
        /// than it and at least 1.
        /// </summary>
        private static void SetTickLengthByFont(AxisRender2007 axis)
        {
            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            // The size is truncated to an integer first. A 10-point font gives (10-1)/3+1 = 4 and
            // an 8-point font gives 7/3+1 = 3.
            axis.MajorTickLength = (((int)tickLabels.Font.Size) - 1) / 3 + 1;

            if (tickLabels.Font.Size < 6)
            {
                // Small fonts use size/2+1. For example, a 5-point font gives 3, where the general
                // rule would give only 2.
                axis.MajorTickLength = (((int)tickLabels.Font.Size)) / 2 + 1;
            }

            // Adding 0.5 before the cast rounds to the nearest integer. A major of 4 gives
            // (int)3.3 = 3.
            axis.MinorTickLength = (int)(axis.MajorTickLength * 0.7f + 0.5f);

            // Keeps the minor tick visibly shorter than the major one. A major of 1 gives a minor
            // of (int)1.2 = 1, which drops to 0 here and the next check raises back to 1.
            if (axis.MinorTickLength == axis.MajorTickLength)
            {
                axis.MinorTickLength = axis.MajorTickLength - 1;
            }

            if (axis.MinorTickLength < 1)
            {
                axis.MinorTickLength = 1;
            }
        }

        ///<summary>
        ///IsDisplayAxisSameAsBar that includes all chart types that can have "DisplayUnitScaling".
        ///For whether the axis is display on "same as bar"
        ///</summary>
        internal static bool IsDisplayAxisSameAsBar(ChartTypeChart chartType)
        {

            // Returns true for the bar family (plain, 3D, cone, cylinder and pyramid bars) and
            // Funnel. For these types, the category axis titles go to the side of the plot. Every
            // other type, including columns, returns false.
            switch (chartType)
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
                case ChartTypeChart.Funnel:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// For an X axis the flag is used as given; for a Y or Y2 axis it is inverted. A true
        /// result means the title sits beside the plot and, if its rotation is automatic, turns 90
        /// degrees. For example, a column chart's value axis passes false, which inverts to true
        /// and gives 90. Its category axis keeps false and its rotation is untouched.
        /// </summary>
        private static void SetAxisTitleRotation(AxisRender2007 axis, bool isDisplayAxisSameAsBar)
        {
            ChartRender2007 chart = axis.Chart;
            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
            {
                isDisplayAxisSameAsBar = !isDisplayAxisSameAsBar;
            }

            // An explicitly set rotation is left alone; only auto-rotated titles are changed.
            if (isDisplayAxisSameAsBar && axis.TitleInternal.IsAutoRotation)
            {
                axis.TitleInternal.Rotation = 90;
            }
        }

        /// <summary>
        /// Applies the same orientation rule to the display-unit label, rotating it 90 degrees only
        /// when its rotation is automatic.
        /// </summary>
        private static void SetAxisDisplayUnitRotation(AxisRender2007 axis, bool isDisplayAxisSameAsBar)
        {
            ChartRender2007 chart = axis.Chart;
            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
            {
                isDisplayAxisSameAsBar = !isDisplayAxisSameAsBar;
            }

            if (isDisplayAxisSameAsBar && axis.DisplayUnitInternal.IsAutoRotation)
            {
                axis.DisplayUnitInternal.Rotation = 90;
            }
        }

        /// <summary>
        /// An overlay title is drawn over the plot area instead of taking space from it.
        /// </summary>
        private static bool GetAxisOverLayFlag(AxisRender2007 _axis)
        {
            if (_axis.Title.OverLay)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Positions the title frame inside rect and, unless the title overlays, takes the title's
        /// size plus 8 pixels (a 4-pixel gap on each side) out of rect. Because rect is passed by
        /// ref, each call consumes space from what earlier calls left. For example, with rect X=0
        /// and Width=400 and a near, side-placed title 30 wide, the title goes at X=4 and rect
        /// becomes X=38, Width=362.
        /// </summary>
        private static void AdjustRectByAxisTitle(AxisRender2007 axis, ref Rectangle rect, bool isDisplayAxisSameAsBar, Size titleSizeIn)
        {
            Size titleSize = new Size(titleSizeIn.Width, titleSizeIn.Height);
            bool titleOverlay = GetAxisOverLayFlag(axis);
            ChartRender2007 chart = axis.Chart;

            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
            {
                isDisplayAxisSameAsBar = !isDisplayAxisSameAsBar;
            }

            // After the Y/Y2 inversion, true means the title sits left (near) or right (far) of
            // the plot, so only X and Width change.
            if (isDisplayAxisSameAsBar)
            {
                if (axis.IsTitleNear)
                {
                    axis.TitleInternal.ChartFrameInternal.DefaultRect.X = rect.X + 4;
                    if (!titleOverlay)
                    {
                        rect.X += titleSize.Width + 8;
                        rect.Width -= titleSize.Width + 8;
                    }
                }
                else
                {
                    // A far side title is placed flush against the right edge minus the gap. Only
                    // Width shrinks, because the plot keeps its left edge.
                    axis.TitleInternal.ChartFrameInternal.DefaultRect.X = rect.Right - titleSize.Width - 4;
                    if (!titleOverlay)
                    {
                        rect.Width -= titleSize.Width + 8;
                    }
                }
            }
            else
            {
                // Otherwise the title sits below (near) or above (far) the plot, so only Y and
                // Height change.
                if (axis.IsTitleNear)
                {
                    axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = rect.Bottom - titleSize.Height - 4;
                    if (!titleOverlay)
                    {
                        rect.Height -= titleSize.Height + 8;
                    }
                }
                else
                {
                    axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = rect.Y + 4;
                    if (!titleOverlay)
                    {
                        rect.Y += titleSize.Height + 8;
                        rect.Height -= titleSize.Height + 8;
                    }
                }
            }

            // The frame's size is set here in every case, including overlay titles. Later
            // positioning code reads it from this frame.
            axis.TitleInternal.ChartFrameInternal.DefaultRect.Size = titleSize;


        }

        /// <summary>
        /// Used when the plot area is fixed rather than laid out automatically. The title is placed
        /// just outside the plot edge on its side, and the plot rectangle is not changed. The title
        /// size comes from the frame's current DefaultRect, so it must be set before this runs.
        /// </summary>
        private static void SetAxisTitlePositionForPlotAreaNotIsAuto(AxisRender2007 axis, Rectangle rect, bool isDisplayAxisSameAsBar)
        {
            Size titleSize = new Size(axis.TitleInternal.ChartFrameInternal.DefaultRect.Size.Width,
                              axis.TitleInternal.ChartFrameInternal.DefaultRect.Size.Height);
            ChartRender2007 chart = axis.Chart;

            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
            {
                isDisplayAxisSameAsBar = !isDisplayAxisSameAsBar;
            }

            if (isDisplayAxisSameAsBar)
            {
                if (axis.IsTitleNear)
                {
                    // A near side title ends at the plot's left edge and is clamped at X=0 when
                    // the plot is too close to the chart edge.
                    axis.TitleInternal.ChartFrameInternal.DefaultRect.X = rect.X - titleSize.Width;
                    if (axis.TitleInternal.ChartFrameInternal.DefaultRect.X < 0)
                    {
                        axis.TitleInternal.ChartFrameInternal.DefaultRect.X = 0;
                    }
                }
                else
                {
                    // A far side title starts at the plot's right edge and is pulled back so it
                    // ends at the chart width. For example, with a chart 500 wide and a title 60
                    // wide, X is at most 440.
                    axis.TitleInternal.ChartFrameInternal.DefaultRect.X = rect.Right;
                    if (axis.TitleInternal.ChartFrameInternal.DefaultRect.X > chart.Width - titleSize.Width)
                    {
                        axis.TitleInternal.ChartFrameInternal.DefaultRect.X = chart.Width - titleSize.Width;
                    }
                }
            }
            else
            {
                if (axis.IsTitleNear)
                {
                    axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = rect.Bottom;
                    if (axis.TitleInternal.ChartFrameInternal.DefaultRect.Y > chart.Height - titleSize.Height)
                    {
                        axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = chart.Height - titleSize.Height;
                    }
                }
                else
                {
                    axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = rect.Y - titleSize.Height;
                    if (axis.TitleInternal.ChartFrameInternal.DefaultRect.Y < 0)
                    {
                        axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = 0;
                    }
                }
            }

            // A final bounds check catches the coordinate the branch above did not touch. A right
            // overflow is stored as XRatioToChart, the frame's X position as a fraction of chart
            // width, rather than moving X. For example, a 500-wide chart and a 50-wide title give
            // 0.9.
            if (axis.TitleInternal.ChartFrameInternal.DefaultRect.X < 0)
            {
                axis.TitleInternal.ChartFrameInternal.DefaultRect.X = 0;
            }
            else if (axis.TitleInternal.ChartFrameInternal.DefaultRect.Right > chart.Width)
            {
                axis.TitleInternal.ChartFrameInternal.XRatioToChart = (chart.Width - axis.TitleInternal.ChartFrameInternal.DefaultRect.Width) / (double)chart.Width;

            }

            // Vertical overflow, unlike horizontal overflow, moves Y directly so that the title's
            // bottom meets the chart's bottom edge.
            if (axis.TitleInternal.ChartFrameInternal.DefaultRect.Y < 0)
            {
                axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = 0;
            }
            else if (axis.TitleInternal.ChartFrameInternal.DefaultRect.Bottom > chart.Height)
            {
                axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = chart.Height - axis.TitleInternal.ChartFrameInternal.DefaultRect.Height;
            }
        }

        /// <summary>
        /// Centres the title along the plot edge it sits beside: vertically for side titles and
        /// horizontally for titles above or below the plot. The other coordinate is left as the
        /// layout steps above set it.
        /// </summary>
        private static void SetAxisTitlePosition(AxisRender2007 axis, bool isDisplayAxisSameAsBar, Rectangle plotRect)
        {
            ChartRender2007 chart = axis.Chart;

            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
            {
                isDisplayAxisSameAsBar = !isDisplayAxisSameAsBar;
            }

            if (isDisplayAxisSameAsBar)
            {
                // For example, a plot at Y=50 with height 300 and a title 100 tall gives 50 + 100
                // = 150. A title taller than the plot would get a negative offset and is pinned to
                // the plot's top instead.
                axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = plotRect.Y + (plotRect.Height - axis.TitleInternal.ChartFrameInternal.DefaultRect.Height) / 2;
                if (axis.TitleInternal.ChartFrameInternal.DefaultRect.Y < plotRect.Y)
                {
                    axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = plotRect.Y;
                }
            }
            else
            {
                // A title wider than the plot is pinned to the plot's left edge rather than
                // extending left past it.
                axis.TitleInternal.ChartFrameInternal.DefaultRect.X = plotRect.X + (plotRect.Width - axis.TitleInternal.ChartFrameInternal.DefaultRect.Width) / 2;
                if (axis.TitleInternal.ChartFrameInternal.DefaultRect.X < plotRect.X)
                {
                    axis.TitleInternal.ChartFrameInternal.DefaultRect.X = plotRect.X;
                }
            }
        }

        ///<summary>
        ///set each axis' title position type.
        ///</summary>
        private static void SetAxisTitlePosType(ChartRender2007 chart)
        {
            // The series axis is not included; only the four category and value axes get a title
            // position type.
            SetAxisTitlePosType(chart.CategoryAxisInternal);
            SetAxisTitlePosType(chart.Category2AxisInternal);
            SetAxisTitlePosType(chart.ValueAxisInternal);
            SetAxisTitlePosType(chart.Value2AxisInternal);
        }

        /// <summary>
        /// The title position type depends only on IsTitleNear, not on which side the axis sits.
        /// Left and Right axes map near to Left and far to Right, and Top and Bottom axes map near
        /// to Bottom and far to Top. Any other AxisPositionType leaves AxisTitlePosType unchanged.
        /// </summary>
        private static void SetAxisTitlePosType(AxisRender2007 axis)
        {
            if (axis.AxisPositionType == AxisPositionTypeChart.Left)
            {
                if (axis.IsTitleNear)
                {
                    axis.AxisTitlePosType = AxisTitlePosTypeChart.Left;
                }
                else
                {
                    axis.AxisTitlePosType = AxisTitlePosTypeChart.Right;
                }
            }

            if (axis.AxisPositionType == AxisPositionTypeChart.Right)
            {
                if (axis.IsTitleNear)
                {
                    axis.AxisTitlePosType = AxisTitlePosTypeChart.Left;
                }
                else
                {
                    axis.AxisTitlePosType = AxisTitlePosTypeChart.Right;
                }
            }

            if (axis.AxisPositionType == AxisPositionTypeChart.Bottom)
            {
                if (axis.IsTitleNear)
                {
                    axis.AxisTitlePosType = AxisTitlePosTypeChart.Bottom;
                }
                else
                {
                    axis.AxisTitlePosType = AxisTitlePosTypeChart.Top;
                }
            }

            if (axis.AxisPositionType == AxisPositionTypeChart.Top)
            {
                if (axis.IsTitleNear)
                {
                    axis.AxisTitlePosType = AxisTitlePosTypeChart.Bottom;
                }
                else
                {
                    axis.AxisTitlePosType = AxisTitlePosTypeChart.Top;
                }
            }
        }
    }
}
