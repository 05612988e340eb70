/// <summary>
/// Returns a cache entry as its state.
/// </summary>
internal interface IStateProvider
{
	ICacheEntry GetState();
}
