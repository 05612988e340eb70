/// <summary>
/// Holds a chart's two axes, text settings and flags; isEnabled starts true and every other field
/// starts at its default value.
/// </summary>
internal sealed class ChartAxisConfig
{
	internal Aspose.Cells.Charts.Axis categoryAxis;

	internal Aspose.Cells.Charts.Axis valueAxis;

	internal string seriesName;

	internal string title;

	internal string numberFormat;

	internal string caption;

	internal string footer;

	internal bool isVisible;

	internal bool isEnabled = true;

	public ChartAxisConfig()
	{
	}
}
