/*
 * Formats a value to a target type; TryParse returns success as bool and the result through an out
 * object.
 */
using System;
internal interface IFormatter
{
object Format(object value, Type targetType, IFormatProvider provider);
bool TryParse(object value, Type targetType, IFormatProvider provider, out object result);
}
