/*
 * Try-pattern conversion to a target Type, given a fallback delegate and returning the result
 * through an out parameter.
 */
using System;

internal interface ITypeConverter
{
    bool TryConvert(IOptionalSource source, Type targetType, Func<IOptionalSource, Type, object> fallback, out object result);
}
