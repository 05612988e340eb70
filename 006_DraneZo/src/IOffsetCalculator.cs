/*
 * Computes an int offset from an int and a FontRegistry3 argument.
 */
using DraneZo.Operators;
using DraneZo;

internal interface IOffsetCalculator
{
	int ComputeOffset(int conversionType, FontRegistry3 length);
}
