/*
 * Byte-sized enumeration of six character joining classes, valued zero through five.
 */
#pragma warning disable 1591
internal enum JoiningType : byte
{
	NON_JOINING = 0,
	RIGHT_JOINING = 1,
	LEFT_JOINING = 2,
	DUAL_JOINING = 3,
	TRANSPARENT = 4,
	JOIN_CAUSING = 5,
}
