/*
 * Reads a ByteSource through a forward-moving offset and an optional length cap. Remaining and
 * readable lengths are measured from the offset against the source's length or capacity, then
 * capped by the limit, and subclasses use these to map positions and clamp lengths.
 */
using System;

internal abstract class BoundedStream2
{
	internal ByteSource Source;

	private int _offset;

	public abstract BoundedStream2 Slice(int start, int length);

	public abstract BoundedStream2 Slice(int start);

	private int _limit = Unlimited;

	protected BoundedStream2(ByteSource source)
	{
		source.GetCapacity();
		Source = source;
	}

	protected static int Unlimited = int.MaxValue;

	public bool Advance(int count, int limit)
	{
		// Fails without moving if the skipped bytes plus the new limit exceed what remains.
		if (count + limit > GetRemaining() || count < 0 || limit < 0)
		{
			return false;
		}
		_offset += count;
		_limit = limit;
		return true;
	}

	public bool Advance(int count)
	{
		if (count > GetRemaining() || count < 0)
		{
			return false;
		}
		_offset += count;
		return true;
	}

	public int GetReadableLength()
	{
		return Math.Min(Source.GetCapacity() - _offset, _limit);
	}

	public int GetRemaining()
	{
		return Math.Min(Source.GetLength() - _offset, _limit);
	}

	protected int GetAbsolutePosition(int position)
	{
		return position + _offset;
	}

	protected int ClampLength(int start, int length)
	{
		return Math.Min(length, _limit - start);
	}
}
