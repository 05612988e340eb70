/*
 * Loads a container by name and options, from either a stream or a file path.
 */
using System.IO;

internal interface IDocumentLoader
{
	Container Load(Stream stream, string name, LoadOptions options);

	Container Load(string path, string name, LoadOptions options);
}
