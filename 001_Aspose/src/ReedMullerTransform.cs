/*
 * Converts polynomial coefficients into values at the points of a binary-field subspace by a
 * recursive split-and-combine, with GaloisField2 supplying the field arithmetic.
 * ButterflyTransform splits the input into even and odd parts with ApplyBaseCase, which either
 * uses hard-coded sizes or recurses through SplitTransform. It maps the basis through b^2+b, runs
 * RecursiveTransform on both parts, and merges the two results with the span that ExpandLinear
 * builds. MarkSignBits later reads the output back in the same span order.
 */
using System;

internal static class ReedMullerTransform
{
	/// <summary>
	/// The output array needs 256 entries. Slot j pairs with the point span[j], and slot 128+j
	/// pairs with span[j] ^ 1.
	/// </summary>
	internal static void ButterflyTransform(int[] output, int[] input, int length, int log)
	{
		int fieldBits = 8;
		int half = 128;
		int size = 1 << log;
		int[] low = new int[half];
		int[] high = new int[half];
		int[] evenPart = new int[size];
		int[] oddPart = new int[size];
		int[] basis = new int[fieldBits - 1];
		int[] span = new int[half];
		InitBasis(basis, fieldBits);
		ExpandLinear(span, basis, fieldBits - 1);
		ApplyBaseCase(evenPart, oddPart, input, log, log);
		for (int j = 0; j < fieldBits - 1; j++)
		{
			int element = basis[j];
			// Each part is evaluated at b^2+b of the original points, so the basis is mapped the
			// same way before the recursion.
			basis[j] = GaloisField2.Square(element) ^ element;
		}
		RecursiveTransform(low, evenPart, (length + 1) / 2, fieldBits - 1, log - 1, basis, log, fieldBits);
		RecursiveTransform(high, oddPart, length / 2, fieldBits - 1, log - 1, basis, log, fieldBits);
		int offset = 1 << fieldBits - 1;
		Array.Copy(high, 0, output, offset, offset);
		output[0] = low[0];
		output[offset] ^= low[0];
		// The result is low + span[j]·high, and the upper slot adds high once more, because
		// (s+1)·h = s·h + h.
		for (int j = 1; j < offset; j++)
		{
			int sum = low[j] ^ GaloisField2.Multiply(span[j], high[j]);
			output[j] = sum;
			output[offset + j] ^= sum;
		}
	}

	internal static void InitBasis(int[] basis, int bits)
	{
		for (int i = 0; i < bits - 1; i++)
		{
			basis[i] = 1 << bits - 1 - i;
		}
	}

	/// <summary>
	/// span[k] is the XOR of basis[i] over the set bits i of k. With basis 128,64,…,2 this gives
	/// span[3] = 64 ^ 128 = 192, and the 128 entries cover every even byte value.
	/// </summary>
	internal static void ExpandLinear(int[] span, int[] basis, int dimension)
	{
		span[0] = 0;
		for (int i = 0; i < dimension; i++)
		{
			for (int j = 0; j < 1 << i; j++)
			{
				span[(1 << i) + j] = basis[i] ^ span[j];
			}
		}
	}

