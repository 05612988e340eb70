/*
 * Moves the bits of integers between packed and spread layouts. The first three methods use
 * shift-and-mask steps to place each bit of a small value at an even position of the result. The
 * others chain BitOps2.ExchangeBits calls with mask and shift pairs, and UnspreadUlong runs the
 * chain of SpreadUlong in reverse order. The class holds no state, and only SpreadUlongInto and
 * SpreadArray write into a caller's array.
 */
using Aspose.Cells.Utility;

internal static class ShiftReducer
{
	internal static uint SpreadNibble(byte c)
	{
		// Only the low four bits of c are used, and they land at bits 0, 2, 4 and 6. Example c =
		// 11 (binary 1011): 11 | 44 = 47, masking with 0x33 gives 35, 35 | 70 = 103, and masking
		// with 0x55 gives 69 = 1 + 4 + 64.
		int num = (c & 0xF) | ((c & 0xF) << 2);
		num &= 0x33;
		return (uint)((num | (num << 1)) & 0x55);
	}

	internal static uint SpreadCrumb(byte c)
	{
		// The low nibble stays low and the high nibble moves to bits 8 to 11 before the two
		// halving steps, so all eight bits end at even positions 0 to 14; 0xFF yields 0x5555.
		int num = (c | (c << 4)) & 0xF0F;
		int num2 = (num | (num << 2)) & 0x3333;
		return (uint)((num2 | (num2 << 1)) & 0x5555);
	}

	internal static uint SpreadUshort(ushort c)
	{
		// Adds one more halving step, so the 16 bits land at even positions 0 to 30; 0x8000 yields
		// 0x40000000.
		int num = (c | (c << 8)) & 0xFF00FF;
		int num2 = (num | (num << 4)) & 0xF0F0F0F;
		int num3 = (num2 | (num2 << 2)) & 0x33333333;
		return (uint)((num3 | (num3 << 1)) & 0x55555555);
	}

	internal static ulong SpreadUint(uint c)
	{
		c = BitOps2.ExchangeBits(c, 65280u, 8);
		c = BitOps2.ExchangeBits(c, 15728880u, 4);
		c = BitOps2.ExchangeBits(c, 202116108u, 2);
		c = BitOps2.ExchangeBits(c, 572662306u, 1);
		// Even-position bits fill the low 32 bits of the result, and odd-position bits, shifted
		// down one place, fill the high 32 bits.
		return (((c >> 1) & 0x55555555uL) << 32) | (c & 0x55555555uL);
	}

	internal static void SpreadUlongInto(ulong c, ulong[] e, int g)
	{
		c = BitOps2.ExchangeBits(c, 4294901760uL, 16);
		c = BitOps2.ExchangeBits(c, 280375465148160uL, 8);
		c = BitOps2.ExchangeBits(c, 67555025218437360uL, 4);
		c = BitOps2.ExchangeBits(c, 868082074056920076uL, 2);
		c = BitOps2.ExchangeBits(c, 2459565876494606882L, 1);
		// Both e[g] and e[g + 1] are written, so e needs room at both indexes; the second word
		// takes the odd-position bits moved down one place.
		e[g] = c & 0x5555555555555555L;
		e[g + 1] = (c >> 1) & 0x5555555555555555L;
	}

	internal static void SpreadArray(ulong[] c, int e, int g, ulong[] i, int o)
	{
		// Word k of the g input words goes to i[o + 2k] and i[o + 2k + 1]. The loop runs from the
		// last word down, so when c and i are the same array and o is not below e, every word is
		// read before any write reaches its index.
		int num = g;
		int num2 = o + (g << 1);
		while (--num >= 0)
		{
			num2 -= 2;
			SpreadUlongInto(c[e + num], i, num2);
		}
	}

	internal static ulong SplitUnspread(ulong c, out ulong e)
	{
		c = BitOps2.ExchangeBits(c, 4294901760uL, 16);
		c = BitOps2.ExchangeBits(c, 280375465148160uL, 8);
		c = BitOps2.ExchangeBits(c, 67555025218437360uL, 4);
		c = BitOps2.ExchangeBits(c, 868082074056920076uL, 2);
		c = BitOps2.ExchangeBits(c, 2459565876494606882L, 1);
		// Both results hold bits only at odd positions, because the even-position bits are shifted
		// up one place before masking.
		e = c & 0xAAAAAAAAAAAAAAAAuL;
		return (c << 1) & 0xAAAAAAAAAAAAAAAAuL;
	}

