/// <summary>
/// Builds a ChartSeriesSource for a chart. A non-null referenceFormula is handed to
/// ChartPartLoader.nmt to fill it, and defaultSeries is used when its literals end up null or
/// empty.
/// </summary>
internal sealed class ChartBuilder2
{
	internal string contextName;

	internal string referenceFormula;

	internal string valueFormula;

	internal System.Collections.ArrayList defaultSeries;

	public ChartBuilder2()
	{
	}

	internal ChartSeriesSource BuildChart(Aspose.Cells.Charts.Chart chart, WorkbookLoadContext context)
	{
		ChartSeriesSource source = new ChartSeriesSource(chart);
		if (referenceFormula != null)
		{
			ChartPartLoader.nmt(referenceFormula, source, context);
		}
		if (source.GetLiterals() == null || source.GetLiterals().Count == 0)
		{
			source.SetLiterals(defaultSeries);
		}
		return source;
	}
}
