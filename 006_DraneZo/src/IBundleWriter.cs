/*
 * Writes the item named by a document key either to a stream or to a file path.
 */
using System.IO;

internal interface IBundleWriter
{
	void Write(IDocumentKey key, Stream stream);

	void Write(IDocumentKey key, string path);
}
