/// <summary>
/// Exposes one Release call for giving up whatever the implementer holds.
/// </summary>
internal interface IDisposableHandler
{
    void Release();
}
