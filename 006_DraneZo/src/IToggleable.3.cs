/// <summary>
/// Disposable scene element with an enabled flag that can be read and set.
/// </summary>
internal interface IToggleable : IProxyMarker, IProxyLink, ISceneElement, System.IDisposable
{
    bool IsEnabled2();
    void SetEnabled(bool enabled);
}
