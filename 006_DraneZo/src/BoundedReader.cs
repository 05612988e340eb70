/*
 * Presents a window onto a ByteBufferBase, made of an offset into the buffer and an optional
 * length limit. Subclasses build sub-windows and map window positions to buffer positions through
 * ToAbsolute and ClampToLimit.
 */
using System;

internal abstract class BoundedReader
{
	internal ByteBufferBase source;

	private int offset;

	protected static int UnlimitedLength = int.MaxValue;

	private int limit = UnlimitedLength;

	public abstract BoundedReader Window(int start, int length);

	public abstract BoundedReader Window(int start);

	protected BoundedReader(ByteBufferBase buffer)
	{
		buffer.GetLength();
		source = buffer;
	}

	/// <summary>
	/// Skips count bytes and caps the window at length. For example, with capacity 100 and offset
	/// 0, TryConsume(10, 20) leaves offset 10, and GetMaxAvailable then gives min(90, 20) = 20.
	/// </summary>
	public bool TryConsume(int count, int length)
	{
		if (count + length > GetMaxAvailable() || count < 0 || length < 0)
		{
			return false;
		}
		offset += count;
		limit = length;
		return true;
	}

	public bool TryConsume(int count)
	{
		if (count > GetMaxAvailable() || count < 0)
		{
			return false;
		}
		offset += count;
		return true;
	}

	public int GetRemainingCapacity()
	{
		return Math.Min(source.GetLength() - offset, limit);
	}

	public int GetMaxAvailable()
	{
		return Math.Min(source.GetCapacity() - offset, limit);
	}

	protected int ToAbsolute(int position)
	{
		return position + offset;
	}

	protected int ClampToLimit(int position, int count)
	{
		return Math.Min(count, limit - position);
	}
}
