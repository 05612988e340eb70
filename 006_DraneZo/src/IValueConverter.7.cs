/*
 * Try-pattern converter from a node source to a target type, given a fallback function.
 */
using System;

internal interface IValueConverter
{
    bool TryConvert(INodeSource source, Type targetType, Func<INodeSource, Type, object> fallback, out object result);
}
