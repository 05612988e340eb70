/*
 * Wraps a base stream so that bytes written to it pass through the StreamOptions state, which
 * deflates or inflates them. The produced bytes go on to the base stream in chunks the size of the
 * 4096-byte work buffer. The constructors pick the direction and set up the state, and Write feeds
 * input. Dispose runs Finish, which drains the remaining output with DrainOutput, ends and
 * releases the state through EndStream, and disposes the base stream. After Finish, streamState
 * and baseStream are null, so all writes belong before disposal.
 */
using System.Diagnostics;
using System.IO;

internal class PlainStream : WriteOnlyStream
{
	public virtual int GetCompressionLevel()
	{
		return this.compressionLevel;
	}

	public virtual void SetCompressionLevel(int num)
	{
		this.compressionLevel = num;
	}

	public virtual long GetBytesIn()
	{
		return this.streamState.TotalIn;
	}

	public virtual long GetBytesOut()
	{
		return this.streamState.TotalOut;
	}

	public PlainStream(Stream stream) : this(stream, false)
	{
	}

	/// <summary>
	/// noWrap is handed to InflateInitNoWrap, so these two constructors always build an inflating
	/// stream.
	/// </summary>
	public PlainStream(Stream stream, bool noWrap) : this(stream, CreateOptions(noWrap))
	{
	}

	private static StreamOptions CreateOptions(bool noWrap)
	{
		StreamOptions options = new StreamOptions();
		options.InflateInitNoWrap(noWrap);
		return options;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected StreamOptions streamState;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected int compressionLevel;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool isDeflating;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected System.IO.Stream baseStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected byte[] workBuffer = new byte[4096];

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool isClosed;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected byte[] singleByte = new byte[1];

	public PlainStream(Stream stream, StreamOptions args)
	{
		if (ReferenceEquals(args, null))
		{
			args = new StreamOptions();
		}
		// A caller-supplied state that is already set up for either direction is kept, and with
		// neither set the stream defaults to inflating. Example: options with only DeflateState
		// set give isDeflating true.
		if (ReferenceEquals(args.InflateState, null) && ReferenceEquals(args.DeflateState, null))
		{
			args.InflateInit();
		}
		this.baseStream = stream;
		this.isDeflating = ReferenceEquals(args.InflateState, null);
		this.streamState = args;
	}

	public PlainStream(Stream stream, int level) : this(stream, level, false)
	{
	}

	public PlainStream(Stream stream, int level, bool flag)
	{
		this.baseStream = stream;
		this.isDeflating = true;
		this.streamState = new StreamOptions();
		this.streamState.DeflateInitWithFlag(level, flag);
	}

	/// <summary>
	/// Works like Dispose but calls Finish with disposeBase false, so the base stream is nulled
	/// without being disposed.
	/// </summary>
	protected void DisposeCore(bool disposing)
	{
		if (disposing)
		{
			this.Finish(false);
		}
		base.Dispose(disposing);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			this.Finish(true);
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// isClosed is set in finally, so a second call does nothing even when draining failed; an
	/// IOException while draining is passed on after state and base stream are released.
	/// </summary>
	private void Finish(bool disposeBase)
	{
		if (!this.isClosed)
		{
			try
			{
				this.DrainOutput();
			}
			catch (IOException)
			{
				throw;
			}
			finally
			{
				this.isClosed = true;
				this.EndStream();
				if (disposeBase)
				{
					this.baseStream.Dispose();
				}
				this.baseStream = null;
			}
		}
	}

	public virtual void EndStream()
	{
		if (this.streamState == null)
		{
			return;
		}
		if (this.isDeflating)
		{
			this.streamState.DeflateEnd();
		}
		else
		{
			this.streamState.InflateEnd();
		}
		this.streamState.ReleaseBuffers();
		this.streamState = null;
	}

	/// <summary>
	/// Passes 4 rather than compressionLevel. It loops until no input is left and a pass leaves
	/// room in the buffer, and it skips writing passes that produced nothing.
	/// </summary>
	public virtual void DrainOutput()
	{
		do
		{
			this.streamState.NextOut = this.workBuffer;
			this.streamState.NextOutIndex = 0;
			this.streamState.AvailOut = this.workBuffer.Length;
			int status;
			if (this.isDeflating)
			{
				status = this.streamState.Deflate(4);
			}
			else
			{
				status = this.streamState.Inflate(4);
			}
			// Status 1 (end of stream) is accepted as well as 0, as in Write.
			if (status != 1 && status != 0)
			{
				throw new System.IO.IOException((this.isDeflating ? "Deflating: " : "Inflating: ") + " - " + this.streamState.Message);
			}
			int produced = this.workBuffer.Length - this.streamState.AvailOut;
			if (produced > 0)
			{
				this.baseStream.Write(this.workBuffer, 0, produced);
			}
		}
		while (this.streamState.AvailIn > 0 || this.streamState.AvailOut == 0);
		this.Flush();
	}

	public override void Flush()
	{
		this.baseStream.Flush();
	}

	public override void Write(byte[] buffer, int off, int len)
	{
		StreamUtil.axgd(buffer, off, len);
		if (len == 0)
		{
			return;
		}
		this.streamState.NextIn = buffer;
		this.streamState.NextInIndex = off;
		this.streamState.AvailIn = len;
		// Each pass resets the output window to the whole work buffer. A pass that fills all 4096
		// bytes (AvailOut 0) may have more output pending, so the loop runs again even when the
		// input is used up.
		do
		{
			this.streamState.NextOut = this.workBuffer;
			this.streamState.NextOutIndex = 0;
			this.streamState.AvailOut = this.workBuffer.Length;
			int status;
			if (this.isDeflating)
			{
				status = this.streamState.Deflate(this.compressionLevel);
			}
			else
			{
				status = this.streamState.Inflate(this.compressionLevel);
			}
			if (status != 1 && status != 0)
			{
				throw new System.IO.IOException((this.isDeflating ? "Deflating: " : "Inflating: ") + " - " + this.streamState.Message);
			}
			// The produced count is workBuffer.Length minus AvailOut, and it may be zero here.
			this.baseStream.Write(this.workBuffer, 0, this.workBuffer.Length - this.streamState.AvailOut);
		}
		while (this.streamState.AvailIn > 0 || this.streamState.AvailOut == 0);
	}

	public override void WriteByte(byte value)
	{
		// Reuses the one-element array, so single-byte writes take the same path as Write without
		// allocating each time.
		this.singleByte[0] = value;
		this.Write(this.singleByte, 0, 1);
	}
}
