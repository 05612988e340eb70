/*
 * Writes a Document with yvq options to a path through either Export or ExportAs.
 */
using DraneZo;
internal interface IDocumentExporter
{
	void Export(Document document, yvq options, string path);
	void ExportAs(Document document, yvq options, string path);
}
