using System.Runtime;
using System.Security;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

/// <summary>
/// Represents a utility class to provide shortcuts to mathematical formulas working with bitwise operations.
/// </summary>
internal sealed class BitOps3
{
	private BitOps3()
	{
	}

	/// <summary>
	/// Reverse byte order of a 32 bit integer.
	/// </summary>
	public static int SwapBytes(int value)
	{
		return (int)SwapBytes((uint)value);
	}

	/// <summary>
	/// Reverse byte order of an unsigned 32 bit integer.
	/// </summary>
	public static uint SwapBytes(uint value)
	{
		// For example, 0x11223344 becomes 0x44332211.
		return (uint)((int)((value & 255) << 24 | (value & 65280) << 8 | (value & 16711680) >> 8 | (value & 4278190080) >> 24));
	}

	/// <summary>
	/// Reverse byte order of an 16 bit short.
	/// </summary>
	public static short SwapBytes(short value)
	{
		return (short)SwapBytes((ushort)value);
	}

	/// <summary>
	/// Reverse byte order of an unsigned 16 bit short.
	/// </summary>
	public static ushort SwapBytes(ushort value)
	{
		return (ushort)(((value & 255) << 8 | (value & 65280) >> 8) & 65535);
	}

	/// <summary>
	/// Set or unset bit of a 32bit integer.
	/// </summary>
	public static int SetBits(int value, int mask, bool set)
	{
		if (set)
		{
			return value | mask;
		}
		return value & ~mask;
	}

	/// <summary>
	/// Determines whether the mask specified in mask is set in value.
	/// </summary>
	public static bool TestBits(int value, int mask)
	{
		return (value & mask) != 0;
	}

	/// <summary>
	/// Counts set bits by summing adjacent fields in parallel. For example, 0b1011 gives 3.
	/// </summary>
	public static int PopCount(int value)
	{
		// Uses an arithmetic shift, so a negative input carries sign bits into the sums.
		value = (value & 1431655765) + (value >> 1 & 1431655765);
		value = (value & 858993459) + (value >> 2 & 858993459);
		value = (value & 252645135) + (value >> 4 & 252645135);
		value = (value & 16711935) + (value >> 8 & 16711935);
		value = (value & 65535) + (value >> 16 & 65535);
		return value;
	}

	/// <summary>
	/// Compute the number of 1 bits in a long.
	/// </summary>
	public static int PopCount(long value)
	{
		// This is the 64-bit version of the field-summing count. The arithmetic shift affects
		// negative values here too.
		value = (value & 6148914691236517205) + (value >> 1 & 6148914691236517205);
		value = (value & 3689348814741910323) + (value >> 2 & 3689348814741910323);
		value = (value & 1085102592571150095) + (value >> 4 & 1085102592571150095);
		value = (value & 71777214294589695) + (value >> 8 & 71777214294589695);
		value = (value & 281470681808895) + (value >> 16 & 281470681808895);
		value = (value & 4294967295) + (value >> 32 & 4294967295);
		return (int)value;
	}
}
