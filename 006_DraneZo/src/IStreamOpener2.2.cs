/*
 * Opens a Document2 from a Stream or from a file path, each with a password and options.
 */
using System.IO;

internal interface IStreamOpener2
{
	Document2 Open(Stream stream, string password, OpenOptions options);

	Document2 OpenPath(string path, string password, OpenOptions options);
}
