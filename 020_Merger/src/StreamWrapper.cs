using System;
using System.IO;

internal abstract class StreamWrapper : Stream
{
	protected Stream innerStream;

	protected StreamWrapper(Stream stream)
	{
		innerStream = stream;
	}

	/// <summary>Provides the current stream as an array of bytes.</summary>
	public byte[] ReadAllBytes()
	{
		return StreamUtil.ToByteArray(innerStream);
	}

	public override void Flush()
	{
		innerStream.Flush();
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		return innerStream.Seek(offset, origin);
	}

	public override void SetLength(long value)
	{
		innerStream.SetLength(value);
	}

	/// <summary>When overridden in a derived class, gets a value indicating whether the current stream supports seeking.</summary>
	public override bool CanSeek
	{
		get
		{
			return innerStream.CanSeek;
		}
	}

	public override long Length
	{
		get
		{
			return innerStream.Length;
		}
	}

	public override long Position
	{
		get
		{
			return innerStream.Position;
		}
		set
		{
			innerStream.Position = value;
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException();
	}

	protected override void Dispose(bool disposing)
	{
		if (!disposing)
		{
			return;
		}
		innerStream.Close();
		innerStream.Dispose();
	}
}
