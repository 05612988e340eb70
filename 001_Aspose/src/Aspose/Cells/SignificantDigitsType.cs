/*
 * Three digit-precision modes numbered 0 to 2; Digits15 is the default zero value.
 */
namespace Aspose.Cells
{
	public enum SignificantDigitsType
	{
		Digits15,
		G17,
		Rounding17
	}
}
