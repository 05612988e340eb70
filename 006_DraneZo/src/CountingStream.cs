/*
 * Wraps a stream and counts the bytes passed through WriteByte and Write; Flush does work only
 * when the inner stream is another BufferedStreamBase, which it flushes before replacing the count
 * with that stream's Position.
 */
using System.IO;

internal class CountingStream : BufferedStreamBase
{
	private int written;

	public CountingStream(Stream stream)
		: base(stream)
	{
		written = 0;
	}

	public override void WriteByte(int value)
	{
		base.WriteByte(value);
		written++;
	}

	public virtual void WriteBytes(byte[] bytes)
	{
		Write(bytes, 0, bytes.Length);
	}

	public override void Write(byte[] buffer, int offset, int length)
	{
		base.Write(buffer, offset, length);
		written += length;
	}

	public override void Flush()
	{
		if (innerStream is BufferedStreamBase)
		{
			((BufferedStreamBase)innerStream).Flush();
			written = (int)((BufferedStreamBase)innerStream).Position;
		}
	}

	public virtual int GetPosition()
	{
		return written;
	}
}
