/*
 * Maps a type, given a value, to another type.
 */
using System;

internal interface IObjectTypeMapper
{
    Type MapType(Type type, object value);
}
