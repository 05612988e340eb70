/*
 * Integer helpers for bit buffers: rounding a bit count up to whole bytes or 64-bit words, a
 * non-negative modulo, a bit-shifting loop that tests one bit, and marking two positions in a
 * BitArray.
 */
#pragma warning disable 108
static class BitMath
{
	internal static int ToByteCount(int bits)
	{
		return DivideRoundUp(bits, 8);
	}

	internal static int ToLongCount(int bits)
	{
		return DivideRoundUp(bits, 64);
	}

	static int DivideRoundUp(int value, int divisor)
	{
		// Adding divisor - 1 before the integer division rounds up, so 9 bits give (9 + 7) / 8 = 2
		// bytes and 64 bits give exactly 1 long.
		return (value + divisor - 1) / divisor;
	}

	internal static bool HasCyclicOneBit(int count)
	{
		uint v = 128;
		const uint p0 = 1 << 8;
		const uint p1 = 1 << 4;
		const uint p2 = 1 << 3;
		const uint p3 = 1 << 2;
		const int p11 = 0;
		// Only count modulo 255 steps are run, so 255 and 510 behave like 0 and return true
		// without entering the loop.
		int len = count % 255;
		if (len == 0)
			return true;
		uint q = 0;
		for (int i = 0; i < len; i++)
		{
			v = v & 0xFF;
			q = (v >> p11) & 1;
			// Each step XORs bit 0 of the register into bits 8, 4, 3 and 2 and then shifts right
			// by one; the result is bit 7 of the final register.
			v = ((((v >> 8) ^ q)) & 1) == 1 ? v | p0 : v & ~p0;
			v = ((((v >> 4) ^ q)) & 1) == 1 ? v | p1 : v & ~p1;
			v = ((((v >> 3) ^ q)) & 1) == 1 ? v | p2 : v & ~p2;
			v = ((((v >> 2) ^ q)) & 1) == 1 ? v | p3 : v & ~p3;
			v >>= 1;
		}
		return (v >> 8 - 1 & 1) != 0;
	}

	internal static int AddModulo(this int x, int m)
	{
		// The second modulo maps C#'s negative remainders into range: (-3).AddModulo(5) gives (-3
		// + 5) % 5 = 2; m must be nonzero or a DivideByZeroException is thrown.
		int r = (x % m + m) % m;
		return r;
	}

	internal static int ComputeOffset(int length, int count)
	{
		const int c = -1;
		// For length 10 and count 4: (-12) mod 4 = 0, plus 2 gives 2, so a positive count yields a
		// value from 2 to count + 1.
		var x = (c * length - 2).AddModulo(count) + 2;
		return x;
	}

	internal static BitArray MarkBoundaries(BitArray n, int prevCount)
	{
		int len = n.fafb();
		n.fafp(ComputeOffset(len, prevCount));
		n[len] = true;
		// fafb() is read again after fafp, so this mark uses the value left by that call, not len.
		n[n.fafb() - 1] = true;
		return n;
	}
}

#pragma warning restore 108
