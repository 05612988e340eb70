/*
 * Provides an in-memory byte stream over a single array, either owned and regrown on demand or
 * wrapping a caller's array or a slice of it. position_ and end_ are absolute indexes into buf_,
 * and offset_ marks the origin, so the relative values reported to callers subtract it. Writes
 * past end_ extend the data and zero-fill any gap. They grow the array through EnsureCapacity and
 * SetCapacity, which works only when isExpandable_ is set. Reads never go past end_, and most
 * operations throw once the stream is closed.
 */
using System;
using System.IO;

internal sealed class GrowableMemoryStream : SeekableStreamBase, IDisposable
{
	private byte[] buf_;
	private int offset_;
	private int position_;
	private int end_;
	/// <summary>
	/// Absolute upper bound of usable bytes in buf_; for a slice it is index plus count, not the
	/// array length.
	/// </summary>
	private int capacity_;
	/// <summary>
	/// Allows replacing buf_ with a larger array; only the capacity constructor sets it.
	/// </summary>
	private bool isExpandable_;
	/// <summary>
	/// Gates Write, WriteByte and SetPosition, and is what CanWrite reports.
	/// </summary>
	private bool canExpand_;
	private bool isOpen_;
	private bool isDisposed_;

	public GrowableMemoryStream() : this(0)
	{
	}

