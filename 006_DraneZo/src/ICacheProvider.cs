/// <summary>
/// Single-method source that hands out an hws cache.
/// </summary>
internal interface ICacheProvider {
    hws GetCache();
}
