/// <summary>
/// Caching modes, where ReadWrite's value 3 equals Read (1) combined with Write (2).
/// </summary>
internal enum CacheMode : int
{
    Off = 0,
    Read = 1,
    Write = 2,
    ReadWrite = 3,
}
