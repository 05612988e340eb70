/*
 * Writes to a stream, or adds a named entry with a content type from a stream.
 */
using System.IO;

internal interface IStreamWriter
{
    void Write(Stream stream);

    void WriteEntry(string name, string contentType, Stream stream);
}
