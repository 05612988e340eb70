/*
 * Loads content from a stream or a file path, or from a stream with a context.
 */
using System.IO;

internal interface IStreamLoader
{
    void Load(Stream stream);
    void Load(string path);
    void LoadWithContext(Stream stream, bzh context);
}
