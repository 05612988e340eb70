/// <summary>
/// Per-series holder of values, a validity flag, and the minimum and maximum.
/// </summary>
internal sealed class SeriesData2
{
	internal FlagSet2 Series;

	internal double[] Values;

	internal bool IsValid;

	internal double Minimum;

	internal double Maximum;
}
