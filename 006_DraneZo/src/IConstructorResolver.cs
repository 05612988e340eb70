/*
 * Picks a reflected constructor for a type, given the argument values meant for it.
 */
using System;
using System.Reflection;

internal interface IConstructorResolver
{
	ConstructorInfo GetConstructor(Type type, object[] arguments);
}
