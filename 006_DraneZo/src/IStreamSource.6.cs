/*
 * Loads content from a file path or a Stream and exposes it as an IScope2.
 */
using System.IO;

internal interface IStreamSource
{
    IScope2 GetStream();
    void Load(string path);
    void Load(Stream stream);
}
