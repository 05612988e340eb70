/*
 * Per-chart record: a Chart plus several long offsets left at zero, and a BitFlagSet built with
 * 128.
 */
using Aspose.Cells.Charts;

internal sealed class ChartState
{
	internal Chart chart;

	internal long startOffset;

	internal long endOffset;

	internal long dataOffset;

	internal long anchor;

	internal long lengthOffset;

	internal BitFlagSet flags;

	internal ChartState(Chart chart)
	{
		this.chart = chart;
		flags = new BitFlagSet(128);
	}
}
