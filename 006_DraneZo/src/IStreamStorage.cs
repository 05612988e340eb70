/*
 * Storage that opens named streams and takes them back to close them.
 */
using System.IO;

internal interface IStreamStorage : IStorage
{
    Stream OpenStream(string name);
    void CloseStream(Stream stream);
}
