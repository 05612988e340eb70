/*
 * Writes a twa document either to an open stream or to a file path.
 */
using System.IO;

internal interface IDocumentExporter {
    void Export(twa document, Stream stream);
    void Export(twa document, string path);
}