	/// <summary>
	/// input holds 1 &lt;&lt; log coefficients. Sizes 1 to 4 use fixed XOR formulas, and larger
	/// sizes halve through SplitTransform.
	/// </summary>
	internal static void ApplyBaseCase(int[] even, int[] odd, int[] input, int log, int maxLog)
	{
		switch (log)
		{
		case 4:
			even[4] = input[8] ^ input[12];
			even[6] = input[12] ^ input[14];
			even[7] = input[14] ^ input[15];
			odd[5] = input[11] ^ input[13];
			odd[6] = input[13] ^ input[14];
			odd[7] = input[15];
			even[5] = input[10] ^ input[12] ^ odd[5];
			odd[4] = input[9] ^ input[13] ^ even[5];
			even[0] = input[0];
			odd[3] = input[7] ^ input[11] ^ input[15];
			even[3] = input[6] ^ input[10] ^ input[14] ^ odd[3];
			even[2] = input[4] ^ even[4] ^ even[3] ^ odd[3];
			odd[1] = input[3] ^ input[5] ^ input[9] ^ input[13] ^ odd[3];
			odd[2] = input[3] ^ odd[1] ^ even[3];
			even[1] = input[2] ^ even[2] ^ odd[1];
			odd[0] = input[1] ^ even[1];
			break;
		case 3:
			even[0] = input[0];
			even[2] = input[4] ^ input[6];
			even[3] = input[6] ^ input[7];
			odd[1] = input[3] ^ input[5] ^ input[7];
			odd[2] = input[5] ^ input[6];
			odd[3] = input[7];
			even[1] = input[2] ^ even[2] ^ odd[1];
			odd[0] = input[1] ^ even[1];
			break;
		case 2:
			even[0] = input[0];
			even[1] = input[2] ^ input[3];
			odd[0] = input[1] ^ even[1];
			odd[1] = input[3];
			break;
		case 1:
			even[0] = input[0];
			odd[0] = input[1];
			break;
		default:
			SplitTransform(even, odd, input, log, maxLog);
			break;
		}
	}

	/// <summary>
	/// Scratch arrays are sized from maxLog so that every depth fits. In quarters q0..q3, lower
	/// becomes (q0, q1^q2^q3) and upper becomes (q2^q3, q3), and each half is then split again.
	/// </summary>
	internal static void SplitTransform(int[] even, int[] odd, int[] input, int log, int maxLog)
	{
		int quarter = 1 << log - 2;
		int maxQuarter = 1 << maxLog - 2;
		int[] upper = new int[2 * maxQuarter + 1];
		int[] lower = new int[2 * maxQuarter + 1];
		int[] upperEven = new int[maxQuarter];
		int[] upperOdd = new int[maxQuarter];
		int[] lowerEven = new int[maxQuarter];
		int[] lowerOdd = new int[maxQuarter];
		Array.Copy(input, 3 * quarter, upper, 0, quarter);
		Array.Copy(input, 3 * quarter, upper, quarter, quarter);
		Array.Copy(input, 0, lower, 0, 2 * quarter);
		for (int j = 0; j < quarter; j++)
		{
			int sum = upper[j] ^ input[2 * quarter + j];
			upper[j] = sum;
			lower[quarter + j] ^= sum;
		}
		ApplyBaseCase(upperEven, upperOdd, upper, log - 1, maxLog);
		ApplyBaseCase(lowerEven, lowerOdd, lower, log - 1, maxLog);
		Array.Copy(lowerEven, 0, even, 0, quarter);
		Array.Copy(upperEven, 0, even, quarter, quarter);
		Array.Copy(lowerOdd, 0, odd, 0, quarter);
		Array.Copy(upperOdd, 0, odd, quarter, quarter);
	}

