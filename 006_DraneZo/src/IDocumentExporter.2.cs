/// <summary>
/// Moves a document to or from a file path, with an ozk options object passed to both export and
/// import.
/// </summary>
internal interface IDocumentExporter {
    void ExportTo(DraneZo.Document document, ozk options, string path);
    void ImportFrom(DraneZo.Document document, ozk options, string path);
}
