/// <summary>
/// Get and set pair for one NodePair held as the filter.
/// </summary>
internal interface IFilterHolder
{
	void SetFilter(NodePair filter);
	NodePair GetFilter();
}
