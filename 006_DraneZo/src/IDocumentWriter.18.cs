/*
 * Writes a document model either to a stream the caller supplies or to a file path.
 */
using System.IO;

internal interface IDocumentWriter
{
	void WriteToStream(DocumentModel document, Stream stream);

	void WriteToFile(DocumentModel document, string path);
}
