/*
 * Writes a stream either plainly or with a name and content type.
 */
using System.IO;

internal interface IFileWriter
{
    void Write(Stream stream);

    void WriteNamed(string name, string contentType, Stream stream);
}
