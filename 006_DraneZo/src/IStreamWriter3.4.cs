/*
 * Saves to a Stream or a path string, or saves to a Stream with efn options.
 */
using System.IO;

internal interface IStreamWriter3
{
	void Save(Stream stream);

	void Save(string path);

	void SaveAs(Stream stream, efn options);
}
