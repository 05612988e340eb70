/// <summary>
/// Writes a document's header and its body as separate calls, to a path and under given export
/// options.
/// </summary>
internal interface IDocumentWriter4
{
  void WriteHeader(DraneZo.Document document, ExportOptions2 options, string path);
  void WriteBody(DraneZo.Document document, ExportOptions2 options, string path);
}
