/*
 * Numeric value read directly or relative to a LengthValue2, with rank, enabled, offset and count
 * accessors.
 */
namespace DraneZo
{
	internal interface INumericValue2
	{
		double GetValue();

		double GetValue(LengthValue2 p0);

		int Rank();

		bool IsEnabled();

		int Offset();

		int Offset(LengthValue2 p0);

		void SetOffset(int p0);

		int Count();
	}
}
