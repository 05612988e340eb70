/*
 * Series that also exposes its values as doubles and a metadata page source.
 */
#pragma warning disable CS1591
internal interface IValueSeries : ISeries
{
	IPageSource3 GetMetadata();

	double[] GetValues();
}
#pragma warning restore CS1591
