/*
 * Picks a reflection ConstructorInfo for a type, given the argument values to be passed.
 */
using System;
using System.Reflection;

interface IConstructorResolver
{
    ConstructorInfo GetConstructor(Type type, object[] arguments);
}
