/*
 * Splits a value space into consecutive IndexRange entries read from a TextSegment6, one per file,
 * and finds which entry contains a given code. A leading number from GetVersion chooses whether
 * the sizes are read as further GetVersion values or as 16- or 32-bit integers, and the last range
 * stays open up to a cap that depends on that format.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

[Serializable]
internal sealed class SegmentTable : DocumentItem
{
	private IndexRange[] listArray;

	private SegmentTable(IndexRange[] array) : base(StringTable5.Lookup(-845027902), true)
	{
	    this.listArray = array;
	}

	public SegmentTable(TextSegment6 stream, int fileCount) : base(StringTable5.Lookup(-845027902), true)
	{
        this.ReadBitmap(stream, fileCount);
	}

    private void ReadBitmap(TextSegment6 stream, int fileCount)
	{
		// fileCount must be at least 1: with 0, the last-range assignment in each mode indexes -1
		// and throws IndexOutOfRangeException.
		this.listArray = new IndexRange[fileCount];
		int format = stream.GetVersion();
        switch (format)
        {
            case 0:
                this.ModeInMandatory(stream, fileCount);
                break;
            case 1:
                this.ModeInEncryption(stream, fileCount);
                break;
            case 4:
                this.ModeInWide(stream, fileCount);
                break;
            default:
                throw new MessageException(StringTable5.Lookup(-845027887) + format);
        }
    }

    private void ModeInMandatory(TextSegment6 stream, int fileCount)
	{
		int start = 0;
		// Only fileCount-1 sizes are read; each range is [start, start+size-1], and start then
		// moves on by size. With fileCount 3 and sizes 10 and 20, the ranges are 0-9, 10-29 and
		// 30-255.
		for (int i = 0; i < this.listArray.Length - 1; i++)
		{
            int readInt = stream.GetVersion();
			this.listArray[i] = new IndexRange(start, start + readInt - 1, i);
			start += readInt;
		}

		this.listArray[this.listArray.Length - 1] = new IndexRange(start, 255, fileCount - 1);

		stream.Reset();
	}

    private void ModeInEncryption(TextSegment6 stream, int fileCount)
	{
		int start = 0;
		BinaryReader binaryReader = new BinaryReader(stream.ToStream());
		for (int i = 0; i < this.listArray.Length - 1; i++)
		{
            int readShort = binaryReader.ReadInt16();
			this.listArray[i] = new IndexRange(start, start + readShort - 1, i);
			start += readShort;
		}

		this.listArray[this.listArray.Length - 1] = new IndexRange(start, 32767, fileCount - 1);

		stream.Reset();
	}

    private void ModeInWide(TextSegment6 stream, int fileCount)
	{
		int start = 0;
		BinaryReader binaryReader = new BinaryReader(stream.ToStream());
		for (int i = 0; i < this.listArray.Length - 1; i++)
		{
            int readInt = binaryReader.ReadInt32();
			this.listArray[i] = new IndexRange(start, start + readInt - 1, i);
			start += readInt;
		}

		this.listArray[this.listArray.Length - 1] = new IndexRange(start, Int32.MaxValue, fileCount - 1);

		stream.Reset();
	}

	public object[] FindSegment(int unicode)
	{
		object[] tileIndexAndFileIndex = null;
		int relativePosition = -1;
		for (int i = 0; i < this.listArray.Length; i++)
		{
			// The first range in array order for which OffsetOf is not -1 wins; the result holds
			// that offset and the range's GetSize, boxed, or is null when no range matches.
			if ((relativePosition = this.listArray[i].OffsetOf(unicode)) > -1)
			{
				tileIndexAndFileIndex = new object[] { relativePosition, this.listArray[i].GetSize() };
				break;
			}
		}

		if (tileIndexAndFileIndex == null)
		{
			Console.WriteLine();
		}

		return tileIndexAndFileIndex;
	}

	public override bool Equals(object obj)
	{
		// If parameter is null return false.
		if (obj == null)
		{
			return false;
		}

		SegmentTable p = this;
		if ((object)p == obj)
		{
			return true;
		}

        if ((obj.GetType() != this.GetType()))
        {
            return false;
		}

        // Equality compares the array reference, not its contents, so a Clone result equals its
        // source while a Copy result does not.
        if (((SegmentTable)obj).listArray == this.listArray)
        {
            return true;
        }

        return false;
	}

	public override int GetHashCode()
	{
		SegmentTable p = this;
		return p.listArray.GetHashCode();
	}

	public override object Clone()
	{
		SegmentTable p = this;
		SegmentTable ret = new SegmentTable(p.listArray);
		return ret;
	}

	/// <summary>
	/// Unlike Clone, which shares the array, this rebuilds every IndexRange from its start, end and
	/// GetSize.
	/// </summary>
	public override DocumentItem Copy()
	{
		IndexRange[] array = new IndexRange[this.listArray.Length];

		for (int i = 0; i < this.listArray.Length; i++)
		{
			IndexRange interval = this.listArray[i];
			IndexRange copiedInterval = new IndexRange(interval.GetStart(), interval.GetEnd(), interval.GetSize());
			array[i] = copiedInterval;
		}

		return new SegmentTable(array);
	}

    [SpecialName]
    public override string GetName()
    {
        return StringTable5.Lookup(-845027964);
    }
}
