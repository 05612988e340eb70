/*
 * Contract that converts an object to a target Type using a format provider, with a Try form that
 * reports success as a bool.
 */
using System;

internal interface IValueConverter4
{
	object Convert(object value, Type targetType, IFormatProvider provider);

	bool TryConvert(object value, Type targetType, IFormatProvider provider, out object result);
}
