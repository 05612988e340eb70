/*
 * Multiplies two carry-less polynomials held as 64-bit word arrays by Karatsuba splitting, with
 * XOR in place of addition. The double-length product is then reduced into the output through the
 * inherited kernel.
 */
namespace Aspose.Cells;

internal sealed class ButterflyTransform : PolynomialMultiplier
{
	internal ButterflyTransform(int degree, PolynomialMultiplier.IReductionStep reduction)
		: base(degree, reduction)
	{
	}

	public override void Multiply(ulong[] x, int xOffset, ulong[] y, int yOffset, ulong[] z, int zOffset)
	{
		// The product goes to FillWords only after ReduceInto has read it.
		int scratchLength = GetScratchLength(Words);
		ulong[] product = new ulong[ProductWords];
		ulong[] scratch = new ulong[scratchLength];
		MultiplyRecursive(Words, x, xOffset, y, yOffset, product, 0, scratch, 0);
		BitSetHelper.FillWords(scratchLength, scratch, 0);
		kernel.ReduceInto(product, 0, z, zOffset);
		BitSetHelper.FillWords(ProductWords, product, 0);
	}

	private static int GetScratchLength(int length)
	{
		// Adds up the upper-half sizes level by level until the base case is reached, then doubles
		// the total, because each level keeps a double-width middle product. For 20 words this is
		// 10 + 5 = 15, giving 30; below 8 words it gives 0.
		int total = 0;
		while (length >= 8)
		{
			length = length + 1 >> 1;
			total += length;
		}
		return total << 1;
	}

	private static void MultiplyDirect(int length, ulong[] x, int xOffset, ulong[] y, int yOffset, ulong[] z, int zOffset)
	{
		PlainMultiplier.Multiply(length, x, xOffset, y, yOffset, z, zOffset);
	}

	private static void MultiplyRecursive(int length, ulong[] x, int xOffset, ulong[] y, int yOffset, ulong[] z, int zOffset, ulong[] scratch, int scratchOffset)
	{
		if (length < 8)
		{
			MultiplyDirect(length, x, xOffset, y, yOffset, z, zOffset);
			return;
		}
		if ((length & 1) == 0)
		{
			// z first holds the XORed halves of x and y. Their product goes to scratch before z is
			// overwritten by the low product (words 0 to length) and the high product (words
			// length to 2*length). z needs 2*length words and must not overlap x or y.
			int half = length >> 1;
			int middle = scratchOffset;
			int rest = scratchOffset + (half << 1);
			for (int i = 0; i < half; i++)
			{
				z[zOffset + i] = x[xOffset + i] ^ x[xOffset + half + i];
				z[zOffset + half + i] = y[yOffset + i] ^ y[yOffset + half + i];
			}
			MultiplyRecursive(half, z, zOffset, z, zOffset + half, scratch, middle, scratch, rest);
			MultiplyRecursive(half, x, xOffset, y, yOffset, z, zOffset, scratch, rest);
			MultiplyRecursive(half, x, xOffset + half, y, yOffset + half, z, zOffset + length, scratch, rest);
			// Folds the middle term in at offset half, so that band becomes low ^ high ^ middle
			// product.
			for (int j = 0; j < half; j++)
			{
				ulong word = z[zOffset + half + j] ^ z[zOffset + length + j];
				z[zOffset + half + j] = word ^ z[zOffset + j] ^ scratch[middle + j];
				z[zOffset + length + j] = word ^ z[zOffset + length + half + j] ^ scratch[middle + half + j];
			}
		}
		else
		{
			// An odd length splits into low and low+1 words, for example 9 into 4 and 5. The
			// longer upper half's top word is copied into the sums without a partner.
			int low = length >> 1;
			int high = low + 1;
			int twiceLow = low << 1;
			int middle = scratchOffset;
			int rest = scratchOffset + (high << 1);
			for (int k = 0; k < low; k++)
			{
				z[zOffset + k] = x[xOffset + k] ^ x[xOffset + low + k];
				z[zOffset + high + k] = y[yOffset + k] ^ y[yOffset + low + k];
			}
			z[zOffset + low] = x[xOffset + twiceLow];
			z[zOffset + high + low] = y[yOffset + twiceLow];
			MultiplyRecursive(high, z, zOffset, z, zOffset + high, scratch, middle, scratch, rest);
			MultiplyRecursive(low, x, xOffset, y, yOffset, z, zOffset, scratch, rest);
			MultiplyRecursive(high, x, xOffset + low, y, yOffset + low, z, zOffset + twiceLow, scratch, rest);
			for (int l = 0; l < low; l++)
			{
				ulong word = z[zOffset + low + l] ^ z[zOffset + twiceLow + l];
				z[zOffset + low + l] = word ^ z[zOffset + l] ^ scratch[middle + l];
				z[zOffset + twiceLow + l] = word ^ z[zOffset + twiceLow + low + l] ^ scratch[middle + low + l];
			}
			// The middle band's two top words lie beyond the loop and are folded in here.
			z[zOffset + low + twiceLow] ^= scratch[middle + twiceLow] ^ z[zOffset + twiceLow + twiceLow];
			z[zOffset + low + twiceLow + 1] ^= scratch[middle + twiceLow + 1] ^ z[zOffset + twiceLow + twiceLow + 1];
		}
	}
}
