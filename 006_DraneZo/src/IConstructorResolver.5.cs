/*
 * Chooses a ConstructorInfo for a Type, given an object array.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime;

internal interface IConstructorResolver
{
    ConstructorInfo FindConstructor(Type p0, object[] p1);
}
