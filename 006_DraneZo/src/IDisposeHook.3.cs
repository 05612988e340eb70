/// <summary>
/// Declares one parameterless callback named OnDispose.
/// </summary>
internal interface IDisposeHook {
    void OnDispose();
}
