/// <summary>
/// Contract that reports whether a refresh is needed and performs one.
/// </summary>
internal interface IRefreshable2
{
	bool NeedsRefresh();

	void Refresh();
}
