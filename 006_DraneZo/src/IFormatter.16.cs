/*
 * Converts an object to a target Type using an IFormatProvider, in both direct and Try forms.
 */
using System;

internal interface IFormatter
{
    object ConvertValue(object value, Type targetType, IFormatProvider provider);
    bool TryConvertValue(object value, Type targetType, IFormatProvider provider, out object result);
}
