using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

/// <summary>Implements <see cref="T:System.IO.Stream" />, where compression is performed by a pool of threads.</summary>
internal sealed class ParallelDeflateStream : Stream
{
	#region Fields

	private List<DeflateBuffer> pool;
	private bool leaveOpen;
	private bool handlingFlush;
	private Stream outStream;
	private int maxJobCount;
	private static readonly int DefaultBlockSize = 65536;
	private static readonly int BuffersPerProcessor = 4;
	private int blockSize = DefaultBlockSize;
	private AutoResetEvent newlyCompressed;
	private bool isClosed;
	private bool firstWriteDone;
	private int currentlyFilling;
	private int lastFilled;
	private int lastWritten;
	private int latestCompressed;
	private int crc;
	private ReadTracker runningCrc;
	private Object latestLock = new Object();
	private Queue<int> toWrite;
	private Queue<int> toFill;
	private Object exceptionLock = new Object();
	private long totalBytesProcessed;
	private ByteSource byteSource;
	private volatile Exception pendingException;
	private bool handlingException;
	private CompressionOptions policy;

	#endregion

	public CompressionOptions GetPolicy()
	{
		return policy;
	}

	private void SetPolicy(CompressionOptions options)
	{
		policy = options;
	}

	/// <summary>
	/// Constructor for the ParallelDeflateStream class.
	/// </summary>
	/// <param name="stream">The stream to which compressed data will be written.</param>
	/// <param name="source">The byte source used by the compressors.</param>
	/// <param name="options">The compression options.</param>
	/// <param name="leaveOpen">Whether the target stream stays open when this stream is closed.</param>
	public ParallelDeflateStream( Stream stream, ByteSource source, CompressionOptions options, bool leaveOpen )
	{
		outStream = stream;
		byteSource = source;
		SetPolicy( options );
		this.leaveOpen = leaveOpen;
		SetMaxJobCount( 16 );
	}

	/// <summary>
	/// Returns the maximum number of buffers employed by the class to perform the compression.
	/// </summary>
	/// <returns>The number of buffers.</returns>
	public int GetMaxJobCount()
	{
		return maxJobCount;
	}

	/// <summary>
	/// Sets the maximum number of buffers that the compressor will use to compress data.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Each buffer is filled, compressed, and written out to the stream, by a single thread. The number of
	/// buffers actually used is also limited by the number of processors.
	/// </para>
	/// </remarks>
	public void SetMaxJobCount( int size )
	{
		// The lower bound equals BuffersPerProcessor (4); the constructor sets 16.
		if (size < BuffersPerProcessor)
			throw new ArgumentException( StringDecoder.GetString( 1905174337 ), StringDecoder.GetString( 1905174362 ) );
		maxJobCount = size;
	}

	/// <summary>The size of each buffer, default is 64k.</summary>
	public int GetBlockSize()
	{
		return blockSize;
	}

	public void SetBlockSize( int size )
	{
		if (size < 1024) throw new ArgumentOutOfRangeException( StringDecoder.GetString( 1905174392 ), StringDecoder.GetString( 1905174409 ) );
		blockSize = size;
	}

	/// <summary>
	/// The checksum of all data written, available after the stream is closed.
	/// </summary>
	public int GetCrc()
	{
		return crc;
	}

	/// <summary>
	/// The number of bytes written to the output stream, in total.
	/// </summary>
	public long GetTotalBytesWritten()
	{
		return totalBytesProcessed;
	}

	/// <summary>
	/// The pool holds min(BuffersPerProcessor × processor count, maxJobCount) buffers, e.g. 8
	/// processors give 32, capped to 16 by the default. The queues hold pool indices, and
	/// CompressionLevel is enqueued where an index is expected, so it must equal the buffer's
	/// position in pool.
	/// </summary>
	void InitializePool()
	{
		toWrite = new Queue<int>();
		toFill = new Queue<int>();
		pool = new List<DeflateBuffer>();
		int count = BuffersPerProcessor * Environment.ProcessorCount;
		count = Math.Min( count, maxJobCount );
		for (int b = 0; b < count; b++)
		{
			pool.Add( new DeflateBuffer( blockSize, byteSource, GetPolicy(), b ) );
			toFill.Enqueue( b );
		}
		newlyCompressed = new AutoResetEvent( false );
		runningCrc = new ReadTracker();
		// -1 means nothing filled, written or compressed yet; lastFilled is incremented before
		// use, so the first block gets sequence number 0.
		currentlyFilling = -1;
		lastFilled = -1;
		lastWritten = -1;
		latestCompressed = -1;
	}

