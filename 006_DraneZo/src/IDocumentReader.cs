/// <summary>
/// Disposable node container whose GetReader returns a PDF trailer object.
/// </summary>
internal interface IDocumentReader : INodeContainer, System.IDisposable
{
    PdfTrailerObject GetReader();
}
