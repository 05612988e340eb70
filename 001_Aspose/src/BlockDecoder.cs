/*
 * Unpacks byte strings into arrays of signed 16-bit polynomial coefficients and multiplies such
 * polynomials. All sizes (degree count, coefficient count, byte widths, mode) come from the
 * KeyedCipher passed in. DecodeBlocks3D and DecodeBlocks first run the source through the cipher's
 * transform into a scratch buffer, then split it into one block per rank and expand each block
 * into coefficients. AccumulateBlocks and AccumulateRows form matrix–vector and row-by-row sums of
 * polynomial products. Each product goes MultiplyReduce → MultiplyToomCook → MultiplyKaratsuba and
 * is added into, not written over, the caller's result, so result arrays must start zeroed.
 */
using Aspose.Cells.Charts;
internal sealed class BlockDecoder
{
	private readonly int quarterLength;

	private readonly int productLength;

	private readonly int polyLength;

	private readonly int rank;

	private readonly KeyedCipher cipher;

	private readonly BitReader reader;

	public BlockDecoder(KeyedCipher cipher)
	{
		this.cipher = cipher;
		rank = cipher.GetDegree();
		polyLength = cipher.GetTableSize();
		// The multipliers split each polynomial into four quarters, and a quarter-by-quarter
		// product has 2q−1 coefficients, e.g. 256 → q = 64 → 127. The fixed offsets in
		// MultiplyToomCook and MultiplyKaratsuba fit only q = 64.
		quarterLength = polyLength >> 2;
		productLength = 2 * quarterLength - 1;
		reader = cipher.GetCodec();
	}

	public void DecodeBlocks3D(short[][][] target, byte[] source)
	{
		// The buffer holds one slice of GetTotalBytes bytes per rank, and the reader expands slice
		// i into target[i]. target must already hold rank arrays.
		byte[] buffer = new byte[rank * cipher.GetTotalBytes()];
		cipher.GetTransform().bydh(buffer, source, cipher.GetFooterSize(), buffer.Length);
		for (int i = 0; i < rank; i++)
		{
			reader.boyd(buffer, i * cipher.GetTotalBytes(), target[i]);
		}
	}

	public void DecodeBlocks(short[][] target, byte[] source)
	{
		byte[] buffer = new byte[rank * cipher.GetSmallBlockSize()];
		cipher.GetTransform().bydh(buffer, source, cipher.GetTrailerSize(), buffer.Length);
		for (int i = 0; i < rank; i++)
		{
			// Fast mode packs four coefficients per byte, so each block uses polyLength/4 bytes of
			// its GetSmallBlockSize slice.
			if (!cipher.IsFastMode())
			{
				UnpackCoefficients(target[i], buffer, i * cipher.GetSmallBlockSize());
				continue;
			}
			for (int j = 0; j < polyLength / 4; j++)
			{
				c_SetQuad(target[i], j, buffer[j + i * cipher.GetSmallBlockSize()]);
			}
		}
	}

	/// <summary>
	/// Each 2-bit field v, read from the lowest bits upwards, becomes (v XOR 2) − 2: 0→0, 1→1,
	/// 2→−2, 3→−1. The unsigned subtraction wraps, and the short cast yields the negative value.
	/// </summary>
	private static void c_SetQuad(short[] target, int j, byte value)
	{
		target[4 * j] = (short)((((uint)value & 3u) ^ 2u) - 2);
		target[4 * j + 1] = (short)((((uint)(value >> 2) & 3u) ^ 2u) - 2);
		target[4 * j + 2] = (short)((((uint)(value >> 4) & 3u) ^ 2u) - 2);
		target[4 * j + 3] = (short)((((uint)(value >> 6) & 3u) ^ 2u) - 2);
	}

