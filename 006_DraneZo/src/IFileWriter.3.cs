/*
 * Writes a stream, with an overload that also takes a name and a content type.
 */
using System.IO;
using System.Security.Cryptography;
internal interface IFileWriter
{
    void Write(Stream stream);
    void Write(string name, string contentType, Stream stream);
}
