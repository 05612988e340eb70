/*
 * Opens named resources as readable streams and writes a stream, building on ISecurityProvider.
 */
using System.IO;

internal interface IResourceStore2 : ISecurityProvider
{
    Stream OpenRead(string name);

    void Write(Stream stream);
}
