/// <summary>
/// Moves a document to or from a file path in a given format.
/// </summary>
interface IDocumentTransfer {
  void Export(DraneZo.Document document, DocumentFormat2 format, string path);
  void Import(DraneZo.Document document, DocumentFormat2 format, string path);
}
