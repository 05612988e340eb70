/// <summary>
/// Supplies one xgd value through GetHandle.
/// </summary>
internal interface IHandleProvider
{
	xgd GetHandle();
}