	/// <summary>
	/// The first byte is least significant: bytes 01 02 03 with count 3 give 0x030201. count must
	/// stay within 8 for the shifts to fit a long.
	/// </summary>
	private long ReadLittleEndian(byte[] data, int offset, int count)
	{
		long value = (long)data[offset] & 0xFFL;
		for (int i = 1; i < count; i++)
		{
			value |= ((long)data[offset + i] & 0xFFL) << 8 * i;
		}
		return value;
	}

	/// <summary>
	/// Each coefficient is the bit count of one field minus the bit count of the next, over fields
	/// of ParamA/2 bits, so four coefficients take ParamA/2 bytes. ParamA values other than 6, 8 or
	/// 10 leave target untouched.
	/// </summary>
	private void UnpackCoefficients(short[] target, byte[] data, int offset)
	{
		int i = 0;
		if (cipher.GetParamA() == 6)
		{
			int[] positive = new int[4];
			int[] negative = new int[4];
			int j;
			for (i = 0; i < polyLength / 4; i++)
			{
				// 24 bits hold four coefficients as eight 3-bit fields, positive then negative.
				// The mask 0x249249 picks bit 0 of each field, and summing three shifts leaves
				// each field's popcount in place. For example, lowest six bits 001011 give 2 − 1 =
				// 1.
				int bits = (int)ReadLittleEndian(data, offset + 3 * i, 3);
				int sum = 0;
				for (j = 0; j < 3; j++)
				{
					sum += (bits >> j) & 0x249249;
				}
				positive[0] = sum & 7;
				negative[0] = (sum >> 3) & 7;
				positive[1] = (sum >> 6) & 7;
				negative[1] = (sum >> 9) & 7;
				positive[2] = (sum >> 12) & 7;
				negative[2] = (sum >> 15) & 7;
				positive[3] = (sum >> 18) & 7;
				// Counts are at most 3 and the read is only 24 bits wide, so the top field needs
				// no mask.
				negative[3] = sum >> 21;
				target[4 * i] = (short)(positive[0] - negative[0]);
				target[4 * i + 1] = (short)(positive[1] - negative[1]);
				target[4 * i + 2] = (short)(positive[2] - negative[2]);
				target[4 * i + 3] = (short)(positive[3] - negative[3]);
			}
			return;
		}
		if (cipher.GetParamA() == 8)
		{
			int[] positive = new int[4];
			int[] negative = new int[4];
			int j;
			for (i = 0; i < polyLength / 4; i++)
			{
				// Same scheme with 4-bit fields over 32 bits. Each count is at most 4, so the top
				// field never reaches the sign bit.
				int bits = (int)ReadLittleEndian(data, offset + 4 * i, 4);
				int sum = 0;
				for (j = 0; j < 4; j++)
				{
					sum += (bits >> j) & 0x11111111;
				}
				positive[0] = sum & 0xF;
				negative[0] = (sum >> 4) & 0xF;
				positive[1] = (sum >> 8) & 0xF;
				negative[1] = (sum >> 12) & 0xF;
				positive[2] = (sum >> 16) & 0xF;
				negative[2] = (sum >> 20) & 0xF;
				positive[3] = (sum >> 24) & 0xF;
				negative[3] = sum >> 28;
				target[4 * i] = (short)(positive[0] - negative[0]);
				target[4 * i + 1] = (short)(positive[1] - negative[1]);
				target[4 * i + 2] = (short)(positive[2] - negative[2]);
				target[4 * i + 3] = (short)(positive[3] - negative[3]);
			}
			return;
		}
		if (cipher.GetParamA() != 10)
		{
			return;
		}
		// ParamA 10 needs 40 bits, so the five-byte read and the 5-bit field sums use long.
		long[] positiveWide = new long[4];
		long[] negativeWide = new long[4];
		long wideSum;
		int k;
		for (i = 0; i < polyLength / 4; i++)
		{
			long bits = ReadLittleEndian(data, offset + 5 * i, 5);
			wideSum = 0L;
			for (k = 0; k < 5; k++)
			{
				wideSum += (bits >> k) & 0x842108421L;
			}
			positiveWide[0] = wideSum & 0x1F;
			negativeWide[0] = (wideSum >> 5) & 0x1F;
			positiveWide[1] = (wideSum >> 10) & 0x1F;
			negativeWide[1] = (wideSum >> 15) & 0x1F;
			positiveWide[2] = (wideSum >> 20) & 0x1F;
			negativeWide[2] = (wideSum >> 25) & 0x1F;
			positiveWide[3] = (wideSum >> 30) & 0x1F;
			negativeWide[3] = wideSum >> 35;
			target[4 * i] = (short)(positiveWide[0] - negativeWide[0]);
			target[4 * i + 1] = (short)(positiveWide[1] - negativeWide[1]);
			target[4 * i + 2] = (short)(positiveWide[2] - negativeWide[2]);
			target[4 * i + 3] = (short)(positiveWide[3] - negativeWide[3]);
		}
	}

