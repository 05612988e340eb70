/*
 * Sequence of LayoutLength entries with get and set links to first, last, parent and root tqd
 * values, plus a completeness check.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INodeSequence : IEntryList, IItemCollection<LayoutLength>, IEnumerable<LayoutLength>, IEnumerable
{
    tqd GetFirst3();
    void SetFirst(tqd value);
    tqd GetLast3();
    void SetLast(tqd value);
    tqd GetParent();
    void SetParent(tqd value);
    tqd GetRoot();
    void SetRoot(tqd value);
    bool IsComplete();
}
