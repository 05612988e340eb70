/// <summary>
/// Auxiliary functions
/// </summary>
internal static class BitUtilities
{
	/// <summary>
	/// Stub for BinaryPrimitives.ReverseEndianness()
	/// </summary>
	public static int ReverseInt32Bytes(int value)
	{
		// Unchecked casts keep the bit pattern, so negative inputs are swapped like any other.
		return (int)ReverseUInt32Bytes((uint)value);
	}

	/// <summary>
	/// Stub for BinaryPrimitives.ReverseEndianness()
	/// </summary>
	[System.CLSCompliant(false)]
	public static uint ReverseUInt32Bytes(uint value)
	{
		// Each byte moves to the mirrored position: 0x12345678 becomes 0x78563412.
		return ((value & 0x0000_00FF) << 24) |
			   ((value & 0x0000_FF00) << 8) |
			   ((value & 0x00FF_0000) >> 8) |
			   ((value & 0xFF00_0000) >> 24);
	}

	/// <summary>
	/// Stub for BinaryPrimitives.ReverseEndianness()
	/// </summary>
	public static short ReverseInt16Bytes(short value)
	{
		return (short)ReverseUInt16Bytes((ushort)value);
	}

	/// <summary>
	/// Stub for BinaryPrimitives.ReverseEndianness()
	/// </summary>
	[System.CLSCompliant(false)]
	public static ushort ReverseUInt16Bytes(ushort value)
	{
        // 0x1234 becomes 0x3412.
        int result = ((value & 0xFF) << 8) | ((value & 0xFF00) >> 8);

		return (ushort)result;
	}

    /// <summary>
    /// Combines two bit masks: a | b when useOr is set, otherwise the bits of b are cleared in a.
    /// </summary>
    /// <param name="a">1-st operand</param>
    /// <param name="b">2-nd operand</param>
    /// <param name="useOr">Whether the operands are combined with OR</param>
    public static int SelectBits(int a, int b, bool useOr)
    {
        // With a = 0b1100 and b = 0b1010, OR gives 0b1110 and clearing gives 0b0100.
        int result = 0;

        if (useOr)
            result = a | b;
        else
            result = a & ~b;

        return result;
    }

    public static bool HasAnyBit(int a, int b)
    {
        return (a & b) != 0;
    }

    public static int XorBits(int a, int b)
    {
        return a ^ b;
    }

    public static int CountSetBits32(int x)
	{
        // Adds bits in pairs, then 4-, 8-, 16- and 32-bit fields; 0b1011 gives 3 and -1 gives 32.
        // The masks drop bits the sign-extending shift brings in.
        x = (x & 0x55555555) + (x >> 1 & 0x55555555);
        x = (x & 0x33333333) + (x >> 2 & 0x33333333);
        x = (x & 0x0f0f0f0f) + (x >> 4 & 0x0f0f0f0f);
        x = (x & 0x00ff00ff) + (x >> 8 & 0x00ff00ff);
        x = (x & 0x0000ffff) + (x >> 16 & 0x0000ffff);
        return x;
    }

    public static int CountSetBits64(long x)
    {
        // Same field-doubling count over 64 bits; the result is at most 64, so the int cast loses
        // nothing.
        x = (x & 0x5555555555555555) + (x >> 1 & 0x5555555555555555);
        x = (x & 0x3333333333333333) + (x >> 2 & 0x3333333333333333);
        x = (x & 0x0f0f0f0f0f0f0f0f) + (x >> 4 & 0x0f0f0f0f0f0f0f0f);
        x = (x & 0x00ff00ff00ff00ff) + (x >> 8 & 0x00ff00ff00ff00ff);
        x = (x & 0x0000ffff0000ffff) + (x >> 16 & 0x0000ffff0000ffff);
        x = (x & 0x00000000ffffffff) + (x >> 32 & 0x00000000ffffffff); // this last & isn't strictly necessary
        return (int)x;
    }
}
