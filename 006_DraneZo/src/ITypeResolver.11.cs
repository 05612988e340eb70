/*
 * Resolves a Type by name; GetType(string) overloads object.GetType() rather than hiding it.
 */
using System;

internal interface ITypeResolver
{
    Type GetType(string name);
}
