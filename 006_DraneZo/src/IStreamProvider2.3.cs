/*
 * Encryption service that also opens a stream for a path and closes a given stream.
 */
using System.IO;

internal interface IStreamProvider2 : IEncryptionService
{
    Stream Open(string path);
    void Close(Stream stream);
}
