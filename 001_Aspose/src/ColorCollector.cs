/*
 * Gathers the distinct colours a workbook uses by walking the font table, then the style table,
 * then the differential formats, and last every chart on every worksheet. Each collector appends
 * into one shared ArrayList through AddUniqueColor, which drops a colour whose RGB matches one
 * already held. The result therefore keeps first-seen order and ignores alpha. Chart walking goes
 * down from the chart to its frames, axes, series, points and 3D floors. Each level ends in the
 * font, line or area helpers, which add a colour only when it is non-empty, non-automatic or
 * custom.
 */
#pragma warning disable CS1591

using System;
using Aspose.Cells;
using Aspose.Cells.Charts;
using ArrayList = System.Collections.ArrayList;
using System.Drawing;

internal sealed class ColorCollector
{
#pragma warning restore CS1591
    /// <summary>
    /// Returns a typed array copied from the list. When nothing is found, the array is empty.
    /// </summary>
    internal static Color[] CollectWorkbookColors(Workbook workbook)
    {
        ArrayList objs = new ArrayList();

        int chartIndex;
        FontTable allSheets = workbook.Worksheets.cjfg();
        int count = allSheets.Count;
        for (int j = 0; j < count; j++)
        {
            CollectFontColors(allSheets[j], objs);
        }

        Style style;
        StyleTable styles = workbook.Worksheets.cjfi();
        // This count comes from the style table, and null styles are skipped.
        count = styles.yao();
        for (int k = 0; k < count; k++)
        {
            style = styles.yan(k);
            if (style != null)
            {
                CollectStyleColors(style, objs);
            }
        }

        // Differential formats add only the colours their modify flags mark as set, plus both
        // colours when the format is a gradient.
        DxfCollection dxfs = workbook.Worksheets.Dxfs;
        count = dxfs.Count;
        for (int dxfIndex = 0; dxfIndex < count; dxfIndex++)
        {
            CollectModifiedColors(dxfs[dxfIndex], objs);
        }

        for (int i = 0; i < workbook.Worksheets.Count; i++)
        {
            ChartCollection charts = workbook.Worksheets[i].ciyl;
            for (chartIndex = 0; chartIndex < charts.Count; chartIndex++)
            {
                CollectChartColors(charts[chartIndex], objs);
            }
        }

        // The ArrayList holds boxed Color values, so each one is unboxed into the typed array.
        Color[] p = new Color[objs.Count];
        for (int l = 0; l < objs.Count; l++)
        {
            p[l] = (Color)objs[l];
        }

        return p;
    }

    /// <summary>
    /// The font colour is added in every case. Fill colours depend on the pattern: a gradient adds
    /// foreground and background, Solid adds only foreground, any other pattern except None adds
    /// both, and None adds no fill colour.
    /// </summary>
    internal static void CollectStyleColors(Style style, ArrayList spai)
    {
        CollectFontColors(style.Font, spai);
        if (style.IsGradient)
        {
            AddUniqueColor(spai, style.ForegroundColor);
            AddUniqueColor(spai, style.BackgroundColor);
            return;
        }

        BackgroundType pattern = style.Pattern;
        if (pattern != BackgroundType.None)
        {
            if (pattern == BackgroundType.Solid)
            {
                AddUniqueColor(spai, style.ForegroundColor);
                return;
            }
            AddUniqueColor(spai, style.ForegroundColor);
            AddUniqueColor(spai, style.BackgroundColor);
        }
    }

    /// <summary>
    /// Unlike CollectStyleColors, each colour is taken only when its modify flag is set, so
    /// unchanged values in a differential format are not collected. Gradient colours are added
    /// regardless of the flags, and any duplicates are filtered by AddUniqueColor.
    /// </summary>
    internal static void CollectModifiedColors(Style style, ArrayList spai)
    {
        if (style.IsModified(StyleModifyFlag.FontColor))
        {
            CollectFontColors(style.Font, spai);
        }
        if (style.IsModified(StyleModifyFlag.ForegroundColor))
        {
            AddUniqueColor(spai, style.ForegroundColor);
        }
        if (style.IsModified(StyleModifyFlag.BackgroundColor))
        {
            AddUniqueColor(spai, style.BackgroundColor);
        }
        if (style.IsGradient)
        {
            AddUniqueColor(spai, style.ForegroundColor);
            AddUniqueColor(spai, style.BackgroundColor);
        }
    }

    internal static void CollectFontColors(Aspose.Cells.Font font, ArrayList spai)
    {
        // An empty font colour is skipped, so a font with no colour set adds nothing.
        if (!font.Color.IsEmpty)
        {
            AddUniqueColor(spai, font.Color);
        }
    }

