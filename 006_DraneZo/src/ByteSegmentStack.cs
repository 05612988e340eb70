/// <summary>
/// Keeps a stack of windows onto byte arrays, each an array with an offset and length. Load pushes
/// a window, reusing list entries left behind by Pop instead of adding new ones, and Pop never
/// drops below the first window. Reads and writes through the indexer go to the top window, shifted
/// by its offset.
/// </summary>
internal sealed class ByteSegmentStack
{
	private sealed class ByteSegment
	{
		public byte[] Data;

		public int Offset;

		public int Length;
	}

	private System.Collections.Generic.List<ByteSegmentStack.ByteSegment> segments = new System.Collections.Generic.List<ByteSegmentStack.ByteSegment>();

	/// <summary>
	/// Both indexes start at -1, so any access before the first Load fails on the empty list.
	/// </summary>
	private int currentIndex = -1;

	private int topIndex = -1;

	public ByteSegmentStack()
	{
	}

	public ByteSegmentStack(byte[] data)
	{
		this.Load(data);
	}

	public ByteSegmentStack(byte[] data, int offset, int length)
	{
		this.Load(data, offset, length);
	}

	public void Load(byte[] data)
	{
		this.Load(data, 0, data.Length);
	}

	public void Load(byte[] data, int offset, int length)
	{
		if (this.currentIndex < this.topIndex)
		{
			this.currentIndex++;
		}
		else
		{
			this.currentIndex++;
			this.topIndex++;
			this.segments.Add(new ByteSegmentStack.ByteSegment());
		}
		this.GetCurrent().Data = data;
		this.GetCurrent().Offset = offset;
		this.GetCurrent().Length = length;
	}

	public void Pop()
	{
		if (this.currentIndex > 0)
		{
			this.currentIndex--;
		}
	}

	private ByteSegmentStack.ByteSegment GetCurrent()
	{
		return this.segments[this.currentIndex];
	}

	public long CurrentLength()
	{
		return this.segments[this.currentIndex].Length;
	}

	public byte this[int index]
	{
		get
		{
			if (index < this.GetCurrent().Length)
			{
				// With Offset 4, index 2 reaches Data[6].
				return this.GetCurrent().Data[this.GetCurrent().Offset + index];
			}
			throw new System.IndexOutOfRangeException();
		}
		set
		{
			if (index < this.GetCurrent().Length)
			{
				this.GetCurrent().Data[this.GetCurrent().Offset + index] = value;
				return;
			}
			throw new System.IndexOutOfRangeException();
		}
	}
}
