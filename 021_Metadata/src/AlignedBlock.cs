/*
 * Tracks a block's start offset, keeping its first value, and can move the offset forward to the
 * next multiple of the block's alignment, returning the padding added; the end offset is the
 * current offset plus the subclass-defined length.
 */
using System;
internal abstract class AlignedBlock : IEquatable<AlignedBlock>
{
	private readonly uint initialOffset;
	private uint offset;
	public abstract uint GetLength();

	protected AlignedBlock(uint offset)
	{
		initialOffset = offset;
		SetOffset(offset);
	}

	public uint GetInitialOffset()
	{
		return initialOffset;
	}

	public uint Offset()
	{
		return offset;
	}

	private void SetOffset(uint value)
	{
		offset = value;
	}

	public uint GetEndOffset()
	{
		return Offset() + GetLength();
	}

	public virtual byte GetAlignment()
	{
		return 2;
	}

	public ushort Align(int delta)
	{
		uint num = AlignmentHelper.AddOffset(Offset(), delta);
		// Example with the default alignment of 2: if the offset after AddOffset is 5, the
		// remainder is 1, so the padding is 1, the offset becomes 6 and 1 is returned; an already
		// aligned offset returns 0.
		ushort num2 = (ushort)(num % GetAlignment());
		if (num2 > 0)
		{
			num2 = (ushort)(GetAlignment() - num2);
			num += num2;
		}
		SetOffset(num);
		return num2;
	}

	public abstract override string ToString();

	/// <summary>
	/// Equality is by reference only, so two blocks with equal offsets and lengths are still
	/// unequal.
	/// </summary>
	public bool Equals(AlignedBlock other)
	{
		if ((object)this != other)
		{
			return false;
		}
		return true;
	}
}
