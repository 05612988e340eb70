/// <summary>
/// Builds a two-byte record with tag 4108 whose first byte is a label bit mask: 1 value, 2
/// percentage and 4 category name on pie or sunburst charts (4 only with 2), 16 category name or
/// area-chart series name, 32 bubble size on bubble charts.
/// </summary>
internal sealed class DataLabelsRecord : TaggedBlock
{
    internal DataLabelsRecord()
    {
        SetTag(4108);
        SetSize(2);
        Data = new byte[2];
    }

    internal void SetLabelFlags(Aspose.Cells.Charts.DataLabels labels)
    {
        if (labels.ShowValue)
        {
            Data[0] |= 1;
        }
        if (labels.ShowPercentage && ChartTypeHelper.IsPieOrSunburst(labels.GetChartType()))
        {
            Data[0] |= 2;
            if (labels.ShowCategoryName)
            {
                Data[0] |= 4;
            }
        }
        if (labels.ShowCategoryName)
        {
            Data[0] |= 16;
        }
        if (labels.ShowSeriesName && ChartTypeHelper.IsArea(labels.GetSeries().Type))
        {
            Data[0] |= 16;
        }
        if (labels.ShowBubbleSize && ChartTypeHelper.IsBubble(labels.GetChartType()))
        {
            Data[0] |= 32;
        }
    }
}
