/*
 * Presents an ayv channel as a forward-only Stream: reads, writes and flushes go to the channel,
 * while Length, Seek, SetLength and setting Position throw NotSupportedException. The first
 * constructor passes -1L where the second passes a caller's length. After Dispose, CanRead and
 * CanWrite report false, Read returns -1, and Write and Flush return without doing anything.
 * Finish calls the channel's xiq.
 */
#pragma warning disable

using System;
using System.IO;

internal sealed class ProxyStream : Stream
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal ayv channel;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool disposed;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private byte[] singleByte;

	public ProxyStream(Stream stream, efw mode, CompressionMethod method, hos options, bool leaveOpen)
	{
		this.channel = new ayv(stream, -1L, mode, method, options, leaveOpen);
		this.singleByte = new byte[1];
	}

	public ProxyStream(Stream stream, long length, efw mode, CompressionMethod method, hos options, bool leaveOpen)
	{
		this.channel = new ayv(stream, length, mode, method, options, leaveOpen);
		this.singleByte = new byte[1];
	}

	protected override void Dispose(bool disposing)
	{
		try
		{
			if (this.disposed)
			{
				return;
			}
			// The channel is closed only when disposing is true, but the flag is set either way,
			// so a second call returns at once; the finally block runs base.Dispose on every call.
			if (disposing && this.channel != null)
			{
				this.channel.Close();
			}
			this.disposed = true;
		}
		finally
		{
			base.Dispose(disposing);
		}
	}

	public override bool CanRead
	{
		get
		{
			if (this.disposed)
			{
				return false;
			}
			return this.channel.xif.CanRead;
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
			if (this.disposed)
			{
				return false;
			}
			return this.channel.xif.CanWrite;
		}
	}

	public override void Flush()
	{
		if (this.disposed)
		{
			return;
		}
		this.channel.Flush();
	}

	public override long Length
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	public override long Position
	{
		get
		{
			// Position reads one of two counters on xhv, chosen by the value of xhw; any other xhw
			// value reports 0.
			if (this.channel.xhw == 0)
			{
				return this.channel.xhv.birc;
			}
			if (this.channel.xhw == ayv.ayw.a)
			{
				return this.channel.xhv.biqy;
			}
			return 0L;
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		if (this.disposed)
		{
			// Returns -1 rather than 0 once disposed; ReadByte checks for a positive count, so it
			// reports -1 in that case too.
			return -1;
		}
		return this.channel.Read(buffer, offset, count);
	}

	public override int ReadByte()
	{
		// Reuses the one-byte buffer made in the constructor instead of allocating one on each
		// call.
		int read = this.Read(this.singleByte, 0, 1);
		if (read > 0)
		{
			return (int)this.singleByte[0];
		}
		return -1;
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (this.disposed)
		{
			return;
		}
		this.channel.Write(buffer, offset, count);
	}

	public void Finish()
	{
		this.channel.xiq();
	}
}
