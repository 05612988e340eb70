/*
 * Reports a width and a height as single-precision floats.
 */
namespace DraneZo
{
	internal interface IBox
	{
		float GetWidth();

		float GetHeight();
	}
}
