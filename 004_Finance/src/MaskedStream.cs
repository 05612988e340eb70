/*
 * Wraps a stream and XORs each byte read or written with a mask built from a key and the byte's
 * position in the inner stream. All other members pass straight to the inner stream. Because XOR
 * undoes itself, bytes written at a position read back unchanged from that position with the same
 * seed.
 */
using System;
using System.IO;

internal sealed class MaskedStream : CustomStream
{
	private readonly int key;

	private readonly Stream innerStream;

	public MaskedStream(Stream stream, int seed)
	{
		this.innerStream = stream;
		this.key = (seed ^ -559030707);
	}

	public Stream InnerStream()
	{
		return this.innerStream;
	}

	public override bool CanRead()
	{
		return this.InnerStream().CanRead;
	}

	public override bool CanSeek()
	{
		return this.InnerStream().CanSeek;
	}

	public override bool CanWrite()
	{
		return this.InnerStream().CanWrite;
	}

	public override void Flush()
	{
		this.InnerStream().Flush();
	}

	public override long GetLength()
	{
		return this.InnerStream().Length;
	}

	public override long GetPosition()
	{
		return this.InnerStream().Position;
	}

	public override void SetPosition(long value)
	{
		this.InnerStream().Position = value;
	}

	private byte Transform(byte value, uint position)
	{
		// Only the low eight bits of key XOR position form the mask, e.g. a key low byte of 0x0F
		// at position 3 gives mask 0x0C.
		byte mask = (byte)((uint)this.key ^ position);
		return (byte)((uint)value ^ mask);
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		uint position = (uint)this.GetPosition();
		// Masks into a new array so the caller's buffer is left unchanged.
		byte[] masked = new byte[count];
		for (uint index = 0U; (ulong)index < (ulong)((long)count); index += 1U)
		{
			masked[(int)index] = this.Transform(buffer[(long)index + (long)offset], position + index);
		}
		this.InnerStream().Write(masked, 0, count);
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		// Position is taken before the read so that each byte is masked by its own offset.
		uint position = (uint)this.GetPosition();
		int read = this.InnerStream().Read(buffer, offset, count);
		int end = offset + read;
		for (int index = offset; index < end; index++)
		{
			buffer[index] = this.Transform(buffer[index], position++);
		}
		return read;
	}

	public override long Seek2(long offset, int origin)
	{
		SeekOrigin seekOrigin;
		switch (origin)
		{
		case 0:
			seekOrigin = SeekOrigin.Begin;
			break;
		case 1:
			seekOrigin = SeekOrigin.Current;
			break;
		case 2:
			seekOrigin = SeekOrigin.End;
			break;
		default:
			throw new ArgumentException();
		}
		return this.InnerStream().Seek(offset, seekOrigin);
	}

	public override void Truncate(long length)
	{
		this.InnerStream().SetLength(length);
	}
}
