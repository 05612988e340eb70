/*
 * Contract for saving to a stream, to a file path, or to a stream with ExportOptions.
 */
using System.IO;

internal interface ISaveable
{
	void Save(Stream stream);

	void Save(string path);

	void SaveWithOptions(Stream stream, ExportOptions options);
}
