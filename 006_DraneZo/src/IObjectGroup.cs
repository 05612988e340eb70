/*
 * Group of nodes giving its first member, the list of all members and whether it is empty.
 */
using System.Collections.Generic;

internal interface IObjectGroup
{
    INode2 GetFirst();
    System.Collections.Generic.List<INode2> GetMembers();
    bool IsEmpty();
}
