/*
 * Stream wrapper that adds read byte counts to a Crc32 object's total and feeds written bytes into
 * its CRC. Reads can be capped at a fixed length. Seeking is not supported. Close also closes the
 * base stream unless leaveOpen was set.
 */
using System;
using System.Diagnostics;

internal sealed class EntryWriter : System.IO.Stream, IDisposable
{
	/// <summary>
	/// UnsetLength (-99) means reads are not capped.
	/// </summary>
	public EntryWriter(System.IO.Stream stream, bool leaveOpen) : this(leaveOpen, EntryWriter.UnsetLength, stream, null)
	{
	}

	/// <summary>
	/// This form always leaves the base stream open. A negative length is rejected only after the
	/// chained constructor has run.
	/// </summary>
	public EntryWriter(System.IO.Stream stream, long length) : this(true, length, stream, null)
	{
		if (length < 0L)
		{
			throw new ArgumentException(StringTable.GetString(-301324431));
		}
	}

	private EntryWriter(bool leaveOpen, long length, System.IO.Stream stream, Crc32 crc)
	{
		this.BaseStream = stream;
		this.crc = ((crc == null) ? new Crc32() : crc);
		this.length = length;
		this.leaveOpen = leaveOpen;
		this.singleByte = new byte[1];
	}

	public long GetBytesRead()
	{
		return this.crc.GetTotalBytes();
	}

	public int GetReadCount()
	{
		// Returns the Crc32 object's GetCrc value.
		return this.crc.GetCrc();
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		int num = count;
		// Example: length 100 with 90 bytes counted and count 32 reads at most 10 bytes; once 100
		// is reached, reads return 0. Reads add to the total but do not update the CRC.
		if (this.length != EntryWriter.UnsetLength)
		{
			if (this.crc.GetTotalBytes() >= this.length)
			{
				return 0;
			}
			long remaining = this.length - this.crc.GetTotalBytes();
			if (remaining < (long)count)
			{
				num = (int)remaining;
			}
		}
		int read = this.BaseStream.Read(buffer, offset, num);
		if (read > 0)
		{
			this.crc.TotalBytes += (long)read;
		}
		return read;
	}

	public override int ReadByte()
	{
		int num = this.Read(this.singleByte, 0, 1);
		if (num > 0)
		{
			return (int)this.singleByte[0];
		}
		return -1;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (count > 0)
		{
			// The CRC is updated only for positive counts, but the call is always forwarded to the
			// base stream.
			this.crc.Update(buffer, offset, count);
		}
		this.BaseStream.Write(buffer, offset, count);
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
			return false;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return this.BaseStream.CanWrite;
		}
	}

	public override void Flush()
	{
		this.BaseStream.Flush();
	}

	public override long Length
	{
		get
		{
			// With no cap set, Length reports the base stream's length.
			if (this.length == EntryWriter.UnsetLength)
			{
				return this.BaseStream.Length;
			}
			return this.length;
		}
	}

	public override long Position
	{
		get
		{
			// Position is the byte total counted so far; setting it throws.
			return this.crc.GetTotalBytes();
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public override long Seek(long offset, System.IO.SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	void IDisposable.Dispose()
	{
		this.Close();
	}

	public override void Close()
	{
		base.Close();
		if (!this.leaveOpen)
		{
			this.BaseStream.Close();
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly long UnsetLength = -99L;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal System.IO.Stream BaseStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Crc32 crc;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long length = -99L;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool leaveOpen;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] singleByte;
}
