/*
 * Writes to a Stream, either as a whole or as a named entry with a content type.
 */
using System.IO;

internal interface IStreamWriter3
{
	void Write(Stream stream);

	void WriteEntry(string name, string contentType, Stream stream);
}
