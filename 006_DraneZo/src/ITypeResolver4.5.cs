/*
 * Resolves attribute holders for a type and object, either all of them or one by name.
 */
using System;
using System.Collections.Generic;

internal interface ITypeResolver4
{
    IEnumerable<IAttributeHolder> ResolveAll(Type p0, object p1);
    IAttributeHolder ResolveOne(Type p0, object p1, string p2, bool p3);
}
