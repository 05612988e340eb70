using System.IO;

/// <summary>
/// A write-only stream that compresses data into an underlying stream.
/// </summary>
internal sealed class CompressingStream2 : Stream
{
	/// <summary>
	/// Flush mode passed to the codec.
	/// </summary>
	protected int FlushMode;

	/// <summary>
	/// Gets readonly value for CanRead property.
	/// </summary>
	public override bool CanRead
	{
		get
		{
			return false;
		}
	}
	/// <summary>
	/// Gets readonly value for CanSeek property.
	/// </summary>
	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}
	/// <summary>
	/// Gets readonly value for CanWrite property.
	/// </summary>
	public override bool CanWrite
	{
		get
		{
			return true;
			}
	}
	/// <summary>
	/// Gets readonly value for Length property.
	/// </summary>
	public override long Length
	{
		get
		{
			return 0;
		}
	}
	private long position;
	/// <summary>
	/// Gets readonly value for Position property.
	/// </summary>
	public override long Position
	{
		get
		{
			// The setter stores a value, but this getter always returns 0.
			return 0;
		}
		set
		{
			this.position = value;
		}
	}
	protected ZlibCodec State = new ZlibCodec();
	/// <summary>
	/// Each codec call fills at most this many bytes before they are written to BaseStream.
	/// </summary>
	protected byte[] buffer = new byte[4192];
	private byte[] singleByte = new byte[1];
	/// <summary>
	/// Constructs the stream.
	/// </summary>
	/// <param name="newStream">Stream that receives the compressed data.</param>
	/// <param name="level">Codec parameter.</param>
	/// <param name="raw">Codec flag.</param>
	public CompressingStream2(Stream newStream, int level, bool raw)
	{
		this.BaseStream = newStream;
		this.State.DeflateRaw(level, raw);
	}
	protected System.IO.Stream BaseStream;
	/// <summary>
	/// Compresses the data and writes it to the underlying stream.
	/// </summary>
	/// <param name="buf">Source buffer.</param>
	/// <param name="offset">Data offset.</param>
	/// <param name="count">Size of data.</param>
	public override void Write(byte[] buf, int offset, int count)
	{
		// An empty write returns before the codec is touched, so nothing is flushed.
		if (count == 0)
			return;

		// The codec keeps a reference to the caller's array. Input is consumed by advancing eeld
		// toward zero.
		this.State.inputBuffer = buf;
		this.State.inputOffset = offset;
		this.State.eeld = count;
		do
		{
			this.State.outputBuffer = buffer;
			this.State.outputOffset = 0;
			this.State.availableOut = buffer.Length;
			// Any nonzero result throws IOException with the codec message appended.
			int err = State.FlushRaw(this.FlushMode);
			if (err != 0)
			{
				throw new IOException(StringTable5.Lookup(-844230544) + this.State.message);
			}

			BaseStream.Write(buffer, 0, buffer.Length - this.State.availableOut);
		} while (this.State.eeld > 0 || this.State.availableOut == 0);
	}
	/// <summary>
	/// The stream doesn't have a position.
	/// </summary>
	/// <param name="offset">Base position</param>
	/// <param name="direction">Origin</param>
	/// <returns></returns>
	public override long Seek(long offset, System.IO.SeekOrigin direction)
	{
		return 0;
	}
	/// <summary>
	/// The stream doesn't have a length.
	/// </summary>
	/// <param name="length">Useless length</param>
	public override void SetLength(long length)
	{
	}
	/// <summary>
	/// This method is not supported by this class.
	/// </summary>
	/// <param name="buf">Useless param</param>
	/// <param name="offset">Useless param</param>
	/// <param name="count">Useless param</param>
	/// <returns>It always returns 0.</returns>
	public override int Read(byte[] buf, int offset, int count)
	{
		return 0;
	}
	/// <summary>
	/// Writes any buffered output to the underlying stream.
	/// </summary>
	public override void Flush() {
		CompressingStream2 t = this;
		t.BaseStream.Flush();
	}

	/// <summary>
	/// Writes a byte to the current position in the stream.
	/// </summary>
	/// <param name="b">A byte to write.</param>
	public override void WriteByte(byte b) {
		// Reuses one shared one-byte array, so concurrent calls on the same instance would
		// overwrite each other.
		CompressingStream2 t = this;
		t.singleByte[0] = b;
		t.Write(t.singleByte, 0, 1);
	}
	/// <summary>
	/// Terminate the stream.
	/// </summary>
	public void FinishCompression()
	{
		do
		{
			this.State.outputBuffer = buffer;
			this.State.outputOffset = 0;
			this.State.availableOut = buffer.Length;
			int err = this.State.FlushRaw(4);
			if (err != 1 && err != 0)
			{
				throw new IOException(StringTable5.Lookup(-844230544) + this.State.message);
			}
			// Empty rounds are skipped, so BaseStream never gets zero-length writes from this
			// loop.
			if ((buffer.Length - this.State.availableOut) > 0)
				BaseStream.Write(buffer, 0, buffer.Length - this.State.availableOut);
		} while (this.State.eeld > 0 || this.State.availableOut == 0);
		this.Flush();
	}
	/// <summary>
	/// Releases the codec.
	/// </summary>
	public void ReleaseCompressor()
	{
		// A second call does nothing. After release, Write and FinishCompression fail with a
		// NullReferenceException on State.
		if (this.State == null) return;
		this.State.EndRaw();
		this.State.ReleaseBuffers();
		this.State = null;
	}
}
