/*
 * Contract that picks a constructor of a given type for a supplied array of arguments.
 */
using System;
using System.Reflection;

internal interface IConstructorResolver
{
	ConstructorInfo Resolve(Type type, object[] arguments);
}
