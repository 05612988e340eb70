/*
 * Unsigned and signed 8- and 16-bit sample formats, numbered 0 to 3.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal enum SampleType : int
	{
		UBYTE = 0,
		SBYTE = 1,
		UINT16 = 2,
		SINT16 = 3,
	}
}
