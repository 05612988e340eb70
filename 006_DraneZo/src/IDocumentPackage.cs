/*
 * Loads a package from a file path or from a Stream and exposes its graphics state.
 */
using System.IO;

internal interface IDocumentPackage
{
    IGraphicsState3 GetState();
    void Load(string path);
    void Load(Stream stream);
}
