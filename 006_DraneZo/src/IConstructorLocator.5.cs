/*
 * Finds a constructor on a type that fits a given argument array.
 */
using System;
using System.Reflection;

internal interface IConstructorLocator
{
	ConstructorInfo FindConstructor(Type type, object[] arguments);
}
