using System;
using System.IO;
using System.Threading.Tasks;
using System.Threading;

///<summary>
///Provides an abstract class that can be used to create a forward-only, write-only stream that is not seekable.
///</summary>
internal abstract class WriteOnlyStream : Stream
{
	///<summary>
	///Initializes a new instance of the WriteOnlyStream class.
	///</summary>
	protected WriteOnlyStream() : base() { }

	///<summary>
	///Gets a value that indicates whether the current stream supports reading.
	///</summary>
	public sealed override bool CanRead { get { return false; } }

	///<summary>
	///Indicates whether the current stream supports seeking.
	///</summary>
	public sealed override bool CanSeek { get { return false; } }

	///<summary>
	///Indicates whether the current stream supports writing.
	///</summary>
	public sealed override bool CanWrite { get { return true; } }
	/// <summary>
	/// Copying out requires reading, which this stream never supports, so this always throws.
	/// </summary>
	public override Task CopyToAsync(Stream dest, int bufferSize, CancellationToken cancellationToken)
	{
		throw new NotSupportedException();
	}
	/// <summary>
	/// Flush does nothing here. Subclasses that buffer data must override it.
	/// </summary>
	public override void Flush() { }

	///<summary>
	///The length of the stream is not supported; always throws a NotSupportedException.
	///</summary>
	public sealed override long Length { get { throw new NotSupportedException(); } }

	///<summary>
	///The position within the stream is not supported; always throws a NotSupportedException.
	///</summary>
	public sealed override long Position
	{
		// Both accessors throw, since a forward-only stream exposes no position.
		get { throw new NotSupportedException(); }
		set { throw new NotSupportedException(); }
	}

	///<summary>
	///This method as defined always throws a NotSupportedException exception when it is called.
	///</summary>
	///<param name="buffer">An array of bytes into which data from the current stream is to be read.</param>
	///<param name="offset">The zero-based offset at which data from the current stream is to be written in the buffer.</param>
	///<param name="count">The maximum number of bytes to be written into the buffer.</param>
	public sealed override int Read(byte[] buffer, int offset, int count) {
		// CanRead is sealed to false, so reading always throws.
		throw new NotSupportedException();
	}

	///<summary>
	///This method as defined always throws a NotSupportedException exception when it is called.
	///</summary>
	///<param name="offset">The offset to seek to within the current stream.</param>
	///<param name="origin">The current position within the current stream.</param>
	public sealed override long Seek(long offset, SeekOrigin origin) {
		throw new NotSupportedException();
	}

	///<summary>
	///This method as defined always throws a NotSupportedException exception when it is called.
	///</summary>
	///<param name="value">The length of the current stream.</param>
	public sealed override void SetLength(long value) {
		throw new NotSupportedException();
	}

	///<summary>
	///Writes a block of bytes to the current stream using data read from buffer.
	///</summary>
	///<param name="buffer">An array of bytes from which data is written to the current stream.</param>
	///<param name="offset">The zero-based offset in the buffer at which to begin reading bytes.</param>
	///<param name="count">The number of bytes to be written to the current stream.</param>
	public override void Write(byte[] buffer, int offset, int count)
	{
		// The arguments are validated before any byte is written, so a bad range writes nothing.
		// The per-byte loop funnels all output through WriteByte, which subclasses must override.
		// The default Stream.WriteByte calls back into Write, so failing to override would
		// recurse.
		StreamUtil.ValidateArguments(buffer, offset, count);
		for (int i = 0; i < count; i++)
			WriteByte(buffer[offset + i]);
	}

	///<summary>
	///Writes a block of bytes to the current stream using data read from buffer.
	///</summary>
	///<param name="buffer">An array of bytes from which data is written to the current stream.</param>
	public virtual void WriteAll(byte[] buffer)
	{
		// A null buffer throws on the Length read before validation runs.
		Write(buffer, 0, buffer.Length);
	}
}
