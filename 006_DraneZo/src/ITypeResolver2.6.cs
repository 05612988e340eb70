/*
 * Maps a Type together with an object to a resolved Type.
 */
using System;

interface ITypeResolver2
{
    Type ResolveType(Type p0, object p1);
}
