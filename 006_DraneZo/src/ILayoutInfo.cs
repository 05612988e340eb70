/// <summary>
/// Extends ICounter2 with indexed IBoxMetrics lookups, plus string descriptions of an index range
/// or an item pair.
/// </summary>
internal interface ILayoutInfo : ICounter2
{
	IBoxMetrics GetItem(int p0);

	IBoxMetrics GetEntry(int p0);

	IDescribed GetDescription();

	string DescribeRange(int p0, int p1);

	string DescribeItems(IBoxMetrics p0, IBoxMetrics p1);
}
