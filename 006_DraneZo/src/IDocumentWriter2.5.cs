/*
 * Exposes a jbp state and saves the document to a file path or to a stream.
 */
using System.IO;

internal interface IDocumentWriter2
{
	jbp GetState();

	void Save(string outputFilePath);

	void Save(Stream stream);
}
