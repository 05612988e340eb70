/// <summary>
/// Disposable scene element with text and a settable empty flag.
/// </summary>
internal interface ITextSource2 : IProxyMarker, IProxyLink, ISceneElement, System.IDisposable
{
    string GetText();
    bool IsEmpty();
    void SetEmpty(bool empty);
}