	/// <summary>
	/// Keeps the low 16 bits of the product, sign-extended, so this arithmetic proceeds modulo
	/// 2^16.
	/// </summary>
	private short MultiplyTruncated(int left, int right)
	{
		return (short)(left * right);
	}

	/// <summary>
	/// Multiplies two 64-coefficient inputs with two levels of Karatsuba on 16-coefficient pieces
	/// and adds the 127-coefficient product into result. result must start zeroed and hold at least
	/// 127 entries, because partial products accumulate in it before the middle terms are
	/// corrected.
	/// </summary>
	private void MultiplyKaratsuba(int[] left, int[] right, int[] result)
	{
		int[] middleLow = new int[31];
		int[] middleCross = new int[31];
		int[] middleHigh = new int[31];
		int[] outer = new int[63];
		for (int i = 0; i < 16; i++)
		{
			int a0 = left[i];
			int a1 = left[i + 16];
			int a2 = left[i + 32];
			int a3 = left[i + 48];
			for (int j = 0; j < 16; j++)
			{
				int b0 = right[j];
				int b1 = right[j + 16];
				// For each pair, the four quarter products go straight into result at offsets 0,
				// 32, 64 and 96. The sum-times-sum products go into the middle arrays, and the
				// outer arrays collect products of sums across the two 32-coefficient halves.
				result[i + j] += MultiplyTruncated(a0, b0);
				result[i + j + 32] += MultiplyTruncated(a1, b1);
				int rightSum = b0 + b1;
				int leftSum = a0 + a1;
				middleLow[i + j] += (int)((long)rightSum * (long)leftSum);
				int b2 = right[j + 32];
				int b3 = right[j + 48];
				result[i + j + 64] += MultiplyTruncated(b2, a2);
				result[i + j + 96] += MultiplyTruncated(b3, a3);
				int leftHighSum = a2 + a3;
				int rightHighSum = b2 + b3;
				middleHigh[i + j] += MultiplyTruncated(leftHighSum, rightHighSum);
				b0 += b2;
				int leftEven = a0 + a2;
				outer[i + j] += MultiplyTruncated(b0, leftEven);
				b1 += b3;
				int leftOdd = a1 + a3;
				outer[i + j + 32] += MultiplyTruncated(b1, leftOdd);
				b0 += b1;
				leftEven += leftOdd;
				middleCross[i + j] += MultiplyTruncated(b0, leftEven);
			}
		}
		int k;
		// Karatsuba correction: each middle term minus its two end products leaves the cross term,
		// which is then added at offset 16 within its half.
		for (k = 0; k < 31; k++)
		{
			middleCross[k] -= outer[k] + outer[k + 32];
			middleLow[k] -= result[k] + result[k + 32];
			middleHigh[k] -= result[k + 64] + result[k + 96];
		}
		for (k = 0; k < 31; k++)
		{
			outer[k + 16] += middleCross[k];
			result[k + 16] += middleLow[k];
			result[k + 80] += middleHigh[k];
		}
		// Outer level: the half-sum product minus both half products is the cross term of the
		// 32-coefficient halves, added at offset 32.
		for (k = 0; k < 63; k++)
		{
			outer[k] -= result[k] + result[k + 64];
		}
		for (k = 0; k < 63; k++)
		{
			result[k + 32] += outer[k];
		}
	}