	#region Write

	public override void Write( byte[] buffer, int offset, int count )
	{
		bool mustWait = false;
		if (isClosed) throw new InvalidOperationException();
		// A failure captured on a compressor thread is rethrown once and cleared;
		// handlingException then makes later Flush and Close return without doing anything.
		if (pendingException != null)
		{
			handlingException = true;
			Exception pending = pendingException;
			pendingException = null;
			throw pending;
		}
		// An empty write returns before the pool is created, so it does not start a session.
		if (count == 0) return;
		// The pool is built on the first non-empty write, so block size and job count must be set
		// before it.
		if (!firstWriteDone)
		{
			InitializePool();
			firstWriteDone = true;
		}

		do
		{
			// mustWait is passed as dontWait, which blocks until a compressor signals before
			// draining, so the loop does not spin while every buffer is busy.
			EmitPendingBuffers( false, mustWait );
			mustWait = false;
			int index = -1;
			if (currentlyFilling >= 0) index = currentlyFilling;
			else
			{
				// With no free buffer the loop goes round again, since count is still positive.
				if (toFill.Count == 0)
				{
					mustWait = true;
					continue;
				}
				else
				{
					index = toFill.Dequeue();
					// lastFilled is the block's sequence number; it becomes OutputPosition and
					// fixes the write order.
					lastFilled++;
				}
			}

			DeflateBuffer target = pool[ index ];
			// Copies min(count, free space), e.g. a 65536-byte buffer holding 65000 bytes takes
			// 536 of a 1000-byte write.
			int length = target.Input.Length - target.BlockCount > count ? count : target.Input.Length - target.BlockCount;
			target.OutputPosition = lastFilled;
			Buffer.BlockCopy( buffer, offset, target.Input, target.BlockCount, length );
			count -= length;
			offset += length;
			target.BlockCount += length;
			// A full buffer goes to the thread pool; a partly filled one stays current for the
			// next Write or flush.
			if (target.BlockCount == target.Input.Length)
			{
				if (!ThreadPool.QueueUserWorkItem( new WaitCallback( CompressBuffer ), target ))
				{
					throw new Exception( StringDecoder.GetString( 1905174462 ) );
				}

				currentlyFilling = -1;
			}
			else
			{
				currentlyFilling = index;
			}
		} while (count > 0);
	}

	#endregion

	#region inherited members

	public override bool CanSeek
	{
		get { return false; }
	}
	public override bool CanRead
	{
		get { return false; }
	}
	public override bool CanWrite
	{
		get { return outStream.CanWrite; }
	}
	public override long Length
	{
		get { throw new NotSupportedException(); }
	}
	public override long Position
	{
		get { return outStream.Position; }
		set { throw new NotSupportedException(); }
	}
	public override int Read( byte[] buffer, int offset, int count )
	{
		throw new NotSupportedException();
	}
	public override long Seek( long offset, SeekOrigin origin )
	{
		throw new NotSupportedException();
	}
	public override void SetLength( long value )
	{
		throw new NotSupportedException();
	}

	#endregion

	#region Close/Flush Logic

