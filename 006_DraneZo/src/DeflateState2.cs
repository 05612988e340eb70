/*
 * Holds the caller's input and output buffers, their offsets, the available counts and the running
 * totals for one compression or decompression stream. The init methods create a DeflateState3 or
 * an InflateState, replacing any existing one, and pass it this object and a window size that is
 * negated when noHeader is set. Later calls forward to that state, or return -2 if none exists.
 * The End methods drop the state. While they work, the engines call FlushPendingOutput and
 * ReadInputWithChecksum to move bytes between their internal buffers and the caller's buffers.
 */
using System;

internal sealed class DeflateState2
{
	public int InputOffset;

	public int AvailableIn;

	/// <summary>
	/// Totals keep growing across calls; only the offsets and available counts describe the current
	/// buffers.
	/// </summary>
	public long TotalIn;

	public int OutputOffset;

	public int AvailableOut;

	public long TotalOut;

	internal DeflateState3 DeflateState;

	internal InflateState InflateState;

	/// <summary>
	/// Internal checksum helper, used only by ReadInputWithChecksum.
	/// </summary>
	internal int Status;

	public long Checksum;

	public byte[] InputBuffer;

	public byte[] OutputBuffer;

	public string Message;

	internal Adler32Checksum2 Crc = new Adler32Checksum2();

	public DeflateState2()
	{
	}

	public int InflateInit()
	{
		return this.InflateInitWithWindowBits(15);
	}

	public int InflateInitWithMode(bool noHeader)
	{
		return this.InflateInitRaw(15, noHeader);
	}

	public int InflateInitWithWindowBits(int windowBits)
	{
		return this.InflateInitRaw(windowBits, false);
	}

	public int InflateInitRaw(int windowBits, bool noHeader)
	{
		this.InflateState = new InflateState();
		// A negative window size passes the no-header choice to the engine, so 15 with noHeader
		// set arrives as -15.
		return this.InflateState.InitializeStream(this, noHeader ? -windowBits : windowBits);
	}

	public int Inflate(int flush)
	{
		if (this.InflateState == null)
		{
			return -2;
		}
		return this.InflateState.Inflate(this, flush);
	}

	public int InflateEnd()
	{
		if (this.InflateState == null)
		{
			return -2;
		}
		// The state is cleared after EndStream, so any later call except an init returns -2 until
		// the stream is initialised again.
		int result = this.InflateState.EndStream(this);
		this.InflateState = null;
		return result;
	}

	public int InflateReset()
	{
		if (this.InflateState == null)
		{
			return -2;
		}
		return this.InflateState.FindSyncMarker(this);
	}

	public int InflateSetDictionary(byte[] dictionary, int length)
	{
		if (this.InflateState == null)
		{
			return -2;
		}
		return this.InflateState.CommitWindow(this, dictionary, length);
	}

	public int DeflateInit(int level)
	{
		return this.DeflateInitWithLevel(level, 15);
	}

	public int DeflateInitWithMode(int level, bool noHeader)
	{
		return this.DeflateInitRaw(level, 15, noHeader);
	}

	public int DeflateInitWithLevel(int level, int windowBits)
	{
		return this.DeflateInitRaw(level, windowBits, false);
	}

	public int DeflateInitRaw(int level, int windowBits, bool noHeader)
	{
		this.DeflateState = new DeflateState3();
		return this.DeflateState.Initialize(this, level, noHeader ? -windowBits : windowBits);
	}

	public int Deflate(int flush)
	{
		if (this.DeflateState == null)
		{
			return -2;
		}
		return this.DeflateState.Deflate(this, flush);
	}

	public int DeflateEnd()
	{
		if (this.DeflateState == null)
		{
			return -2;
		}
		int result = this.DeflateState.End();
		this.DeflateState = null;
		return result;
	}

	public int DeflateSetParams(int level, int strategy)
	{
		if (this.DeflateState == null)
		{
			return -2;
		}
		return this.DeflateState.SetParameters(this, level, strategy);
	}

	public int DeflateSetDictionary(byte[] dictionary, int length)
	{
		if (this.DeflateState == null)
		{
			return -2;
		}
		return this.DeflateState.SetDictionary(this, dictionary, length);
	}

	/// <summary>
	/// Copies as much of the deflate engine's pending output as fits in the caller's output space
	/// and advances both sides. For example, with 300 bytes pending and 128 available, 128 are
	/// copied, 172 stay pending and AvailableOut becomes 0. This requires an active DeflateState.
	/// </summary>
	internal void FlushPendingOutput()
	{
		int count = this.DeflateState.PendingCount;
		if (count > this.AvailableOut)
		{
			count = this.AvailableOut;
		}
		if (count == 0)
		{
			return;
		}
		Buffer.BlockCopy(this.DeflateState.PendingBuffer, this.DeflateState.PendingOffset, this.OutputBuffer, this.OutputOffset, count);
		this.OutputOffset += count;
		this.DeflateState.PendingOffset += count;
		this.TotalOut += count;
		this.AvailableOut -= count;
		this.DeflateState.PendingCount -= count;
		if (this.DeflateState.PendingCount == 0)
		{
			// Once everything pending has been drained, the offset goes back to 0 so new pending
			// data is written from the start of the buffer again.
			this.DeflateState.PendingOffset = 0;
		}
	}

	/// <summary>
	/// Moves up to size bytes from the caller's input into the engine's buffer and returns the
	/// count. For example, with 100 available and a size of 40, it copies 40 and leaves 60
	/// available. It returns 0 when no input is left. DeflateState must be set, because its
	/// NoHeader flag is read.
	/// </summary>
	internal int ReadInputWithChecksum(byte[] buffer, int offset, int size)
	{
		int count = this.AvailableIn;
		if (count > size)
		{
			count = size;
		}
		if (count == 0)
		{
			return 0;
		}
		this.AvailableIn -= count;
		if (this.DeflateState.NoHeader == 0)
		{
			// The checksum runs over the same bytes at InputOffset before they are copied, and
			// only when a header is being written.
			this.Checksum = this.Crc.Update(this.Checksum, this.InputBuffer, this.InputOffset, count);
		}
		Buffer.BlockCopy(this.InputBuffer, this.InputOffset, buffer, offset, count);
		this.InputOffset += count;
		this.TotalIn += count;
		return count;
	}

	/// <summary>
	/// Drops the references to the buffers, the message and the checksum helper. The engine state
	/// objects are left unchanged.
	/// </summary>
	public void ReleaseBuffers()
	{
		this.InputBuffer = null;
		this.OutputBuffer = null;
		this.Message = null;
		this.Crc = null;
	}
}
