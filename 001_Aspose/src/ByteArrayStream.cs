/*
 * Holds the state of a stream backed by a byte array: the buffer, a position, an origin, a length,
 * a capacity and flags for growing, writing and being open. Constructors either allocate a fresh
 * buffer or wrap a caller's array, either whole or as a window that starts at an index.
 */
using System;
using System.Diagnostics;

internal sealed class ByteArrayStream : ByteStreamBase, IDisposable
{
	public ByteArrayStream() : this(0)
	{
	}

	public ByteArrayStream(int capacity)
	{
		if (capacity < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		// A fresh buffer leaves length at 0 while capacity records the allocated size. This is the
		// only constructor that sets expandable to true.
		this.buffer = new byte[capacity];
		this.capacity = capacity;
		this.expandable = true;
		this.writable = true;
		this.position = 0;
		this.isOpen = true;
	}

	public ByteArrayStream(byte[] buffer) : this(buffer, true)
	{
	}

	public ByteArrayStream(byte[] buffer, bool writable)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException();
		}
		this.buffer = buffer;
		// Wrapping a whole array makes its full size both the length and the capacity, and
		// expandable keeps its default of false.
		this.length = (this.capacity = buffer.Length);
		this.writable = writable;
		this.position = 0;
		this.isOpen = true;
	}

	public ByteArrayStream(byte[] buffer, int index, int count) : this(buffer, index, count, true)
	{
	}

	public ByteArrayStream(byte[] buffer, int index, int count, bool writable)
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
		// The check subtracts rather than adding index and count, so it cannot overflow. For
		// example, an array of length 10 with index 8 and count 3 fails because 2 < 3.
		if (buffer.Length - index < count)
		{
			throw new ArgumentException();
		}
		this.buffer = buffer;
		// Origin and position both start at index, and length and capacity are absolute end
		// offsets: index 4 with count 10 gives position 4 and length 14.
		this.position = (this.origin = index);
		this.length = (this.capacity = index + count);
		this.writable = writable;
		this.expandable = false;
		this.isOpen = true;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] buffer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int position;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int origin;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int length;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int capacity;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool expandable;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool writable;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isOpen;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool exposable;
}