	/// <summary>
	/// A fresh deflater finished with no input supplies the closing bytes, because each block ends
	/// with a sync flush, not a finish. The checksum is read only after all blocks are written.
	/// </summary>
	private void EmitTrailer()
	{
		byte[] trailer = new byte[ 128 ];
		ZlibStream zlib = new ZlibStream();
		int result = zlib.InitializeDeflate( byteSource, false );
		zlib.InputBuffer = null;
		zlib.NextIn = 0;
		zlib.AvailIn = 0;

		zlib.OutputBuffer = trailer;
		zlib.NextOut = 0;
		zlib.AvailOut = trailer.Length;
		result = zlib.Deflate( FlushMode.Finish );
		// Only results 0 and 1 are accepted.
		if (result != 1 && result != 0)
			throw new Exception( StringDecoder.GetString( 1905174488 ) + zlib.Message );
		if (trailer.Length - zlib.AvailOut > 0)
		{
			outStream.Write( trailer, 0, trailer.Length - zlib.AvailOut );
		}
		zlib.EndDeflate();
		crc = runningCrc.GetChecksum();
	}

	#region Flush routines

	/// <summary>Flush the stream. </summary>
	/// <remarks>
	/// Dispatches the buffer being filled, then writes out the compressed buffers. When
	/// <paramref name="finish"/> is true, this blocks until all queued buffers have been
	/// compressed and written, and then writes the trailer.
	/// </remarks>
	private void FlushOutput( bool finish )
	{
		if (isClosed) throw new InvalidOperationException();
		// Guards against re-entry while buffers are being emitted.
		if (handlingFlush) return;
		if (!firstWriteDone) return;
		if (currentlyFilling >= 0)
		{
			// dispatch the last buffer to the compressor
			DeflateBuffer obj = pool[ currentlyFilling ];
			// The last partial buffer is compressed on the caller's thread.
			CompressBuffer( obj );
			currentlyFilling = -1;
		}
		if (finish)
		{
			EmitPendingBuffers( true, false );
			EmitTrailer();
		}
		else
		{
			EmitPendingBuffers( false, false );
		}
	}

	public override void Flush()
	{
		if (pendingException != null)
		{
			handlingException = true;
			Exception pending = pendingException;
			pendingException = null;
			throw pending;
		}
		if (handlingException) return;
		FlushOutput( false );
	}

	public override void Close()
	{
		if (pendingException != null)
		{
			handlingException = true;
			Exception pending = pendingException;
			pendingException = null;
			throw pending;
		}
		if (handlingException) return;
		if (isClosed) return;
		FlushOutput( true );
		if (!leaveOpen) outStream.Close();
		isClosed = true;
	}

	public void CloseAndRelease()
	{
		Close();
		pool = null;
		Dispose( true );
	}

	protected override void Dispose( bool disposing )
	{
		base.Dispose( disposing );
	}

	/// <summary>
	/// Does nothing before the first write. Clearing firstWriteDone makes the next Write call
	/// InitializePool, and isClosed is cleared so the instance can write to newStream.
	/// </summary>
	public void Reset( Stream newStream )
	{
		if (!firstWriteDone) return;
		toWrite.Clear();
		toFill.Clear();
		foreach (var buffer in pool)
		{
			toFill.Enqueue( buffer.CompressionLevel );

			buffer.OutputPosition = -1;
		}
		firstWriteDone = false;
		totalBytesProcessed = 0L;
		runningCrc = new ReadTracker();
		isClosed = false;
		currentlyFilling = -1;
		lastFilled = -1;
		lastWritten = -1;
		latestCompressed = -1;
		outStream = newStream;
	}

