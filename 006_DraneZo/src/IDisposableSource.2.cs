/// <summary>
/// Disposable document node that also exposes a NativeHandle.
/// </summary>
internal interface IDisposableSource : IDocumentNode, System.IDisposable
{
    NativeHandle GetHandle();
}
