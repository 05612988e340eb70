/*
 * Stateless helpers that reverse byte order in 16- and 32-bit values, set, test and flip mask
 * bits, and count set bits; the private constructor prevents instances.
 */
using System;

internal sealed class BitUtilities
{
	private BitUtilities()
	{
	}

	public static int SwapInt32(int value)
	{
		return (int)BitUtilities.SwapUInt32((uint)value);
	}

	[CLSCompliant(false)]
	public static uint SwapUInt32(uint value)
	{
		// Moves each byte to the mirrored position, so 0x11223344 becomes 0x44332211.
		return (value & 0xFFu) << 24 | ((value & 0xFF00) << 8) | ((value & 0xFF0000) >> 8) | ((value & 0xFF000000u) >> 24);
	}

	public static short SwapInt16(short value)
	{
		return (short)BitUtilities.SwapUInt16((ushort)value);
	}

	[CLSCompliant(false)]
	public static ushort SwapUInt16(ushort value)
	{
		// Swaps the two bytes, so 0x1234 becomes 0x3412.
		return (ushort)((uint)((value & 0xFF) << 8) | ((uint)(value & 0xFF00) >> 8));
	}

	public static int SetBits(int value, int mask, bool set)
	{
		if (set)
		{
			return value | mask;
		}
		return value & ~mask;
	}

	public static bool HasBits(int value, int mask)
	{
		return (value & mask) != 0;
	}

	public static int ToggleBits(int value, int mask)
	{
		return value ^ mask;
	}

	/// <summary>
	/// Adds neighbouring bit counts in widening fields of 2, 4, 8, 16 and 32 bits. For 0xFF the
	/// steps give 0xAA, 0x44 and 0x08, and the result is 8.
	/// </summary>
	public static int CountBits32(int value)
	{
		value = (value & 0x55555555) + ((value >> 1) & 0x55555555);
		value = (value & 0x33333333) + ((value >> 2) & 0x33333333);
		value = (value & 0xF0F0F0F) + ((value >> 4) & 0xF0F0F0F);
		value = (value & 0xFF00FF) + ((value >> 8) & 0xFF00FF);
		return (value & 0xFFFF) + ((value >> 16) & 0xFFFF);
	}

	/// <summary>
	/// Uses the same folding with a final 32-bit step; the count fits in an int.
	/// </summary>
	public static int CountBits64(long value)
	{
		value = (value & 0x5555555555555555L) + ((value >> 1) & 0x5555555555555555L);
		value = (value & 0x3333333333333333L) + ((value >> 2) & 0x3333333333333333L);
		value = (value & 0xF0F0F0F0F0F0F0FL) + ((value >> 4) & 0xF0F0F0F0F0F0F0FL);
		value = (value & 0xFF00FF00FF00FFL) + ((value >> 8) & 0xFF00FF00FF00FFL);
		value = (value & 0xFFFF0000FFFFL) + ((value >> 16) & 0xFFFF0000FFFFL);
		value = (value & 0xFFFFFFFFL) + ((value >> 32) & 0xFFFFFFFFL);
		return (int)value;
	}
}
