/// <summary>
/// Multiplies a curve point by k using a signed windowed digit form of k and two precomputed point
/// tables, one for positive digits and one for negative digits. Each digit holds a signed value in
/// its upper 16 bits and a following zero count in its lower 16 bits. The digits are applied from
/// the top down: each one adds a table entry and then doubles the result by its zero count.
/// </summary>
internal sealed class FieldExponentiation : PointMultiplierBase
{
	public FieldExponentiation()
	{
	}

	protected override IPoint Exponentiate(IPoint point, Org.BouncyCastle.Math.BigInteger k)
	{
		int windowSize = BigIntegerUtil.GetWindowSize(k.GetBitLength());
		StateBase2 state = BigIntegerUtil.Precompute(point, windowSize, true);
		IPoint[] positives = state.GetFirstItems();
		IPoint[] negatives = state.GetSecondItems();
		int width = state.GetEndIndex();
		int[] digits = BigIntegerUtil.GenerateWindowNaf(width, k);
		IPoint result = point.GetCurve().GetInfinity();
		int index = digits.Length;
		if (index > 1)
		{
			int digit = digits[--index];
			int value = digit >> 16;
			int zeroes = digit & 0xFFFF;
			int magnitude = System.Math.Abs(value);
			IPoint[] table = ((value < 0) ? negatives : positives);
			// A small top digit is built from two entries: first + second equals magnitude <<
			// scale, and scale is taken off the zero count. For width 4 and magnitude 1 this gives
			// first 7 and second 1, indices 3 and 0, so 8 = 1 << 3.
			if (magnitude << 2 < 1 << width)
			{
				int bits = BitOperations.BitLength(magnitude);
				int scale = width - bits;
				int lowBits = magnitude ^ (1 << bits - 1);
				int first = (1 << width - 1) - 1;
				int second = (lowBits << scale) + 1;
				result = table[first >> 1].Add(table[second >> 1]);
				zeroes -= scale;
			}
			else
			{
				result = table[magnitude >> 1];
			}
			result = result.TimesPow2(zeroes);
		}
		while (--index >= 0)
		{
			int nextDigit = digits[index];
			int nextValue = nextDigit >> 16;
			int nextZeroes = nextDigit & 0xFFFF;
			int nextMagnitude = System.Math.Abs(nextValue);
			IPoint[] nextTable = ((nextValue < 0) ? negatives : positives);
			IPoint entry = nextTable[nextMagnitude >> 1];
			result = result.TwicePlus(entry);
			result = result.TimesPow2(nextZeroes);
		}
		return result;
	}
}
