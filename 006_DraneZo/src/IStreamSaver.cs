/*
 * Saves a source stream, or writes an error message and stack text to a stream.
 */
using System.IO;

internal interface IStreamSaver
{
	void Save(Stream source);

	void SaveError(string message, string stack, Stream stream);
}
