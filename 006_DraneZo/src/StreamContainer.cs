/*
 * Abstract base holding a stream and a byte source for subclasses that write content and report a
 * length.
 */
using System.IO;

internal abstract class StreamContainer
{
	private ByteSource2 context;

	private Stream stream;

	public abstract void WriteContent();

	public abstract int GetLength();

	public StreamContainer(Stream a, ByteSource2 b)
	{
		this.stream = a;
		this.context = b;
	}

	public ByteSource2 GetContext()
	{
		return this.context;
	}

	public Stream GetStream()
	{
		return this.stream;
	}
}
