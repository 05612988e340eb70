/*
 * Writes output to a stream, to a file path, or to a stream with options.
 */
using System.IO;

internal interface IStreamWriter4
{
    void Write(Stream stream);
    void Write(string path);
    void WriteWithOptions(Stream stream, WriteOptions options);
}
