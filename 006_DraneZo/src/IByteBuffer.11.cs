/*
 * Byte stream addressable by int or long index, loadable from a whole stream or from an offset and
 * length.
 */
using System.IO;

internal interface IByteBuffer : IByteStream
{
	byte this[int index]
	{
		get;
		set;
	}

	byte this[long index]
	{
		get;
		set;
	}

	void Load(Stream stream);

	void Load(Stream stream, long offset, long length);

	int Read(Stream stream, long offset, long length);
}
