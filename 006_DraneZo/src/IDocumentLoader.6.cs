/*
 * Loads a document from a stream or a path, or opens a stream with LoadOptions.
 */
using System.IO;

internal interface IDocumentLoader
{
    void Load(Stream stream);
    void Load(string path);
    void Open(Stream stream, LoadOptions options);
}
