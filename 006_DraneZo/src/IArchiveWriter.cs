/*
 * Contract that takes named entries with content types and writes output to a stream.
 */
using System.IO;
internal interface IArchiveWriter
{
void Write(Stream output);
void WriteEntry(string name, string contentType, Stream content);
}
