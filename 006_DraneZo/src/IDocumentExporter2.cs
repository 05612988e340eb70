/// <summary>
/// Exports a document using the supplied options and describes itself as text.
/// </summary>
internal interface IDocumentExporter2
{
    string Describe();
    void Export(DraneZo.Document document, IDocumentOptions options);
}
