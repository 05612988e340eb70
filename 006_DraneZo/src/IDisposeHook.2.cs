/// <summary>
/// Single-method hook contract named OnDispose, taking no arguments and returning no result.
/// </summary>
internal interface IDisposeHook
{
    void OnDispose();
}
