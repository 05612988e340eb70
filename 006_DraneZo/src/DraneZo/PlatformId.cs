/*
 * Unsigned 32-bit platform identifiers with explicit constant values, with Unknown fixed at zero.
 */
namespace DraneZo
{
	internal enum PlatformId : uint
	{
		Macintosh = 1095782476U,
		Microsoft = 1297303124U,
		Solaris = 1398099543U,
		Sgi = 1397180704U,
		Taligent = 1413959252U,
		Unknown = 0U
	}
}
