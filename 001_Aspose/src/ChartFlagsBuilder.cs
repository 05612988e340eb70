/*
 * Builds a fixed 12-byte tagged record describing how a chart series' data is sourced. Flag bytes
 * 0, 2 and 8 start at 1 and are raised to 3 when the category, value or bubble-size source is a
 * cell source that is not plain literals. Two-byte counts go at offsets 4 (categories), 6 (values)
 * and 10 (bubble sizes). The constructor sets the defaults, and each Apply method then overwrites
 * parts of Data from a series, a custom error bar or a linear trendline.
 */
using System;

internal sealed class ChartFlagsBuilder : TaggedBlock
{
    internal ChartFlagsBuilder()
    {
        SetTag((short)4099);
        SetSize(12);
        // Bytes 0, 2 and 8 default to 1, and the count slots stay zero until an Apply method
        // writes them.
        Data = new byte[12];
        Data[0] = 1;
        Data[2] = 1;
        Data[8] = 1;
    }

    internal void ApplyTrendline(Aspose.Cells.Charts.Trendline trendline)
    {
        if (trendline.Type == Aspose.Cells.Charts.TrendlineType.Linear)
        {
            // A linear trendline sets bytes 4 and 6 to 2, leaving bytes 5 and 7 as they were;
            // other trendline types leave Data untouched.
            Data[4] = 2;
            Data[6] = 2;
        }
    }

    internal void ApplyErrorBar(Aspose.Cells.Charts.ErrorBar errorBar)
    {
        if (errorBar.Type != Aspose.Cells.Charts.ErrorBarType.Custom)
        {
            return;
        }
        ChartSeriesSource source = null;
        // Only a Plus display reads the plus-values source; Minus and any other display type read
        // the minus-values source.
        source = ((errorBar.DisplayType != Aspose.Cells.Charts.ErrorBarDisplayType.Plus) ? errorBar.GetMinusValuesSource() : errorBar.GetPlusValuesSource());
        if (source == null)
        {
            return;
        }
        ushort count = (ushort)source.CountValues();
        if (source.GetSourceKind() == DataSourceKind.Cell && !source.IsPlainLiteral())
        {
            Data[2] = 3;
        }
        // The same count fills both two-byte slots at offsets 6 and 4, so an error bar with 7
        // values writes 7 to each.
        Array.Copy(BitConverter.GetBytes(count), 0, Data, 6, 2);
        Array.Copy(BitConverter.GetBytes(count), 0, Data, 4, 2);
    }

    internal void ApplySeries(Aspose.Cells.Charts.Series series, Aspose.Cells.Charts.ChartType chartType)
    {
        ushort count = 0;
        ushort valueCount = 0;
        if (series.GetValuesSource() != null)
        {
            valueCount = (ushort)series.GetValuesSource().CountValues();
            if (series.GetValuesSource().GetSourceKind() == DataSourceKind.Cell && !series.GetValuesSource().IsPlainLiteral())
            {
                Data[2] = 3;
            }
            // The value count goes in the offset-6 slot and also serves as the fallback for the
            // category and bubble-size counts below.
            Array.Copy(BitConverter.GetBytes(valueCount), 0, Data, 6, 2);
        }
        count = 0;
        if (series.GetCategorySource() != null)
        {
            count = (ushort)series.GetCategorySource().CountValues();
            DataSourceKind kind = series.GetCategorySource().GetSourceKind();
            bool isPlainLiteral = kind == DataSourceKind.Cell && series.GetCategorySource().IsPlainLiteral();
            // The category count is clipped to the value count only when the chart is neither
            // bubble nor scatter, the category source is not a cell source and the value source
            // has ranges; for example, 10 categories against 5 values becomes 5.
            if (count > valueCount && !ChartTypeHelper.IsBubbleOrScatter(chartType) && series.GetCategorySource().GetSourceKind() != DataSourceKind.Cell && series.GetValuesSource() != null && series.GetValuesSource().HasRanges())
            {
                count = valueCount;
            }
            // Flag byte 0 becomes 3 in three cases: a cell source that is not plain literal, a
            // fixed source with a special token and non-blank text, or a plain-literal cell source
            // holding at least one string.
            if (kind == DataSourceKind.Cell && !isPlainLiteral)
            {
                Data[0] = 3;
            }
            else if (kind == DataSourceKind.Fixed && series.GetCategorySource().HasSpecialToken() && series.GetCategorySource().HasNonBlankText())
            {
                Data[0] = 3;
            }
            else if (kind == DataSourceKind.Cell && isPlainLiteral && series.GetCategorySource().GetLiterals() != null)
            {
                System.Collections.ArrayList literals = series.GetCategorySource().GetLiterals();
                for (int i = 0; i < literals.Count; i++)
                {
                    if (literals[i] is string)
                    {
                        Data[0] = 3;
                        break;
                    }
                }
            }
        }
        // A missing or empty category source falls back to the value count, so no categories with
        // 8 values writes 8 at offset 4.
        if (count == 0)
        {
            count = valueCount;
        }
        Array.Copy(BitConverter.GetBytes(count), 0, Data, 4, 2);
        // Bubble charts also fill the offset-10 slot with the bubble-size count, falling back to
        // the value count when that count is zero or the source is absent; other charts leave the
        // slot at zero.
        if (ChartTypeHelper.IsBubble(chartType))
        {
            count = 0;
            if (series.GetBubbleSizesSource() != null)
            {
                count = (ushort)series.GetBubbleSizesSource().CountValues();
                if (series.GetBubbleSizesSource().GetSourceKind() == DataSourceKind.Cell && !series.GetBubbleSizesSource().IsPlainLiteral())
                {
                    Data[8] = 3;
                }
            }
            if (count == 0)
            {
                count = valueCount;
            }
            Array.Copy(BitConverter.GetBytes(count), 0, Data, 10, 2);
        }
    }
}
