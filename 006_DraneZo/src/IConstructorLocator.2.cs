/*
 * Picks a reflection ConstructorInfo for a type, given the argument objects to be passed.
 */
using System;
using System.Reflection;

internal interface IConstructorLocator
{
    ConstructorInfo FindConstructor(Type type, object[] arguments);
}
