/*
 * Int-backed enumeration of seven member kinds, with None as zero.
 */
namespace DraneZo
{
	internal enum MemberKind : int
	{
		None,
		Get,
		Set,
		Init,
		Constructor,
		Method,
		Property
	}
}
