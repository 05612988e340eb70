using System;

/// <summary>
/// Strategy for conversion of value objects
/// to a specified type
/// </summary>
internal interface IConverterChain
{
    /// <summary>
    /// next has the same type, so an implementation can hand the conversion on to the following
    /// converter.
    /// </summary>
    object ConvertValue(INodeSource source, Type targetType, xno context, IConverterChain next);
}
