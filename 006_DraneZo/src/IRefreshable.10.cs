/// <summary>
/// Exposes a parameterless Refresh operation that returns nothing.
/// </summary>
internal interface IRefreshable
{
	void Refresh();
}
