/// <summary>
/// Contract for objects that can be refreshed on demand.
/// </summary>
internal interface IRefreshable3
{
	void Refresh();
}
