/*
 * Wraps another stream and passes reads, writes and seeks through, while keeping its own logical
 * position and length. ReportUsage turns the logical growth since the last checkpoint into
 * megabytes for the memory monitor. Length and Position come from the inner stream, not from the
 * logical counters. A state-machine segment, stored through Equals, is flushed with the stream. It
 * is told to release memory on Close, on Dispose, and on an Equals call with a document or token
 * reader.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

#nullable enable

internal sealed class TrackingStream : Stream, IDisposable
{
	private Stream innerStream;

	/// <summary>
	/// Raised by Read, Write and WriteAsync when the position passes it, and set directly by
	/// SetLength. ReadByte and WriteByte do not touch either logical counter.
	/// </summary>
	private long logicalLength;

	private long logicalPosition;

	/// <summary>
	/// Logical length at the last MarkCheckpoint. ReportUsage measures growth from this point.
	/// </summary>
	private long checkpoint;

	private IStateMachine3[] segments;

	/// <summary>
	/// Size given at construction. ReportUsage uses it only to decide whether to report.
	/// </summary>
	private long reservedSize;

	internal TrackingStream(Stream stream, long size)
	{
		Initialize(stream, size);
	}

	internal Stream GetInnerStream()
	{
		TrackingStream tracker = this;
		
		Stream result = tracker.innerStream;
		return result;
	}

	internal bool IsInnerType(Type type)
	{
		TrackingStream tracker = this;
		
		bool result = tracker.innerStream.GetType() == type;
		return result;
	}

	/// <summary>
	/// True when b is the wrapper itself or its inner stream, so a wrapper compares equal to the
	/// stream it wraps.
	/// </summary>
	public static bool operator ==(TrackingStream a, Stream b)
	{
		if ((object)a == (object)b)
		{
			return true;
		}
		TrackingStream tracker = a;
		
		bool result = (object)tracker.innerStream == (object)b;
		return result;
	}

	public static bool operator !=(TrackingStream a, Stream b)
	{
		TrackingStream tracker = a;
		
		bool result = !(tracker == b);
		return result;
	}

	public override bool Equals(object obj)
	{
		if (obj is Stream)
		{
			TrackingStream tracker = this;
			
			if (obj == (object)tracker)
			{
				return true;
			}
			return obj == (object)innerStream;
		}
		// The cast operator allocates a new 16-slot array, replacing any earlier one, and the
		// object is stored in slot 5, where GetSegment reads it.
		if (obj is IStateMachine3)
		{
			((IStateMachine3[])this)[5] = (IStateMachine3)obj;
			
			bool result = true;
			return result;
		}
		if (obj is PdfDocument4 || obj is PdfTokenReader)
		{
			if (GetSegment() != null)
			{
				GetSegment().ReleaseMemory();
			}
		}
		return false;
	}

	/// <summary>
	/// Each use replaces segments with a fresh empty array of 16 slots, so earlier entries are
	/// dropped.
	/// </summary>
	public static explicit operator IStateMachine3[](TrackingStream a)
	{
		TrackingStream tracker = a;
		IStateMachine3[] array = new IStateMachine3[16];
		tracker.segments = array;
		return tracker.segments;
	}

	private void Initialize(Stream stream, long size)
	{
		innerStream = stream;
		reservedSize = size;
	}

	/// <summary>
	/// Returns null until Equals has stored a segment through the cast.
	/// </summary>
	internal IStateMachine3 GetSegment()
	{
		TrackingStream tracker = this;
		if (tracker.segments == null)
		{
			return null;
		}
		IStateMachine3 segment = tracker.segments[5];
		return segment;
	}

	public override void Flush()
	{
		TrackingStream tracker = this;
		tracker.innerStream.Flush();
		if (GetSegment() != null)
		{
			GetSegment().Flush();
		}
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		// The logical position moves only when the result would be non-negative. For example, from
		// position 10, Current with -20 leaves it at 10. The inner Seek is still called in every
		// case with the same arguments, and its result is returned.
		switch (origin)
		{
		case SeekOrigin.Begin:
			if (offset >= 0)
			{
				logicalPosition = offset;
			}
			break;
		case SeekOrigin.Current:
			if (logicalPosition + offset >= 0)
			{
				logicalPosition += offset;
			}
			break;
		case SeekOrigin.End:
			if (logicalLength + offset >= 0)
			{
				logicalPosition = logicalLength + offset;
			}
			break;
		}
		return innerStream.Seek(offset, origin);
	}

	public override void SetLength(long length)
	{
		logicalLength = length;
		innerStream.SetLength(length);
	}

	public override int Read(byte[] array, int offset, int count)
	{
		// Advances by the bytes actually read, so a read of 0 at end of stream leaves both
		// counters unchanged.
		int read = innerStream.Read(array, offset, count);
		logicalPosition += read;
		if (logicalPosition > logicalLength)
		{
			logicalLength = logicalPosition;
		}
		return read;
	}

	public override void Write(byte[] array, int offset, int count)
	{
		// The logical counters advance by the requested count before the inner write is issued.
		logicalPosition += count;
		if (logicalPosition > logicalLength)
		{
			logicalLength = logicalPosition;
		}
		innerStream.Write(array, offset, count);
	}

	public override Task WriteAsync(byte[] array, int offset, int count, CancellationToken cancellationToken)
	{
		logicalPosition += count;
		if (logicalPosition > logicalLength)
		{
			logicalLength = logicalPosition;
		}
		return innerStream.WriteAsync(array, offset, count, cancellationToken);
	}

	public override bool CanRead
	{
		get
		{
			TrackingStream tracker = this;
			
			bool result = tracker.innerStream.CanRead;
			return result;
		}
	}

	public override bool CanSeek
	{
		get
		{
			TrackingStream tracker = this;
			
			bool result = tracker.innerStream.CanSeek;
			return result;
		}
	}

	public override bool CanWrite
	{
		get
		{
			TrackingStream tracker = this;
			
			bool result = tracker.innerStream.CanWrite;
			return result;
		}
	}

	public override long Length
	{
		get
		{
			TrackingStream tracker = this;
			
			long result = tracker.innerStream.Length;
			return result;
		}
	}

	public override int ReadByte()
	{
		TrackingStream tracker = this;
		
		int result = tracker.innerStream.ReadByte();
		return result;
	}

	public override void WriteByte(byte value)
	{
		TrackingStream tracker = this;
		tracker.innerStream.WriteByte(value);
	}

	public override long Position
	{
		get
		{
			TrackingStream tracker = this;
			
			long result = tracker.innerStream.Position;
			return result;
		}
		set
		{
			TrackingStream tracker = this;
			tracker.innerStream.Position = value;
		}
	}

	internal long GetLogicalLength()
	{
		TrackingStream tracker = this;
		
		long result = tracker.logicalLength;
		return result;
	}

	internal long GetCheckpoint()
	{
		TrackingStream tracker = this;
		
		long result = tracker.checkpoint;
		return result;
	}

	internal void MarkCheckpoint()
	{
		checkpoint = logicalLength;
	}

	internal void ReportUsage()
	{
		// Example: a logical length of 3,145,728 and a checkpoint of 1,048,576 give 2 MB used.
		// With a reservedSize of 0 the maximum is 2, so 2 is reported and the checkpoint moves to
		// 3,145,728.
		decimal usedMegabytes = (decimal)(GetLogicalLength() - GetCheckpoint()) / new decimal(1048576);
		decimal reservedMegabytes = (decimal)reservedSize / new decimal(1048576);
		// A positive reserved size makes the report happen even when nothing new was written, in
		// which case 0 MB is reported.
		if (Math.Max(usedMegabytes, reservedMegabytes) > decimal.Zero)
		{
			MemoryMonitor.GetInstance().ReportMegabytes(usedMegabytes);
			// The chunk count comes from the whole logical length, not the growth since the
			// checkpoint, and it is set only when positive.
			int chunks = MemoryUsageTracker.ComputeChunkCount(GetLogicalLength());
			if (chunks > 0)
			{
				MemoryMonitor.GetInstance().SetLong(chunks);
			}
			MarkCheckpoint();
		}
	}

	/// <summary>
	/// Close leaves innerStream set, unlike Dispose, so a later Dispose still releases the segment
	/// and disposes the inner stream.
	/// </summary>
	public override void Close()
	{
		if (innerStream == null)
		{
			return;
		}
		if (GetSegment() != null)
		{
			GetSegment().ReleaseMemory();
		}
		TrackingStream tracker = this;
		
		Stream result = tracker.innerStream;
		result.Close();
	}

	/// <summary>
	/// Hides Stream.Dispose rather than overriding it, so this body runs only through a
	/// TrackingStream-typed reference. Through a Stream reference, the base Dispose calls Close
	/// instead. Clearing innerStream makes a second call return at once.
	/// </summary>
	public new void Dispose()
	{
		if (innerStream == null)
		{
			return;
		}
		if (GetSegment() != null)
		{
			GetSegment().ReleaseMemory();
		}
		innerStream.Dispose();
		innerStream = null;
	}
}
