/// <summary>
/// Exposes one boolean query, IsDisposed, with no setter in this contract.
/// </summary>
internal interface IDisposableFlag
{
	bool IsDisposed();
}
