/*
 * Accumulates flags across successive RecordSeries calls, split by primary and secondary axis. It
 * records which kinds of series have been seen on each axis. Pie, sunburst and doughnut series
 * leave every flag untouched.
 */
using Aspose.Cells.Charts;

internal sealed class SeriesAxisTracker
{
	internal bool hasFirstSeries;

	internal bool hasSecondSeries;

	internal bool hasFirstLabelSeries;

	internal bool hasSecondLabelSeries;

	internal bool hasFirstMarkerSeries;

	internal bool hasSecondMarkerSeries;

	internal bool hasFirstTextSeries;

	internal bool hasSecondTextSeries;

	internal bool hasAnyChart;

	internal bool hasRadialSeries;

	internal void RecordSeries(SeriesGroup3 series)
	{
		ChartType chartType = series.GetChartType();
		if (ChartTypeHelper.IsPieOrSunburst(chartType) || ChartTypeHelper.IsDoughnut(chartType))
		{
			return;
		}
		hasAnyChart = true;
		bool isPrimary = !series.IsSecondaryAxis();
		string styleName = null;
		if (ChartTypeHelper.IsBarOrColumn(chartType) || ChartTypeHelper.IsShape3D(chartType))
		{
			// Only bar, column or 3D-shape series whose class name resolves to "MSLine" set the
			// label flags. The style name that comes back is checked below.
			EnumStringConverter.GetChartTypeNames(series.GetChartType(), out var chartTypeClsName, out styleName);
			if (chartTypeClsName == "MSLine")
			{
				if (isPrimary)
				{
					hasFirstLabelSeries = true;
				}
				else
				{
					hasSecondLabelSeries = true;
				}
			}
		}
		else if (ChartTypeHelper.IsLine(chartType))
		{
			styleName = EnumStringConverter.LineTypeName(series.GetChartType());
		}
		else if (ChartTypeHelper.IsBubble(chartType) || ChartTypeHelper.IsScatter(chartType))
		{
			// This is true only when no earlier series is on the same axis. hasFirstSeries and
			// hasSecondSeries are set after this check, so only the first bubble or scatter series
			// on an axis sets its marker flag.
			if (!(hasFirstSeries & isPrimary) && (!hasSecondSeries || isPrimary))
			{
				if (isPrimary)
				{
					hasFirstMarkerSeries = true;
				}
				else
				{
					hasSecondMarkerSeries = true;
				}
			}
		}
		else if (ChartPartLoader.UsesXYStyle(series))
		{
			styleName = "MSXYStyle";
		}
		// The text flags follow the style name. Either EnumStringConverter or UsesXYStyle can
		// yield "MSXYStyle".
		if (styleName == "MSXYStyle")
		{
			if (isPrimary)
			{
				hasFirstTextSeries = true;
			}
			else
			{
				hasSecondTextSeries = true;
			}
		}
		if (isPrimary)
		{
			hasFirstSeries = true;
		}
		else
		{
			hasSecondSeries = true;
		}
		if (ChartTypeHelper.HasDepthSeries(chartType))
		{
			hasRadialSeries = true;
		}
	}
}
