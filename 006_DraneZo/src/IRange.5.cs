/// <summary>
/// Metrics source narrowed to a span with integer start and end positions.
/// </summary>
interface IRange : IMetricsSource2
{
	int GetStart();

	int GetEnd();
}
