/*
 * Converts a value to a target Type using a format provider, either directly or through a Try call
 * that reports success and returns the result through an out parameter.
 */
using System;

internal interface IValueConverter2
{
    object ConvertValue(object value, Type targetType, IFormatProvider provider);

    bool TryConvertValue(object value, Type targetType, IFormatProvider provider, out object result);
}
