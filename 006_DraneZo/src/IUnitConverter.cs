/*
 * Converts a CSS value and reports an unsigned 16-bit code.
 */
using System;

internal interface IUnitConverter
{
	CssValue2 Convert(CssValue2 value);

	ushort GetCode();
}