	/// <summary>Writes out the compressed buffers in order; when completing, blocks until all are written.</summary>
	private void EmitPendingBuffers( bool wantToComplete, bool dontWait )
	{
		if (handlingFlush) return;
		handlingFlush = true;
		// When completing, or when told to wait, blocks once until a compressor signals.
		if (wantToComplete || dontWait)
			newlyCompressed.WaitOne();

		// When completing, repeats until the last filled block is written or a compressor has
		// failed.
		do
		{
			int waitFor = -1;
			// TryEnter timeout: 200 ms when completing, infinite (-1) when waiting, none
			// otherwise; after a successful write -1 drops to 0 so later attempts never block.
			int spinning = (wantToComplete) ? 200 : (dontWait) ? -1 : 0;

			int index = -1;
			do
			{
				if (Monitor.TryEnter( toWrite, spinning ))
				{
					index = -1;
					try
					{
						if (toWrite.Count > 0)
							index = toWrite.Dequeue();
					}
					finally
					{
						Monitor.Exit( toWrite );
					}

					if (index >= 0)
					{
						DeflateBuffer buffer = pool[ index ];
						if (buffer.OutputPosition != lastWritten + 1)
						{
							// The buffer is done a non-sequential compression.  This means an
							// earlier buffer is either still compressing, or it has not yet
							// been queued for compression.  In either case, if I dequeue the
							// buffer now, I will introduce a deadlock condition, because that
							// earlier buffer will never get compressed.  So rather than
							// dequeue the buffer, just set it aside for a minute. 
							lock (toWrite)
							{
								toWrite.Enqueue( index );
							}
							if (waitFor == index)
							{
								// this is the second time I am seeing this particular buffer 
								// out of order, which means it is time to wait a bit. 
								newlyCompressed.WaitOne(); // wait for a compressor to signal that a buffer is done
								waitFor = -1;
							}
							else if (waitFor == -1)
							{
								// wait for the next buffer, on the next loop through
								waitFor = index;
							}
						}
						else
						{
							// Successfully dequeued a buffer that is next in order for writing 
							waitFor = -1;

							// Checksum holds the compressed byte count set from TotalOut in
							// DeflateOneBuffer.
							outStream.Write( buffer.Output, 0, buffer.Checksum );
							// Per-block checksums are combined with the block length in sequence
							// order, so out-of-order writes would corrupt the running value.
							runningCrc.ShiftChecksum( buffer.InputPosition, buffer.BlockCount );
							totalBytesProcessed += buffer.BlockCount;
							// Clearing BlockCount lets the buffer refill from its start before its
							// index returns to toFill.
							buffer.BlockCount = 0;

							lastWritten = buffer.OutputPosition;
							toFill.Enqueue( buffer.CompressionLevel );

							if (spinning == -1)
								spinning = 0;
						}
					}
				}
				else
					index = -1;
			} while (index >= 0);

		} while (wantToComplete && lastWritten != lastFilled && pendingException == null);

		handlingFlush = false;

	}

	/// <summary>
	/// Runs on a pool thread or on the caller's. The input checksum is taken before deflating,
	/// latestCompressed is raised under lock as a maximum because buffers finish in any order, and
	/// the signal follows enqueueing so a woken writer finds the buffer.
	/// </summary>
	private void CompressBuffer( Object state )
	{
		try
		{
			var buffer = (DeflateBuffer)state;

			ReadTracker checksum = new ReadTracker();
			checksum.Update( buffer.Input, 0, buffer.BlockCount );

			DeflateOneBuffer( buffer );

			// At this point, the buffer has been compressed and is ready to
			// write to the stream. The order is important, so it is queued
			// until it is written out, in order.
			buffer.InputPosition = checksum.GetChecksum();

			lock (latestLock)
			{
				if (buffer.OutputPosition > latestCompressed)
					latestCompressed = buffer.OutputPosition;
			}

			lock (toWrite)
			{
				toWrite.Enqueue( buffer.CompressionLevel );
			}

			newlyCompressed.Set();
		}
		catch (Exception exc1)
		{
			lock (exceptionLock)
			{
				// Only the first exception of a compression session is kept; later ones
				// follow from the corrupt content and are not useful.
				if (pendingException == null)
					pendingException = exc1;
			}
		}
	}

	/// <summary>
	/// Deflates until all input is consumed and the output is not full; the sync flush ends on a
	/// byte boundary, so separately compressed blocks join into one stream.
	/// </summary>
	private bool DeflateOneBuffer( DeflateBuffer buffer )
	{
		ZlibStream compressor = buffer.Engine;
		compressor.ResetDeflate();
		{
			compressor.NextIn = 0;
			compressor.AvailIn = buffer.BlockCount;
			compressor.NextOut = 0;
			compressor.AvailOut = buffer.Output.Length;
			do
			{
				compressor.Deflate( FlushMode.None );
			} while (compressor.AvailIn > 0 || compressor.AvailOut == 0);

			compressor.Deflate( FlushMode.Sync );

			buffer.Checksum = (int)compressor.TotalOut;
		}

		return true;
	}

	#endregion
	#endregion
}
