/*
 * Packs an AccessFlag and a CacheMode into one AccessCacheOptions integer: the flag keeps the
 * upper 12 bits (mask -1048576) and the mode keeps the lower 20 bits (mask 1048575), and the other
 * methods test those halves.
 */
using Aspose.Cells;

internal sealed class AccessFlags
{
	internal static AccessCacheOptions Combine(AccessFlag flag, CacheMode mode)
	{
		return (AccessCacheOptions)(((int)flag & -1048576) | ((int)mode & 1048575));
	}

	internal static bool HasMask(AccessCacheOptions options, CacheMode mode)
	{
		int num = (int)mode & 1048575;
		return ((int)options & num) == num;
	}

	internal static bool Intersects(AccessCacheOptions options, AccessFlag flag)
	{
		return (((int)options & -1048576) & (int)flag) != 0;
	}

	internal static bool HasExtendedFlags(AccessCacheOptions options)
	{
		// Tests bits 24 and 25 of the flag half.
		return (((int)options & -1048576) & 50331648) != 0;
	}

	internal static bool HasOptionBit(CacheMode mode)
	{
		// Bit 20 lies outside the 20-bit mode mask, so Combine would drop it and it can only be
		// tested on the raw mode.
		return ((int)mode & 1048576) != 0;
	}

	internal static bool HasFlagBit(AccessFlag flag)
	{
		return ((int)flag & 1) != 0;
	}
}
