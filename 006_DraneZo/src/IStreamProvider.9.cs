/*
 * Provides a Stream and writes an int value with an optional flush.
 */
using System.IO;

internal interface IStreamProvider
{
	Stream GetStream();

	void Write(int value, bool flush);
}
