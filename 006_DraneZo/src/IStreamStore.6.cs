/*
 * IResourceStore2 extension that opens named streams and saves a given stream.
 */
using System.IO;

internal interface IStreamStore : IResourceStore2
{
    Stream OpenStream(string name);
    void SaveStream(Stream stream);
}