	/// <summary>
	/// Toom-4: each operand splits into quarters c0..c3 and is evaluated at seven points. The seven
	/// quarter-size products are interpolated back, and the seven resulting polynomials are added
	/// into result at steps of 64.
	/// </summary>
	private void MultiplyToomCook(short[] left, short[] right, short[] result)
	{
		int[] leftHigh = new int[quarterLength];
		int[] leftWeighted = new int[quarterLength];
		int[] leftSumPlus = new int[quarterLength];
		int[] leftSumMinus = new int[quarterLength];
		int[] leftDoubledPlus = new int[quarterLength];
		int[] leftDoubledMinus = new int[quarterLength];
		int[] leftLow = new int[quarterLength];
		int[] rightHigh = new int[quarterLength];
		int[] rightWeighted = new int[quarterLength];
		int[] rightSumPlus = new int[quarterLength];
		int[] rightSumMinus = new int[quarterLength];
		int[] rightDoubledPlus = new int[quarterLength];
		int[] rightDoubledMinus = new int[quarterLength];
		int[] rightLow = new int[quarterLength];
		int[] productHigh = new int[productLength];
		int[] productWeighted = new int[productLength];
		int[] productSumPlus = new int[productLength];
		int[] productSumMinus = new int[productLength];
		int[] productDoubledPlus = new int[productLength];
		int[] productDoubledMinus = new int[productLength];
		int[] productLow = new int[productLength];
		// The sum and difference give the values at 1 and −1. 8c0+4c1+2c2+c3 and its sign-flipped
		// twin are the values at ±1/2 scaled by 8. The weighted sum is the value at 2, and c0 and
		// c3 are the values at 0 and infinity.
		for (int i = 0; i < quarterLength; i++)
		{
			int c0 = left[i];
			int c1 = left[i + quarterLength];
			int c2 = left[i + quarterLength * 2];
			int c3 = left[i + quarterLength * 3];
			int even = (short)(c0 + c2);
			int odd = (short)(c1 + c3);
			int sum = (short)(even + odd);
			int difference = (short)(even - odd);
			leftSumPlus[i] = sum;
			leftSumMinus[i] = difference;
			even = (short)(((c0 << 2) + c2) << 1);
			odd = (short)((c1 << 2) + c3);
			sum = (short)(even + odd);
			difference = (short)(even - odd);
			leftDoubledPlus[i] = sum;
			leftDoubledMinus[i] = difference;
			even = (short)((c3 << 3) + (c2 << 2) + (c1 << 1) + c0);
			leftWeighted[i] = even;
			leftLow[i] = c0;
			leftHigh[i] = c3;
		}
		for (int i = 0; i < quarterLength; i++)
		{
			int c0 = right[i];
			int c1 = right[i + quarterLength];
			int c2 = right[i + quarterLength * 2];
			int c3 = right[i + quarterLength * 3];
			int even = c0 + c2;
			int odd = c1 + c3;
			int sum = even + odd;
			int difference = even - odd;
			rightSumPlus[i] = sum;
			rightSumMinus[i] = difference;
			even = (c0 << 2) + c2 << 1;
			odd = (c1 << 2) + c3;
			sum = even + odd;
			difference = even - odd;
			rightDoubledPlus[i] = sum;
			rightDoubledMinus[i] = difference;
			even = (c3 << 3) + (c2 << 2) + (c1 << 1) + c0;
			rightWeighted[i] = even;
			rightLow[i] = c0;
			rightHigh[i] = c3;
		}
		MultiplyKaratsuba(leftHigh, rightHigh, productHigh);
		MultiplyKaratsuba(leftWeighted, rightWeighted, productWeighted);
		MultiplyKaratsuba(leftSumPlus, rightSumPlus, productSumPlus);
		MultiplyKaratsuba(leftSumMinus, rightSumMinus, productSumMinus);
		MultiplyKaratsuba(leftDoubledPlus, rightDoubledPlus, productDoubledPlus);
		MultiplyKaratsuba(leftDoubledMinus, rightDoubledMinus, productDoubledMinus);
		MultiplyKaratsuba(leftLow, rightLow, productLow);
		// Interpolation per coefficient: the masks, multiplications and shifts act modulo 2^16,
		// which is why only the low 16 bits of each w are added to result.
		for (int k = 0; k < productLength; k++)
		{
			int w1 = productHigh[k];
			int w2 = productWeighted[k];
			int w3 = productSumPlus[k];
			int w4 = productSumMinus[k];
			int w5 = productDoubledPlus[k];
			int w6 = productDoubledMinus[k];
			int w7 = productLow[k];
			w2 += w5;
			w6 -= w5;
			w4 = ((w4 & 0xFFFF) - (w3 & 0xFFFF)) >> 1;
			w5 -= w1;
			w5 -= w7 << 6;
			w5 = (w5 << 1) + w6;
			w3 += w4;
			w2 = w2 - (w3 << 6) - w3;
			w3 -= w7;
			w3 -= w1;
			w2 += 45 * w3;
			w5 = ((w5 & 0xFFFF) - (w3 << 3)) * 43691 >> 3;
			w6 += w2;
			w2 = ((w2 & 0xFFFF) + ((w4 & 0xFFFF) << 4)) * 36409 >> 1;
			w4 = -(w4 + w2);
			w6 = (30 * (w2 & 0xFFFF) - (w6 & 0xFFFF)) * 61167 >> 2;
			w3 -= w5;
			w2 -= w6;
			result[k] += (short)w7;
			result[k + 64] += (short)w6;
			result[k + 128] += (short)w5;
			result[k + 192] += (short)w4;
			result[k + 256] += (short)w3;
			result[k + 320] += (short)w2;
			result[k + 384] += (short)w1;
		}
	}

