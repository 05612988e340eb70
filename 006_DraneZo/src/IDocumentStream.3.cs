/// <summary>
/// Disposable opener that adds an Open overload taking only a path.
/// </summary>
internal interface IDocumentStream : IStreamOpener, System.IDisposable
{
    IDocumentReader Open(string path);
}
