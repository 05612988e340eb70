/*
 * Converts a value to a target type, with a TryConvert variant that reports success through its
 * bool return.
 */
using System;

internal interface IFormatConverter
{
    object Convert(object value, Type type, IFormatProvider provider);

    bool TryConvert(object value, Type type, IFormatProvider provider, out object result);
}
