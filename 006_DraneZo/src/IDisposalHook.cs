/// <summary>
/// Declares one callback, OnDispose, that runs as part of disposal.
/// </summary>
internal interface IDisposalHook
{
    void OnDispose();
}
