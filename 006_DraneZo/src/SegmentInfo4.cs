/*
 * Value describing a segment by flags, a length and an offset. Its setters are private, so the
 * values are fixed once constructed. Most queries check a deny bit and return true when it is
 * clear. IsDeferred and IsLocked let Immediate and Unlocked override Deferred and Locked, and
 * IsFixed is true when the segment is locked or seekable.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto)]
internal struct SegmentInfo4
{
	private SegmentFlags flags;

	private int length;

	private int offset;

	public SegmentInfo4(SegmentFlags flags, int length, int offset)
	{
		// The struct must be fully assigned before instance methods such as the setters can be
		// called in its constructor.
		this = default(SegmentInfo4);
		this.SetFlags(flags);
		this.SetLength(length);
		this.SetOffset(offset);
	}

	internal SegmentFlags GetFlags()
	{
		return this.flags;
	}

	private void SetFlags(SegmentFlags value)
	{
		this.flags = value;
	}

	internal int GetLength()
	{
		return this.length;
	}

	private void SetLength(int value)
	{
		this.length = value;
	}

	internal int GetOffset()
	{
		return this.offset;
	}

	private void SetOffset(int value)
	{
		this.offset = value;
	}

	internal bool CanRead()
	{
		return (this.GetFlags() & SegmentFlags.ReadDenied) == 0;
	}

	internal bool CanWrite()
	{
		return (this.GetFlags() & SegmentFlags.WriteDenied) == 0;
	}

	internal bool CanExecute()
	{
		return (this.GetFlags() & SegmentFlags.ExecuteDenied) == 0;
	}

	internal bool IsDeferred()
	{
		// Immediate wins: with both Immediate and Deferred set, the result is false.
		if ((this.GetFlags() & SegmentFlags.Immediate) != 0)
		{
			return false;
		}
		return (this.GetFlags() & SegmentFlags.Deferred) != 0;
	}

	internal bool IsLocked()
	{
		if ((this.GetFlags() & SegmentFlags.Unlocked) != 0)
		{
			return false;
		}
		return (this.GetFlags() & SegmentFlags.Locked) != 0;
	}

	internal bool CanSeek()
	{
		return (this.GetFlags() & SegmentFlags.SeekDenied) == 0;
	}

	internal bool IsFixed()
	{
		if (this.IsLocked())
		{
			return true;
		}
		return this.CanSeek();
	}
}
