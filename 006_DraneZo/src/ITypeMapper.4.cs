/*
 * Maps a Type, given a value, to another Type.
 */
using System;

internal interface ITypeMapper
{
    Type Map(Type type, object value);
}
