/// <summary>
/// Measures a ContentHost as a double and maps one IStatistics value to another.
/// </summary>
internal interface IMeasurer
{
	double Measure(ContentHost host);

	IStatistics Transform(IStatistics statistics);
}
