/*
 * Writes a stream, either alone or with a name and a content type.
 */
using System.IO;

internal interface IStreamWriter4
{
    void Write(Stream stream);
    void Write(string name, string contentType, Stream stream);
}
