internal interface IHandleFactory
{
/// <summary>
/// Creates a cache entry handle. The interface has no release member.
/// </summary>
CacheEntryHandle CreateHandle();
} // END interface
