/// <summary>
/// Builds a two-byte record with tag 4120. ApplyChartType sets the first byte to 3 for 100% stacked
/// line types and to 1 for stacked ones, and leaves it 0 otherwise.
/// </summary>
internal sealed class LineSeriesRecord : TaggedBlock
{
	internal LineSeriesRecord()
	{
		this.SetTag(4120);
		this.SetSize(2);
		this.Data = new byte[2];
	}
	internal void ApplyChartType(Aspose.Cells.Charts.ChartType chartType)
	{
		switch (chartType)
		{
		case Aspose.Cells.Charts.ChartType.Line100PercentStacked:
		case Aspose.Cells.Charts.ChartType.Line100PercentStackedWithDataMarkers:
			this.Data[0] = 3;
			break;
		case Aspose.Cells.Charts.ChartType.LineStacked:
		case Aspose.Cells.Charts.ChartType.LineStackedWithDataMarkers:
			this.Data[0] = 1;
			break;
		}
	}
}
