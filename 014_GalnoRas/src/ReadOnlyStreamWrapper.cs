/*
 * Wraps a stream or a byte array (inside a new MemoryStream), forwards reads to the inner stream,
 * and reports itself as readable but not writable.
 */
using System.IO;


#nullable enable
internal sealed class ReadOnlyStreamWrapper : StreamWrapper
{
	public ReadOnlyStreamWrapper(byte[] input)
		: this((Stream)new MemoryStream(input))
	{
	}

	public ReadOnlyStreamWrapper(Stream stream)
		: base(stream)
	{
	}

	public override int Read(byte[] buffer, int index, int count)
	{
		return innerStream.Read(buffer, index, count);
	}

	public override bool CanRead => true;

	public override bool CanWrite => false;
}
