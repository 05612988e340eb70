/// <summary>
/// Asks registry for ItemAdjuster by type and casts the result; a mismatched type throws
/// InvalidCastException.
/// </summary>
internal sealed class ServiceResolver2
{
	public static ItemAdjuster ResolveService(IHandlerRegistry2 registry)
	{
		return (ItemAdjuster)registry.Resolve(typeof(ItemAdjuster));
	}
}
