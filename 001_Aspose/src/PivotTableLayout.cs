/*
 * Lays out and draws pivot-table field name labels on a chart. The constructor resolves the target
 * chart, the render context, a 9-point font with the chart text font's name and the pivot source,
 * then measures an eight-character sample as the item size. Each Draw method reads position fields
 * that must be assigned beforehand: pagePos, columnFieldsBounds with columnFieldsLayout, or
 * rowPagePos. Labels are drawn as black text inside a light-gray box. For chart types that
 * isComputeColFields accepts, row fields are drawn in the column slot and DrawRowFields draws
 * nothing.
 */
using System;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Pivot;

internal sealed class PivotTableLayout
{
    internal Chart chart;
    internal RenderContext renderContext;
    internal PivotTable pivotTable;
    internal Font font;
    /// <summary>
    /// Holds the measured size of the "00000000" sample in the chosen font, set by the constructor.
    /// </summary>
    internal Size layoutSize = Size.Empty;
    internal Rectangle pagePos;
    internal int itemHeight;
    internal Rectangle columnFieldsBounds;
    internal int columnFieldsOffset;
    internal LegendPosition columnFieldsLayout;
    internal Rectangle rowPagePos;
    internal int rowFieldsOffset;

    internal PivotTableLayout(ChartElement sh)
    {
        chart = sh.GetTargetChart();
        renderContext = sh.Mode();
        font = new Font(sh.GetTextFormat().GetFont().Name, 9);

        // The four-slot array is only passed to GetPivotSource; nothing here reads it afterward.
        String[] fieldNames = new String[4];
        pivotTable = chart.GetPivotSource(fieldNames);
        layoutSize = calItemSize();
    }

    private Size calItemSize()
    {
        return TextLayout.MeasureString(renderContext, "00000000", font);
    }

    internal void DrawDataFields()
    {
        if (pivotTable == null) return;

        PivotFieldCollection pfs = pivotTable.DataFields;

        Size sz = Size.Empty;
        int x = pagePos.X;
        foreach (PivotField pf in pfs)
        {
            String name = pf.DisplayName;

            // Data fields without a display name are skipped and take up no horizontal space.
            if (String.IsNullOrEmpty(name)) continue;

            sz = TextLayout.MeasureString(renderContext, name, font);
            // Width is padded by 3.2 percent, so a 100-pixel name gets a 103-pixel box, and x
            // advances by that width so the boxes sit edge to edge.
            Rectangle rect = new Rectangle(x, pagePos.Y, (int)(sz.Width * 1.032f), sz.Height);
            TextLayout.DrawText(renderContext, rect, name, 0, font, Color.Black,
                 TextAlignment.Center, TextAlignment.Center, 0,
                 TextDirectionType.LeftToRight);
            renderContext.DrawRectangle(new LinePen(Color.LightGray), rect);

            x += rect.Width;
        }
    }

    internal void DrawColumnFields()
    {
        if (pivotTable == null) return;

        PivotFieldCollection pfs = pivotTable.ColumnFields;

        // Pie-like charts have no column axis, so their row fields are shown here instead.
        if (isComputeColFields(chart.Type))
        {
            pfs = pivotTable.RowFields;
        }

        Size sz = Size.Empty;
        int x = columnFieldsBounds.X;
        foreach (PivotField pf in pfs)
        {
            String name = pf.DisplayName;
            // Unlike data fields, column fields fall back to the internal Name when the display
            // name is empty.
            if (String.IsNullOrEmpty(name)) name = pf.Name;

            if (String.IsNullOrEmpty(name)) continue;

            sz = TextLayout.MeasureString(renderContext, name, font);
            // Every case returns after drawing, so at most one field is drawn: the first one with
            // a usable name.
            switch (columnFieldsLayout)
            {
                case LegendPosition.Corner:
                case LegendPosition.Left:
                case LegendPosition.Right:
                    {
                        // Corner and side layouts stretch the box across the full bounds width;
                        // other layouts fit the text plus two pixels.
                        Rectangle rect = new Rectangle(x, columnFieldsBounds.Y, columnFieldsBounds.Width, sz.Height);
                        TextLayout.DrawText(renderContext, rect, name, 0, font, Color.Black,
                            TextAlignment.Left, TextAlignment.Center, 0,
                            TextDirectionType.LeftToRight);
                        renderContext.DrawRectangle(new LinePen(Color.LightGray), rect);

                        return;
                    }
                default:
                    {
                        Rectangle rect = new Rectangle(x, columnFieldsBounds.Y, sz.Width + 2, sz.Height);
                        TextLayout.DrawText(renderContext, rect, name, 0, font, Color.Black,
                            TextAlignment.Left, TextAlignment.Center, 0,
                            TextDirectionType.LeftToRight);
                        renderContext.DrawRectangle(new LinePen(Color.LightGray), rect);

                        return;
                    }
            }
        }
    }

    internal void DrawRowFields()
    {
        // For these chart types DrawColumnFields has already drawn the row fields, so drawing them
        // here would repeat them.
        if (isComputeColFields(chart.Type))
        {
            return;
        }

        if (pivotTable == null) return;

        PivotFieldCollection pfs = pivotTable.RowFields;

        Size sz = Size.Empty;
        int x = rowPagePos.X;
        foreach (PivotField pf in pfs)
        {
            String name = GetFieldName(pf);

            if (String.IsNullOrEmpty(name)) continue;
            sz = TextLayout.MeasureString(renderContext, name, font);
            // Boxes are the text width plus two pixels, and x advances by that width so the labels
            // run left to right without gaps.
            Rectangle rect = new Rectangle(x, rowPagePos.Y, sz.Width + 2, sz.Height);
            TextLayout.DrawText(renderContext, rect, name, 0, font, Color.Black,
                TextAlignment.Left, TextAlignment.Center, 0,
                TextDirectionType.LeftToRight);
            renderContext.DrawRectangle(new LinePen(Color.LightGray), rect);

            x += rect.Width;
        }
    }

    internal static String GetFieldName(PivotField pf)
    {
        String name = pf.DisplayName;

        // The result falls back to Name when DisplayName is null or empty, and the fallback can
        // itself be empty, which callers skip.
        if (!String.IsNullOrEmpty(name)) return name;

        name = pf.Name;

        return name;
    }

    private static bool isComputeColFields(ChartType t)
    {
        if (ChartTypeHelper.IsPieOrSunburst(t) ||
             t == ChartType.Doughnut ||
             t == ChartType.DoughnutExploded)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Mirrors isComputeColFields for ChartType2 values: true when IsPeriodKind accepts the type or
    /// it is one of the two doughnut values.
    /// </summary>
    internal static bool IsRadialChartKind(ChartType2 t)
    {
        if (AxisTickCalculator.IsPeriodKind(t) || t == ChartType2.Doughnut || t == ChartType2.DoughnutExploded)
        {
            return true;
        }

        return false;
    }
}
