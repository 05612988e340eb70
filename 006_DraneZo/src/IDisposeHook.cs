/// <summary>
/// Single OnDispose callback with no arguments and no result.
/// </summary>
internal interface IDisposeHook
{
    void OnDispose();
}
