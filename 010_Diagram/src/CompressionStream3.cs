/*
 * Streams data through the CompressionStream2 codec held in ZStreamState, in one direction only.
 * The first Write or Read fixes Phase, and any later call in the other direction throws.
 * WantCompress picks EncodeBuffer or ReadBuffer. Buffer is the staging area: on writes it receives
 * codec output before it is copied to BaseStream, and on reads it holds raw bytes pulled from
 * BaseStream. For GZip, a CRC accumulates over the bytes the caller passes in or receives. Close
 * runs Finish, then End, and releases BaseStream.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed partial class CompressionStream3 : Stream
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal CompressionStream2 ZStreamState;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal ZlibFlush FlushMode = ZlibFlush.None;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal StreamMode Phase = StreamMode.Undefined;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal ZlibFlavor Format;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal ZlibMode Settings;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal ZlibLevel Checksum;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal bool LeaveOpen;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal byte[] Buffer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal int BufferSize = 16384;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal byte[] SingleByte = new byte[1];

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal Stream BaseStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal ZlibStrategy Trailer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Crc32Calculator crc;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal string FileName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal string FileComment;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal DateTime ModifiedTime;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected internal int HeaderLength;

	/// <summary>
	/// Set once BaseStream.Read returns 0. After that, Read never asks the base stream for more
	/// input.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool inputExhausted;

	public CompressionStream3(Stream stream, ZlibMode mode, ZlibLevel level, ZlibFlavor flavor, bool leaveOpen)
	{
		this.BaseStream = stream;
		this.LeaveOpen = leaveOpen;
		this.Settings = mode;
		this.Format = flavor;
		this.Checksum = level;
		if (flavor == ZlibFlavor.GZip)
		{
			this.crc = new Crc32Calculator();
		}
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		// The CRC is updated from the caller's bytes as given, before any coding.
		if (this.crc != null)
		{
			this.crc.Update(buffer, offset, count);
		}
		// The first call fixes the stream as a writer.
		if (this.Phase == StreamMode.Undefined)
		{
			this.Phase = StreamMode.Writer;
		}
		else if (this.Phase != StreamMode.Writer)
		{
			throw new DiagramException5(StringTable.GetString2(-231406893));
		}
		// A zero-length write still fixes the phase but does no coding.
		if (count == 0)
		{
			return;
		}
		// GetZStream is called first, so ZStreamState can be used directly afterwards.
		this.GetZStream().inputBuffer = buffer;
		this.ZStreamState.inputOffset = offset;
		this.ZStreamState.inputRemaining = count;
		bool flag = false;
		// Each pass resets the output window to the whole Buffer, runs the codec once, and copies
		// whatever it produced to BaseStream.
		do
		{
			this.ZStreamState.outputBuffer = this.GetWorkBuffer();
			this.ZStreamState.outputOffset = 0;
			this.ZStreamState.outputRemaining = this.Buffer.Length;
			int num = (!this.WantCompress()) ? this.ZStreamState.ReadBuffer(this.FlushMode) : this.ZStreamState.EncodeBuffer(this.FlushMode);
			// Only results 0 and 1 are accepted. Anything else throws with the codec's error
			// message.
			if (num != 0 && num != 1)
			{
				string str = ((!this.WantCompress()) ? StringTable.GetString2(-231470058) : StringTable.GetString2(-231462570)) + StringTable.GetString2(-231406963) + this.ZStreamState.errorMessage;
				throw new DiagramException5(str);
			}
			// Bytes produced equal Buffer.Length minus outputRemaining. For example, a 16384-byte
			// buffer with 16000 bytes left writes 384 bytes.
			this.BaseStream.Write(this.Buffer, 0, this.Buffer.Length - this.ZStreamState.outputRemaining);
			// A completely filled output window may mean more output is pending, so the loop ends
			// only when all input is consumed and some room remained.
			flag = (this.ZStreamState.inputRemaining == 0 && this.ZStreamState.outputRemaining != 0);
			if (this.Format == ZlibFlavor.GZip && !this.WantCompress())
			{
				// When decoding GZip, the loop stops with 8 input bytes left, matching the GZip
				// trailer of CRC-32 plus size.
				flag = (this.ZStreamState.inputRemaining == 8 && this.ZStreamState.outputRemaining != 0);
			}
		}
		while (!flag);
	}

	public override void Close()
	{
		// A null BaseStream means Close already ran, so repeated calls do nothing.
		if (this.BaseStream == null)
		{
			return;
		}
		try
		{
			this.Finish();
		}
		finally
		{
			// End and the base-stream release run even if Finish throws.
			this.End();
			if (!this.LeaveOpen)
			{
				this.BaseStream.Close();
			}
			this.BaseStream = null;
		}
	}

	public override void Flush()
	{
		this.BaseStream.Flush();
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		this.BaseStream.SetLength(value);
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		// The first Read fixes the stream as a reader and needs a readable base stream.
		if (this.Phase == StreamMode.Undefined)
		{
			if (!this.BaseStream.CanRead)
			{
				throw new DiagramException5(StringTable.GetString2(-231407427));
			}
			this.Phase = StreamMode.Reader;
			this.GetZStream().inputRemaining = 0;
			if (this.Format == ZlibFlavor.GZip)
			{
				// A header length of 0 is taken as no data, and the call returns 0.
				this.HeaderLength = this.ReadGzipHeader();
				if (this.HeaderLength == 0)
				{
					return 0;
				}
			}
		}
		if (this.Phase != StreamMode.Reader)
		{
			throw new DiagramException5(StringTable.GetString2(-231407457));
		}
		if (count == 0)
		{
			return 0;
		}
		// When compressing during a read, the stream reports end once the input is exhausted.
		if (this.inputExhausted && this.WantCompress())
		{
			return 0;
		}
		if (buffer == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(-231391368));
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString2(-231391373));
		}
		if (offset < buffer.GetLowerBound(0))
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString2(-231391418));
		}
		if (offset + count > buffer.GetLength(0))
		{
			throw new ArgumentOutOfRangeException(StringTable.GetString2(-231391399));
		}
		int num = 0;
		// The codec writes straight into the caller's buffer, while input is staged in Buffer.
		this.ZStreamState.outputBuffer = buffer;
		this.ZStreamState.outputOffset = offset;
		this.ZStreamState.outputRemaining = count;
		this.ZStreamState.inputBuffer = this.GetWorkBuffer();
		do
		{
			// Input is refilled only after the codec has consumed everything previously read.
			if (this.ZStreamState.inputRemaining == 0 && !this.inputExhausted)
			{
				this.ZStreamState.inputOffset = 0;
				this.ZStreamState.inputRemaining = this.BaseStream.Read(this.Buffer, 0, this.Buffer.Length);
				if (this.ZStreamState.inputRemaining == 0)
				{
					this.inputExhausted = true;
				}
			}
			num = ((!this.WantCompress()) ? this.ZStreamState.ReadBuffer(this.FlushMode) : this.ZStreamState.EncodeBuffer(this.FlushMode));
			// Once input is exhausted, a result of -5 is treated as end of data.
			if (this.inputExhausted && num == -5)
			{
				return 0;
			}
			if (num != 0 && num != 1)
			{
				string str = string.Format(StringTable.GetString2(-231391444), (!this.WantCompress()) ? StringTable.GetString2(-231470058) : StringTable.GetString2(-231462570), num, this.ZStreamState.errorMessage);
				throw new DiagramException5(str);
			}
			// Stops when input has run out, or the codec returned 1, and nothing was produced in
			// this call.
			if ((this.inputExhausted || num == 1) && this.ZStreamState.outputRemaining == count)
			{
				break;
			}
		}
		while (this.ZStreamState.outputRemaining > 0 && !this.inputExhausted && num == 0);
		// When compressing with input exhausted and room left, a Finish pass emits the remaining
		// compressed tail.
		if (this.ZStreamState.outputRemaining > 0)
		{
			if (this.inputExhausted && this.WantCompress())
			{
				num = this.ZStreamState.EncodeBuffer(ZlibFlush.Finish);
				if (num != 0 && num != 1)
				{
					string str2 = string.Format(StringTable.GetString2(-231391473), num, this.ZStreamState.errorMessage);
					throw new DiagramException5(str2);
				}
			}
		}
		// Bytes returned equal count minus outputRemaining. For example, count 100 with 40 left
		// returns 60.
		num = count - this.ZStreamState.outputRemaining;
		if (this.crc != null)
		{
			this.crc.Update(buffer, offset, num);
		}
		return num;
	}

	public override bool CanRead
	{
		get
		{
			return this.BaseStream.CanRead;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return this.BaseStream.CanSeek;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return this.BaseStream.CanWrite;
		}
	}

	public override long Length
	{
		get
		{
			return this.BaseStream.Length;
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
}
