/*
 * Resolves toe members for a type and an instance, either all of them or a single member by name
 * with a bool option.
 */
using System;
using System.Collections.Generic;

internal interface IDynamicResolver
{
    IEnumerable<toe> GetMembers(System.Type p0, object p1);
    toe GetMember(System.Type p0, object p1, string p2, bool p3);
}
