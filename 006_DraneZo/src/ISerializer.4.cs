/*
 * Loads content from a stream or a file path, with an optional pmm options argument.
 */
using System.IO;

internal interface ISerializer
{
	void Load(Stream stream);

	void Load(string path);

	void Load(Stream stream, pmm options);
}
