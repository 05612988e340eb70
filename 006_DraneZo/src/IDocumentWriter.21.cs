/*
 * Writes a document to a stream, to a file path, or to a stream with tux options.
 */
using System.IO;

internal interface IDocumentWriter
{
    void WriteStream(
		Stream p0);

    void WriteFile(
		string p0);

    void WriteStreamWithOptions(
		Stream p0,
		tux p1);
}
