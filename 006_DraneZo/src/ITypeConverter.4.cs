/*
 * Tries a conversion to a target Type and returns the result through an out parameter. A fallback
 * delegate that takes the context and the type is passed in.
 */
using System;

internal interface ITypeConverter
{
    bool TryConvert(ConversionContext context, Type targetType, Func<ConversionContext, Type, object> fallback, out object result);
}