	/// <summary>
	/// length is the count of coefficients in use, so the even part gets (length+1)/2 and the odd
	/// part length/2. For length 5 that gives 3 and 2.
	/// </summary>
	internal static void RecursiveTransform(int[] output, int[] input, int length, int dimension, int log, int[] basis, int maxLog, int fieldBits)
	{
		int quarter = 1 << maxLog - 2;
		int fieldQuarter = 1 << fieldBits - 2;
		int[] evenPart = new int[quarter];
		int[] oddPart = new int[quarter];
		int[] lowResult = new int[fieldQuarter];
		int[] highResult = new int[fieldQuarter];
		int[] scaledBasis = new int[fieldBits - 2];
		int[] nextBasis = new int[fieldBits - 2];
		int[] span = new int[fieldQuarter];
		// dimension - log stays at 8 - maxLog at every depth, so when log reaches 1 there are 9 -
		// maxLog products, matching this size.
		int[] products = new int[fieldBits - maxLog + 1];
		// With two coefficients c0 + c1·x, each added basis element doubles the filled prefix by
		// XORing c1·basis[j].
		if (log == 1)
		{
			for (int j = 0; j < dimension; j++)
			{
				products[j] = GaloisField2.Multiply(basis[j], input[1]);
			}
			output[0] = input[0];
			int filled = 1;
			for (int j = 0; j < dimension; j++)
			{
				for (int k = 0; k < filled; k++)
				{
					output[filled + k] = output[k] ^ products[j];
				}
				filled <<= 1;
			}
			return;
		}
		// Multiplying coefficient j by β^j, with β the last basis element, rescales the points so
		// that β becomes 1. The scaled basis divides by β for the same reason. This step
		// overwrites input.
		if (basis[dimension - 1] != 1)
		{
			int power = 1;
			int coefficientCount = 1 << log;
			for (int j = 1; j < coefficientCount; j++)
			{
				power = GaloisField2.Multiply(power, basis[dimension - 1]);
				input[j] = GaloisField2.Multiply(power, input[j]);
			}
		}
		ApplyBaseCase(evenPart, oddPart, input, log, maxLog);
		for (int j = 0; j < dimension - 1; j++)
		{
			int ratio = GaloisField2.Divide(basis[j], basis[dimension - 1]);
			scaledBasis[j] = ratio;
			nextBasis[j] = GaloisField2.Square(ratio) ^ ratio;
		}
		ExpandLinear(span, scaledBasis, dimension - 1);
		RecursiveTransform(lowResult, evenPart, (length + 1) / 2, dimension - 1, log - 1, nextBasis, maxLog, fieldBits);
		// offset is 2^(dimension-1), half of this level's points.
		int offset = 1 << (dimension - 1 & 0xF);
		// With at most 3 coefficients the odd part is the single constant oddPart[0], so the
		// second recursion is skipped.
		if (length <= 3)
		{
			output[0] = lowResult[0];
			output[offset] = lowResult[0] ^ oddPart[0];
			for (int j = 1; j < offset; j++)
			{
				int sum = lowResult[j] ^ GaloisField2.Multiply(span[j], oddPart[0]);
				output[j] = sum;
				output[offset + j] = sum ^ oddPart[0];
			}
			return;
		}
		RecursiveTransform(highResult, oddPart, length / 2, dimension - 1, log - 1, nextBasis, maxLog, fieldBits);
		Array.Copy(highResult, 0, output, offset, offset);
		int first = lowResult[0];
		output[0] = first;
		output[offset] ^= first;
		for (int j = 1; j < offset; j++)
		{
			int sum2 = lowResult[j] ^ GaloisField2.Multiply(span[j], highResult[j]);
			output[j] = sum2;
			output[offset + j] ^= sum2;
		}
	}

	/// <summary>
	/// ExpandLinear writes 128 span entries, so length must be at least 128. values holds the point
	/// span[j] at j and the point span[j] ^ 1 at length + j.
	/// </summary>
	internal static void MarkSignBits(byte[] bits, int[] values, int length, int[] positions)
	{
		int fieldBits = 8;
		int last = 255;
		int[] basis = new int[fieldBits - 1];
		int[] span = new int[length];
		InitBasis(basis, fieldBits);
		ExpandLinear(span, basis, fieldBits - 1);
		// For values from 0 to 32768 the expression is 1 only when the value is 0. Points 0 and 1
		// both toggle bits[0].
		bits[0] ^= (byte)(1 ^ Math.Abs(-values[0] >> 15));
		bits[0] ^= (byte)(1 ^ Math.Abs(-values[length] >> 15));
		for (int j = 1; j < length; j++)
		{
			// positions maps a field point to an offset that is counted back from 255.
			int position = last - positions[span[j]];
			bits[position] ^= (byte)(1 ^ Math.Abs(-values[j] >> 15));
			position = last - positions[span[j] ^ 1];
			bits[position] ^= (byte)(1 ^ Math.Abs(-values[length + j] >> 15));
		}
	}
}
