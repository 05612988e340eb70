/*
 * Declares loading from a file path or a Stream, and a getter that returns an IGraphicsSource.
 */
using System.IO;

internal interface IDocumentLoader
{
    IGraphicsSource GetLoadedDocument();

    void LoadFromPath(string path);

    void LoadFromStream(Stream stream);
}
