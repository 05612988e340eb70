/// <summary>
/// Writes or saves a document to a named file using the given options.
/// </summary>
internal interface IDocumentSaver
{
    void WriteDocument(DraneZo.Document document, IDocumentOptions options, string fileName);

    void SaveDocument(DraneZo.Document document, IDocumentOptions options, string fileName);
}
