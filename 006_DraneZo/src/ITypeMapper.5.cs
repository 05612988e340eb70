/*
 * Maps a System.Type to a resulting Type using an untyped context object.
 */
using System;

internal interface ITypeMapper
{
    System.Type ResolveType(System.Type type, object context);
}
