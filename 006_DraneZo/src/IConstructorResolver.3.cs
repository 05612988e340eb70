/*
 * Finds a ConstructorInfo on the given Type for the given array of argument objects.
 */
using System;
using System.Reflection;

internal interface IConstructorResolver
{
    ConstructorInfo FindConstructor(Type p0, object[] p1);
}
