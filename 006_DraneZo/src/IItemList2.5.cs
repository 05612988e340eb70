/*
 * IStyleSheet2 list that can be enumerated, tested for emptiness, and added to or removed from.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemList2 : IStyleSheetList, IEnumerable<IStyleSheet2>, IEnumerable
{
    bool IsEmpty();
    void Add(IStyleSheet2 p0);
    void Remove(IStyleSheet2 p0);
}
