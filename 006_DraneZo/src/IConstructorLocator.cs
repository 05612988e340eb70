/*
 * Finds a ConstructorInfo for a given Type that matches an array of argument objects.
 */
using System;
using System.Reflection;

internal interface IConstructorLocator
{
    ConstructorInfo FindConstructor(Type type, object[] arguments);
}
