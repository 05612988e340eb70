/// <summary>
/// Exports a document with the given options to a path, either through Export or through
/// ExportAsync.
/// </summary>
internal interface IDocumentExporter {
	void Export(DraneZo.Document document, ExportOptions options, string path);
	void ExportAsync(DraneZo.Document document, ExportOptions options, string path);
}
