/*
 * Declares resolution of an object instance for a given runtime type.
 */
using System;

internal interface ITypeResolver4
{
    object ResolveInstance(Type type);
}
