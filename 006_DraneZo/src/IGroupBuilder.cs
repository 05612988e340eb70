/*
 * Builds grouped results from integer-keyed item lists and lookups, reports whether it is empty,
 * and swaps one item for another.
 */
using System.Collections.Generic;

internal interface IGroupBuilder
{
    vhe CreateGroup(bool flag);
    bool GetIsEmpty();
    vhe Build(sqg<int, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<bmx>>> groups, System.Collections.Generic.Dictionary<int, bmx> items, bool first, bool second);
    void Replace(bmx oldItem, bmx newItem);
}
