/*
 * Adapts a Stream to IByteSink by forwarding reads and seeks to it. Dispose disposes the stream
 * and drops the reference, and after that only CanRead checks for the missing stream.
 */
using System;
using System.IO;

/// <summary>
///     Represents an adapter that allows to use a <see cref="Stream" /> in the library.
/// </summary>
internal sealed class StreamAdapter2 : IByteSink, IDisposable
{
	private Stream? _stream;

	public StreamAdapter2(Stream stream)
	{
		_stream = stream;
	}

	public void ReadBit(byte[] buffer)
	{
		// At end of stream ReadByte returns -1, which the byte cast turns into 255.
		buffer[0] = (byte)_stream.ReadByte();
	}

	public void ReadBits(byte[] buffer, int length)
	{
		var totalRead = 0;
		// Read may return fewer bytes than asked, so it loops. At end of stream it stops and
		// leaves the rest of the buffer untouched, without reporting a count.
		while (totalRead < length)
		{
			var bytesRead = _stream.Read(buffer, totalRead, length - totalRead);
			if (bytesRead == 0)
				break;
			totalRead += bytesRead;
		}
	}

	public void ReadRemainder(byte[] buffer, out int rc)
	{
		buffer[0] = (byte)_stream.ReadByte();
		// rc is set to 7 whatever byte was read.
		rc = 7;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool CanRead() => _stream != null && _stream.CanRead;

	[System.Runtime.CompilerServices.SpecialName]
	public bool CanSeek() => _stream.CanSeek;

	public void Rewind()
	{
		_stream.Seek(0, SeekOrigin.Begin);
	}

	public void SkipBits(int offset)
	{
		// The offset is in bytes, relative to the current position.
		_stream.Seek(offset, SeekOrigin.Current);
	}

	public void Dispose()
	{
		_stream.Dispose();
		_stream = null;
	}
}
