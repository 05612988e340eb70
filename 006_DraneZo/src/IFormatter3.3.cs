/*
 * Converts a value to a target Type. TryConvert reports success and returns the converted value
 * through an out parameter.
 */
using System;

internal interface IFormatter3
{
	object Convert(object value, Type targetType, IFormatProvider provider);

	bool TryConvert(object value, Type targetType, IFormatProvider provider, out object result);
}
