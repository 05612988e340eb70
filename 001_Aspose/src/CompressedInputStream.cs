/*
 * Wraps an output stream and writes record header 49 from either constructor before any other
 * data.
 */
using System.IO;

internal sealed class CompressedInputStream : RecordWriter5
{
	public CompressedInputStream(Stream output)
		: base(output)
	{
		WriteRecordHeader(49);
	}

	public CompressedInputStream(Stream output, int size, bool nowrap)
		: base(output, size, nowrap)
	{
		WriteRecordHeader(49);
	}
}
