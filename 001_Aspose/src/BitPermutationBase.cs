/*
 * Keeps three dimensions for subclasses that implement Transform, and provides ApplyTransform.
 * ApplyTransform copies a 64-word block from source into target, then runs six in-place exchange
 * stages on target that pair words 32, 16, 8, 4, 2 and 1 apart.
 */
using System;

internal abstract class BitPermutationBase
{
	protected readonly int dimensionX;
	protected readonly int dimensionY;
	protected readonly int dimensionZ;

	internal abstract void Transform(ushort[] input, byte[] output);

	internal BitPermutationBase(int x, int y, int z)
	{
		dimensionX = x;
		dimensionY = y;
		dimensionZ = z;
	}

	/// <summary>
	/// Entry k masks alternating groups of 2^k bits and is used by the stage whose paired words are
	/// 2^k apart.
	/// </summary>
	private static readonly ulong[] masks = {0x5555555555555555L, 0x3333333333333333L, 0x0F0F0F0F0F0F0F0FL, 0x00FF00FF00FF00FFL, 0x0000FFFF0000FFFFL, 0x00000000FFFFFFFFL};

	internal static void ApplyTransform(ulong[] target, ulong[] source)
	{
	  ApplyTransform(target, source, 0);
	}

	internal static void ApplyTransform(ulong[] target, ulong[] source, int offset)
	{
	  // Both arrays need at least offset+64 elements; only target is passed to the exchange calls,
	  // so source itself is not modified.
	  Array.Copy(source, offset, target, offset, 64);
	  int inner;
	  int span;
	  for (int level = 5; level >= 2; level--)
	  {
		ulong mask;
		mask = masks[level];
		span = 1 << level;
		for (int block = offset; block < offset + 64; block += span * 2)
		{
		  // Unrolled by four, which is valid only while span is a multiple of four; spans 2 and 1
		  // use the simple loop below.
		  for (inner = block; inner < block + span; inner += 4)
		  {
			BitOps2.ExchangeBitsInPlace(ref target[inner + span], ref target[inner], mask, span);
			BitOps2.ExchangeBitsInPlace(ref target[inner + span + 1], ref target[inner + 1], mask, span);
			BitOps2.ExchangeBitsInPlace(ref target[inner + span + 2], ref target[inner + 2], mask, span);
			BitOps2.ExchangeBitsInPlace(ref target[inner + span + 3], ref target[inner + 3], mask, span);
		  }
		}
	  }
	  int smallSpan;
	  for (int level = 1; level >= 0; level--)
	  {
		ulong smallMask;
		smallMask = masks[level];
		smallSpan = 1 << level;
		for (int block = offset; block < offset + 64; block += smallSpan * 2)
		{
		  for (span = block; span < block + smallSpan; span++)
		  {
			BitOps2.ExchangeBitsInPlace(ref target[span + smallSpan], ref target[span], smallMask, smallSpan);
		  }
		}
	  }
	}
}
