/*
 * Computes tick label positions for a chart, plus a few series and label rules, from chart state.
 * LayoutTickLabels fills the category label items from the primary axis sizes, then the value
 * label items from the title axis sizes. Each position and size is stored as a fraction of the
 * chart's width or height. The other methods answer separate yes/no checks, or write a gradient
 * fill's angle, type, direction and stops to a target in a fixed order.
 */
using System;
using System.Drawing;

using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal partial struct AxisTickCalculator
{
    static void LayoutTickLabels(ChartTitle clickedChart)
    {
        // If the primary axis has no label sizes or no entries, nothing is laid out, not even the
        // value axis labels.
        if (clickedChart.GetPrimaryAxis() == null || clickedChart.GetPrimaryAxis().bidi == null)
        {
            return;
        }
        if (clickedChart.GetPrimaryAxis().bshk == null || clickedChart.GetPrimaryAxis().bshk.Count <= 0)
        {
            return;
        }

        int i, j;

        AxisLayoutData rowAxis = clickedChart.GetTitle();
        AxisLayoutData colAxis;
        // The label count comes from the GetTitle axis data while the sizes come from the primary
        // axis, so hoStrSizes must hold at least catCount entries.
        int catCount = rowAxis.bshk.Count;
        Size[] hoStrSizes = clickedChart.GetPrimaryAxis().bidi;

        rowAxis.bsjy().adwl = new TickLabelItem[catCount];
        Rectangle plotArea = clickedChart.GetDefaultTextFormat().aoec;
        int start = plotArea.Left;
        int bottom = plotArea.Bottom;
        // Each category gets an equal slot and its label is centred in it. For example, plot Left
        // 100 and Width 400 with 4 categories give hstep 100. A 60-wide label at j = 1 then starts
        // at 100 + 100 + 20 = 220, stored as 220/500 for a 500-wide chart.
        double hstep = plotArea.Width / (double)catCount;

        // Adding 0.5 before the int cast rounds the offset to the nearest pixel, and labels sit
        // that far below the plot bottom.
        int height = (int)(clickedChart.GetPrimaryAxis().bidu().byia() + 0.5);
        for (j = 0; j < catCount; j++)
        {
            rowAxis.bsjy().adwl[j] = new TickLabelItem();
            rowAxis.bsjy().adwl[j].ccqm = (start + hstep * j + (double)(hstep - hoStrSizes[j].Width) / 2) / clickedChart.Width;

            rowAxis.bsjy().adwl[j].ccqn = (double)(bottom + height) / clickedChart.Height;
            rowAxis.bsjy().adwl[j].ccqo = (double)hoStrSizes[j].Width / clickedChart.Width;
            rowAxis.bsjy().adwl[j].ccqp = (double)hoStrSizes[j].Height / clickedChart.Height;
        }

        // The category labels are already stored when these checks return early.
        if (clickedChart.GetTitleAxis() == null || clickedChart.GetTitleAxis().bidi == null)
        {
            return;
        }
        if (clickedChart.GetTitleAxis().bshk == null || clickedChart.GetTitleAxis().bshk.Count <= 0)
        {
            return;
        }
        colAxis = clickedChart.GetCaption();

        int valCount = clickedChart.GetTitleAxis().bidi.Length;

        Size[] veStrSizes = clickedChart.GetTitleAxis().bidi;
        colAxis.bsjy().adwl = new TickLabelItem[valCount];
        start = plotArea.Left;
        int top = plotArea.Top;
        // Dividing by valCount - 1 puts the first and last value labels on the plot's top and
        // bottom edges; for example, height 300 with 4 labels gives a step of 100.
        double hei = plotArea.Height / (double)(valCount - 1);
        int wid = (int)(clickedChart.GetTitleAxis().bidu().byia() + 0.5);
        for (i = 0; i < valCount; i++)
        {
            colAxis.bsjy().adwl[i] = new TickLabelItem();
            colAxis.bsjy().adwl[i].ccqn = (top + hei * i - (double)(hei - veStrSizes[i].Height) / 2) / clickedChart.Height;
            // Labels are right-aligned to the left of the plot and moved further left by bsll and
            // the rounded wid. For example, Left 100, bsll 10, wid 5 and a 30-wide label give x =
            // 55.
            colAxis.bsjy().adwl[i].ccqm = (double)(start - rowAxis.bsll() - wid - veStrSizes[i].Width) / clickedChart.Width;
            colAxis.bsjy().adwl[i].ccqo = (double)veStrSizes[i].Width / clickedChart.Width;
            colAxis.bsjy().adwl[i].ccqp = (double)veStrSizes[i].Height / clickedChart.Height;
        }
    }

    /// <summary>
    /// The offset applies only under the type-and-count condition or the mixed-kinds condition.
    /// nxtSeries is read only when curSeries.aqfs() is true, and in that case the offset needs its
    /// collection to hold fewer entries than the canvas.
    /// </summary>
    static bool ShouldOffsetSeries(ChartSeriesNode curSeries, ChartSeriesNode nxtSeries, FormatConditionList cvals, ChartTitle clickedChart)
    {
        bool b = false;
        if ((curSeries.aqgw() == ChartType2.agky && cvals.Count > 1) || HasBothSeriesKinds(clickedChart))
        {
            if (!curSeries.aqfs())
            {
                b = true;
            }
            else if (nxtSeries.GetSeriesCollection().Count < clickedChart.GetCanvas().Count)
            {
                b = true;
            }
        }
        return b;
    }
    /// <summary>
    /// The result defaults to true. Only the InitializationBackoff type with exactly two points and
    /// a missing default text flag can turn it false, and any item with a nonzero bcio returns true
    /// at once.
    /// </summary>
    internal static bool CanShowLabels(ChartType2 type, ChartTitle clickedChart)
    {
        bool shouldWrap = true;
        if (type == ChartType2.InitializationBackoff && clickedChart.GetPoints().Count == 2)
        {
            if (!clickedChart.GetDefaultTextFormat().aoez() || !clickedChart.GetDefaultTextFormat().aofa())
            {
                int i;
                for (i = 0; i < clickedChart.GetPoints().Count; i++)
                {
                    int j;
                    for (j = 0; j < clickedChart.GetPoints()[i].aqfl().Count; j++)
                    {
                        if (clickedChart.GetPoints()[i].aqfl()[j].bcio() != 0)
                        {
                            return true;
                        }
                    }
                }
                if (clickedChart.GetPoints()[0].aqfl()[0].bcip() == CellValueCode.ago)
                {
                    shouldWrap = false;
                }
            }
        }
        return shouldWrap;
    }
    internal static void WriteGradientFill(ChartTitle clickedChart, GradientFill gfill, GradientTarget gradient)
    {
        gradient.yby(gfill.Angle);
        gradient.yby(ChartEnumMapper.GradientFillToCode(gfill.FillType));
        gradient.yby(ChartEnumMapper.GradientDirectionToCode(gfill.DirectionType));
        int n = gfill.GradientStops.Count;
        for (int i = 0; i < n; ++i)
        {
            GradientStop gs = gfill.GradientStops[i];
            System.Drawing.Color c = gs.cdsl != null ? gs.cdsl.GetColor(clickedChart.GetTargetChart().Worksheet.Workbook, clickedChart.GetTargetChart()) : System.Drawing.Color.Empty;
            // The stop's percentage becomes an alpha from 0 to 255 using integer maths, so 50
            // gives 127. Values outside 0 to 100 make FromArgb throw.
            c = System.Drawing.Color.FromArgb(gs.cdsm() * 255 / 100, c);
            // Indexing yca() by i assumes it held no entries before this loop, so that entry i is
            // the stop just added.
            gradient.yca().apzr(c, (float)gs.Position);
            if (gs.cdsl != null && gs.cdsl.IsThemeDefault())
                gradient.yca()[i].wbd(gs.cdsl);
        }
    }
}
