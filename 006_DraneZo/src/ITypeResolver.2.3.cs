/*
 * Declares looking up a Type by doz key; the type comes back through the ref parameter, with a
 * bool result returned alongside it.
 */
using System;

internal interface ITypeResolver
{
    bool TryGetType(doz key, ref Type type);
}
