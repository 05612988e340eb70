/*
 * Lists the members of a type for an instance, or finds one member by name, matching with or
 * without case.
 */
using System;
using System.Collections.Generic;

internal interface IMemberProvider
{
    IEnumerable<MemberEntry> GetMembers(Type type, object instance);

    MemberEntry GetMember(Type type, object instance, string name, bool ignoreCase);
}
