/*
 * Saves a document to a stream or a named file, optionally with WriterOptions.
 */
using System.IO;

internal interface IDocumentWriter
{
    void Save(Stream stream);

    void Save(string fileName);

    void SaveWithOptions(Stream stream, WriterOptions options);
}
