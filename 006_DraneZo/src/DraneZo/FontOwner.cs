/*
 * Byte-backed enumeration of six joining categories, numbered zero through five in declared order.
 */
namespace DraneZo
{
	internal enum FontOwner : byte
	{
		NON_JOINING,
		RIGHT_JOINING,
		LEFT_JOINING,
		DUAL_JOINING,
		TRANSPARENT,
		JOIN_CAUSING
	}
}
