/*
 * Runs a zlib-style codec over an inner stream in one direction only. The first Write or Read
 * fixes the state to writer or reader, and a later call in the other direction throws. Write
 * pushes the caller's bytes through zStream and writes each produced chunk to the inner stream.
 * Read refills the working buffer from the inner stream and lets zStream inflate or deflate
 * straight into the caller's array. For GZip a CRC accumulates the caller-side bytes, and Close
 * runs Finish and EndStream before closing the inner stream unless leaveOpen was set.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed partial class CompressionStream2 : Stream
{
	public CompressionStream2(Stream stream, Codec codec, ByteSource options, WrapperFormat format, bool leaveOpen)
	{
		this.flushMode = FlushMode.None;
		this.innerStream = stream;
		this.leaveOpen = leaveOpen;
		this.codec = codec;
		this.format = format;
		this.options = options;
		// Only GZip gets a CRC calculator; for other formats crc stays null and the UpdateBlock
		// calls in Write and Read are skipped.
		if (format == WrapperFormat.GZip)
		{
			this.crc = new Crc32Calculator();
		}
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (this.crc != null)
		{
			this.crc.UpdateBlock(buffer, offset, count);
		}
		// A fresh stream becomes a writer here, and a stream that is already reading throws, so
		// one instance never mixes directions.
		if (this.state == CompressionStream2.StreamState.Undefined)
		{
			this.state = CompressionStream2.StreamState.Writer;
		}
		else if (this.state != CompressionStream2.StreamState.Writer)
		{
			throw new ReportFormatException(StringTable2.GetString(1901457796));
		}
		// The state is fixed before this check, so even an empty write locks the stream into
		// writer mode.
		if (count == 0)
		{
			return;
		}
		this.GetZStream().InputBuffer = buffer;
		this.zStream.NextIn = offset;
		this.zStream.AvailIn = count;
		bool done = false;
		do
		{
			this.zStream.OutputBuffer = this.GetWorkingBuffer();
			this.zStream.NextOut = 0;
			this.zStream.AvailOut = this.outputBuffer.Length;
			int rc = (this.IsInflateMode() ? this.zStream.Inflate(this.flushMode) : this.zStream.Deflate(this.flushMode));
			if (rc != 0 && rc != 1)
			{
				throw new ReportFormatException((this.IsInflateMode() ? StringTable2.GetString(1901553115) : StringTable2.GetString(1901457830)) + StringTable2.GetString(1901457745) + this.zStream.Message);
			}
			// Bytes produced equal the buffer length minus AvailOut: with a 16384-byte buffer and
			// 16000 left, 384 bytes go to the inner stream.
			this.innerStream.Write(this.outputBuffer, 0, this.outputBuffer.Length - this.zStream.AvailOut);
			// Stop once all input is consumed and this pass left room in the buffer; a completely
			// filled buffer means the codec may still hold output, so the loop runs again.
			done = (this.zStream.AvailIn == 0 && this.zStream.AvailOut != 0);
			if (this.format == WrapperFormat.GZip && this.IsInflateMode())
			{
				// When decompressing gzip the loop stops at 8 bytes of input left instead of 0.
				done = (this.zStream.AvailIn == 8 && this.zStream.AvailOut != 0);
			}
		}
		while (!done);
	}

	public override void Close()
	{
		if (this.innerStream == null)
		{
			return;
		}
		// The finally block makes EndStream run and innerStream get cleared even if Finish throws,
		// so a second Close returns at the null check.
		try
		{
			this.Finish();
		}
		finally
		{
			this.EndStream();
			if (!this.leaveOpen)
			{
				this.innerStream.Close();
			}
			this.innerStream = null;
		}
	}

	public override void Flush()
	{
		this.innerStream.Flush();
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		this.innerStream.SetLength(value);
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		// On the first Read the inner stream must be readable and the codec starts with no staged
		// input; for GZip the header is read first, and a header length of 0 ends the read with 0.
		if (this.state == CompressionStream2.StreamState.Undefined)
		{
			if (!this.innerStream.CanRead)
			{
				throw new ReportFormatException(StringTable2.GetString(1901461409));
			}
			this.state = CompressionStream2.StreamState.Reader;
			this.GetZStream().AvailIn = 0;
			if (this.format == WrapperFormat.GZip)
			{
				this.headerLength = this.ReadHeader();
				if (this.headerLength == 0)
				{
					return 0;
				}
			}
		}
		if (this.state != CompressionStream2.StreamState.Reader)
		{
			throw new ReportFormatException(StringTable2.GetString(1901461315));
		}
		if (count == 0)
		{
			return 0;
		}
		// Once input is exhausted during deflation, every further read returns 0.
		if (this.endOfInput && !this.IsInflateMode())
		{
			return 0;
		}
		// These argument checks come after the count and end-of-input returns, so those paths
		// return 0 without validating buffer or offset.
		if (buffer == null)
		{
			throw new ArgumentNullException(StringTable2.GetString(1901461346));
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException(StringTable2.GetString(1901461359));
		}
		if (offset < buffer.GetLowerBound(0))
		{
			throw new ArgumentOutOfRangeException(StringTable2.GetString(1901461272));
		}
		if (offset + count > buffer.GetLength(0))
		{
			throw new ArgumentOutOfRangeException(StringTable2.GetString(1901461253));
		}
		int num = 0;
		this.zStream.OutputBuffer = buffer;
		this.zStream.NextOut = offset;
		this.zStream.AvailOut = count;
		this.zStream.InputBuffer = this.GetWorkingBuffer();
		do
		{
			// The inner stream is read again only after the codec has used all staged input; a
			// read of 0 bytes sets endOfInput.
			if (this.zStream.AvailIn == 0 && !this.endOfInput)
			{
				this.zStream.NextIn = 0;
				this.zStream.AvailIn = this.innerStream.Read(this.outputBuffer, 0, this.outputBuffer.Length);
				if (this.zStream.AvailIn == 0)
				{
					this.endOfInput = true;
				}
			}
			num = (this.IsInflateMode() ? this.zStream.Inflate(this.flushMode) : this.zStream.Deflate(this.flushMode));
			// A -5 result after end of input is reported as a read of 0 bytes rather than as an
			// error.
			if (this.endOfInput && num == -5)
			{
				return 0;
			}
			if (num != 0 && num != 1)
			{
				throw new ReportFormatException(string.Format(StringTable2.GetString(1901461262), this.IsInflateMode() ? StringTable2.GetString(1901553115) : StringTable2.GetString(1901457830), num, this.zStream.Message));
			}
			// Leave the loop when input has ended or the codec returned 1 while nothing has yet
			// been written into the caller's buffer.
			if ((this.endOfInput || num == 1) && this.zStream.AvailOut == count)
			{
				break;
			}
		}
		while (this.zStream.AvailOut > 0 && !this.endOfInput && num == 0);
		if (this.zStream.AvailOut > 0)
		{
			if (this.endOfInput && !this.IsInflateMode())
			{
				// At end of input, a final Finish pass flushes out data still held inside the
				// deflater.
				num = this.zStream.Deflate(FlushMode.Finish);
				if (num != 0 && num != 1)
				{
					throw new ReportFormatException(string.Format(StringTable2.GetString(1901461203), num, this.zStream.Message));
				}
			}
		}
		// The count returned is what the codec wrote: asking for 100 bytes and ending with
		// AvailOut 40 returns 60.
		num = count - this.zStream.AvailOut;
		if (this.crc != null)
		{
			this.crc.UpdateBlock(buffer, offset, num);
		}
		return num;
	}

	public override bool CanRead
	{
		get
		{
			return this.innerStream.CanRead;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return this.innerStream.CanSeek;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return this.innerStream.CanWrite;
		}
	}

	public override long Length
	{
		get
		{
			return this.innerStream.Length;
		}
	}

	public override long Position
	{
		get
		{
			throw new NotSupportedException();
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	protected internal CompressionStream2.StreamState state = CompressionStream2.StreamState.Undefined;

	protected internal ZlibStream zStream;

	protected internal FlushMode flushMode;

	protected internal WrapperFormat format;

	protected internal Codec codec;

	protected internal ByteSource options;

	protected internal bool leaveOpen;

	protected internal int bufferSize = 16384;

	protected internal byte[] outputBuffer;

	protected internal byte[] singleByte = new byte[1];

	protected internal Stream innerStream;

	protected internal CompressionSettings header;

	private Crc32Calculator crc;

	protected internal string comment;

	protected internal string fileName;

	protected internal DateTime lastModified;

	protected internal int headerLength;

	private bool endOfInput;
}