	/// <summary>
	/// Forms the full product of 2·polyLength coefficients, then reduces it with x^n = −1, where n
	/// is polyLength: coefficient i+n is subtracted from coefficient i. The reduced value is added
	/// into result, which must hold polyLength entries.
	/// </summary>
	private void MultiplyReduce(short[] left, short[] right, short[] result)
	{
		short[] product = new short[2 * polyLength];
		MultiplyToomCook(left, right, product);
		int i;
		for (i = polyLength; i < 2 * polyLength; i++)
		{
			result[i - polyLength] += (short)(product[i - polyLength] - product[i]);
		}
	}

	/// <summary>
	/// result[j] gains the sum over k of matrix[j][k]·vector[k], or of matrix[k][j]·vector[k] when
	/// transpose is 1, each reduced as in MultiplyReduce. Rows of result must start zeroed.
	/// </summary>
	public void AccumulateBlocks(short[][][] matrix, short[][] vector, short[][] result, int transpose)
	{
		int j;
		for (j = 0; j < rank; j++)
		{
			for (int k = 0; k < rank; k++)
			{
				if (transpose == 1)
				{
					MultiplyReduce(matrix[k][j], vector[k], result[j]);
				}
				else
				{
					MultiplyReduce(matrix[j][k], vector[k], result[j]);
				}
			}
		}
	}

	/// <summary>
	/// Adds the sum of left[i]·right[i] over all rank rows into one result polynomial.
	/// </summary>
	public void AccumulateRows(short[][] left, short[][] right, short[] result)
	{
		for (int i = 0; i < rank; i++)
		{
			MultiplyReduce(left[i], right[i], result);
		}
	}
}
