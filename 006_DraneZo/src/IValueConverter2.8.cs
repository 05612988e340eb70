/*
 * Converts a value to a target Type using a format provider; TryConvert returns a bool and passes
 * the value out.
 */
using System;

internal interface IValueConverter2
{
    object Convert(object value, Type targetType, System.IFormatProvider provider);
    bool TryConvert(object value, Type targetType, System.IFormatProvider provider, out object result);
}
