/*
 * Attempts to read the stream at an index using the given Stream and returns whether it succeeded.
 */
using System.IO;

internal interface IStreamReader
{
	bool TryReadStream(int index, Stream stream);
}
