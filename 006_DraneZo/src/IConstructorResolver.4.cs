/*
 * Picks a reflection ConstructorInfo on a Type to match a given argument array.
 */
using System;
using System.Reflection;

internal interface IConstructorResolver
{
    ConstructorInfo ResolveConstructor(Type type, object[] arguments);
}
