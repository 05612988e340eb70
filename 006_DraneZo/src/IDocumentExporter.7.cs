/*
 * Exports a Document with a Receiver to a path; ExportAsync returns void, so a caller has no task
 * to await for completion or errors.
 */
using DraneZo;

internal interface IDocumentExporter
{
    void Export(Document document, Receiver receiver, string path);

    void ExportAsync(Document document, Receiver receiver, string path);
}
