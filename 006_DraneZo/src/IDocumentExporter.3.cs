/// <summary>
/// Exports a Document with options to a path, through two methods of identical signature.
/// </summary>
internal interface IDocumentExporter
{
    void Export2(DraneZo.Document document, ExportOptions options, string path);
    void Export(DraneZo.Document document, ExportOptions options, string path);
}
