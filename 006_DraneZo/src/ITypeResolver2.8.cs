/*
 * Maps a type, together with a value, to a resolved Type.
 */
using System;

internal interface ITypeResolver2
{
    Type Resolve(Type type, object value);
}
