/*
 * Writes a vob document either to a Stream or to a file path.
 */
using System.IO;

internal interface IDocumentWriter3
{
	void Write(vob document, Stream stream);
	void Write(vob document, string path);
}