	internal static uint CompactEvenBits32(uint c)
	{
		c = BitOps2.ExchangeBits(c, 65280u, 8);
		c = BitOps2.ExchangeBits(c, 15728880u, 4);
		c = BitOps2.ExchangeBits(c, 202116108u, 2);
		c = BitOps2.ExchangeBits(c, 572662306u, 1);
		return c;
	}

	internal static ulong SpreadUlong(ulong c)
	{
		c = BitOps2.ExchangeBits(c, 4294901760uL, 16);
		c = BitOps2.ExchangeBits(c, 280375465148160uL, 8);
		c = BitOps2.ExchangeBits(c, 67555025218437360uL, 4);
		c = BitOps2.ExchangeBits(c, 868082074056920076uL, 2);
		c = BitOps2.ExchangeBits(c, 2459565876494606882L, 1);
		return c;
	}

	internal static uint CompactHighBits32(uint c)
	{
		c = BitOps2.ExchangeBits(c, 61680u, 12);
		c = BitOps2.ExchangeBits(c, 13369548u, 6);
		c = BitOps2.ExchangeBits(c, 572662306u, 1);
		c = BitOps2.ExchangeBits(c, 202116108u, 2);
		return c;
	}

	internal static ulong CompactEvenBits64(ulong c)
	{
		c = BitOps2.ExchangeBits(c, 4278255360L, 24);
		c = BitOps2.ExchangeBits(c, 264913582878960L, 12);
		c = BitOps2.ExchangeBits(c, 57421771435671756L, 6);
		c = BitOps2.ExchangeBits(c, 723401728380766730L, 3);
		return c;
	}

	internal static uint UnspreadUint(uint c)
	{
		c = BitOps2.ExchangeBits(c, 572662306u, 1);
		c = BitOps2.ExchangeBits(c, 202116108u, 2);
		c = BitOps2.ExchangeBits(c, 15728880u, 4);
		c = BitOps2.ExchangeBits(c, 65280u, 8);
		return c;
	}

	internal static ulong UnspreadUlong(ulong c)
	{
		c = BitOps2.ExchangeBits(c, 2459565876494606882L, 1);
		c = BitOps2.ExchangeBits(c, 868082074056920076uL, 2);
		c = BitOps2.ExchangeBits(c, 67555025218437360uL, 4);
		c = BitOps2.ExchangeBits(c, 280375465148160uL, 8);
		c = BitOps2.ExchangeBits(c, 4294901760uL, 16);
		return c;
	}

	internal static ulong SplitEvenOdd(ulong c, out ulong e)
	{
		ulong num = UnspreadUlong(c);
		// e gets the low 32 bits and the return value gets the high 32 bits, both right-aligned.
		e = num & 0xFFFFFFFFu;
		return num >> 32;
	}

	internal static ulong InterleaveTwoWords(ulong c, ulong e, out ulong g)
	{
		ulong num = UnspreadUlong(c);
		ulong num2 = UnspreadUlong(e);
		// g holds the two low halves, with c's in its low 32 bits and e's in its high 32 bits; the
		// return value holds the two high halves in the same layout.
		g = (num2 << 32) | (num & 0xFFFFFFFFu);
		return (num >> 32) | (num2 & 0xFFFFFFFF00000000uL);
	}

	internal static uint CompactOddBits32(uint c)
	{
		c = BitOps2.ExchangeBits(c, 202116108u, 2);
		c = BitOps2.ExchangeBits(c, 572662306u, 1);
		c = BitOps2.ExchangeBits(c, 61680u, 12);
		c = BitOps2.ExchangeBits(c, 13369548u, 6);
		return c;
	}

	internal static ulong CompactOddBits64(ulong c)
	{
		c = BitOps2.ExchangeBits(c, 57421771435671756L, 6);
		c = BitOps2.ExchangeBits(c, 723401728380766730L, 3);
		c = BitOps2.ExchangeBits(c, 4278255360L, 24);
		c = BitOps2.ExchangeBits(c, 264913582878960L, 12);
		return c;
	}

	internal static ulong CompactHighBits64(ulong c)
	{
		c = BitOps2.ExchangeBits(c, 4042322160L, 28);
		c = BitOps2.ExchangeBits(c, 225176545447116L, 14);
		c = BitOps2.ExchangeBits(c, 47851476196393130L, 7);
		return c;
	}
}
