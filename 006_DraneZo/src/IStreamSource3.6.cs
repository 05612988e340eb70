/*
 * Describes a stream source by capability flags, name and tag, and opens its Stream.
 */
using System.IO;

internal interface IStreamSource3
{
	bool IsReadable();

	bool IsWritable();

	bool IsSeekable();

	bool IsClosed();

	object GetTag();

	string GetName();

	Stream OpenStream();
}
