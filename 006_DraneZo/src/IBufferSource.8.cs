/*
 * Buffer contract offering reset, rewind, a length query and opening a Stream.
 */
using System.IO;

internal interface IBufferSource
{
	void Reset();

	void Rewind();

	int GetLength();

	Stream OpenStream();
}
