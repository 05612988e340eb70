/*
 * Positioned byte buffer indexed by int or long that writes all or part of itself to a stream and
 * reads from one.
 */
using System.IO;

internal interface IByteBuffer : IPositioned
{
	byte this[int index] { get; set; }

	byte this[long index] { get; set; }

	void Write(Stream stream);

	void Write(Stream stream, long offset, long count);

	int Read(Stream stream, long offset, long count);
}
