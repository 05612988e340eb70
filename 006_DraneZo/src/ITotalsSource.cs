/// <summary>
/// Extends ITextMetrics2 with two int results, a total and a count.
/// </summary>
internal interface ITotalsSource : ITextMetrics2
{
	int ComputeTotal();

	int ComputeCount();
}