    internal static void CollectChartColors(Chart chart, ArrayList spai)
    {
        CollectFrameColors(chart.ChartArea, spai);
        CollectFrameColors(chart.PlotArea, spai);
        CollectFrameColors(chart.Legend, spai);
        chart.cbwt();
        if (chart.cbwq() != null)
        {
            CollectFrameColors(chart.cbwq(), spai);
        }

        if (chart.CategoryAxis.IsVisible)
        {
            CollectAxisColors(chart.CategoryAxis, spai);
        }
        if (chart.ValueAxis.IsVisible)
        {
            CollectAxisColors(chart.ValueAxis, spai);
        }
        // The && stops before SeriesAxis is read when cbwr() is null.
        if (chart.cbwr() != null && chart.SeriesAxis.IsVisible)
        {
            CollectAxisColors(chart.SeriesAxis, spai);
        }
        if (chart.SecondCategoryAxis.IsVisible)
        {
            CollectAxisColors(chart.SecondCategoryAxis, spai);
        }
        if (chart.SecondValueAxis.IsVisible)
        {
            CollectAxisColors(chart.SecondValueAxis, spai);
        }
        for (int i = 0; i < chart.NSeries.Count; i++)
        {
            CollectSeriesColors(chart.NSeries[i], spai);
        }
        // Floor colours are collected only for 3D chart types, and each floor getter is checked
        // for null first.
        if (ChartTypeHelper.Is3DChart(chart.Type))
        {
            if (chart.cbwv() != null)
            {
                CollectFloorColors(chart.cbwv(), spai);
            }
            if (chart.cbww() != null)
            {
                CollectFloorColors(chart.cbww(), spai);
            }
        }
    }

    /// <summary>
    /// Adds the floor's custom area colour and, when ccid is set, its line colour.
    /// </summary>
    internal static void CollectFloorColors(Floor c, ArrayList spai)
    {
        CollectAreaColors(c, spai);
        if (c.ccid != null)
        {
            CollectLineColors(c.ccid, spai);
        }
    }

    /// <summary>
    /// Adds the line colour from cbyk() and the font colour from cbym(), each only when non-null.
    /// </summary>
    internal static void CollectDataTableColors(ChartDataTable chartDataTable, ArrayList spai)
    {
        if (chartDataTable.cbyk() != null)
        {
            CollectLineColors(chartDataTable.cbyk(), spai);
        }
        if (chartDataTable.cbym() != null)
        {
            CollectFontColors(chartDataTable.cbym(), spai);
        }
    }

    /// <summary>
    /// Covers the series frame, area and line, and every entry of ccmo().ccdo. Those entries are
    /// cast to ChartPoint, so an item of any other type throws InvalidCastException.
    /// </summary>
    internal static void CollectSeriesColors(Series series, ArrayList spai)
    {
        if (series.cclu != null)
        {
            CollectFrameColors(series.cclu, spai);
        }
        if (series.ccmq() != null)
        {
            CollectAreaColors(series.ccmq(), spai);
        }
        if (series.ccmr() != null)
        {
            CollectLineColors(series.ccmr(), spai);
        }
        if (series.ccmo() != null)
        {
            ArrayList chartPointList = series.ccmo().ccdo;
            for (int i = 0; i < chartPointList.Count; i++)
            {
                CollectPointColors((ChartPoint)chartPointList[i], spai);
            }
        }
    }

    internal static void CollectPointColors(ChartPoint chartPoint, ArrayList spai)
    {
        if (chartPoint.ccdm() != null)
        {
            CollectFrameColors(chartPoint.ccdm(), spai);
        }
        if (chartPoint.ccdj() != null)
        {
            CollectLineColors(chartPoint.ccdj(), spai);
        }
        if (chartPoint.ccdi() != null)
        {
            CollectAreaColors(chartPoint.ccdi(), spai);
        }
    }

    /// <summary>
    /// Axis colours come only from the frame returned by cbrq(). CollectFrameColors returns at once
    /// if that frame is null.
    /// </summary>
    internal static void CollectAxisColors(Axis axis, ArrayList spai)
    {
        CollectFrameColors(axis.cbrq(), spai);
    }

    /// <summary>
    /// The null guard lets callers pass frames they have not checked.
    /// </summary>
    internal static void CollectFrameColors(ChartFrame cf, ArrayList spai)
    {
        if (cf == null)
        {
            return;
        }
        // The font colour is read from cf.Font, but only when ccaw() is non-null.
        if (cf.ccaw() != null)
        {
            CollectFontColors(cf.Font, spai);
        }
        if (cf.ccas() != null)
        {
            CollectLineColors(cf.ccas(), spai);
        }
        if (cf.ccar() != null)
        {
            CollectAreaColors(cf.ccar(), spai);
        }
    }

    internal static void CollectLineColors(Aspose.Cells.Drawing.Line line, ArrayList spai)
    {
        // Hidden lines and lines with an automatic colour add nothing.
        if (line.IsVisible && !line.IsAutomaticColor)
        {
            AddUniqueColor(spai, line.Color);
        }
    }

    internal static void CollectAreaColors(Aspose.Cells.Drawing.Area area, ArrayList spai)
    {
        // Only Custom formatting adds its foreground colour. Other formatting types add nothing.
        if (area.Formatting == FormattingType.Custom)
        {
            AddUniqueColor(spai, area.ForegroundColor);
        }
    }

    /// <summary>
    /// A linear scan that compares the low 24 bits of ToArgb, so alpha is ignored. For example,
    /// 0x80FF0000 and 0xFFFF0000 count as the same red, and whichever arrives first is kept with
    /// its own alpha. Cost grows with the square of the number of distinct colours.
    /// </summary>
    internal static void AddUniqueColor(ArrayList spai, Color color)
    {
        for (int i = 0; i < spai.Count; i++)
        {
            if ((((Color)spai[i]).ToArgb() & 0xffffff) == (color.ToArgb() & 0xffffff))
            {
                return;
            }
        }
        spai.Add(color);
    }
}
