/*
 * Saves a whole document, or one entry named by two strings, to a stream the caller supplies.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;

internal interface IDocumentWriter2
{
	void Save(Stream value);
	void SaveEntry(string tag, string attpag, Stream destination);
}