	public GrowableMemoryStream(int capacity)
	{
		if (capacity < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		buf_ = new byte[capacity];
		capacity_ = capacity;
		isExpandable_ = true;
		canExpand_ = true;
		offset_ = 0;
		isOpen_ = true;
	}

	public GrowableMemoryStream(byte[] buffer) : this(buffer, true)
	{
	}

	public GrowableMemoryStream(byte[] buffer, bool writable)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException();
		}
		buf_ = buffer;
		// The whole array is data from the start, and isExpandable_ stays false, so writing past
		// its end throws in SetCapacity.
		end_ = capacity_ = buffer.Length;
		canExpand_ = writable;
		offset_ = 0;
		isOpen_ = true;
	}

	public GrowableMemoryStream(byte[] buffer, int index, int count) : this(buffer, index, count, true)
	{
	}

	public GrowableMemoryStream(byte[] buffer, int index, int count, bool writable)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException();
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (buffer.Length - index < count)
		{
			throw new ArgumentException();
		}
		buf_ = buffer;
		// Positions stay absolute, so reading starts at index, not at 0.
		offset_ = position_ = index;
		end_ = capacity_ = index + count;
		canExpand_ = writable;
		isExpandable_ = false;
		isOpen_ = true;
	}

	public override bool CanRead()
	{
		return isOpen_;
	}

	public override bool IsOpen()
	{
		return isOpen_;
	}

	public override bool CanWrite()
	{
		return canExpand_;
	}

	protected override void ReleaseResources(bool disposing)
	{
		// Runs once; the buffer is kept, so GetBuffer and ToArray still return data after
		// disposal.
		if (!isDisposed_)
		{
			if (disposing)
			{
				isOpen_ = false;
				canExpand_ = false;
				isExpandable_ = false;
			}

			isDisposed_ = true;
		}
	}

	private bool EnsureCapacity(int value)
	{
		if (value < 0)
		{
			throw new System.IO.IOException();
		}
		// Grows to the largest of the request, 256, and double the current capacity: capacity 0
		// asking for 10 gets 256, and capacity 300 asking for 301 gets 600. Returns true only when
		// a new, zeroed array replaced the old one.
		if (value > capacity_)
		{
			int newCapacity = value;
			if (newCapacity < 256)
			{
				newCapacity = 256;
			}
			if (newCapacity < capacity_ * 2)
			{
				newCapacity = capacity_ * 2;
			}
			SetCapacity(newCapacity);
			return true;
		}
		return false;
	}

	public override void Flush()
	{
	}

	internal byte[] GetBuffer()
	{
		return buf_;
	}

	internal void GetBounds(out int origin, out int end)
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		origin = offset_;
		end = end_;
	}

	internal int GetPosition()
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		return position_;
	}

	public int Skip(int count)
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		int num = end_ - position_;
		if (num > count)
		{
			num = count;
		}
		if (num < 0)
		{
			num = 0;
		}
		position_ += num;
		return num;
	}

	public int Capacity()
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		// Reported relative to the origin, while SetCapacity takes an absolute value; the two
		// agree for expandable streams, whose origin is always 0.
		return capacity_ - offset_;
	}

	public void SetCapacity(int value)
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		if (value != capacity_)
		{
			if (!isExpandable_)
			{
				throw new Exception();
			}
			if (value < end_)
			{
				throw new ArgumentOutOfRangeException();
			}
			if (value > 0)
			{
				byte[] array = new byte[value];
				if (end_ > 0)
				{
					// Copies from index 0 through end_, which covers all data because expandable
					// streams start at 0.
					Buffer.BlockCopy(buf_, 0, array, 0, end_);
				}
				buf_ = array;
			}
			else
			{
				buf_ = null;
			}
			capacity_ = value;
		}
	}

	public override long GetLength()
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		return (long)(end_ - offset_);
	}

	public override long GetRelativePosition()
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		return (long)(position_ - offset_);
	}

	/// <summary>
	/// Moves the position to origin plus value without touching end_; a position past the data
	/// makes reads return nothing.
	/// </summary>
	public override void SetLength2(long value)
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		if (value < 0L)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (value > 2147483647L)
		{
			throw new ArgumentOutOfRangeException();
		}
		position_ = offset_ + (int)value;
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		if (buffer == null)
		{
			throw new ArgumentNullException();
		}
		if (offset < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (buffer.Length - offset < count)
		{
			throw new ArgumentException();
		}
		int num = end_ - position_;
		if (num > count)
		{
			num = count;
		}
		if (num <= 0)
		{
			return 0;
		}
		if (num <= 8)
		{
			int num2 = num;
			while (--num2 >= 0)
			{
				buffer[offset + num2] = buf_[position_ + num2];
			}
		}
		else
		{
			Buffer.BlockCopy(buf_, position_, buffer, offset, num);
		}
		position_ += num;
		return num;
	}

	public override int ReadByte()
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		if (position_ >= end_)
		{
			return -1;
		}
		return (int)buf_[position_++];
	}

	public override long Seek2(long offset, int loc)
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		if (offset > 2147483647L)
		{
			throw new ArgumentOutOfRangeException();
		}
		// Returns the absolute index in buf_, which differs from GetRelativePosition when the
		// origin is not 0; positions before the origin throw, and positions past the end are
		// allowed.
		switch ((SeekOrigin)loc)
		{
			case SeekOrigin.Begin:
				if (offset < 0L)
				{
					throw new System.IO.IOException();
				}
				position_ = offset_ + (int)offset;
				break;
			case SeekOrigin.Current:
				if (offset + (long)position_ < (long)offset_)
				{
					throw new System.IO.IOException();
				}
				position_ += (int)offset;
				break;
			case SeekOrigin.End:
				if ((long)end_ + offset < (long)offset_)
				{
					throw new System.IO.IOException();
				}
				position_ = end_ + (int)offset;
				break;
			default:
				throw new ArgumentException();
		}
		return (long)position_;
	}

	/// <summary>
	/// Changes the data length, not the position. end_ becomes origin plus value, and new bytes are
	/// zeroed unless a fresh array already is. The position is pulled back if it now lies past the
	/// end.
	/// </summary>
	public override void SetPosition(long value)
	{
		if (!canExpand_)
		{
			throw new Exception();
		}
		if (value > 2147483647L)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (value < 0L || value > 2147483647L - (long)offset_)
		{
			throw new ArgumentOutOfRangeException();
		}
		int num = offset_ + (int)value;
		if (!EnsureCapacity(num) && num > end_)
		{
			Array.Clear(buf_, end_, num - end_);
		}
		end_ = num;
		if (position_ > num)
		{
			position_ = num;
		}
	}

	public byte[] ToArray()
	{
		byte[] array = new byte[end_ - offset_];
		Buffer.BlockCopy(buf_, offset_, array, 0, end_ - offset_);
		return array;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		if (!canExpand_)
		{
			throw new Exception();
		}
		if (buffer == null)
		{
			throw new ArgumentNullException();
		}
		if (offset < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (buffer.Length - offset < count)
		{
			throw new ArgumentException();
		}
		int num = position_ + count;
		// A negative sum means position_ plus count overflowed int.
		if (num < 0)
		{
			throw new System.IO.IOException();
		}
		if (num > end_)
		{
			// When the position lies past end_, the gap must read as zeros. For example, with end_
			// 10, position_ 15 and count 3, indexes 10 to 17 are cleared before 15 to 17 are
			// written, unless EnsureCapacity just supplied a zeroed array.
			bool flag = position_ > end_;
			if (num > capacity_ && EnsureCapacity(num))
			{
				flag = false;
			}
			if (flag)
			{
				Array.Clear(buf_, end_, num - end_);
			}
			end_ = num;
		}
		if (count <= 8)
		{
			int num2 = count;
			while (--num2 >= 0)
			{
				buf_[position_ + num2] = buffer[offset + num2];
			}
		}
		else
		{
			Buffer.BlockCopy(buffer, offset, buf_, position_, count);
		}
		position_ = num;
	}

	public override void WriteByte(byte value)
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		if (!canExpand_)
		{
			throw new Exception();
		}
		if (position_ >= end_)
		{
			int num = position_ + 1;
			bool flag = position_ > end_;
			if (num >= capacity_ && EnsureCapacity(num))
			{
				flag = false;
			}
			if (flag)
			{
				Array.Clear(buf_, end_, position_ - end_);
			}
			end_ = num;
		}
		buf_[position_++] = value;
	}

	public void WriteTo(System.IO.Stream stream)
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		if (stream == null)
		{
			throw new ArgumentNullException();
		}
		stream.Write(buf_, offset_, end_ - offset_);
	}

	internal int ReadInt32()
	{
		if (!isOpen_)
		{
			throw new Exception();
		}
		int num;
		// The position advances before the bounds check; on a short read it is clamped to end_ and
		// the call throws.
		position_ = (num = position_ + 4);
		int num2 = num;
		if (num2 > end_)
		{
			position_ = end_;
			throw new Exception();
		}
		// Byte order follows the shifts: bytes 01 02 03 04 at the position give 0x03020401.
		return (int)(buf_[num2 - 4] | buf_[num2 - 3] << 16 | buf_[num2 - 1] << 8 | buf_[num2 - 2] << 24);
	}
}
