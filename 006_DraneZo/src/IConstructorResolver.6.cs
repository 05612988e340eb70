/*
 * Resolves a ConstructorInfo on a Type, given an object array of arguments.
 */
using System;
using System.Reflection;

internal interface IConstructorResolver
{
	ConstructorInfo Resolve(Type type, object[] arguments);
}
