/*
 * Picks a reflection ConstructorInfo for a type given the intended argument values.
 */
using System;
using System.Reflection;

internal interface IConstructorResolver
{
	ConstructorInfo ResolveConstructor(Type type, object[] arguments);
}
