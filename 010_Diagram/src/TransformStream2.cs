using System;

using System.IO;

/// <summary>
/// This class provides a Stream interface to an underlying IO stream
/// and encrypts or decrypts data using a specified encryption algorithm.
/// </summary>
internal sealed class TransformStream2 : System.IO.Stream
{
	/// <summary>
	/// The Encryption algorithm.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private StreamCipher cipher;
	/// <summary>
	/// The IO stream
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Stream baseStream;
	/// <summary>
	/// The stream mode
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bpe mode;

	/// <summary>
	/// Init with stream, encryption algorithm & stream mode.
	/// </summary>
	/// <param name="stream">The underlying IO stream.</param>
	/// <param name="streamCipher">The Encryption algorithm.</param>
	/// <param name="streamMode">The stream mode.</param>
	public TransformStream2(Stream stream, StreamCipher streamCipher, bpe streamMode)
	{
		cipher = streamCipher;
		baseStream = stream;
		mode = streamMode;
	}

	/// <summary>
	/// Reads a number of bytes from the stream. 
	/// </summary>
	/// <param name="buffer">The buffer used for reading bytes.</param>
	/// <param name="offset">The offset at which to start reading.</param>
	/// <param name="count">The number of bytes to read.</param>
	/// <returns>The total number of bytes read into the buffer. This is either the 
	/// number of bytes requested,if that many bytes are available, or zero if the
	/// end of the stream is reached.</returns>
	public override int Read(byte[] buffer, int offset, int count)
	{
		// Reading is refused in Compress mode, so the cipher is only used in the direction of the
		// mode.
		if (mode == bpe.Compress)
		{
			throw new System.NotSupportedException(StringTable.GetString2(-231380543));
		}
		if (buffer == null)
		{
			throw new System.ArgumentNullException(StringTable.GetString2(-231380553));
		}
		// Only the bytes actually read are decrypted and copied; a short read returns fewer than
		// count bytes.
		byte[] encBuffer = new byte[count];
		int readCount = baseStream.Read(encBuffer, 0, count);
		byte[] tempBuffer = cipher.Decrypt(encBuffer, readCount);
		for (int i = 0; i < readCount; i++)
		{
			buffer[offset + i] = tempBuffer[i];
		}

		return readCount;
	}

	/// <summary>
	/// Writes a number of bytes into the crypto stream and advances the current
	/// position within this stream by the number of bytes written.
	/// </summary>
	/// <param name="buffer">The buffer from which to write data.</param>
	/// <param name="offset">The point in the buffer at which to begin writing.</param>
	/// <param name="count">The number of bytes to write.</param>
	public override void Write(byte[] buffer, int offset, int count)
	{
		if (mode == bpe.Decompress)
		{
			throw new System.NotSupportedException(StringTable.GetString2(-231380598));
		}
		if (buffer == null)
		{
			throw new System.ArgumentNullException(StringTable.GetString2(-231380871));
		}
		if (count == 0)
		{
			return;
		}
		byte[] tempBuffer = null;
		// A nonzero offset copies the slice out so the cipher always starts at index 0.
		if (offset != 0)
		{
			tempBuffer = new byte[count];
			for (int i = 0; i < count; i++)
			{
				tempBuffer[i] = buffer[offset + i];
			}
		}
		else
		{
			tempBuffer = buffer;
		}
		byte[] encBuffer = cipher.Encrypt(tempBuffer, count);
		// The whole encrypted result is written, which may differ in length from count.
		baseStream.Write(encBuffer, 0, encBuffer.Length);
	}

	/// <summary>
	/// Gets a value indicating whether the current stream supports reading. 
	/// </summary>
	public override bool CanRead
	{
		get
		{
			return mode == bpe.Decompress;
		}
	}

	/// <summary>
	/// Gets a value indicating whether the current stream supports seeking. 
	/// </summary>
	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Gets a value indicating whether the current stream supports writing. 
	/// </summary>
	public override bool CanWrite
	{
		get
		{
			return mode == bpe.Compress;
		}
	}

	/// <summary>
	/// Clears all buffers for this stream and causes any buffered data to be written 
	/// to the underlying device.
	/// </summary>
	public override void Flush()
	{
		//do nothing.
	}

	/// <summary>
	/// Gets the length in bytes of the stream.
	/// </summary>
	public override long Length
	{
		// The stream is forward-only: length, position and seeking are unsupported.
		get {throw new NotSupportedException();}
	}

	/// <summary>
	/// Gets or sets the current position of this stream.
	/// </summary>
	public override long Position
	{
		get {throw new NotSupportedException();}
		set {throw new NotSupportedException();}
	}

	/// <summary>
	/// Sets the current position of this stream to the given value. 
	/// </summary>
	/// <param name="offset">The point relative to origin from which to begin seeking.</param>
	/// <param name="origin">Specifies the beginning, the end, or the current position as a reference point for origin, using a value of type SeekOrigin.</param>
	/// <returns>The new position in the stream.</returns>
	public override long Seek(long offset, System.IO.SeekOrigin origin)
	{
		throw new System.NotSupportedException();
	}

	/// <summary>
	/// Sets the length of this stream to the given value.
	/// </summary>
	/// <param name="value">The new length of the stream.</param>
	public override void SetLength(long value)
	{
		throw new System.NotSupportedException();
	}
}
