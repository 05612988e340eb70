/// <summary>
/// Exposes a RenderCacheSet through a single Context accessor.
/// </summary>
internal interface IContextHolder
{
	RenderCacheSet Context();
}
