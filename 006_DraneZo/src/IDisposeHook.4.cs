/// <summary>
/// A single parameterless callback, OnDispose, that returns nothing.
/// </summary>
internal interface IDisposeHook
{
    void OnDispose();
}
